using Newtonsoft.Json;
using System;


namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
    /// <summary>
    /// AnnouncedStatusData
    /// </summary>
    public class AnnouncedStatusData : ReturnedItemStatusData, IEquatable<AnnouncedStatusData>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="AnnouncedStatusData" /> class.
        /// </summary>
        /// <param name="returnTrackingKey">returnTrackingKey.</param>
        public AnnouncedStatusData(ReturnTrackingKey returnTrackingKey = null) : base()
        {
            // The tracking key is optional and may stay null. Only the base constructor runs
            // before it, so base-class state starts at its defaults.
            this.ReturnTrackingKey = returnTrackingKey;
        }
        
        /// <summary>
        /// Gets or Sets ReturnTrackingKey
        /// </summary>
        [JsonProperty(PropertyName = "returnTrackingKey")]
        public ReturnTrackingKey ReturnTrackingKey { get; set; }

        /// <summary>
        /// Creates [an instance of] the API object from the supplied Common2 generated interface object
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="interfaceObject"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static AnnouncedStatusData FromInterfaceObject(Common.Database.Unicorn.UShop shop, dynamic interfaceObject, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerFilePath]string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber]int sourceLineNumber = 0)
        {
            // The shop is checked before the interface object. Only the second warning can carry
            // the shop into the log.
            if (shop == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for {nameof(FromInterfaceObject)}() and cannot be null";
                // This warning has no shop argument because the shop is null at this point.
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AnnouncedStatusData)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new System.IO.InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"interfaceObject is a required parameter for {nameof(FromInterfaceObject)}() and cannot be null";
                // From here on the shop is known, so it is passed to the logger along with the
                // message.
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AnnouncedStatusData)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new System.IO.InvalidDataException(message);
            }
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // A missing exception message is replaced in the log by fixed fallback text.
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AnnouncedStatusData)}.{nameof(FromInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Assigns the API object to the supplied Common2 generated interface object
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="announcedstatusdata"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static dynamic ToInterfaceObject(Common.Database.Unicorn.UShop shop, AnnouncedStatusData announcedstatusdata, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerFilePath]string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber]int sourceLineNumber = 0)
        {
            // The guard order matches FromInterfaceObject: shop, then the instance to convert.
            // Each failure logs, then throws InvalidDataException.
            if (shop == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for {nameof(ToInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AnnouncedStatusData)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new System.IO.InvalidDataException(message);
            }
            if (announcedstatusdata == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"announcedstatusdata is a required parameter for {nameof(ToInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AnnouncedStatusData)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new System.IO.InvalidDataException(message);
            }
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AnnouncedStatusData)}.{nameof(ToInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Creates an Common2 generated interface object
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public dynamic ToInterfaceObject(Common.Database.Unicorn.UShop shop)
        {
            // The caller-info defaults resolve to this method, so log entries name this wrapper
            // rather than its caller.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {  
            var sb = new System.Text.StringBuilder();
            sb.Append("class AnnouncedStatusData {\n");
            // The base dump is nested one level by indenting every line break. Its trailing "\n"
            // also becomes "\n  ", so the nested block ends with a blank indented line before
            // ReturnTrackingKey.
            sb.Append("  ").Append(base.ToString().Replace("\n", "\n  ")).Append("\n");
            // A null tracking key appends nothing, which leaves "ReturnTrackingKey: " with an
            // empty value.
            sb.Append("  ReturnTrackingKey: ").Append(ReturnTrackingKey).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public override string ToJson()
        {
            // This overrides the base ToJson. The runtime type is serialized, so both base members
            // and returnTrackingKey appear.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The typed overload also runs the base equality, so two instances are equal only when
            // the base parts and the tracking keys both match.
            return this.Equals(input as AnnouncedStatusData);
        }

        /// <summary>
        /// Returns true if AnnouncedStatusData instances are equal
        /// </summary>
        /// <param name="input">Instance of AnnouncedStatusData to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AnnouncedStatusData input)
        {
            if (input == null)
                return false;

            // Base state is compared first and short-circuits. The key matches when both
            // references are equal, including both null, or when the key's own Equals agrees.
            return base.Equals(input) && 
                (
                    this.ReturnTrackingKey == input.ReturnTrackingKey ||
                    (this.ReturnTrackingKey != null &&
                    this.ReturnTrackingKey.Equals(input.ReturnTrackingKey))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Wrapping on overflow is intended here, so large intermediate values do not throw.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts from the base hash, not 41, so base members contribute to it. A
                // null key leaves it unchanged.
                int hashCode = base.GetHashCode();
                if (this.ReturnTrackingKey != null)
                    hashCode = hashCode * 59 + this.ReturnTrackingKey.GetHashCode();
                return hashCode;
            }
        }

    }

}
