/*
 * Holds a second set of receipt totals in the Receipts v1 model with the same four members as
 * Total: gross, net and amount due as MonetaryAmount values plus a string-keyed VAT map of
 * MonetaryAmount, each bound to its JSON key. The constructor refuses null for every member, so
 * each instance it builds starts complete, though the setters can change that. The shop conversion
 * methods check both arguments, log the calling site and throw on null, and they log any exception
 * from their body and return null. Equality and the hash code cover all four members in one order,
 * and the VAT map is compared and hashed entry by entry.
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
    public class Total1 :  IEquatable<Total1>
    {
        /// <summary>
        /// Each parameter defaults to null, so a call that omits one throws InvalidDataException.
        /// Gross is checked first, then net, vat and amountDue, and construction stops at the first
        /// null. An empty VAT map passes.
        /// </summary>
        public Total1(MonetaryAmount gross = default(MonetaryAmount), MonetaryAmount net = default(MonetaryAmount), Dictionary<string, MonetaryAmount> vat = default(Dictionary<string, MonetaryAmount>), MonetaryAmount amountDue = default(MonetaryAmount))
        {
            // to ensure "gross" is required (not null)
            if (gross == null)
            {                
                throw new InvalidDataException("gross is a required property for Total1 and cannot be null");
            }
            else
            {
                this.Gross = gross;
            }
            // to ensure "net" is required (not null)
            if (net == null)
            {                
                throw new InvalidDataException("net is a required property for Total1 and cannot be null");
            }
            else
            {
                this.Net = net;
            }
            // to ensure "vat" is required (not null)
            if (vat == null)
            {                
                throw new InvalidDataException("vat is a required property for Total1 and cannot be null");
            }
            else
            {
                // The dictionary is kept by reference rather than copied, so entries the caller
                // adds or removes afterwards change this object's equality and hash code.
                this.Vat = vat;
            }
            // to ensure "amountDue" is required (not null)
            if (amountDue == null)
            {                
                throw new InvalidDataException("amountDue is a required property for Total1 and cannot be null");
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
        /// Creates a Total1 object from an interface object (list item, order, etc)
        /// </summary>
        public static Total1 FromInterfaceObject(UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // With no shop, the warning is logged without a shop argument and InvalidDataException
            // is thrown; no null is returned for bad input.
            if(shop == null)
            {
                // The calling member, file and line come from the caller-info attributes at the
                // call site, so this text points at the code that invoked the conversion.
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Receipts.v1.Total1.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if(interfaceObject == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                // The shop has passed its check, so it travels with the warning.
                Common.Logging.Log.Warning($"Receipts.v1.Total1.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            // Whatever the body throws is logged together with the caller and converted into a
            // null return, so callers must treat null as failure.
            try
            {
                
                return null;

            }
            catch(Exception ex)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Common.Logging.Log.Warning($"Receipts.v1.Total1.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Creates a shop-sepcific interface object (list item, order, etc) from a common Total1
        /// </summary>
        public static object ToInterfaceObject(UShop shop, Total1 total1, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Uses the same guards in the same order as FromInterfaceObject: the shop first, then
            // the model, each logged before InvalidDataException is thrown.
            if(shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Receipts.v1.Total1.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if(total1 == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "total1 is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Receipts.v1.Total1.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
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
                Common.Logging.Log.Warning($"Receipts.v1.Total1.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Hands this instance to the static method without caller-info values, so any logged
        /// caller names this wrapper rather than the code that called it.
        /// </summary>
        public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop: shop, total1: this);
        
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Total1 {\n");
            // Amounts are written through their own ToString, and a null amount leaves only its
            // label. Vat is written through the dictionary's ToString, not entry by entry.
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
            // The output uses the JsonProperty names gross, net, vat and amountDue, indented, and
            // the map becomes a JSON object keyed by its strings.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A non-Total1 argument turns into null through the as cast and so compares unequal,
            // even when it is a Total with the same values.
            return this.Equals(input as Total1);
        }

        /// <summary>
        /// Returns true if Total1 instances are equal
        /// </summary>
        /// <param name="input">Instance of Total1 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Total1 input)
        {
            // This class has no == operator, so the test is a reference comparison with null.
            if (input == null)
                return false;

            // The three amounts match by reference or by MonetaryAmount.Equals. The VAT maps match
            // when they are one reference or both null, or when they hold the same number of
            // key-value pairs that are equal one by one in enumeration order. The && chain stops
            // at the first mismatch.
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
                // A null member adds nothing, while each present member multiplies the running
                // value by 59 and adds its hash. An empty Vat map folds to its seed of 17, so with
                // only an empty Vat set the result is 41 * 59 + 17 = 2436.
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
