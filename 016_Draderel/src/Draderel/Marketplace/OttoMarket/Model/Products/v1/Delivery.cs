/*
 * Describes a delivery as a type chosen from a fixed set of string-coded kinds, plus a delivery
 * time that must be supplied at construction. Json.NET maps the properties to "type" and
 * "deliveryTime" and writes the enum by its EnumMember text. The static FromInterfaceObject and
 * ToInterfaceObject check the shop and then their input. Each failed check logs a warning with the
 * caller location and throws InvalidDataException. The instance ToInterfaceObject forwards to the
 * static one. Equals and GetHashCode compare the type and the delivery time by value.
 */
namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    using System;
    using System.Linq;
    using System.Text;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.IO;

    using Draderel.Common.Logging;
    using Draderel.Common.Database.Unicorn;

    public class Delivery : IEquatable<Delivery>
    {
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public TypeEnum Type { get; set; }

        /// <summary>
        /// Defines Type
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum TypeEnum
        {
            /// <summary>
            /// Enum PARCEL for value: PARCEL
            /// </summary>
            [EnumMember(Value = "PARCEL")]
            PARCEL = 1,

            /// <summary>
            /// Enum FORWARDERPREFERREDLOCATION for value: FORWARDER_PREFERREDLOCATION
            /// </summary>
            [EnumMember(Value = "FORWARDER_PREFERREDLOCATION")]
            FORWARDERPREFERREDLOCATION = 2,

            /// <summary>
            /// Enum FORWARDERCURBSIDE for value: FORWARDER_CURBSIDE
            /// </summary>
            [EnumMember(Value = "FORWARDER_CURBSIDE")]
            FORWARDERCURBSIDE = 3,

            /// <summary>
            /// Enum UNKNOWN for value: UNKNOWN
            /// </summary>
            [EnumMember(Value = "UNKNOWN")]
            UNKNOWN = 4
        }


        /// <summary>
        /// Type defaults to default(TypeEnum), which is 0 and matches none of the named members
        /// because they start at 1, so omitting it leaves an unnamed value rather than PARCEL.
        /// Delivery has no parameterless constructor, so Json.NET builds it through this one, and
        /// JSON without deliveryTime reaches the null check and throws.
        /// </summary>
        public Delivery(TypeEnum type = default, int? deliveryTime = default)
        {
            this.Type = type;
            // to ensure "deliveryTime" is required (not null)
            if (deliveryTime == null)
            {
                throw new InvalidDataException("deliveryTime is a required property for Delivery and cannot be null");
            }
            else
            {
                // Only the constructor enforces the value. The public setter still accepts null
                // afterwards, and Equals and GetHashCode handle that case.
                this.DeliveryTime = deliveryTime;
            }
        }


        /// <summary>
        /// Gets or Sets DeliveryTime
        /// </summary>
        [JsonProperty(PropertyName = "deliveryTime")]
        public int? DeliveryTime { get; set; }

        /// <summary>
        /// Arguments are checked in order, shop first, so a call with both null reports only the
        /// shop. The Caller parameters let the warning name the calling member, file and line.
        /// </summary>
        public static Delivery FromInterfaceObject( UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0 )
        {
            if( shop == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"shop is a required parameter for FromInterfaceObject() and cannot be null";

                // No shop is passed to this warning because the shop is the null value being
                // reported; the later warnings pass it along.
                Log.Warning( $"Products.v1.Delivery.FromInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}" );
                throw new InvalidDataException( logMessage );
            }

            if( interfaceObject == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.Delivery.FromInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}", shop );
                throw new InvalidDataException( logMessage );
            }

            try
            {
                return null;
            }
            catch( Exception ex )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // An exception thrown inside the try is logged with the shop and the caller
                // location and does not reach the caller. '[no exception message]' is handed to
                // WithFallback for the message text.
                Log.Warning( $"Products.v1.Delivery.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop );

                return null;
            }
        }

        /// <summary>
        /// Repeats FromInterfaceObject's checks, for the shop and then the Delivery to convert.
        /// Each failure is logged and thrown as InvalidDataException.
        /// </summary>
        public static object ToInterfaceObject( UShop shop, Delivery delivery, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0 )
        {
            if( shop == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.Delivery.ToInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}" );
                throw new InvalidDataException( logMessage );
            }

            if( delivery == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"delivery is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.Delivery.ToInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}", shop );
                throw new InvalidDataException( logMessage );
            }

            try
            {
                return null;
            }
            catch( Exception ex )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                Log.Warning( $"Products.v1.Delivery.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop );

                return null;
            }
        }

        /// <summary>
        /// Calls the static overload without caller arguments, so any warning logged there names
        /// this wrapper as the caller.
        /// </summary>
        public object ToInterfaceObject( UShop shop )
        {
            return ToInterfaceObject( shop, this );
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Delivery {\n");
            // Type prints by its C# member name, such as FORWARDERCURBSIDE, rather than its
            // EnumMember text. A null DeliveryTime prints as nothing.
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  DeliveryTime: ").Append(DeliveryTime).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

       /// <summary>
       /// Returns the JSON string presentation of the object
       /// </summary>
       /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET writes Type through StringEnumConverter, so FORWARDERCURBSIDE comes out as
            // "FORWARDER_CURBSIDE".
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as Delivery);
        }

        /// <summary>
        /// Returns true if Delivery instances are equal
        /// </summary>
        /// <param name="input">Instance of Delivery to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Delivery input)
        {
            if (input == null)
                return false;

            // The == tests decide both parts, and the Equals fallbacks give the same answer. A
            // DeliveryTime of 3 against 3 matches, null against null matches through lifted ==,
            // and null against 3 does not.
            return 
                (
                    this.Type == input.Type ||
                    this.Type.Equals(input.Type)
                ) && 
                (
                    this.DeliveryTime == input.DeliveryTime ||
                    this.DeliveryTime != null &&
                    this.DeliveryTime.Equals(input.DeliveryTime)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // An int-based enum and an int each hash to their own value. So PARCEL (1) with
                // DeliveryTime 2 gives (41*59+1)*59+2 = 142782, and a null DeliveryTime leaves
                // 2420.
                int hashCode = 41;
                // Suitable nullity checks etc, of course :)
                    hashCode = hashCode * 59 + this.Type.GetHashCode();
                if (this.DeliveryTime != null)
                    hashCode = hashCode * 59 + this.DeliveryTime.GetHashCode();
                return hashCode;
            }
        }
    }
}
