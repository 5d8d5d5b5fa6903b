using System;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Draderel.Common.Logging;
using Draderel.Marketplace.OttoMarket.Model.Shipments.v1;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Marketplace.OttoMarket;
using Draderel.Marketplace;
using UShop = Draderel.Common.Database.Unicorn.UShop;
using IO = System.IO;


namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{
    /// <summary>
    /// Error reply for adding position items by shipment id. Same shape and behaviour as
    /// BadRequest, but a separate type, so the two never compare equal.
    /// </summary>
    public class BadRequestAddPositionItemByShipmentId :  IEquatable<BadRequestAddPositionItemByShipmentId>
    {

        
        [JsonProperty(PropertyName = "errors")]
        public ErrorDescription Errors { get; set; }
        
        /// <summary>
        /// Null is allowed, so Errors may stay unset.
        /// </summary>
        public BadRequestAddPositionItemByShipmentId(ErrorDescription errors = null)
        {
          this.Errors = errors;
        }

        /// <summary>
        /// Creates a BadRequestAddPositionItemByShipmentId from an interface object of this type. No mapping exists yet, so null is returned.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <param name="interfaceObject">The supplied interface object. Must be of the correct type.</param>
        /// <param name="memberName">The name of the calling method. Optional.</param>
        /// <param name="sourceFilePath">The path and filename of the calling file. Optional.</param>
        /// <param name="sourceLineNumber">The line number of the called statement. Optional.</param>
        /// <returns>Always null.</returns>
        public static BadRequestAddPositionItemByShipmentId FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // A null shop is checked before interfaceObject and logged without a shop context.
            if (shop == null)
            {
                // The caller info is built from compiler-supplied values, for example "Sync.Run()
                // on line: 10".
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"shop is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByShipmentId.FromInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}");
                throw new InvalidDataException(exceptionMessage);
            }

            // Only null is rejected; the object's type is not checked.
            if (interfaceObject == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                // This warning is attached to the shop, which is known to be non-null here.
                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByShipmentId.FromInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                throw new InvalidDataException(exceptionMessage);
            }

            // The result is null on every non-throwing path, so callers must handle null.
            try
            {
                return null;
            }
            catch (System.Exception ex)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // An empty exception message is logged as "[no exception message]".
                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByShipmentId.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts the supplied BadRequestAddPositionItemByShipmentId to its interface object. No mapping exists yet, so null is returned.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <param name="badrequestaddpositionitembyshipmentid">The supplied BadRequestAddPositionItemByShipmentId instance.</param>
        /// <param name="memberName">The name of the calling method. Optional.</param>
        /// <param name="sourceFilePath">The path and filename of the calling file. Optional.</param>
        /// <param name="sourceLineNumber">The line number of the called statement. Optional.</param>
        /// <returns>Always null.</returns>
        public static object ToInterfaceObject(UShop shop, BadRequestAddPositionItemByShipmentId badrequestaddpositionitembyshipmentid, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Guard order matters: with both arguments null, the shop error is the one thrown.
            if (shop == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByShipmentId.ToInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}");
                throw new InvalidDataException(exceptionMessage);
            }

            // The parameter name appears lower-cased as it stands in the exception message.
            if (badrequestaddpositionitembyshipmentid == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"badrequestaddpositionitembyshipmentid is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByShipmentId.ToInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                throw new InvalidDataException(exceptionMessage);
            }

            try
            {
                // A valid instance still produces null.
                return null;
            }
            catch (System.Exception ex)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByShipmentId.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts this BadRequestAddPositionItemByShipmentId to its interface object.
        /// This is a convenience method that invokes <see cref="ToInterfaceObject(UShop, BadRequestAddPositionItemByShipmentId, string, string, int)"/>.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <returns>Always null.</returns>
        public object ToInterfaceObject(UShop shop)
        {
            // The caller info passed on points at this wrapper.
            return ToInterfaceObject(shop, this);
        }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class BadRequestAddPositionItemByShipmentId {\n");
            // Null Errors prints as an empty value after the label.
            sb.Append("  Errors: ").Append(Errors).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The JSON output is indented and uses the "errors" key from the JsonProperty
            // attribute.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Because of "as", a BadRequest with the same Errors is still unequal.
            return this.Equals(input as BadRequestAddPositionItemByShipmentId);
        }

        /// <summary>
        /// Returns true if BadRequestAddPositionItemByShipmentId instances are equal
        /// </summary>
        /// <param name="input">Instance of BadRequestAddPositionItemByShipmentId to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(BadRequestAddPositionItemByShipmentId input)
        {
            if (input == null)
                return false;

            // Two null Errors count as equal; otherwise the result rests on
            // ErrorDescription.Equals.
            return 
                (
                    this.Errors == input.Errors ||
                    (this.Errors != null &&
                    this.Errors.Equals(input.Errors))
                );
        }


        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Overflow wraps on purpose. With null Errors the hash is 41, the same as for any
            // other empty instance.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // This hashes the same single field that Equals compares, which keeps the two
                // consistent.
                if (this.Errors != null)
                    hashCode = (hashCode * 59) + this.Errors.GetHashCode();
                return hashCode;
            }
        }

    }
}
