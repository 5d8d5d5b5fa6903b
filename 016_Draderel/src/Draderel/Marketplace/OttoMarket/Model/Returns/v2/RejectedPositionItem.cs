/*
 * Models one rejected return position for the returns v2 model: the constructor requires the
 * position item id, sales order id and reason and leaves the condition optional, and
 * Newtonsoft.Json maps each property to its camel-case JSON name. The interface-object conversions
 * validate their arguments, log through Log.Warning and then return null. ToString gives a
 * readable dump, while ToJson gives indented JSON. Equals and GetHashCode compare and hash all
 * four properties by value, so equal items collide in hashed collections.
 */
using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2 {
    /// <summary>
    /// Every property has a public setter, so the constructor's non-null rules hold only at
    /// construction; code or the JSON serializer can later set any of them to null.
    /// </summary>
    public class RejectedPositionItem : IEquatable<RejectedPositionItem> {
        /// <summary>
        /// Defines Condition
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum ConditionEnum
        {
            
            /// <summary>
            /// Enum E for "A/B/C/D/E"
            /// </summary>
            [EnumMember(Value = "A/B/C/D/E")]
            E = 1
        }

        /// <summary>
        /// Gets or Sets Condition
        /// </summary>
        [JsonProperty(PropertyName = "condition")]
        public ConditionEnum? Condition { get; set; }
        /// <summary>
        /// Constructs object of type RejectedPositionItem
        /// </summary>
        public RejectedPositionItem(string positionItemId = default(string), string salesOrderId = default(string), ConditionEnum? condition = default(ConditionEnum?), string reason = default(string)) {
            // to ensure "positionItemId" is required (not null)
            if (positionItemId == null) {
                // All parameters default to null, so calling the constructor with no arguments
                // always ends here. Checks run in the order id, sales order id, reason, so the
                // message names only the first missing value.
                throw new InvalidDataException("positionItemId is a required property for RejectedPositionItem and cannot be null");
            } else {
                this.PositionItemId = positionItemId;
            }
            // to ensure "salesOrderId" is required (not null)
            if (salesOrderId == null) {
                throw new InvalidDataException("salesOrderId is a required property for RejectedPositionItem and cannot be null");
            } else {
                this.SalesOrderId = salesOrderId;
            }
            // to ensure "reason" is required (not null)
            if (reason == null) {
                throw new InvalidDataException("reason is a required property for RejectedPositionItem and cannot be null");
            } else {
                this.Reason = reason;
            }
            // Condition is optional and nullable, so null is kept as is and later leaves the
            // condition out of the hash.
            this.Condition = condition;
        }

        /// <summary>
        /// Constructs object of type RejectedPositionItem from an interface object. Not implemented yet, always returns null.
        /// </summary>
        public static RejectedPositionItem FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0) {

            // The shop check comes first and its warning is logged without the shop, since there
            // is none to attach.
            if (shop == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Returns.v2.RejectedPositionItem.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            // From here on the shop is known, so it is passed to Log.Warning along with the
            // message.
            if (interfaceObject == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Returns.v2.RejectedPositionItem.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            // Once both arguments pass the checks the result is null, so callers must handle a
            // null item.
            try {
                return null;
            }
            catch(Exception ex) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Returns.v2.RejectedPositionItem.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts an instance of RejectedPositionItem to an interface object. Not implemented yet, always returns null.
        /// </summary>
        public static object ToInterfaceObject(UShop shop, RejectedPositionItem rejectedpositionitem, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0) {

            // The argument checks match FromInterfaceObject: a null shop is logged without
            // context, then the item is checked.
            if(shop == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Returns.v2.RejectedPositionItem.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if(rejectedpositionitem == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "rejectedpositionitem is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Returns.v2.RejectedPositionItem.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            // As in FromInterfaceObject, valid arguments still yield null.
            try {
                return null;
            }
            catch(Exception ex) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Returns.v2.RejectedPositionItem.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts this instance to an interface object using the static ToInterfaceObject().
        /// </summary>
        public object ToInterfaceObject(UShop shop) {
            // No caller details are passed here, so the language fills them from this call: logs
            // name ToInterfaceObject in this file, not the code that called this overload.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Gets or Sets PositionItemId
        /// </summary>
        [JsonProperty(PropertyName = "positionItemId")]
        public string PositionItemId { get; set; }

        /// <summary>
        /// Gets or Sets SalesOrderId
        /// </summary>
        [JsonProperty(PropertyName = "salesOrderId")]
        public string SalesOrderId { get; set; }

        /// <summary>
        /// Gets or Sets Reason
        /// </summary>
        [JsonProperty(PropertyName = "reason")]
        public string Reason { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {  
            StringBuilder sb = new StringBuilder();
            sb.Append("class RejectedPositionItem {\n");
            sb.Append("  PositionItemId: ").Append(PositionItemId).Append("\n");
            sb.Append("  SalesOrderId: ").Append(SalesOrderId).Append("\n");
            // Append(object) writes the enum member name, such as E, or nothing when Condition is
            // null. ToJson instead writes the EnumMember value, through StringEnumConverter.
            sb.Append("  Condition: ").Append(Condition).Append("\n");
            sb.Append("  Reason: ").Append(Reason).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
            // Uses the JsonProperty names and the enum converter declared on this class; a null
            // Condition is written as null, not left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input) {
            // The as cast makes any other type, or null, reach the typed overload as null, which
            // returns false.
            return this.Equals(input as RejectedPositionItem);
        }

        /// <summary>
        /// Returns true if RejectedPositionItem instances are equal
        /// </summary>
        /// <param name="input">Instance of RejectedPositionItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(RejectedPositionItem input) {
            // The class has no == overload, so this is a reference null check.
            if(input == null) {
                return false;
            }
            // Each clause treats two nulls as equal and otherwise uses value equality; string
            // comparison is ordinal and case-sensitive. All four properties must match, so items
            // with the same id but different reasons are unequal.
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
                    this.Condition == input.Condition ||
                    (this.Condition != null &&
                    this.Condition.Equals(input.Condition))
                ) && 
                (
                    this.Reason == input.Reason ||
                    (this.Reason != null &&
                    this.Reason.Equals(input.Reason))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            // Each non-null property folds in as hashCode * 59 + its hash; unchecked lets large
            // products wrap instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                // Example: with only PositionItemId set to a string whose hash is h, the result is
                // 41 * 59 + h, which is 2419 + h.
                int hashCode = 41;
                if(this.PositionItemId != null)
                {
                    hashCode = hashCode * 59 + this.PositionItemId.GetHashCode();
                }
                if(this.SalesOrderId != null)
                {
                    hashCode = hashCode * 59 + this.SalesOrderId.GetHashCode();
                }
                // Nullable Condition hashes to its enum value, so an item with only Condition E
                // set hashes to 41 * 59 + 1, which is 2420.
                if(this.Condition != null)
                {
                    hashCode = hashCode * 59 + this.Condition.GetHashCode();
                }
                if(this.Reason != null)
                {
                    hashCode = hashCode * 59 + this.Reason.GetHashCode();
                }

                // Null properties are skipped rather than mixed in as zero, so the result depends
                // only on the properties that are set. Since every property can be changed,
                // changing one after the item is stored in a hash set or dictionary changes its
                // hash and the lookup no longer finds it.
                return hashCode;
            }
        }
    }
}
