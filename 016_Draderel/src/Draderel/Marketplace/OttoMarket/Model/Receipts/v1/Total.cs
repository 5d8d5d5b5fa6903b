/*
 * Holds the totals of a receipt in the Receipts v1 model: gross, net and amount due as
 * MonetaryAmount values, plus a VAT map from string keys to MonetaryAmount, each bound to its JSON
 * key. The constructor rejects a null for any of the four values, so a constructed instance starts
 * fully set, though the public setters can change that. The shop conversion methods guard both
 * arguments, log the calling site and throw on null, and they log and return null if their body
 * throws. Equality compares the three amounts with MonetaryAmount.Equals and the map entry by
 * entry, and the hash code folds the same members in the same order.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Linq;
        using System.Text;
using System.IO;
using System.Security.Cryptography;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Marketplace.OttoMarket.Model.Receipts.v1
{ 
    public class Total :  IEquatable<Total>
    {
        /// <summary>
        /// All parameters default to null, so omitting any one of them throws InvalidDataException.
        /// The checks run in the order gross, net, vat, amountDue, and the first null stops
        /// construction. An empty VAT map is accepted.
        /// </summary>
        public Total(MonetaryAmount gross = default(MonetaryAmount), MonetaryAmount net = default(MonetaryAmount), Dictionary<string, MonetaryAmount> vat = default(Dictionary<string, MonetaryAmount>), MonetaryAmount amountDue = default(MonetaryAmount))
        {
            // to ensure "gross" is required (not null)
            if (gross == null)
            {                
                throw new InvalidDataException("gross is a required property for Total and cannot be null");
            }
            else
            {
                this.Gross = gross;
            }
            // to ensure "net" is required (not null)
            if (net == null)
            {                
                throw new InvalidDataException("net is a required property for Total and cannot be null");
            }
            else
            {
                this.Net = net;
            }
            // to ensure "vat" is required (not null)
            if (vat == null)
            {                
                throw new InvalidDataException("vat is a required property for Total and cannot be null");
            }
            else
            {
                // The map and the amounts are stored by reference, so the caller's objects are
                // shared with this instance, and later changes to them alter Equals and
                // GetHashCode.
                this.Vat = vat;
            }
            // to ensure "amountDue" is required (not null)
            if (amountDue == null)
            {                
                throw new InvalidDataException("amountDue is a required property for Total and cannot be null");
            }
            else
            {
                this.AmountDue = amountDue;
            }
        }
    
      
        /// <summary>
        /// Gets or Sets Gross
        /// </summary>
        [JsonProperty(PropertyName = "gross")]
        public MonetaryAmount Gross { get; set; }

        /// <summary>
        /// Gets or Sets Net
        /// </summary>
        [JsonProperty(PropertyName = "net")]
        public MonetaryAmount Net { get; set; }

        /// <summary>
        /// Gets or Sets Vat
        /// </summary>
        [JsonProperty(PropertyName = "vat")]
        public Dictionary<string, MonetaryAmount> Vat { get; set; }

        /// <summary>
        /// Gets or Sets AmountDue
        /// </summary>
        [JsonProperty(PropertyName = "amountDue")]
        public MonetaryAmount AmountDue { get; set; }

        /// <summary>
        /// Creates a Total object from an interface object (list item, order, etc)
        /// </summary>
        public static Total FromInterfaceObject(UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // A null shop is logged without a shop argument, since there is none, and causes a
            // throw instead of a null return.
            if(shop == null)
            {
                // The caller-info parameters are filled in at the call site, so this text names
                // the member, file and line that called FromInterfaceObject.
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Receipts.v1.Total.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if(interfaceObject == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                // The shop is non-null here and is attached to the warning.
                Common.Logging.Log.Warning($"Receipts.v1.Total.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            // Any exception in the conversion body is logged with the caller text and becomes a
            // null result, so callers must treat null as failure.
            try
            {
                
                return null;

            }
            catch(Exception ex)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Common.Logging.Log.Warning($"Receipts.v1.Total.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Creates a shop-sepcific interface object (list item, order, etc) from a common Total
        /// </summary>
        public static object ToInterfaceObject(UShop shop, Total total, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Uses the same guard order as FromInterfaceObject: shop first, then the model, each
            // logged and thrown as InvalidDataException.
            if(shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Receipts.v1.Total.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if(total == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "total is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Receipts.v1.Total.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            {
                
                return null;

            }
            catch(Exception ex)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Common.Logging.Log.Warning($"Receipts.v1.Total.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Forwards this instance without caller-info values, so a logged caller names this wrapper
        /// in this file rather than the code that called it.
        /// </summary>
        public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop: shop, total: this);
        
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Total {\n");
            // Each amount is written through its own ToString, and a null amount writes nothing.
            // The Vat line writes the dictionary's own ToString, not its entries.
            sb.Append("  Gross: ").Append(Gross).Append("\n");
            sb.Append("  Net: ").Append(Net).Append("\n");
            sb.Append("  Vat: ").Append(Vat).Append("\n");
            sb.Append("  AmountDue: ").Append(AmountDue).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The JSON keys are gross, net, vat and amountDue, and Newtonsoft.Json writes the
            // string-keyed map as a JSON object whose property names are its keys.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast makes any non-Total argument null, and the typed overload treats null as
            // unequal.
            return this.Equals(input as Total);
        }

        /// <summary>
        /// Returns true if Total instances are equal
        /// </summary>
        /// <param name="input">Instance of Total to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Total input)
        {
            // No == operator is defined here, so this is a reference check for null.
            if (input == null)
                return false;

            // Gross, Net and AmountDue match when they are the same reference or when
            // MonetaryAmount.Equals holds. Vat matches when both maps are the same reference or
            // both null. It also matches when SequenceEqual finds the same number of key-value
            // pairs, equal pair by pair in enumeration order, where a pair is equal when its key
            // and its value compare equal.
            return 
                (
                    this.Gross == input.Gross ||
                    (this.Gross != null &&
                    this.Gross.Equals(input.Gross))
                ) && 
                (
                    this.Net == input.Net ||
                    (this.Net != null &&
                    this.Net.Equals(input.Net))
                ) && 
                (
                    this.Vat == input.Vat ||
                    this.Vat != null &&
                    input.Vat != null &&
                    this.Vat.SequenceEqual(input.Vat)
                ) && 
                (
                    this.AmountDue == input.AmountDue ||
                    (this.AmountDue != null &&
                    this.AmountDue.Equals(input.AmountDue))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Null members are skipped. The map is folded from a seed of 17 over its key-value
                // pairs, so an empty Vat contributes 17. With amount hashes g, n and a, the result
                // is (((41 * 59 + g) * 59 + n) * 59 + 17) * 59 + a, wrapping on overflow.
                int hashCode = 41;
                if (this.Gross != null)
                    hashCode = hashCode * 59 + this.Gross.GetHashCode();
                if (this.Net != null)
                    hashCode = hashCode * 59 + this.Net.GetHashCode();
                if (this.Vat != null)
                    hashCode = hashCode * 59 + this.Vat.Aggregate(17, (h, e) => h * 59 + e.GetHashCode());
                if (this.AmountDue != null)
                    hashCode = hashCode * 59 + this.AmountDue.GetHashCode();
                return hashCode;
            }
        }
    }

}
