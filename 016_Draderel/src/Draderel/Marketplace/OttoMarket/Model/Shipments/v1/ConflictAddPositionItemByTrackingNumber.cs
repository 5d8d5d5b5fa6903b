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
    /// Conflict reply model used for adding position items by tracking number. It holds one
    /// optional Errors value and compares by value.
    /// </summary>
    public class ConflictAddPositionItemByTrackingNumber :  IEquatable<ConflictAddPositionItemByTrackingNumber>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="ConflictAddPositionItemByTrackingNumber" /> class.
        /// </summary>
        /// <param name="errors">Errors.</param> 
        public ConflictAddPositionItemByTrackingNumber(ErrorDescription errors = null)
        {
            // Errors is optional, and null is stored as given.
            this.Errors = errors;
        }
        
        
        /// <summary>
        /// Gets Errors
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public ErrorDescription Errors { get; set; }
        
        /// <summary>
        /// Returns a ConflictAddPositionItemByTrackingNumber object from the specified Interface object
        /// </summary>
        /// 
        /// <param name="shop">
        /// <see cref="UShop" /> entity, the shop tied to the marketplace sub-account you want to
        /// operate this request under
        /// </param>
        /// 
        /// <param name="interfaceObject">
        /// The interface object you want to get a ConflictAddPositionItemByTrackingNumber object from
        /// </param>
        /// 
        /// <returns>The created ConflictAddPositionItemByTrackingNumber object, null if it fails</returns>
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
        public static ConflictAddPositionItemByTrackingNumber FromInterfaceObject(
            UShop shop,
            object interfaceObject,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The shop guard comes first so that later warnings can always pass a non-null shop.
            if (shop == null)
            {
                // The caller text is assembled from CallerMemberName, CallerFilePath and
                // CallerLineNumber, for example "Sync.Push() on line: 8".
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // The shop is omitted from this warning because it is the null being reported.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByTrackingNumber.FromInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}"
                );

                // The warning is logged before the throw, so the failing call site is recorded.
                throw new InvalidDataException(
                    Message
                );
            }

            // A missing source object throws. Only failures inside the try block produce a null
            // result.
            if (interfaceObject == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message = 
                    "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                
                // The shop is guaranteed non-null here and is logged with the message.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByTrackingNumber.FromInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}",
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
                // Caught exceptions are logged with the caller location and then turned into a
                // null return.
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // WithFallback keeps a placeholder in the log when the exception message is empty.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByTrackingNumber.FromInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{Caller}",
                    shop
                );

                return null;
            }
        }

        /// <summary>
        /// Converts a <see cref="ConflictAddPositionItemByTrackingNumber"/> to its interface representation
        /// </summary>
        /// 
        /// <param name="shop">
        /// <see cref="UShop" /> entity, the shop tied to the marketplace sub-account you want to
        /// operate this request under
        /// </param>
        /// 
        /// <param name="conflictaddpositionitembytrackingnumber">
        /// The <see cref="ConflictAddPositionItemByTrackingNumber"/> to convert
        /// </param>
        /// 
        /// <returns>The interface representation of a <see cref="ConflictAddPositionItemByTrackingNumber"/> object</returns>
        /// 
        /// <exception cref="InvalidDataException">
        /// Thrown when the shop property is null
        /// Thrown when the ConflictAddPositionItemByTrackingNumber object passed is null
        /// </exception>
        /// 
        public static object ToInterfaceObject(
            UShop shop,
            ConflictAddPositionItemByTrackingNumber conflictaddpositionitembytrackingnumber,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The shop is validated before the object to convert, matching FromInterfaceObject.
            if (shop == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "shop is a required parameter for ToInterfaceObject() and cannot be null";

                // No shop is passed because the shop is the missing argument.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByTrackingNumber.ToInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}"
                );

                throw new InvalidDataException(
                    Message
                );
            }

            // A null object to convert is rejected with InvalidDataException.
            if (conflictaddpositionitembytrackingnumber == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "conflictaddpositionitembytrackingnumber is a required parameter for ToInterfaceObject() and cannot be null";

                // The shop is non-null at this point and is included in the warning.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByTrackingNumber.ToInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}",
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

                // A failure inside the try block is logged and returned as null, not thrown.
                Log.Warning(
                    $"Shipments.v1.ConflictAddPositionItemByTrackingNumber.ToInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{Caller}",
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
            // The compiler supplies the caller info at this call, so logs name this wrapper as the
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
            sb.Append("class ConflictAddPositionItemByTrackingNumber {\n");
            // A null Errors leaves the value after "  Errors: " empty.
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
            // Serializes with the JsonProperty names ("errors"), using indented formatting.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Objects of other types cast to null and compare unequal.
            return this.Equals(input as ConflictAddPositionItemByTrackingNumber);
        }

        /// <summary>
        /// Returns true if ConflictAddPositionItemByTrackingNumber instances are equal
        /// </summary>
        /// <param name="input">Instance of ConflictAddPositionItemByTrackingNumber to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ConflictAddPositionItemByTrackingNumber input)
        {
            if (input == null)
                return false;

            // Same reference, or both null, means equal. Otherwise the result of Errors.Equals is
            // used.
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
            // Overflow wraps silently by design inside unchecked.
            unchecked // Overflow is fine, just wrap
            {
                // The hash is 41 when Errors is null, else 41 * 59 + h = 2419 + h.
                int hashCode = 41;
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.GetHashCode();
                return hashCode;
            }
        }
    }
}
