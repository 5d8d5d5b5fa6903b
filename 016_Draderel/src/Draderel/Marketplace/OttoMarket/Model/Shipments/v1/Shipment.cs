namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Text;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Linq;
    using System.Runtime.CompilerServices;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Logging;

    /// <summary>
    /// Object to define shipment object with information related to Article-Product.
    /// </summary>
    public partial class Shipment : IEquatable<Shipment>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Shipment" /> class.
        /// </summary>
        /// <param name="shipmentId">Shipment ID.</param>
        /// <param name="creationDate">Shipment creation date.</param>
        /// <param name="trackingKey">trackingKey.</param>
        /// <param name="shipDate">When marketplace has shipped/dispatched the merchandise.</param>
        /// <param name="shipFromAddress">shipFromAddress.</param>
        /// <param name="positionItems">positionItems.</param>
        public Shipment(string shipmentId = default(string), string creationDate = default(string), TrackingKey trackingKey = default(TrackingKey), string shipDate = default(string), Address shipFromAddress = default(Address), List<PositionItem> positionItems = default(List<PositionItem>))
        {
            // Unlike PositionItem, nothing here is required: every argument may be null and is
            // stored as given.
            this.ShipmentId = shipmentId;
            this.CreationDate = creationDate;
            this.TrackingKey = trackingKey;
            this.ShipDate = shipDate;
            this.ShipFromAddress = shipFromAddress;
            // The list passed in is stored by reference, so later changes made through the
            // caller's list show up in this shipment.
            this.PositionItems = positionItems;
        }

        /// <summary>
        /// Shipment ID
        /// </summary>
        /// <value>Shipment ID</value>
        [JsonProperty(PropertyName = "shipmentId")]
        public string ShipmentId { get; set; }

        /// <summary>
        /// Shipment creation date
        /// </summary>
        /// <value>Shipment creation date</value>
        [JsonProperty(PropertyName = "creationDate")]
        public string CreationDate { get; set; }

        /// <summary>
        /// Gets or Sets TrackingKey
        /// </summary>
        [JsonProperty(PropertyName = "trackingKey")]
        public TrackingKey TrackingKey { get; set; }

        /// <summary>
        /// When marketplace has shipped/dispatched the merchandise
        /// </summary>
        /// <value>When marketplace has shipped/dispatched the merchandise</value>
        [JsonProperty(PropertyName = "shipDate")]
        public string ShipDate { get; set; }

        /// <summary>
        /// Gets or Sets ShipFromAddress
        /// </summary>
        [JsonProperty(PropertyName = "shipFromAddress")]
        public Address ShipFromAddress { get; set; }

        /// <summary>
        /// Gets or Sets PositionItems
        /// </summary>
        [JsonProperty(PropertyName = "positionItems")]
        public List<PositionItem> PositionItems { get; set; }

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
        public static Shipment FromInterfaceObject(UShop shop, Object interfaceObject
                                                   , [CallerMemberName] string memberName = null
                                                   , [CallerFilePath]   string sourceFilePath = null
                                                   , [CallerLineNumber] int    sourceLineNumber = 0)
        {
            // A null shop or a null interface object is logged and then thrown as
            // InvalidDataException.
            if (shop == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.Shipment.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}");
                throw new InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.Shipment.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                Shipment   shipment = null;

                // Any exception inside this block is logged in the catch below, and the method
                // then returns null.
                return shipment;
            }
            catch (Exception ex)
            {
                string frame   = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Log.Warning($"Shipments.v1.Shipment.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
            }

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
        /// <param name="shipment"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static object ToInterfaceObject(UShop shop, Shipment shipment
                                               , [CallerMemberName] string memberName = null
                                               , [CallerFilePath]   string sourceFilePath = null
                                               , [CallerLineNumber] int    sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.Shipment.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}");
                throw new InvalidDataException(message);
            }
            // The shipment argument is checked before the try, so a null shipment throws instead
            // of returning null.
            if (shipment == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shipment is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.Shipment.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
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
                Log.Warning($"Shipments.v1.Shipment.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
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
            // The logged caller frame for this overload always names this method.
            return Shipment.ToInterfaceObject(shop, this);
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
            sb.Append("class Shipment {\n");
            sb.Append("  ShipmentId: ").Append(ShipmentId).Append("\n");
            sb.Append("  CreationDate: ").Append(CreationDate).Append("\n");
            // The nested objects are printed through their own ToString, so the text spans several
            // lines.
            sb.Append("  TrackingKey: ").Append(TrackingKey).Append("\n");
            sb.Append("  ShipDate: ").Append(ShipDate).Append("\n");
            sb.Append("  ShipFromAddress: ").Append(ShipFromAddress).Append("\n");
            // A List does not override ToString, so this prints the list's type name, not its
            // items.
            sb.Append("  PositionItems: ").Append(PositionItems).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // A null property is written as a JSON null, because the default serializer settings
            // are used.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as Shipment);
        }

        /// <summary>
        /// Returns true if Shipment instances are equal
        /// </summary>
        /// <param name="input">Instance of Shipment to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Shipment input)
        {
            if (input == null)
                return false;

            // CreationDate and ShipDate are compared as raw strings, so the same moment written in
            // two formats counts as different.
            return 
                (
                    this.ShipmentId == input.ShipmentId ||
                    (this.ShipmentId != null &&
                    this.ShipmentId.Equals(input.ShipmentId))
                ) && 
                (
                    this.CreationDate == input.CreationDate ||
                    (this.CreationDate != null &&
                    this.CreationDate.Equals(input.CreationDate))
                ) && 
                (
                    this.TrackingKey == input.TrackingKey ||
                    (this.TrackingKey != null &&
                    this.TrackingKey.Equals(input.TrackingKey))
                ) && 
                (
                    this.ShipDate == input.ShipDate ||
                    (this.ShipDate != null &&
                    this.ShipDate.Equals(input.ShipDate))
                ) && 
                (
                    this.ShipFromAddress == input.ShipFromAddress ||
                    (this.ShipFromAddress != null &&
                    this.ShipFromAddress.Equals(input.ShipFromAddress))
                ) && 
                (
                    this.PositionItems == input.PositionItems ||
                    this.PositionItems != null &&
                    input.PositionItems != null &&
                    this.PositionItems.SequenceEqual(input.PositionItems)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Each non-null field folds in as hash * 59 + field hash. The running value may
            // overflow, and unchecked makes it wrap instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.ShipmentId != null)
                    hashCode = hashCode * 59 + this.ShipmentId.GetHashCode();
                if (this.CreationDate != null)
                    hashCode = hashCode * 59 + this.CreationDate.GetHashCode();
                if (this.TrackingKey != null)
                    hashCode = hashCode * 59 + this.TrackingKey.GetHashCode();
                if (this.ShipDate != null)
                    hashCode = hashCode * 59 + this.ShipDate.GetHashCode();
                if (this.ShipFromAddress != null)
                    hashCode = hashCode * 59 + this.ShipFromAddress.GetHashCode();
                // This adds a hash over the list's items.
                if (this.PositionItems != null)
                    hashCode = hashCode * 59 + this.PositionItems.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }
    }
}
