using System;
using System.Linq;
using System.IO;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model.Receipts.v1
{ 
    /// <summary>
    /// Shipping fees that the customer has to pay (no VAT, no freight surcharges inc.)
    /// </summary>
    public class ShippingCost1 : IEquatable<ShippingCost1>
    {
      

        /// <summary>
        /// Initializes a new instance of the <see cref="ShippingCost1" /> class.
        /// </summary>
        /// <param name="deliveryFeeStandard">deliveryFeeStandard (required).</param>
        /// <param name="deliveryFeeFreightSurcharge">deliveryFeeFreightSurcharge (required).</param>
        public ShippingCost1(ShippingFee1 deliveryFeeStandard = default(ShippingFee1), ShippingFee1 deliveryFeeFreightSurcharge = default(ShippingFee1))
        {
            // to ensure "deliveryFeeStandard" is required (not null)
            if (deliveryFeeStandard == null)
            {
                // Throwing here means a constructed instance always starts with both fees set.
                // Newtonsoft.Json has only this constructor to build the object, so JSON lacking
                // either key also fails here with InvalidDataException.
                throw new InvalidDataException("deliveryFeeStandard is a required property for ShippingCost1 and cannot be null");
            }
            else
            {
                // The setters stay public, so this guarantee holds only at construction. Equals,
                // GetHashCode and ToString therefore still allow for null fees.
                this.DeliveryFeeStandard = deliveryFeeStandard;
            }
            // to ensure "deliveryFeeFreightSurcharge" is required (not null)
            if (deliveryFeeFreightSurcharge == null)
            {
                // The standard fee is checked first. If both arguments are null, the message
                // reports deliveryFeeStandard.
                throw new InvalidDataException("deliveryFeeFreightSurcharge is a required property for ShippingCost1 and cannot be null");
            }
            else
            {
                this.DeliveryFeeFreightSurcharge = deliveryFeeFreightSurcharge;
            }
        }
        
        /// <summary>
        /// Gets or Sets DeliveryFeeStandard
        /// </summary>
        [JsonProperty(PropertyName = "deliveryFeeStandard")]
        public ShippingFee1 DeliveryFeeStandard { get; set; }

        /// <summary>
        /// Gets or Sets DeliveryFeeFreightSurcharge
        /// </summary>
        [JsonProperty(PropertyName = "deliveryFeeFreightSurcharge")]
        public ShippingFee1 DeliveryFeeFreightSurcharge { get; set; }
        /// <summary>
        /// Returns a ShippingCost1 instance based on an interface object
        /// </summary>
        /// <param name="shop">An instance of the Unicorn .NET API for nShop used for various functions such as stetting reference indeifiers based on the current database server configuration</param>
        /// <param name="interfaceObject">An instance of ShippingCost1</param>
        /// <param name="memberName">Unknown (automatic)</param>
        /// <param name="sourceFilePath">Unknown (automatic)</param>
        /// <param name="sourceLineNumber">Unknown (automatic)</param>
        /// <returns>An instance of ShippingCost1 populated from the interface object</returns>
        public static ShippingCost1 FromInterfaceObject(global::Draderel.Common.Database.Unicorn.UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Argument checks sit outside the try block. A null shop or a null interface object
            // always throws to the caller instead of producing a null return.
            if (shop == null)
            {
                // Caller attributes are filled in by the compiler at the call site. Only the bare
                // file name is kept from the full build-time path to keep the log short.
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // The shop is null on this branch, so it is not handed to the logger, unlike the
                // other warnings here.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost1.FromInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}");
                throw new InvalidDataException(warningMessage);
            }
            // This runs only once shop is known to be non-null, so the shop can be passed along
            // with the warning.
            if (interfaceObject == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost1.FromInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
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
                // WithFallback substitutes placeholder text when the exception message is empty,
                // so the log always has a message line.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost1.FromInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
                // Exceptions inside the try block are logged with the caller location and
                // swallowed. Callers must be ready for a null result.
                return null;
            }
          
        }
        /// <summary>
        /// Returns an interface object based on a ShippingCost1 instance
        /// </summary>
        /// <param name="shop">An instance of the Unicorn .NET API for nShop used for various functions such as stetting reference indeifiers based on the current database server configuration</param>
        /// <param name="shippingcost1">An instance of ShippingCost1</param>
        /// <param name="memberName">Unknown (automatic)</param>
        /// <param name="sourceFilePath">Unknown (automatic)</param>
        /// <param name="sourceLineNumber">Unknown (automatic)</param>
        /// <returns>An interface object populated from an instance of ShippingCost1</returns>
        public static object ToInterfaceObject(global::Draderel.Common.Database.Unicorn.UShop shop, ShippingCost1 shippingcost1, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Same order as FromInterfaceObject: shop first, then the instance. Each null throws
            // InvalidDataException after a warning is logged.
            if (shop == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                // No shop is passed to the logger because that argument is the one found to be
                // null.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost1.ToInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}");
                throw new InvalidDataException(warningMessage);
            }
            if (shippingcost1 == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shippingcost1 is a required parameter for ToInterfaceObject() and cannot be null";
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost1.ToInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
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
                // A failure inside the try block is logged and null returned instead of the
                // exception propagating.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost1.ToInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
                return null;
            }
          
        }
        /// <summary>
        /// Because this wrapper makes the call itself, the caller attributes recorded in any
        /// warning point at this method, not at the wrapper's own caller.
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
            sb.Append("class ShippingCost1 {\n");
            // Append(object) writes nothing for a null fee, so a cleared property prints an empty
            // value instead of throwing.
            sb.Append("  DeliveryFeeStandard: ").Append(DeliveryFeeStandard).Append("\n");
            sb.Append("  DeliveryFeeFreightSurcharge: ").Append(DeliveryFeeFreightSurcharge).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Keys come from the JsonProperty names, such as "deliveryFeeFreightSurcharge". Nested
            // fees are expanded, and null properties appear as JSON null with default settings.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast gives null for any other type, so a ShippingCost holding the same fees
            // never equals a ShippingCost1.
            return this.Equals(input as ShippingCost1);
        }

        /// <summary>
        /// Returns true if ShippingCost1 instances are equal
        /// </summary>
        /// <param name="input">Instance of ShippingCost1 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ShippingCost1 input)
        {
            // A null input is unequal and is never dereferenced below.
            if (input == null)
                return false;

            // A fee matches when both references are the same (including both null) or when
            // ShippingFee1.Equals says so. Equality is by value through the nested fees.
            return 
                (
                    this.DeliveryFeeStandard == input.DeliveryFeeStandard ||
                    (this.DeliveryFeeStandard != null &&
                    this.DeliveryFeeStandard.Equals(input.DeliveryFeeStandard))
                ) && 
                (
                    this.DeliveryFeeFreightSurcharge == input.DeliveryFeeFreightSurcharge ||
                    (this.DeliveryFeeFreightSurcharge != null &&
                    this.DeliveryFeeFreightSurcharge.Equals(input.DeliveryFeeFreightSurcharge))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Null fees are skipped, matching Equals where two nulls compare equal. With both fees
            // null the result is 41.
            int hashCode = 41;
            if (this.DeliveryFeeStandard != null)
            {
                // With fee hashes h1 and h2 the result is (41*59 + h1)*59 + h2 = 142721 + 59*h1 +
                // h2, wrapping silently in C#'s default unchecked arithmetic.
                hashCode = (hashCode * 59) + this.DeliveryFeeStandard.GetHashCode();
            }

            if (this.DeliveryFeeFreightSurcharge != null)
            {
                hashCode = (hashCode * 59) + this.DeliveryFeeFreightSurcharge.GetHashCode();
            }
            // The hash depends on settable properties. Changing a fee while the object sits in a
            // hash set or dictionary key leaves it in the wrong bucket.
            return hashCode;
        }
    }
}
