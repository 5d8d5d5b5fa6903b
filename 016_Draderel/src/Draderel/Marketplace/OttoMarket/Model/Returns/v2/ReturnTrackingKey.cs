namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.IO;
    using System.Runtime.CompilerServices;
    using Draderel.Common.Database.Unicorn;
    using EnumMemberAttribute = System.Runtime.Serialization.EnumMemberAttribute;
    using Log = Draderel.Common.Logging.Log;

    /// <summary>
    /// Type: Object | Resource<br /><br />Resource type to collect order update (e.g. returned).<br /><br />Allows to provide a set of parcel ids that are returned from a customer.<br />If carrier is not delivered all parcels are used, otherwise stated ones.
    /// </summary>
    public class ReturnTrackingKey : ReturnedItemStatusData, IEquatable<ReturnTrackingKey>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ReturnTrackingKey" /> class.
        /// </summary>
        /// <param name="trackingNumbers">Array with tracking number.</param>
        /// <param name="carrier">Shipping parcel provider..</param>
        public ReturnTrackingKey(List<string> trackingNumbers = null, string carrier = null)
        {
            // Both values are optional here and stored as given; the list is kept by reference, so
            // later changes by the caller show up in this object.
            this.TrackingNumbers = trackingNumbers;
            this.Carrier = carrier;
        }

        /// <summary>
        /// Array with tracking number
        /// </summary>
        /// <value>Array with tracking number</value>
        [Newtonsoft.Json.JsonProperty(PropertyName = "trackingNumbers")]
        public List<string> TrackingNumbers { get; set; }

        /// <summary>
        /// Shipping parcel provider.
        /// </summary>
        /// <value>Shipping parcel provider.</value>
        [Newtonsoft.Json.JsonProperty(PropertyName = "carrier")]
        public string Carrier { get; set; }

        /// <summary>
        /// Converts an interface object to a concrete implementation
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="interfaceObject"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static ReturnTrackingKey FromInterfaceObject(UShop shop,
                                                            object interfaceObject,
                                                            [CallerMemberName] string memberName = null,
                                                            [CallerFilePath] string sourceFilePath = null,
                                                            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // A null shop is rejected before anything else and logged without a shop, since none
            // is available.
            if (shop == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnTrackingKey)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                // The caller line names the calling file without extension, its member and line,
                // taken from the caller attributes.
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnTrackingKey)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            {
                // This body only returns null, so a call with valid arguments always yields null.
                return null;
            }
            catch (Exception ex)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // Exceptions are logged with the shop and swallowed, turning them into a null
                // result rather than a throw.
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnTrackingKey)}.{nameof(FromInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }



        /// <summary>
        /// Converts the given object representation to a corresponding version 2 interface object.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="returntrackingkey"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static object ToInterfaceObject(UShop shop,
                                               ReturnTrackingKey returntrackingkey,
                                               [CallerMemberName] string memberName = null,
                                               [CallerFilePath] string sourceFilePath = null,
                                               [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Arguments are checked shop first, then the key, each logged and thrown as
            // InvalidDataException.
            if (shop == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnTrackingKey)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if (returntrackingkey == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "returntrackingkey is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnTrackingKey)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            {
                // Returns null for any valid key; nothing is converted.
                return null;
            }
            catch (Exception ex)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnTrackingKey)}.{nameof(ToInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }



        /// <summary>
        /// Converts this implementation to an interface object.
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public new object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop, this);



        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ReturnTrackingKey {\n");
            // The base text is indented by replacing each newline with newline plus two spaces, so
            // the nested block lines up inside this class's braces.
            sb.Append("  ").Append(base.ToString().Replace("\n", "\n  ")).Append("\n");
            // Appending a List gives its type name, not the tracking numbers, so this line does
            // not show the contents.
            sb.Append("  TrackingNumbers: ").Append(TrackingNumbers).Append("\n");
            sb.Append("  Carrier: ").Append(Carrier).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public override string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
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

            // Equality needs the base part equal, the tracking numbers equal element by element in
            // the same order, and the carrier equal; two null lists count as equal, one null list
            // does not.
            return 
                base.Equals((ReturnedItemStatusData)input) &&
                (
                    this.TrackingNumbers == input.TrackingNumbers ||
                    this.TrackingNumbers != null &&
                    input.TrackingNumbers != null &&
                    this.TrackingNumbers.SequenceEqual(input.TrackingNumbers)
                ) && 
                base.Equals((ReturnedItemStatusData)input) &&
                (
                    this.Carrier == input.Carrier ||
                    (this.Carrier != null &&
                    this.Carrier.Equals(input.Carrier))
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
                // Seeding from the base hash makes the inherited state part of the hash, matching
                // the base check in Equals.
                int hashCode = base.GetHashCode();
                if (this.TrackingNumbers != null)
                    hashCode = hashCode * 59 + this.TrackingNumbers.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                if (this.Carrier != null)
                    hashCode = hashCode * 59 + this.Carrier.GetHashCode();
                return hashCode;
            }
        }

    }
}
