using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{
    /// <summary>
    /// Conflict reply model used for adding position items by shipment id. It has the same shape
    /// and equality rules as Conflict, with a single optional Errors value.
    /// </summary>
    public class ConflictAddPositionItemByShipmentId :  IEquatable<ConflictAddPositionItemByShipmentId>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="ConflictAddPositionItemByShipmentId" /> class.
        /// </summary>
        /// <param name="errors">Errors.</param> 
        public ConflictAddPositionItemByShipmentId(ErrorDescription errors = null)
        {
            // Null is accepted. "errors" then serializes as null.
            this.Errors = errors;
        }
        
        
        /// <summary>
        /// Gets Errors
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public ErrorDescription Errors { get; set; }
        
        /// <summary>
        /// Returns a ConflictAddPositionItemByShipmentId object from the specified Interface object
        /// </summary>
        /// 
        /// <param name="shop">
        /// <see cref="UShop" /> entity, the shop tied to the marketplace sub-account you want to
        /// operate this request under
        /// </param>
        /// 
        /// <param name="interfaceObject">
        /// The interface object you want to get a ConflictAddPositionItemByShipmentId object from
        /// </param>
        /// 
        /// <returns>The created ConflictAddPositionItemByShipmentId object, null if it fails</returns>
        /// 
        /// <exception cref="InvalidDataException">
        /// Thrown when the shop parameter is null
        /// Thrown when the interfaceObject property is null
        /// </exception>
        /// 
        /// <remarks>
        /// For this function to work, the Interface object needs to have these properties
        /// - Errors
        /// </remarks>
        public static ConflictAddPositionItemByShipmentId FromInterfaceObject(
            UShop shop,
            object interfaceObject,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The shop is checked before the interface object, so every later warning can include
            // the shop.
            if (shop == null)
            {
                // The caller text comes from compiler-supplied caller info. Example: "Worker.Run()
                // on line: 17".
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // The shop cannot be passed here because it is the null argument being reported.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByShipmentId.FromInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}"
                );

                // The warning is logged before the throw, so the location survives even if the
                // exception is swallowed.
                throw new InvalidDataException(
                    Message
                );
            }

            // A null interface object is a caller error and throws. It is not reported through a
            // null return.
            if (interfaceObject == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message = 
                    "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                
                // The shop is non-null at this point, so it is included with the warning.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByShipmentId.FromInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}",
                    shop
                );

                throw new InvalidDataException(
                    Message
                );
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                // Exceptions raised in the try block are logged here and reported as null, so
                // callers must null-check the result.
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // WithFallback supplies placeholder text when the exception message is empty.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByShipmentId.FromInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{Caller}",
                    shop
                );

                return null;
            }
        }

        /// <summary>
        /// Converts a <see cref="ConflictAddPositionItemByShipmentId"/> to its interface representation
        /// </summary>
        /// 
        /// <param name="shop">
        /// <see cref="UShop" /> entity, the shop tied to the marketplace sub-account you want to
        /// operate this request under
        /// </param>
        /// 
        /// <param name="conflictaddpositionitembyshipmentid">
        /// The <see cref="ConflictAddPositionItemByShipmentId"/> to convert
        /// </param>
        /// 
        /// <returns>The interface representation of a <see cref="ConflictAddPositionItemByShipmentId"/> object</returns>
        /// 
        /// <exception cref="InvalidDataException">
        /// Thrown when the shop property is null
        /// Thrown when the ConflictAddPositionItemByShipmentId object passed is null
        /// </exception>
        /// 
        public static object ToInterfaceObject(
            UShop shop,
            ConflictAddPositionItemByShipmentId conflictaddpositionitembyshipmentid,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Arguments are checked in a fixed order: shop, then the object to convert.
            if (shop == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "shop is a required parameter for ToInterfaceObject() and cannot be null";

                // No shop argument is passed because the shop is the missing value.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByShipmentId.ToInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}"
                );

                throw new InvalidDataException(
                    Message
                );
            }

            // A null model to convert is an argument error and throws InvalidDataException.
            if (conflictaddpositionitembyshipmentid == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "conflictaddpositionitembyshipmentid is a required parameter for ToInterfaceObject() and cannot be null";

                // The shop is available here and is passed along for the log entry.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByShipmentId.ToInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}",
                    shop
                );

                throw new InvalidDataException(
                    Message
                );
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // A failed conversion is logged and returns null rather than propagating.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByShipmentId.ToInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{Caller}",
                    shop
                );

                return null;
            }
        }

        /// <param name="shop">
        /// <see cref="UShop" /> entity, the shop tied to the marketplace sub-account you want to
        /// operate this request under
        /// </param>
        /// 
        /// <returns>An object that represents this as an interface object</returns>
        public object ToInterfaceObject(UShop shop)
        {
            // Caller info is filled by the compiler at this call, so logs name this method as the
            // caller.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ConflictAddPositionItemByShipmentId {\n");
            // A null Errors prints as an empty value after "  Errors: ".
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
            // Keys follow JsonProperty, giving lowercase "errors". The output is indented.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Non-matching types become null through "as" and therefore compare unequal.
            return this.Equals(input as ConflictAddPositionItemByShipmentId);
        }

        /// <summary>
        /// Returns true if ConflictAddPositionItemByShipmentId instances are equal
        /// </summary>
        /// <param name="input">Instance of ConflictAddPositionItemByShipmentId to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ConflictAddPositionItemByShipmentId input)
        {
            if (input == null)
                return false;

            // Equal when Errors is the same reference, both are null, or Errors.Equals returns
            // true.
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
            // Wrapping on overflow is intended. Unchecked prevents an OverflowException in checked
            // builds.
            unchecked // Overflow is fine, just wrap
            {
                // Seed 41, factor 59: a null Errors gives 41, otherwise 2419 plus the hash of
                // Errors.
                int hashCode = 41;
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.GetHashCode();
                return hashCode;
            }
        }
    }
}
