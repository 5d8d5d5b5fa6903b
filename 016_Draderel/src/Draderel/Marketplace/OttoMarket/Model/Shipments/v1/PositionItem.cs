namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Text;
    using System.Runtime.CompilerServices;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Logging;

    /// <summary>
    /// Article shipping information container. Can be multiple.
    /// </summary>
    public partial class PositionItem : IEquatable<PositionItem>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PositionItem" /> class.
        /// </summary>
        /// <param name="positionItemId">Use to indicate which shipment information is going to which position item.  Important when Item Assignment (1:n) is apply..</param>
        /// <param name="salesOrderId">Otto sales order ID.</param>
        /// <param name="returnTrackingKey">returnTrackingKey.</param>
        public PositionItem(Guid? positionItemId = default(Guid?), Guid? salesOrderId = default(Guid?), ReturnTrackingKey returnTrackingKey = default(ReturnTrackingKey))
        {
            // to ensure "positionItemId" is required (not null)
            if (positionItemId == null)
            {
                // The constructor defaults every argument to null, so a call with no arguments
                // always throws here; each of the three values must be given.
                throw new InvalidDataException("positionItemId is a required property for PositionItem and cannot be null");
            }
            else
            {
                // The setter itself has no check, so this property can still be set to null after
                // construction.
                this.PositionItemId = positionItemId;
            }
            // to ensure "salesOrderId" is required (not null)
            if (salesOrderId == null)
            {
                throw new InvalidDataException("salesOrderId is a required property for PositionItem and cannot be null");
            }
            else
            {
                this.SalesOrderId = salesOrderId;
            }
            // to ensure "returnTrackingKey" is required (not null)
            if (returnTrackingKey == null)
            {
                throw new InvalidDataException("returnTrackingKey is a required property for PositionItem and cannot be null");
            }
            else
            {
                this.ReturnTrackingKey = returnTrackingKey;
            }
        }

        /// <summary>
        /// Use to indicate which shipment information is going to which position item.  Important when Item Assignment (1:n) is apply.
        /// </summary>
        /// <value>Use to indicate which shipment information is going to which position item.  Important when Item Assignment (1:n) is apply.</value>
        [JsonProperty(PropertyName = "positionItemId")]
        public Guid? PositionItemId { get; set; }

        /// <summary>
        /// Otto sales order ID
        /// </summary>
        /// <value>Otto sales order ID</value>
        [JsonProperty(PropertyName = "salesOrderId")]
        public Guid? SalesOrderId { get; set; }

        /// <summary>
        /// Gets or Sets ReturnTrackingKey
        /// </summary>
        [JsonProperty(PropertyName = "returnTrackingKey")]
        public ReturnTrackingKey ReturnTrackingKey { get; set; }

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
        public static PositionItem FromInterfaceObject(UShop shop, Object interfaceObject
                                                       , [CallerMemberName] string memberName = null
                                                       , [CallerFilePath]   string sourceFilePath = null
                                                       , [CallerLineNumber] int    sourceLineNumber = 0)
        {
            // With no shop, the warning is logged without the shop argument, since there is no
            // shop to attach to the entry.
            if (shop == null)
            {
                // The frame names the calling file (without extension), member and line, as filled
                // in by the Caller attributes. For example, "OrderSync.Run() on line: 88".
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.PositionItem.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}");
                throw new InvalidDataException(message);
            }
            // Both null checks log a warning first and then throw, so the caller sees the
            // exception and the log keeps the calling frame.
            if (interfaceObject == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.PositionItem.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                PositionItem   shipment = null;

                return shipment;
            }
            catch (Exception ex)
            {
                string frame   = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // WithFallback supplies a fixed placeholder text when the exception message is
                // empty.
                string message = ex.Message.WithFallback("[no exception message]");
                Log.Warning($"Shipments.v1.PositionItem.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
            }

            // An exception inside the try is logged and not rethrown, so the caller gets null
            // instead.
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
        /// <param name="positionitem"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static object ToInterfaceObject(UShop shop, PositionItem positionitem
                                               , [CallerMemberName] string memberName = null
                                               , [CallerFilePath]   string sourceFilePath = null
                                               , [CallerLineNumber] int    sourceLineNumber = 0)
        {
            // The parameter checks match FromInterfaceObject: a missing shop is logged without a
            // shop, a missing item is logged with it, and both then throw.
            if (shop == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.PositionItem.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}");
                throw new InvalidDataException(message);
            }
            if (positionitem == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"positionitem is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.PositionItem.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                object shipment = null;

                return shipment;
            }
            catch (Exception ex)
            {
                string frame   = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Log.Warning($"Shipments.v1.PositionItem.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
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
            // Because the call passes no caller arguments, the logged frame names this wrapper,
            // not the code that called it.
            return PositionItem.ToInterfaceObject(shop, this);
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
            sb.Append("class PositionItem {\n");
            // StringBuilder.Append on a null Guid? adds nothing, so a missing id shows as an empty
            // value after the label.
            sb.Append("  PositionItemId: ").Append(PositionItemId).Append("\n");
            sb.Append("  SalesOrderId: ").Append(SalesOrderId).Append("\n");
            sb.Append("  ReturnTrackingKey: ").Append(ReturnTrackingKey).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft writes the JsonProperty names (positionItemId, salesOrderId,
            // returnTrackingKey), indented.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not a PositionItem becomes null through "as", so Equals returns
            // false for it.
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

            // For each field, the first test settles the case where both sides are null. The
            // second test is reached only when this side is non-null, so calling Equals on it
            // cannot dereference null.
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
            // Only non-null fields add to the hash, so objects that Equals treats as equal get the
            // same value. For example, with only PositionItemId set to a Guid with hash h, the
            // result is 41 * 59 + h = 2419 + h.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.PositionItemId != null)
                    hashCode = hashCode * 59 + this.PositionItemId.GetHashCode();
                if (this.SalesOrderId != null)
                    hashCode = hashCode * 59 + this.SalesOrderId.GetHashCode();
                if (this.ReturnTrackingKey != null)
                    hashCode = hashCode * 59 + this.ReturnTrackingKey.GetHashCode();
                return hashCode;
            }
        }
    }
}
