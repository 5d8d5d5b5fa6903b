/*
 * Describes a position item of a return that was rejected: item and sales order ids, a reason and
 * an optional condition. The model follows the same pattern as the other Json.NET models here: a
 * null-checking constructor, logging converters to and from a shop-bound interface object, and
 * value-based Equals and GetHashCode. The Obsolete attribute has its error flag set, so any code
 * that names this type fails to compile. The class therefore stays in place only as a definition
 * and cannot be used. Condition is the one member that may be null, and each of the value methods
 * handles that case.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v1
{
    /// <summary>
    /// With the second argument true, referencing this type is a compile error, not a warning, so
    /// nothing in the build can construct or call it.
    /// </summary>
    [Obsolete("API version v1 does not exist anymore, use v2 instead", true)]
    public class RejectedPositionItem : IEquatable<RejectedPositionItem>
    {
        /// <summary>
        /// The converter makes Json.NET write and read the enum as text, taking the EnumMember
        /// value when one is given, instead of as its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ConditionEnum
        {
            /// <summary>
            /// The only member serializes as the literal text "A/B/C/D/E", while ToString prints
            /// its name E. Its number is 1, so default(ConditionEnum) (0) has no named member, and
            /// unset conditions are kept as a null nullable instead.
            /// </summary>
            [EnumMember(Value = "A/B/C/D/E")]
            E = 1
        }

        /// <summary>
        /// Defines Condition
        /// </summary>
        [JsonProperty(PropertyName = "condition")]
        public ConditionEnum? Condition { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RejectedPositionItem" /> class.
        /// </summary>
        /// <param name="positionItemId">positionItemId (required).</param>
        /// <param name="salesOrderId">salesOrderId (required).</param>
        /// <param name="condition">condition.</param>
        /// <param name="reason">reason (required).</param>
        public RejectedPositionItem(string positionItemId = default(string), string salesOrderId = default(string), ConditionEnum? condition = default(ConditionEnum?), string reason = default(string))
        {
            // to ensure "positionItemId" is required (not null)
            if (positionItemId == null)
            {
                // Required values are checked in order positionItemId, salesOrderId, reason, so
                // only the first null among them is reported. Every parameter defaults to null, so
                // a call without arguments throws.
                throw new InvalidDataException("positionItemId is a required property for RejectedPositionItem and cannot be null");
            }
            else
            {
                this.PositionItemId = positionItemId;
            }
            // to ensure "salesOrderId" is required (not null)
            if (salesOrderId == null)
            {
                throw new InvalidDataException("salesOrderId is a required property for RejectedPositionItem and cannot be null");
            }
            else
            {
                this.SalesOrderId = salesOrderId;
            }
            // to ensure "reason" is required (not null)
            if (reason == null)
            {
                throw new InvalidDataException("reason is a required property for RejectedPositionItem and cannot be null");
            }
            else
            {
                this.Reason = reason;
            }
            // Assigned last and unchecked, since condition is optional; null is a valid value
            // here.
            this.Condition = condition;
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
        /// The compiler fills the trailing caller-info parameters at the call site, and they appear
        /// only in warning messages.
        /// </summary>
        public static RejectedPositionItem FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // A null shop is reported before a null interfaceObject is even looked at.
            if (shop == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // No shop exists on this path, so the warning is logged with the message alone.
                Log.Warning("Returns.v1.RejectedPositionItem.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);

                throw new InvalidDataException(error);
            }

            if (interfaceObject == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning("Returns.v1.RejectedPositionItem.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);

                throw new InvalidDataException(error);
            }

            // Once both arguments pass, the result comes from this block, and any exception in it
            // is handled below.
            try
            {
                return null;
            }
            catch (Exception e)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);

                // The message passes through WithFallback with a placeholder text, and the
                // exception is swallowed, so the only signal to callers is a null result.
                Log.Warning("Returns.v1.RejectedPositionItem.FromInterfaceObject():\r\n" + e.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);

                return null;
            }
        }

        /// <summary>
        /// Same sequence as FromInterfaceObject: check shop, then the item. Each failed check logs
        /// a warning and throws, and a failure inside the try block ends in a null result.
        /// </summary>
        public static object ToInterfaceObject(UShop shop, RejectedPositionItem rejectedpositionitem, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Returns.v1.RejectedPositionItem.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);

                throw new InvalidDataException(error);
            }

            // Checked only after shop, so with both null the log mentions shop alone.
            if (rejectedpositionitem == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "rejectedpositionitem is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Returns.v1.RejectedPositionItem.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);

                throw new InvalidDataException(error);
            }

            try
            {
                return null;
            }
            catch (Exception e)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);

                Log.Warning("Returns.v1.RejectedPositionItem.ToInterfaceObject():\r\n" + e.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);

                return null;
            }
        }

        /// <summary>
        /// Forwards to the static overload without caller info, so warnings report this method and
        /// file as the caller.
        /// </summary>
        public object ToInterfaceObject(UShop shop)
        {
            return ToInterfaceObject(shop, this);
        }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Properties are printed in declaration order, and null values leave just the label.
            var sb = new StringBuilder();
            sb.Append("class RejectedPositionItem {\n");
            sb.Append("  PositionItemId: ").Append(PositionItemId).Append("\n");
            sb.Append("  SalesOrderId: ").Append(SalesOrderId).Append("\n");
            // A set condition prints as the member name E, not its JSON text, and a null condition
            // prints nothing.
            sb.Append("  Condition: ").Append(Condition).Append("\n");
            sb.Append("  Reason: ").Append(Reason).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Condition is written through StringEnumConverter as "A/B/C/D/E" or as null, and keys
            // use the lower-camel JsonProperty names.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Anything that is not this type, and null, becomes null through as and so compares
            // unequal.
            return this.Equals(input as RejectedPositionItem);
        }

        /// <summary>
        /// Returns true if RejectedPositionItem instances are equal
        /// </summary>
        /// <param name="input">Instance of RejectedPositionItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(RejectedPositionItem input)
        {
            // Null input is never equal; the other cases fall to the per-property comparison
            // below.
            if (input == null)
                return false;

            // Each property matches when both sides are null or both hold equal values. On the
            // nullable Condition, == is lifted, so two nulls or two E values match, while null
            // against E does not.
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
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Seed 41, times 59 per non-null property. With only PositionItemId and
                // SalesOrderId set, to hashes a and b, this gives (41*59 + a)*59 + b. A null
                // Condition adds nothing.
                int hashCode = 41;
                if (this.PositionItemId != null)
                    hashCode = hashCode * 59 + this.PositionItemId.GetHashCode();
                if (this.SalesOrderId != null)
                    hashCode = hashCode * 59 + this.SalesOrderId.GetHashCode();
                // On a nullable that has a value, GetHashCode gives the enum value's own hash.
                if (this.Condition != null)
                    hashCode = hashCode * 59 + this.Condition.GetHashCode();
                if (this.Reason != null)
                    hashCode = hashCode * 59 + this.Reason.GetHashCode();
                return hashCode;
            }
        }
    }
}
