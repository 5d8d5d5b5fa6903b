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
    public class ShippingFee : IEquatable<ShippingFee>
    {
      

        /// <summary>
        /// Initializes a new instance of the <see cref="ShippingFee" /> class.
        /// </summary>
        /// <param name="vatRate">vatRate (required).</param>
        /// <param name="price">price (required).</param>
        public ShippingFee(decimal? vatRate = default(decimal?), MonetaryAmount price = default(MonetaryAmount))
        {
            // to ensure "vatRate" is required (not null)
            if (vatRate == null)
            {
                // VatRate is decimal? so that a missing rate can be detected here. Once
                // constructed, the rate is always present, and a zero rate is accepted as a real
                // value.
                throw new InvalidDataException("vatRate is a required property for ShippingFee and cannot be null");
            }
            else
            {
                // The setters stay public. A later assignment can still clear VatRate or Price,
                // which is why Equals and GetHashCode allow for null.
                this.VatRate = vatRate;
            }
            // to ensure "price" is required (not null)
            if (price == null)
            {
                // The rate is checked before the price. If both are missing, the message names
                // vatRate.
                throw new InvalidDataException("price is a required property for ShippingFee and cannot be null");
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
        /// Returns a ShippingFee instance based on an interface object
        /// </summary>
        /// <param name="shop">An instance of the Unicorn .NET API for nShop used for various functions such as stetting reference indeifiers based on the current database server configuration</param>
        /// <param name="interfaceObject">An instance of ShippingFee</param>
        /// <param name="memberName">Unknown (automatic)</param>
        /// <param name="sourceFilePath">Unknown (automatic)</param>
        /// <param name="sourceLineNumber">Unknown (automatic)</param>
        /// <returns>An instance of ShippingFee populated from the interface object</returns>
        public static ShippingFee FromInterfaceObject(global::Draderel.Common.Database.Unicorn.UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Checks run before the try block. A null shop or a null interface object always
            // throws instead of returning null.
            if (shop == null)
            {
                // Compiler-supplied caller details are cut to the bare file name so the log line
                // stays short.
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // The shop is null here, so it is the one warning in this method logged without
                // it.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee.FromInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}");
                throw new InvalidDataException(warningMessage);
            }
            if (interfaceObject == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee.FromInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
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
                // WithFallback ensures the log line has text even when the exception message is
                // empty.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee.FromInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
                // Exceptions within the try block are logged with the caller location and
                // swallowed. Callers must handle a null result.
                return null;
            }
          
        }
        /// <summary>
        /// Returns an interface object based on a ShippingFee instance
        /// </summary>
        /// <param name="shop">An instance of the Unicorn .NET API for nShop used for various functions such as stetting reference indeifiers based on the current database server configuration</param>
        /// <param name="shippingfee">An instance of ShippingFee</param>
        /// <param name="memberName">Unknown (automatic)</param>
        /// <param name="sourceFilePath">Unknown (automatic)</param>
        /// <param name="sourceLineNumber">Unknown (automatic)</param>
        /// <returns>An interface object populated from an instance of ShippingFee</returns>
        public static object ToInterfaceObject(global::Draderel.Common.Database.Unicorn.UShop shop, ShippingFee shippingfee, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Shop is validated before the fee. Each null throws InvalidDataException after a
            // warning is logged.
            if (shop == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee.ToInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}");
                throw new InvalidDataException(warningMessage);
            }
            if (shippingfee == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shippingfee is a required parameter for ToInterfaceObject() and cannot be null";
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee.ToInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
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
                // A failure inside the try block is logged and turned into a null return rather
                // than rethrown.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingFee.ToInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
                return null;
            }
          
        }
        /// <summary>
        /// The wrapper is the direct caller of the static overload, so the recorded caller location
        /// names this method.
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
            sb.Append("class ShippingFee {\n");
            // A null VatRate or Price appends nothing, so the field prints empty rather than
            // throwing.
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
            // Keys are "vatRate" and "price". VatRate is written as a JSON number, or null if it
            // was cleared after construction.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The cast yields null for other types, so a ShippingFee1 with identical values is
            // never equal to this one.
            return this.Equals(input as ShippingFee);
        }

        /// <summary>
        /// Returns true if ShippingFee instances are equal
        /// </summary>
        /// <param name="input">Instance of ShippingFee to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ShippingFee input)
        {
            if (input == null)
                return false;

            // Rates compare by decimal value, so 19 and 19.00 match. Prices match on identical
            // reference or on MonetaryAmount.Equals.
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
            // A null rate or price is skipped, keeping the hash consistent with Equals where both
            // sides are null. With both null the hash is 41.
            int hashCode = 41;
            if (this.VatRate != null)
            {
                // Decimal hashing ignores trailing zeros, so 19 and 19.00 give the same hash, in
                // line with Equals. With a rate hash r and price hash p the result is (2419 +
                // r)*59 + p, wrapping silently on overflow.
                hashCode = (hashCode * 59) + this.VatRate.GetHashCode();
            }

            if (this.Price != null)
            {
                hashCode = (hashCode * 59) + this.Price.GetHashCode();
            }
            // The hash comes from settable properties. Changing a fee while it is used as a key
            // moves it to another bucket.
            return hashCode;
        }
    }
}
