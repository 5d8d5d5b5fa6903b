using System;

using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{
    /// <summary>
    /// Error response for adding a position item to a shipment. It holds a single ErrorDescription
    /// under the JSON key "errors", the same shape as Forbidden.
    /// </summary>
    public class ForbiddenAddPositionItemByShipmentId : IEquatable<ForbiddenAddPositionItemByShipmentId>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ForbiddenAddPositionItemByShipmentId" /> class.
        /// </summary>
        /// <param name="errors">errors.</param>
        public ForbiddenAddPositionItemByShipmentId(ErrorDescription errors = null)
        {

            // The reference is stored as given, not copied. Null is accepted.
            this.Errors = errors;
        }

        /// <summary>
        /// Gets or Sets Errors
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public ErrorDescription Errors { get; set; }

        /// <summary>
        /// Parses object from an interface object passed in as a parameter.
        /// </summary>
        /// <exception cref="InvalidDataException">Thrown when one or more required data elements are missing.</exception>
        /// <param name="shop">required, not null</param>
        /// <param name="interfaceObject">required, not null</param>
        /// <param name="memberName">caller filled</param>
        /// <param name="sourceFilePath">caller filled</param>
        /// <param name="sourceLineNumber">caller filled</param>
        /// <returns>new instance of this class containing parsed data</returns>
        public static ForbiddenAddPositionItemByShipmentId FromInterfaceObject(UShop shop, object interfaceObject,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // ReSharper disable ExplicitCallerInfoArgument
            if (shop == null)
            {
                // Only the file name without extension is used in the caller text, giving
                // "File.Member() on line: N".
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // Shop is null in this branch, so the warning is logged without it.
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByShipmentId.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }

            // Shop is checked first, so when both arguments are null the exception names shop.
            if (interfaceObject == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByShipmentId.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                // WithFallback supplies fixed text in place of the exception message, so the
                // logged reason is never empty.
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByShipmentId.FromInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
            // ReSharper restore ExplicitCallerInfoArgument
        }

        /// <summary>
        /// Parses this object into an empty interface object
        /// </summary>
        /// <exception cref="InvalidDataException">Thrown when one or more required data elements are missing.</exception>
        /// <param name="shop">required, not null</param>
        /// <param name="forbiddenaddpositionitembyshipmentid">required, not null</param>
        /// <param name="memberName">caller filled</param>
        /// <param name="sourceFilePath">caller filled</param>
        /// <param name="sourceLineNumber">caller filled</param>
        /// <returns>interface object</returns>
        public static object ToInterfaceObject(UShop shop, ForbiddenAddPositionItemByShipmentId forbiddenaddpositionitembyshipmentid,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // ReSharper disable ExplicitCallerInfoArgument
            if (shop == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByShipmentId.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }

            // Shop is validated before the instance. When both are null, the message names shop.
            if (forbiddenaddpositionitembyshipmentid == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "forbiddenaddpositionitembyshipmentid is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByShipmentId.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByShipmentId.ToInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
            // ReSharper restore ExplicitCallerInfoArgument
        }

        /// <summary>
        /// Parses this object into an empty interface object
        /// </summary>
        /// <exception cref="InvalidDataException">Thrown when one or more required data elements are missing.</exception>
        /// <param name="shop">required, not null</param>
        /// <returns>interface object</returns>
        public object ToInterfaceObject(UShop shop)
        {
            // This delegates to the static overload, so it has the same null checks. The caller
            // info recorded is this method.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class ForbiddenAddPositionItemByShipmentId {\n");
            // The nested ErrorDescription prints its own multi-line block after the label. A null
            // value appends nothing.
            sb.Append("  Errors: ").Append(this.Errors).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not this exact type becomes null here. A Forbidden with identical
            // content is therefore not equal to this class.
            return this.Equals(input as ForbiddenAddPositionItemByShipmentId);
        }

        /// <summary>
        /// Returns true if ForbiddenAddPositionItemByShipmentId instances are equal
        /// </summary>
        /// <param name="input">Instance of ForbiddenAddPositionItemByShipmentId to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ForbiddenAddPositionItemByShipmentId input)
        {
            if (input == null)
                return false;

            // The comparison delegates to ErrorDescription.Equals across all three fields. A value
            // that is null in both instances counts as equal.
            return
                (
                    this.Errors == input.Errors ||
                    (this.Errors != null && this.Errors.Equals(input.Errors))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // With a nested hash e, the result is 2419 + e. A null value gives 41, and overflow
            // wraps in the default unchecked context.
            int hashCode = 41;
            if (this.Errors != null)
                hashCode = hashCode * 59 + this.Errors.GetHashCode();

            return hashCode;
        }
    }

}
