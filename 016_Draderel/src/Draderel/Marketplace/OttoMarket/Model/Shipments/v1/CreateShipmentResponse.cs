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
    /// Response model for creating a shipment. Its only content is the shipment id; a null id is
    /// allowed and is kept as null.
    /// </summary>
    public class CreateShipmentResponse : IEquatable<CreateShipmentResponse>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateShipmentResponse" /> class.
        /// </summary>
        /// <param name="shipmentId">    (optional).</param>
        public CreateShipmentResponse(string shipmentId = null)
        {

            // No check is made here, so a null or empty id is stored unchanged and later reaches
            // ToString, ToJson, Equals and GetHashCode as it is.
            this.ShipmentId = shipmentId;
        }

        /// <summary>
        /// Gets or Sets ShipmentId
        /// </summary>
        [JsonProperty(PropertyName = "shipmentId")]
        public string ShipmentId { get; set; }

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
        public static CreateShipmentResponse FromInterfaceObject(UShop shop, object interfaceObject,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // ReSharper disable ExplicitCallerInfoArgument
            if (shop == null)
            {
                // Only the file name without extension goes into the caller text, so a caller in
                // "C:\src\Foo.cs" calling from Run on line 12 is logged as "Foo.Run() on line:
                // 12". The values come from the caller-info attributes unless the caller passes
                // them explicitly.
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // The shop overload of Log.Warning is not used in this branch because shop is the
                // null value being reported.
                Log.Warning("Shipments.v1.CreateShipmentResponse.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }

            // Shop is checked before interfaceObject. When both are null, the exception therefore
            // names shop.
            if (interfaceObject == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                // From this point on, shop is known to be non-null, so it is passed to the logger
                // with the warning.
                Log.Warning("Shipments.v1.CreateShipmentResponse.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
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
                // warning line is never left without a reason.
                Log.Warning("Shipments.v1.CreateShipmentResponse.FromInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
            // ReSharper restore ExplicitCallerInfoArgument
        }

        /// <summary>
        /// Parses this object into an empty interface object
        /// </summary>
        /// <exception cref="InvalidDataException">Thrown when one or more required data elements are missing.</exception>
        /// <param name="shop">required, not null</param>
        /// <param name="createshipmentresponse">required, not null</param>
        /// <param name="memberName">caller filled</param>
        /// <param name="sourceFilePath">caller filled</param>
        /// <param name="sourceLineNumber">caller filled</param>
        /// <returns>interface object</returns>
        public static object ToInterfaceObject(UShop shop, CreateShipmentResponse createshipmentresponse,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // ReSharper disable ExplicitCallerInfoArgument
            if (shop == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.CreateShipmentResponse.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }

            // Shop is validated before the instance. When both are null, the message names shop.
            if (createshipmentresponse == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "createshipmentresponse is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.CreateShipmentResponse.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.CreateShipmentResponse.ToInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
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
            // This goes through the static overload, so it has the same null checks and logging.
            // The caller info recorded is this method, not the code that called it.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class CreateShipmentResponse {\n");
            // A null ShipmentId appends nothing, so the output shows "  ShipmentId: " followed by
            // an empty value.
            sb.Append("  ShipmentId: ").Append(ShipmentId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft serializes through the JsonProperty names, so the key is "shipmentId". A
            // null id is written as null unless serializer settings say otherwise.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast gives null for any other type, and the typed Equals returns false for
            // null. So objects of a different type are never equal.
            return this.Equals(input as CreateShipmentResponse);
        }

        /// <summary>
        /// Returns true if CreateShipmentResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of CreateShipmentResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CreateShipmentResponse input)
        {
            if (input == null)
                return false;

            // Two instances whose ShipmentId is null in both count as equal. The comparison is
            // ordinal and case-sensitive.
            return
                (
                    this.ShipmentId == input.ShipmentId ||
                    (this.ShipmentId != null && this.ShipmentId.Equals(input.ShipmentId))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // With id hash h, the result is 41 * 59 + h = 2419 + h. A null id leaves 41. The
            // arithmetic wraps on overflow in the default unchecked context instead of throwing.
            int hashCode = 41;
            if (this.ShipmentId != null)
                hashCode = hashCode * 59 + this.ShipmentId.GetHashCode();

            return hashCode;
        }
    }

}
