namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Text;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.Runtime.Serialization;
    using Newtonsoft.Json.Linq;
    using System.Runtime.CompilerServices;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Logging;

    /// <summary>
    /// ReturnTrackingKey
    /// </summary>
    public partial class ReturnTrackingKey : IEquatable<ReturnTrackingKey>
    { 
        /// <summary>
        /// Defines Carrier
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum CarrierEnum
        {
            /// <summary>
            /// Enum DHL for value: DHL
            /// </summary>
            [EnumMember(Value = "DHL")]
            DHL = 1,
            
            /// <summary>
            /// Enum GLS for value: GLS
            /// </summary>
            [EnumMember(Value = "GLS")]
            GLS = 2,
            
            /// <summary>
            /// Enum HERMES for value: HERMES
            /// </summary>
            [EnumMember(Value = "HERMES")]
            HERMES = 3,
            
        }
        
        /// <summary>
        /// Gets or Sets Carrier
        /// </summary>
        [JsonProperty(PropertyName = "carrier")]
        public CarrierEnum Carrier { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReturnTrackingKey" /> class.
        /// </summary>
        /// <param name="carrier">carrier (required).</param>
        /// <param name="trackingNumber">Shipment tracking number. (required).</param>
        public ReturnTrackingKey(CarrierEnum carrier = default(CarrierEnum), string trackingNumber = default(string))
        {
            // Carrier is stored without a check. Its default is 0, which is not one of the named
            // members (1 to 3); StringEnumConverter writes a value that has no name as its number.
            this.Carrier = carrier;
            // to ensure "trackingNumber" is required (not null)
            if (trackingNumber == null)
            {
                // Only null is refused here; an empty tracking number is accepted.
                throw new InvalidDataException("trackingNumber is a required property for ReturnTrackingKey and cannot be null");
            }
            else
            {
                // The setter has no check, so TrackingNumber can still be set to null later.
                this.TrackingNumber = trackingNumber;
            }
        }

        /// <summary>
        /// Shipment tracking number.
        /// </summary>
        /// <value>Shipment tracking number.</value>
        [JsonProperty(PropertyName = "trackingNumber")]
        public string TrackingNumber { get; set; }

        //================================================================================================

        #region FromInterfaceObject()

        /// <summary>
        /// FromInterfaceObject() is a wrapper to keep all our FromInterfaceObject messaging in
        /// one place, so if we need to alter the "From" logging, we can do it in one place and
        /// have all messages still include the calling class.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="interfaceObject"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static ReturnTrackingKey FromInterfaceObject(UShop shop, Object interfaceObject
                                                           , [CallerMemberName] string memberName = null
                                                           , [CallerFilePath]   string sourceFilePath = null
                                                           , [CallerLineNumber] int    sourceLineNumber = 0)
        {
            // A null shop is logged without a shop argument and then throws, the same as in the
            // other models.
            if (shop == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.ReturnTrackingKey.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}");
                throw new InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.ReturnTrackingKey.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                ReturnTrackingKey returntrackingkey = null;

                return returntrackingkey;
            }
            catch (Exception ex)
            {
                string frame   = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // An empty exception message is replaced by a fixed placeholder, so the log line
                // always has text.
                string message = ex.Message.WithFallback("[no exception message]");
                Log.Warning($"Shipments.v1.ReturnTrackingKey.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
            }

            // Exceptions are logged and swallowed, so callers must handle a null result.
            return null;
        }

        #endregion // FromInterfaceObject()

        #region ToInterfaceObject()

        /// <summary>
        /// ToInterfaceObject() is a wrapper to keep all our ToInterfaceObject messaging in
        /// one place, so if we need to alter the "To" logging, we can do it in one place and
        /// have all messages still include the calling class.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="returntrackingkey"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static object ToInterfaceObject(UShop shop, ReturnTrackingKey returntrackingkey
                                               , [CallerMemberName] string memberName = null
                                               , [CallerFilePath]   string sourceFilePath = null
                                               , [CallerLineNumber] int    sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.ReturnTrackingKey.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}");
                throw new InvalidDataException(message);
            }
            // A null key is logged together with the shop, then thrown as InvalidDataException.
            if (returntrackingkey == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"returntrackingkey is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.ReturnTrackingKey.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                object result = null;

                return result;
            }
            catch (Exception ex)
            {
                string frame   = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Log.Warning($"Shipments.v1.ReturnTrackingKey.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
            }

            return null;
        }

        /// <summary>
        /// Convenience function
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public object ToInterfaceObject(UShop shop)
        {
            // No caller arguments are passed here, so the logged frame points at this overload.
            return ReturnTrackingKey.ToInterfaceObject(shop, this);
        }

        #endregion // ToInterfaceObject()

        //================================================================================================
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ReturnTrackingKey {\n");
            // The enum is printed by its member name, or by its number if the value has no name.
            sb.Append("  Carrier: ").Append(Carrier).Append("\n");
            sb.Append("  TrackingNumber: ").Append(TrackingNumber).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // StringEnumConverter on CarrierEnum makes Carrier serialize as a string, for example
            // "DHL", not as 1.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ReturnTrackingKey);
        }

        /// <summary>
        /// Returns true if ReturnTrackingKey instances are equal
        /// </summary>
        /// <param name="input">Instance of ReturnTrackingKey to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ReturnTrackingKey input)
        {
            if (input == null)
                return false;

            // Carrier is a value type and is never null, so the == test alone decides that part.
            // TrackingNumber uses ordinal, case-sensitive string equality, so "abc" and "ABC"
            // differ.
            return 
                (
                    this.Carrier == input.Carrier 
                    ||
                    this.Carrier.Equals(input.Carrier)
                ) && 
                (
                    this.TrackingNumber == input.TrackingNumber ||
                    (this.TrackingNumber != null &&
                    this.TrackingNumber.Equals(input.TrackingNumber))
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
                int hashCode = 41;
                // Carrier always adds to the hash. For example, with DHL (1) and no tracking
                // number, the result is 41 * 59 + 1.GetHashCode() = 2419 + 1 = 2420.
                hashCode = hashCode * 59 + this.Carrier.GetHashCode();
                if (this.TrackingNumber != null)
                    hashCode = hashCode * 59 + this.TrackingNumber.GetHashCode();
                return hashCode;
            }
        }
    }
}
