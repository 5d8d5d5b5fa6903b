using System;
using System.Linq;
using System.IO;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model.Receipts.v1
{ 
    /// <summary>
    /// delivery fee without VAT
    /// </summary>
    public class ShippingFee1 : IEquatable<ShippingFee1>
    {
      

        /// <summary>
        /// Initializes a new instance of the <see cref="ShippingFee1" /> class.
        /// </summary>
        /// <param name="vatRate">vatRate (required).</param>
        /// <param name="price">price (required).</param>
        public ShippingFee1(decimal? vatRate = default(decimal?), MonetaryAmount price = default(MonetaryAmount))
        {
            // to ensure "vatRate" is required (not null)
            if (vatRate == null)
            {
                // VatRate is nullable only so a missing value can be caught here. After
                // construction a rate is always present, and zero is accepted.
                throw new InvalidDataException("vatRate is a required property for ShippingFee1 and cannot be null");
            }
            else
            {
                // Public setters can still clear VatRate or Price later, so Equals and GetHashCode
                // allow for null.
                this.VatRate = vatRate;
            }
            // to ensure "price" is required (not null)
            if (price == null)
            {
                // The rate is checked before the price. When both are missing, the message reports
                // vatRate.
                throw new InvalidDataException("price is a required property for ShippingFee1 and cannot be null");
            }
            else
            {
                this.Price = price;
            }
        }
        
        /// <summary>
        /// Gets or Sets VatRate
        /// </summary>
        [JsonProperty(PropertyName = "vatRate")]
        public decimal? VatRate { get; set; }

        /// <summary>
        /// Gets or Sets Price
        /// </summary>
        [JsonProperty(PropertyName = "price")]
        public MonetaryAmount Price { get; set; }
        /// <summary>
        /// Returns a ShippingFee1 instance based on an interface object
        /// </summary>
        /// <param name="shop">An instance of the Unicorn .NET API for nShop used for various functions such as stetting reference indeifiers based on the current database server configuration</param>
        /// <param name="interfaceObject">An instance of ShippingFee1</param>
        /// <param name="memberName">Unknown (automatic)</param>
        /// <param name="sourceFilePath">Unknown (automatic)</param>
        /// <param name="sourceLineNumber">Unknown (automatic)</param>
        /// <returns>An instance of ShippingFee1 populated from the interface object</returns>
        public static ShippingFee1 FromInterfaceObject(global::Draderel.Common.Database.Unicorn.UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Argument checks sit outside the try block. Null arguments always throw rather than
            // yielding a null return.
            if (shop == null)
            {
                // The compiler supplies the caller details. Only the file name is kept from the
                // full build-time path.
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // The shop is null on this branch, so the warning is logged without it.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee1.FromInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}");
                throw new InvalidDataException(warningMessage);
            }
            if (interfaceObject == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee1.FromInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
                throw new InvalidDataException(warningMessage);
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                // WithFallback gives the log line text even when the exception message is empty.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee1.FromInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
                // Exceptions in the try block are logged and swallowed. Callers must allow for
                // null.
                return null;
            }
          
        }
        /// <summary>
        /// Returns an interface object based on a ShippingFee1 instance
        /// </summary>
        /// <param name="shop">An instance of the Unicorn .NET API for nShop used for various functions such as stetting reference indeifiers based on the current database server configuration</param>
        /// <param name="shippingfee1">An instance of ShippingFee1</param>
        /// <param name="memberName">Unknown (automatic)</param>
        /// <param name="sourceFilePath">Unknown (automatic)</param>
        /// <param name="sourceLineNumber">Unknown (automatic)</param>
        /// <returns>An interface object populated from an instance of ShippingFee1</returns>
        public static object ToInterfaceObject(global::Draderel.Common.Database.Unicorn.UShop shop, ShippingFee1 shippingfee1, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Shop is checked before the fee. Each null logs a warning and throws
            // InvalidDataException.
            if (shop == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee1.ToInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}");
                throw new InvalidDataException(warningMessage);
            }
            if (shippingfee1 == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shippingfee1 is a required parameter for ToInterfaceObject() and cannot be null";
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee1.ToInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
                throw new InvalidDataException(warningMessage);
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                // A failure inside the try block is logged and returned as null instead of
                // propagating.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee1.ToInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
                return null;
            }
          
        }
        /// <summary>
        /// This wrapper makes the call itself, so any warning records this method as the caller.
        /// </summary>
        public object ToInterfaceObject(global::Draderel.Common.Database.Unicorn.UShop shop)
        {
            return ToInterfaceObject(shop, this);
        }
      
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ShippingFee1 {\n");
            // Append(object) adds nothing for null, so a cleared field prints empty.
            sb.Append("  VatRate: ").Append(VatRate).Append("\n");
            sb.Append("  Price: ").Append(Price).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Writes "vatRate" and "price". A rate cleared after construction appears as JSON
            // null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any other type, including ShippingFee with the same values, becomes null through the
            // cast and compares unequal.
            return this.Equals(input as ShippingFee1);
        }

        /// <summary>
        /// Returns true if ShippingFee1 instances are equal
        /// </summary>
        /// <param name="input">Instance of ShippingFee1 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ShippingFee1 input)
        {
            if (input == null)
                return false;

            // Rates compare by decimal value (19 equals 19.00). Prices match on the same reference
            // or on MonetaryAmount.Equals.
            return 
                (
                    this.VatRate == input.VatRate ||
                    (this.VatRate != null &&
                    this.VatRate.Equals(input.VatRate))
                ) && 
                (
                    this.Price == input.Price ||
                    (this.Price != null &&
                    this.Price.Equals(input.Price))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Null members are skipped to stay consistent with Equals. With both members null the
            // hash is 41.
            int hashCode = 41;
            if (this.VatRate != null)
            {
                // With rate hash r and price hash p the result is (2419 + r)*59 + p. Overflow
                // wraps silently under C#'s default unchecked arithmetic.
                hashCode = (hashCode * 59) + this.VatRate.GetHashCode();
            }

            if (this.Price != null)
            {
                hashCode = (hashCode * 59) + this.Price.GetHashCode();
            }
            // The hash depends on mutable properties. Do not change a fee while it is held as a
            // dictionary key.
            return hashCode;
        }
    }
}
