/*
 * Models a position item of a return: its item id and sales order id, both required, and an
 * optional condition enum. The constructor enforces the two required strings. Two static
 * converters bridge to a shop-bound interface object, and each logs a warning naming its caller
 * before it throws on a null argument. ToString, ToJson, Equals and GetHashCode work over the same
 * three properties. The Obsolete attribute is set to error, so any code referencing the type is
 * rejected by the compiler.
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
    /// Marked as a hard error, so the class can be kept as a definition but not used by any code
    /// that compiles.
    /// </summary>
    [Obsolete("API version v1 does not exist anymore, use v2 instead", true)]
    public class ReturnedPositionItem : IEquatable<ReturnedPositionItem>
    {
        /// <summary>
        /// Json.NET writes and reads the enum by its EnumMember text through this converter, not by
        /// its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ConditionEnum
        {
            /// <summary>
            /// E is stored as 1, so the value 0 has no name. An absent condition is represented by
            /// null on the nullable property, not by a default member.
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
        /// Initializes a new instance of the <see cref="ReturnedPositionItem" /> class.
        /// </summary>
        /// <param name="positionItemId">positionItemId (required).</param>
        /// <param name="salesOrderId">salesOrderId (required).</param>
        /// <param name="condition">condition.</param>
        public ReturnedPositionItem(string positionItemId = default(string), string salesOrderId = default(string), ConditionEnum? condition = default(ConditionEnum?))
        {
            // to ensure "positionItemId" is required (not null)
            if (positionItemId == null)
            {
                // Checked in order positionItemId then salesOrderId, so only the first null is
                // reported. Calling with no arguments throws, because both default to null.
                throw new InvalidDataException("positionItemId is a required property for ReturnedPositionItem and cannot be null");
            }
            else
            {
                this.PositionItemId = positionItemId;
            }
            // to ensure "salesOrderId" is required (not null)
            if (salesOrderId == null)
            {
                throw new InvalidDataException("salesOrderId is a required property for ReturnedPositionItem and cannot be null");
            }
            else
            {
                this.SalesOrderId = salesOrderId;
            }
            // Optional, so it is assigned without a check and may stay null.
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
        /// Caller-info parameters are supplied by the compiler and are used only to compose the
        /// warning text.
        /// </summary>
        public static ReturnedPositionItem FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The shop check comes first, so a null shop masks a null interfaceObject.
            if (shop == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // Logged without the shop because it is null here; later warnings pass it along.
                Log.Warning("Returns.v1.ReturnedPositionItem.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);

                throw new InvalidDataException(error);
            }

            if (interfaceObject == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning("Returns.v1.ReturnedPositionItem.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);

                throw new InvalidDataException(error);
            }

            // After both checks pass, this block produces the result, and any exception in it is
            // handled below.
            try
            {
                return null;
            }
            catch (Exception e)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);

                // The message is passed through WithFallback with a placeholder text. Nothing is
                // rethrown, so failures surface only as null.
                Log.Warning("Returns.v1.ReturnedPositionItem.FromInterfaceObject():\r\n" + e.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);

                return null;
            }
        }

        /// <summary>
        /// Same order and handling as FromInterfaceObject, with the item itself taking the place of
        /// the interface object in the second check.
        /// </summary>
        public static object ToInterfaceObject(UShop shop, ReturnedPositionItem returnedpositionitem, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Returns.v1.ReturnedPositionItem.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);

                throw new InvalidDataException(error);
            }

            if (returnedpositionitem == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "returnedpositionitem is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Returns.v1.ReturnedPositionItem.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);

                throw new InvalidDataException(error);
            }

            try
            {
                return null;
            }
            catch (Exception e)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);

                Log.Warning("Returns.v1.ReturnedPositionItem.ToInterfaceObject():\r\n" + e.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);

                return null;
            }
        }

        /// <summary>
        /// Forwards to the static overload. Caller info is not passed on, so warnings name this
        /// method and file.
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
            var sb = new StringBuilder();
            sb.Append("class ReturnedPositionItem {\n");
            sb.Append("  PositionItemId: ").Append(PositionItemId).Append("\n");
            sb.Append("  SalesOrderId: ").Append(SalesOrderId).Append("\n");
            // A null condition appends nothing, and a set one appends its name E rather than the
            // JSON text.
            sb.Append("  Condition: ").Append(Condition).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Output keys follow the JsonProperty names, and Condition is written as "A/B/C/D/E"
            // or null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast maps null and other types to null, which yields false.
            return this.Equals(input as ReturnedPositionItem);
        }

        /// <summary>
        /// Returns true if ReturnedPositionItem instances are equal
        /// </summary>
        /// <param name="input">Instance of ReturnedPositionItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ReturnedPositionItem input)
        {
            if (input == null)
                return false;

            // All three properties must match, and a pair where both are null counts as a match.
            // For the nullable Condition the lifted == compares the values, so null against E does
            // not match.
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
                // Seed 41, times 59 per non-null property. With only PositionItemId set to hash a,
                // the result is 2419 + a. Because null properties are skipped, equal instances
                // always hash alike.
                int hashCode = 41;
                if (this.PositionItemId != null)
                    hashCode = hashCode * 59 + this.PositionItemId.GetHashCode();
                if (this.SalesOrderId != null)
                    hashCode = hashCode * 59 + this.SalesOrderId.GetHashCode();
                if (this.Condition != null)
                    hashCode = hashCode * 59 + this.Condition.GetHashCode();
                return hashCode;
            }
        }
    }
}
