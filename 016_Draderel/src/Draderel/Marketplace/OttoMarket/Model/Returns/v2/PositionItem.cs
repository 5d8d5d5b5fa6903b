using System;
using System.IO;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Converters;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
    /// <summary>
    /// Position item of the return
    /// </summary>
    public class PositionItem : IEquatable<PositionItem>
    {
        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        /// <value>Gets or Sets Status</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StatusEnum
        {

            /// <summary>
            /// Enum ANNOUNCED for value: ANNOUNCED
            /// </summary>
            [EnumMember(Value = "ANNOUNCED")]
            ANNOUNCED = 1,

            /// <summary>
            /// Enum ACCEPTED for value: ACCEPTED
            /// </summary>
            [EnumMember(Value = "ACCEPTED")]
            ACCEPTED = 2,

            /// <summary>
            /// Enum REJECTED for value: REJECTED
            /// </summary>
            [EnumMember(Value = "REJECTED")]
            REJECTED = 3,

            /// <summary>
            /// Enum MISDIRECTED for value: MISDIRECTED
            /// </summary>
            [EnumMember(Value = "MISDIRECTED")]
            MISDIRECTED = 4
        }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        /// <value>Gets or Sets Status</value>
        [JsonProperty(PropertyName = "status")]
        public StatusEnum? Status { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PositionItem" /> class.
        /// </summary>
        /// <param name="positionItemId">positionItemId.</param>
        /// <param name="salesOrderId">salesOrderId.</param>
        /// <param name="status">status.</param>
        /// <param name="occurredTime">occurredTime.</param>
        /// <param name="details">details.</param>
        public PositionItem(string positionItemId = null, string salesOrderId = null, StatusEnum? status = null, string occurredTime = null, ReturnedItemStatusData details = null)
        {
            // Every argument is optional, so a position item may be built with any field left
            // null.
            PositionItemId = positionItemId;
            SalesOrderId = salesOrderId;
            Status = status;
            OccurredTime = occurredTime;
            Details = details;
        }

        /// <summary>
        /// Position item id of the return
        /// </summary>
        /// <value>Position item id of the return</value>
        [JsonProperty(PropertyName = "positionItemId")]
        public string PositionItemId { get; set; }

        /// <summary>
        /// Sales order id of the return
        /// </summary>
        /// <value>Sales order id of the return</value>
        [JsonProperty(PropertyName = "salesOrderId")]
        public string SalesOrderId { get; set; }

        /// <summary>
        /// Query timestamp which is used to query all position items based on their status. The request will return all position items whose status is matching the desired one and the status update occurred after the given query timestamp. The datetime must be provide in RFC3339 standard format which contains the timezone. The complete date-time pattern is: date + &#39;T&#39; + time + timeZone, where date is an ISO-8601-compliant value of  &lt;yyyy-MM-dd&gt;, e.g. 2017-11-15; time is the complete time of day including hours, minutes and seconds in the form &lt;HH:mm:ss.SSS&gt;, e.g. 10:15:30.123 using 24-hour format; timeZone is an ISO-8601-compliant value of &lt;Z&gt; or &lt;±hh:mm&gt;.
        /// </summary>
        /// <value>Query timestamp which is used to query all position items based on their status. The request will return all position items whose status is matching the desired one and the status update occurred after the given query timestamp. The datetime must be provide in RFC3339 standard format which contains the timezone. The complete date-time pattern is: date + &#39;T&#39; + time + timeZone, where date is an ISO-8601-compliant value of  &lt;yyyy-MM-dd&gt;, e.g. 2017-11-15; time is the complete time of day including hours, minutes and seconds in the form &lt;HH:mm:ss.SSS&gt;, e.g. 10:15:30.123 using 24-hour format; timeZone is an ISO-8601-compliant value of &lt;Z&gt; or &lt;±hh:mm&gt;.</value>
        [JsonProperty(PropertyName = "occurredTime")]
        public string OccurredTime { get; set; }

        /// <summary>
        /// Gets or Sets Details
        /// </summary>
        /// <value>Gets or Sets Details</value>
        [JsonProperty(PropertyName = "details")]
        public ReturnedItemStatusData Details { get; set; }

        /// <summary>
        /// Parses an interface object into an object of this type, returning
        /// said parsed object if successful, returning null otherwise.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <param name="interfaceObject">Thing to parse into a PositionItem</param>
        /// <returns>Parsed PositionItem if successful, null otherwise</returns>
        public static PositionItem FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // A null shop or input throws InvalidDataException; only errors inside the try block
            // give a null result.
            if (shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.PositionItem.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(error);
            }

            if (interfaceObject == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.PositionItem.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(error);
            }

            // The result is currently always null; exceptions raised here are logged with the
            // caller and also give null.
            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Returns.v2.PositionItem.FromInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }

        /// <summary>
        /// Parses an object of this type into an interface object, returning
        /// said parsed object if successful, returning null otherwise.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <param name="positionitem">PositionItem to parse into an interface type object</param>
        /// <returns>Parsed interface object if successful, null otherwise</returns>
        public static Object ToInterfaceObject(UShop shop, PositionItem positionitem, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Same contract as the parse method: missing arguments throw, and failures inside the
            // try block give null.
            if (shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.PositionItem.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(error);
            }

            if (positionitem == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "positionitem is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.PositionItem.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(error);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Returns.v2.PositionItem.ToInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }

        /// <summary>
        /// Convenience method to allow us to parse into an interface object
        /// without explicitly referencing the static ToInterfaceObject(). This is exactly the same
        /// as calling `PositionItem.ToInterfaceObject(shop, positionitem)`.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <returns></returns>
        public Object ToInterfaceObject(UShop shop)
        {
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PositionItem {\n");
            sb.Append("  PositionItemId: ").Append(PositionItemId).Append("\n");
            sb.Append("  SalesOrderId: ").Append(SalesOrderId).Append("\n");
            // A null Status prints as nothing, and a set one prints its enum name.
            sb.Append("  Status: ").Append(Status).Append("\n");
            sb.Append("  OccurredTime: ").Append(OccurredTime).Append("\n");
            // Details adds its own multi-line ToString text here, and it is not indented.
            sb.Append("  Details: ").Append(Details).Append("\n");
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
            return this.Equals(input as PositionItem);
        }

        /// <summary>
        /// Returns true if PositionItem instances are equal
        /// </summary>
        /// <param name="input">Instance of PositionItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PositionItem input)
        {
            if (input == null)
                return false;

            // All five fields must match. Two null Status values count as equal, and Details is
            // compared through its virtual Equals, so a subtype such as MisdirectedStatusData uses
            // its own rules.
            return
                (
                    this.PositionItemId == input.PositionItemId ||
                    (this.PositionItemId != null &&
                     this.PositionItemId.Equals(input.PositionItemId))
                ) &&
                (
                    this.SalesOrderId == input.SalesOrderId ||
                    (this.SalesOrderId != null &&
                     this.SalesOrderId.Equals(input.SalesOrderId))
                ) &&
                (
                    this.Status == input.Status ||
                    (this.Status != null &&
                     this.Status.Equals(input.Status))
                ) &&
                (
                    this.OccurredTime == input.OccurredTime ||
                    (this.OccurredTime != null &&
                     this.OccurredTime.Equals(input.OccurredTime))
                ) &&
                (
                    this.Details == input.Details ||
                    (this.Details != null &&
                     this.Details.Equals(input.Details))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Each non-null field folds in as hash * 59 + field hash; with every field null
                // the result stays 41.
                int hashCode = 41;
                if (this.PositionItemId != null)
                    hashCode = hashCode * 59 + this.PositionItemId.GetHashCode();
                if (this.SalesOrderId != null)
                    hashCode = hashCode * 59 + this.SalesOrderId.GetHashCode();
                // The hash of a nullable enum is the hash of its underlying value when one is set.
                if (this.Status != null)
                    hashCode = hashCode * 59 + this.Status.GetHashCode();
                if (this.OccurredTime != null)
                    hashCode = hashCode * 59 + this.OccurredTime.GetHashCode();
                if (this.Details != null)
                    hashCode = hashCode * 59 + this.Details.GetHashCode();
                return hashCode;
            }
        }
    }
}
