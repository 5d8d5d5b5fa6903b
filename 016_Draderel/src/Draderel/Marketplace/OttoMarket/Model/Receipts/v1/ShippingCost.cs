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
    public class ShippingCost : IEquatable<ShippingCost>
    {
      

        /// <summary>
        /// Initializes a new instance of the <see cref="ShippingCost" /> class.
        /// </summary>
        /// <param name="deliveryFeeStandard">deliveryFeeStandard (required).</param>
        /// <param name="deliveryFeeFreightSurcharge">deliveryFeeFreightSurcharge (required).</param>
        public ShippingCost(ShippingFee deliveryFeeStandard = default(ShippingFee), ShippingFee deliveryFeeFreightSurcharge = default(ShippingFee))
        {
            // to ensure "deliveryFeeStandard" is required (not null)
            if (deliveryFeeStandard == null)
            {
                // Throwing here rather than assigning means a constructed instance always starts
                // with both fees set. Newtonsoft.Json has no parameterless constructor to use, so
                // it builds objects through this one. A JSON document missing either key therefore
                // also ends up here and fails to deserialize.
                throw new InvalidDataException("deliveryFeeStandard is a required property for ShippingCost and cannot be null");
            }
            else
            {
                // The properties keep public setters, so this non-null rule holds only at
                // construction. Later code may still set either fee to null, which is why Equals,
                // GetHashCode and ToString all allow for null.
                this.DeliveryFeeStandard = deliveryFeeStandard;
            }
            // to ensure "deliveryFeeFreightSurcharge" is required (not null)
            if (deliveryFeeFreightSurcharge == null)
            {
                // The standard fee is checked first, so when both arguments are null the message
                // names deliveryFeeStandard, not this one.
                throw new InvalidDataException("deliveryFeeFreightSurcharge is a required property for ShippingCost and cannot be null");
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
        public ShippingFee DeliveryFeeStandard { get; set; }

        /// <summary>
        /// Gets or Sets DeliveryFeeFreightSurcharge
        /// </summary>
        [JsonProperty(PropertyName = "deliveryFeeFreightSurcharge")]
        public ShippingFee DeliveryFeeFreightSurcharge { get; set; }
        /// <summary>
        /// Returns a ShippingCost instance based on an interface object
        /// </summary>
        /// <param name="shop">An instance of the Unicorn .NET API for nShop used for various functions such as stetting reference indeifiers based on the current database server configuration</param>
        /// <param name="interfaceObject">An instance of ShippingCost</param>
        /// <param name="memberName">Unknown (automatic)</param>
        /// <param name="sourceFilePath">Unknown (automatic)</param>
        /// <param name="sourceLineNumber">Unknown (automatic)</param>
        /// <returns>An instance of ShippingCost populated from the interface object</returns>
        public static ShippingCost FromInterfaceObject(global::Draderel.Common.Database.Unicorn.UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Both null checks run before the try block. A missing argument therefore always
            // throws to the caller and is never turned into a null return.
            if (shop == null)
            {
                // The compiler fills the caller attributes from the call site. The file path is
                // the full build-time path, so only the bare file name is kept to shorten the log
                // text.
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // The shop is null on this branch, so the warning is logged without it, unlike the
                // other warnings in this method.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost.FromInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}");
                throw new InvalidDataException(warningMessage);
            }
            // This check runs only after shop is known to be non-null, so the warning below can
            // pass the shop to the logger.
            if (interfaceObject == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost.FromInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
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
                // WithFallback supplies readable text when the exception message is empty, so the
                // log entry always carries a message line.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost.FromInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
                // Any exception raised inside the try block is logged with the caller location and
                // then swallowed. Callers must treat null as a possible result.
                return null;
            }
          
        }
        /// <summary>
        /// Returns an interface object based on a ShippingCost instance
        /// </summary>
        /// <param name="shop">An instance of the Unicorn .NET API for nShop used for various functions such as stetting reference indeifiers based on the current database server configuration</param>
        /// <param name="shippingcost">An instance of ShippingCost</param>
        /// <param name="memberName">Unknown (automatic)</param>
        /// <param name="sourceFilePath">Unknown (automatic)</param>
        /// <param name="sourceLineNumber">Unknown (automatic)</param>
        /// <returns>An interface object populated from an instance of ShippingCost</returns>
        public static object ToInterfaceObject(global::Draderel.Common.Database.Unicorn.UShop shop, ShippingCost shippingcost, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // The same argument order as FromInterfaceObject applies: shop first, then the
            // instance. Either null throws InvalidDataException after a warning is logged.
            if (shop == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                // No shop is passed to the logger here because it is the value that was found to
                // be null.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost.ToInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}");
                throw new InvalidDataException(warningMessage);
            }
            if (shippingcost == null)
            {
                string callerFile = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                string callerSourceLocation = $"{callerFile}.{memberName}() on line: {sourceLineNumber}";
                string warningMessage = "shippingcost is a required parameter for ToInterfaceObject() and cannot be null";
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost.ToInterfaceObject():\r\n{warningMessage}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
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
                // As in FromInterfaceObject, a failure inside the try block is logged and null is
                // returned rather than the exception being rethrown.
                global::Draderel.Common.Logging.Log.Warning($"Receipts.v1.ShippingCost.ToInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerSourceLocation}", shop);
                return null;
            }
          
        }
        /// <summary>
        /// This wrapper calls the static overload from its own body. The caller attributes
        /// therefore record this method and file, not the code that called the wrapper.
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
            sb.Append("class ShippingCost {\n");
            // StringBuilder.Append(object) writes nothing for null, so a fee cleared through its
            // setter shows as an empty value rather than throwing.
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
            // Newtonsoft.Json writes the JsonProperty names, camelCase keys such as
            // "deliveryFeeStandard", with nested fees expanded. Null properties are written as
            // JSON null under the default settings.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast yields null for any other type, including ShippingCost1 with the same
            // content. Such objects never compare equal to this one.
            return this.Equals(input as ShippingCost);
        }

        /// <summary>
        /// Returns true if ShippingCost instances are equal
        /// </summary>
        /// <param name="input">Instance of ShippingCost to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ShippingCost input)
        {
            // A null argument is unequal. The checks below never read members of a null input.
            if (input == null)
                return false;

            // Each fee matches if both references are the same (including both null) or if
            // ShippingFee.Equals reports them equal. The equality is by value through the nested
            // fees, not by reference.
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
            // Null fees are skipped so the hash agrees with Equals, where two null fees match.
            // With both fees null the hash is 41.
            int hashCode = 41;
            if (this.DeliveryFeeStandard != null)
            {
                // With a standard fee hashing to h1 and a surcharge hashing to h2, the result is
                // (41*59 + h1)*59 + h2 = 142721 + 59*h1 + h2. This wraps silently in C#'s default
                // unchecked int arithmetic.
                hashCode = (hashCode * 59) + this.DeliveryFeeStandard.GetHashCode();
            }

            if (this.DeliveryFeeFreightSurcharge != null)
            {
                hashCode = (hashCode * 59) + this.DeliveryFeeFreightSurcharge.GetHashCode();
            }
            // The value derives from settable properties. Changing a fee after the object is
            // placed in a hash-based collection moves it to a different bucket.
            return hashCode;
        }
    }
}
