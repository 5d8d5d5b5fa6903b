namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
    using System;
    using System.Linq;
    using System.Text;
    using System.IO;
    using System.Runtime.CompilerServices;
    using Draderel.Common.Database.Unicorn;
    using EnumMemberAttribute = System.Runtime.Serialization.EnumMemberAttribute;
    using Log = Draderel.Common.Logging.Log;

    /// <summary>
    /// Type: Object | Resource<br><br>
    /// Holds the necessary information for identifying position items.
    /// </summary>
    public class ReturnedPositionItem : IEquatable<ReturnedPositionItem>
    {
        /// <summary>
        /// Compliant condition of the item.
        /// </summary>
        /// <value>Compliant condition of the item.</value>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum ConditionEnum
        {
            /// <summary>
            /// Enum E for A/B/C/D/E
            /// </summary>
            [EnumMember(Value = "A/B/C/D/E")]
            E = 1
        }

        /// <summary>
        /// Compliant condition of the item.
        /// </summary>
        /// <value>Compliant condition of the item.</value>
        [Newtonsoft.Json.JsonProperty(PropertyName = "condition")]
        public ConditionEnum? Condition { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReturnedPositionItem" /> class.
        /// </summary>
        /// <param name="positionItemId">Position item UUID from the order. (required).</param>
        /// <param name="salesOrderId">Order number for returned order from return report (required).</param>
        /// <param name="condition">Compliant condition of the item..</param>
        public ReturnedPositionItem(string positionItemId = null, string salesOrderId = null, ConditionEnum? condition = null)
        {
            // to ensure "positionItemId" is required (not null)
            if (positionItemId == null)
            {
                // The constructor throws InvalidDataException, not ArgumentNullException, so
                // callers catching argument exceptions will not see a missing id here; the
                // defaults of null exist only so a deserializer can call it, and an absent
                // positionItemId still throws.
                throw new System.IO.InvalidDataException("positionItemId is a required property for ReturnedPositionItem and cannot be null");
            }
            else
            {
                this.PositionItemId = positionItemId;
            }
            // to ensure "salesOrderId" is required (not null)
            if (salesOrderId == null)
            {
                // SalesOrderId is checked after PositionItemId, so when both are null only the
                // positionItemId message is ever raised.
                throw new System.IO.InvalidDataException("salesOrderId is a required property for ReturnedPositionItem and cannot be null");
            }
            else
            {
                this.SalesOrderId = salesOrderId;
            }
            // Condition stays optional; null means the JSON carries no condition, and the only
            // defined value E serializes as the string "A/B/C/D/E" through StringEnumConverter.
            this.Condition = condition;
        }

        /// <summary>
        /// Position item UUID from the order.
        /// </summary>
        /// <value>Position item UUID from the order.</value>
        [Newtonsoft.Json.JsonProperty(PropertyName = "positionItemId")]
        public string PositionItemId { get; set; }

        /// <summary>
        /// Order number for returned order from return report
        /// </summary>
        /// <value>Order number for returned order from return report</value>
        [Newtonsoft.Json.JsonProperty(PropertyName = "salesOrderId")]
        public string SalesOrderId { get; set; }

        /// <summary>
        /// Converts an interface object to a concrete implementation
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="interfaceObject"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static ReturnedPositionItem FromInterfaceObject(UShop shop,
                                                               object interfaceObject,
                                                               [CallerMemberName] string memberName = null,
                                                               [CallerFilePath] string sourceFilePath = null,
                                                               [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The shop check comes first and logs without the shop argument, because there is no
            // shop to attach to the log entry.
            if (shop == null)
            {
                // The caller text is built from the compiler-filled caller attributes, e.g.
                // "Sync.Run() on line: 42", so the log points at the calling site rather than this
                // method.
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnedPositionItem)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            // From here on the shop is known, so warnings pass it to Log.Warning along with the
            // message.
            if (interfaceObject == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnedPositionItem)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            {
                // The try body only returns null, so every call that passes both checks yields
                // null and the catch below is never reached as written.
                return null;
            }
            catch (Exception ex)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // WithFallback supplies placeholder text when the exception message is empty, so
                // the log entry never ends with a blank line; the failure is logged and null
                // returned instead of rethrowing.
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnedPositionItem)}.{nameof(FromInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }



        /// <summary>
        /// Converts the given object representation to a corresponding version 2 interface object.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="returnedpositionitem"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static object ToInterfaceObject(UShop shop,
                                               ReturnedPositionItem returnedpositionitem,
                                               [CallerMemberName] string memberName = null,
                                               [CallerFilePath] string sourceFilePath = null,
                                               [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Same order as FromInterfaceObject: a null shop throws before the item is looked at,
            // so a call with both null reports the shop.
            if (shop == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnedPositionItem)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if (returnedpositionitem == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "returnedpositionitem is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnedPositionItem)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            {
                // The conversion returns null for every valid input, so callers must expect null
                // from this method.
                return null;
            }
            catch (Exception ex)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"{nameof(Returns)}.v2.{nameof(ReturnedPositionItem)}.{nameof(ToInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }



        /// <summary>
        /// Converts this implementation to an interface object.
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop, this);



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
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        { 
            // The as-cast turns any non-ReturnedPositionItem, including a derived type seen as
            // object, into null, which the typed overload treats as not equal.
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

            // Strings compare ordinally and case-sensitively; the == branch makes two nulls equal,
            // and the nullable enum compares by value.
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
            // Hash starts at 41 and folds each non-null field as hash*59+field, so a null field is
            // skipped rather than mixed in as zero; this keeps equal objects hashing alike because
            // Equals also treats two nulls as equal.
            unchecked // Overflow is fine, just wrap
            {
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
