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
    /// Model for the "errors" body of a conflict reply. Two instances are equal when their Errors
    /// values are equal, and both null counts as equal.
    /// </summary>
    public class Conflict :  IEquatable<Conflict>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="Conflict" /> class.
        /// </summary>
        /// <param name="errors">Errors.</param> 
        public Conflict(ErrorDescription errors = null)
        {
            // Null is allowed here. With no errors, the object serializes with "errors" set to
            // null.
            this.Errors = errors;
        }
        
        
        /// <summary>
        /// Gets Errors
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public ErrorDescription Errors { get; set; }
        
        /// <summary>
        /// Returns a Conflict object from the specified Interface object
        /// </summary>
        /// 
        /// <param name="shop">
        /// <see cref="UShop" /> entity, the shop tied to the marketplace sub-account you want to
        /// operate this request under
        /// </param>
        /// 
        /// <param name="interfaceObject">
        /// The interface object you want to get a Conflict object from
        /// </param>
        /// 
        /// <returns>The created Conflict object, null if it fails</returns>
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
        public static Conflict FromInterfaceObject(
            UShop shop,
            object interfaceObject,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The shop check runs first, so the interfaceObject warning below can always pass a
            // non-null shop to the log.
            if (shop == null)
            {
                // Builds the caller text from the compiler-filled caller info, for example
                // "OrderSync.Ship() on line: 42". It is built only on the failure path.
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // No shop is passed to this warning because the shop is the value that is missing.
                Log.Warning(
                    $"Shipments.v1.Conflict.FromInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}"
                );

                // The warning is logged before the throw, so the caller's location is recorded
                // even if the exception is caught and swallowed higher up.
                throw new InvalidDataException(
                    Message
                );
            }

            // Argument failures throw rather than returning null. A null return is kept for
            // failures caught inside the try block.
            if (interfaceObject == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message = 
                    "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                
                // The shop is non-null from here on, so it goes to the log along with the message.
                Log.Warning(
                    $"Shipments.v1.Conflict.FromInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}",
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
                // Caught exceptions are logged with the same caller text and end in a null return.
                // Callers must check the result for null.
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // WithFallback keeps the log line readable when an exception has an empty message.
                Log.Warning(
                    $"Shipments.v1.Conflict.FromInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{Caller}",
                    shop
                );

                return null;
            }
        }

        /// <summary>
        /// Converts a <see cref="Conflict"/> to its interface representation
        /// </summary>
        /// 
        /// <param name="shop">
        /// <see cref="UShop" /> entity, the shop tied to the marketplace sub-account you want to
        /// operate this request under
        /// </param>
        /// 
        /// <param name="conflict">
        /// The <see cref="Conflict"/> to convert
        /// </param>
        /// 
        /// <returns>The interface representation of a <see cref="Conflict"/> object</returns>
        /// 
        /// <exception cref="InvalidDataException">
        /// Thrown when the shop property is null
        /// Thrown when the Conflict object passed is null
        /// </exception>
        /// 
        public static object ToInterfaceObject(
            UShop shop,
            Conflict conflict,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Same guard order as FromInterfaceObject: the shop is checked first, then the object.
            if (shop == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "shop is a required parameter for ToInterfaceObject() and cannot be null";

                // No shop is passed to this warning because the shop is the value that is missing.
                Log.Warning(
                    $"Shipments.v1.Conflict.ToInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}"
                );

                throw new InvalidDataException(
                    Message
                );
            }

            if (conflict == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "conflict is a required parameter for ToInterfaceObject() and cannot be null";

                // The shop is known to be non-null here, so it is attached to the warning.
                Log.Warning(
                    $"Shipments.v1.Conflict.ToInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}",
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

                // Failures inside the try block are logged and turned into a null return instead
                // of being thrown.
                Log.Warning(
                    $"Shipments.v1.Conflict.ToInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{Caller}",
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
            // Passes no caller info, so the compiler fills in this method's name, file and line.
            // Logs from this path point here, not at the outer caller.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Conflict {\n");
            // A null Errors appends nothing, leaving "  Errors: " with an empty value.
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
            // Uses the JsonProperty names, so the output key is "errors", not "Errors".
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast yields null for other types, and the typed Equals returns false for
            // null.
            return this.Equals(input as Conflict);
        }

        /// <summary>
        /// Returns true if Conflict instances are equal
        /// </summary>
        /// <param name="input">Instance of Conflict to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Conflict input)
        {
            if (input == null)
                return false;

            // The reference check covers both-null and same-instance. Otherwise Errors.Equals
            // decides.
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
            // Multiply-and-add may exceed int range. Unchecked lets it wrap instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                // With Errors null the hash stays 41. Otherwise it is 41 * 59 + h = 2419 + h,
                // where h is the hash of Errors.
                int hashCode = 41;
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.GetHashCode();
                return hashCode;
            }
        }
    }
}
