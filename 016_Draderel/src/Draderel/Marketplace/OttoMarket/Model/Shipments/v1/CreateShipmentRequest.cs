using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{
    /// <summary>
    /// Request body for creating a shipment. All four fields are required at construction time, but
    /// the public setters can still set them to null afterwards.
    /// </summary>
    public class CreateShipmentRequest :  IEquatable<CreateShipmentRequest>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateShipmentRequest" /> class.
        /// </summary>
        /// <param name="trackingKey">TrackingKey (required).</param>
        /// <param name="shipDate">ShipDate (required).</param>
        /// <param name="shipFromAddress">ShipFromAddress (required).</param>
        /// <param name="positionItems">PositionItems (required).</param> 
        public CreateShipmentRequest(TrackingKey trackingKey = null, DateTime? shipDate = null, Address shipFromAddress = null, List<PositionItem> positionItems = null)
        {
            // to ensure "trackingKey" is required (not null)
            if (trackingKey == null) {
                // The null checks run in parameter order, so only the first missing field is
                // reported.
                throw new InvalidDataException("trackingKey is a required property for CreateShipmentRequest and cannot be null");
            }
            else
            {
                this.TrackingKey = trackingKey;
            }
          
            // to ensure "shipDate" is required (not null)
            if (shipDate == null) {
                // A DateTime? defaults to null, so leaving shipDate out fails here.
                throw new InvalidDataException("shipDate is a required property for CreateShipmentRequest and cannot be null");
            }
            else
            {
                this.ShipDate = shipDate;
            }
          
            // to ensure "shipFromAddress" is required (not null)
            if (shipFromAddress == null) {
                // ShipFromAddress is required and is checked here.
                throw new InvalidDataException("shipFromAddress is a required property for CreateShipmentRequest and cannot be null");
            }
            else
            {
                this.ShipFromAddress = shipFromAddress;
            }
          
            // to ensure "positionItems" is required (not null)
            if (positionItems == null) {
                // Only null is rejected. An empty list passes this check.
                throw new InvalidDataException("positionItems is a required property for CreateShipmentRequest and cannot be null");
            }
            else
            {
                // The caller's list reference is stored as given, so later changes by the caller
                // show up in this request.
                this.PositionItems = positionItems;
            }
        }
        
        
        /// <summary>
        /// Gets TrackingKey
        /// </summary>
        [JsonProperty(PropertyName = "trackingKey")]
        public TrackingKey TrackingKey { get; set; }
        /// <summary>
        /// Gets ShipDate
        /// </summary>
        [JsonProperty(PropertyName = "shipDate")]
        public DateTime? ShipDate { get; set; }
        /// <summary>
        /// Gets ShipFromAddress
        /// </summary>
        [JsonProperty(PropertyName = "shipFromAddress")]
        public Address ShipFromAddress { get; set; }
        /// <summary>
        /// Gets PositionItems
        /// </summary>
        [JsonProperty(PropertyName = "positionItems")]
        public List<PositionItem> PositionItems { get; set; }
        
        /// <summary>
        /// Returns a CreateShipmentRequest object from the specified Interface object
        /// </summary>
        /// 
        /// <param name="shop">
        /// <see cref="UShop" /> entity, the shop tied to the marketplace sub-account you want to
        /// operate this request under
        /// </param>
        /// 
        /// <param name="interfaceObject">
        /// The interface object you want to get a CreateShipmentRequest object from
        /// </param>
        /// 
        /// <returns>The created CreateShipmentRequest object, null if it fails</returns>
        /// 
        /// <exception cref="InvalidDataException">
        /// Thrown when the shop parameter is null
        /// Thrown when the interfaceObject property is null
        /// </exception>
        /// 
        /// <remarks>
        /// For this function to work, the Interface object needs to have these properties
        /// - TrackingKey
        /// - ShipDate
        /// - ShipFromAddress
        /// - PositionItems
        /// </remarks>
        public static CreateShipmentRequest FromInterfaceObject(
            UShop shop,
            object interfaceObject,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The shop check comes first so the interfaceObject warning can include the shop.
            if (shop == null)
            {
                // The caller text comes from compiler caller info, for example "Ship.Send() on
                // line: 30".
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // The shop is left out of this warning because it is the null argument.
                Log.Warning(
                    $"Shipments.v1.CreateShipmentRequest.FromInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}"
                );

                // The warning is logged before throwing, so the location is recorded even if the
                // exception is caught upstream.
                throw new InvalidDataException(
                    Message
                );
            }

            // A null source object throws. A null return is kept for caught exceptions.
            if (interfaceObject == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message = 
                    "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                
                // The shop is non-null here and goes into the warning.
                Log.Warning(
                    $"Shipments.v1.CreateShipmentRequest.FromInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}",
                    shop
                );

                throw new InvalidDataException(
                    Message
                );
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                // Any exception raised in the try block is logged with the caller location and
                // ends in null.
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // WithFallback provides placeholder text when the exception message is empty.
                Log.Warning(
                    $"Shipments.v1.CreateShipmentRequest.FromInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{Caller}",
                    shop
                );

                return null;
            }
        }

        /// <summary>
        /// Converts a <see cref="CreateShipmentRequest"/> to its interface representation
        /// </summary>
        /// 
        /// <param name="shop">
        /// <see cref="UShop" /> entity, the shop tied to the marketplace sub-account you want to
        /// operate this request under
        /// </param>
        /// 
        /// <param name="createshipmentrequest">
        /// The <see cref="CreateShipmentRequest"/> to convert
        /// </param>
        /// 
        /// <returns>The interface representation of a <see cref="CreateShipmentRequest"/> object</returns>
        /// 
        /// <exception cref="InvalidDataException">
        /// Thrown when the shop property is null
        /// Thrown when the CreateShipmentRequest object passed is null
        /// </exception>
        /// 
        public static object ToInterfaceObject(
            UShop shop,
            CreateShipmentRequest createshipmentrequest,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Order of checks: shop first, then the request.
            if (shop == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "shop is a required parameter for ToInterfaceObject() and cannot be null";

                // No shop argument is passed because the shop is the one missing.
                Log.Warning(
                    $"Shipments.v1.CreateShipmentRequest.ToInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}"
                );

                throw new InvalidDataException(
                    Message
                );
            }

            // A null request is rejected with InvalidDataException after logging.
            if (createshipmentrequest == null)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string Message =
                    "createshipmentrequest is a required parameter for ToInterfaceObject() and cannot be null";

                // The shop is known here and is attached to the log entry.
                Log.Warning(
                    $"Shipments.v1.CreateShipmentRequest.ToInterfaceObject():\r\n{Message}\r\n\r\ncaller:\r\n{Caller}",
                    shop
                );

                throw new InvalidDataException(
                    Message
                );
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string Caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // A conversion failure is logged and returns null instead of throwing.
                Log.Warning(
                    $"Shipments.v1.CreateShipmentRequest.ToInterfaceObject():\r\n{exception.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{Caller}",
                    shop
                );

                return null;
            }
        }

        /// <param name="shop">
        /// <see cref="UShop" /> entity, the shop tied to the marketplace sub-account you want to
        /// operate this request under
        /// </param>
        /// 
        /// <returns>An object that represents this as an interface object</returns>
        public object ToInterfaceObject(UShop shop)
        {
            // The compiler fills in the caller info at this call, so logs point at this wrapper.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class CreateShipmentRequest {\n");
            sb.Append("  TrackingKey: ").Append(TrackingKey).Append("\n");
            // A null ShipDate prints nothing. Otherwise the DateTime is formatted with the current
            // culture.
            sb.Append("  ShipDate: ").Append(ShipDate).Append("\n");
            sb.Append("  ShipFromAddress: ").Append(ShipFromAddress).Append("\n");
            // StringBuilder.Append(object) calls the list's ToString, which prints the type name,
            // not the items.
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
            // Uses the JsonProperty names (trackingKey, shipDate, shipFromAddress, positionItems),
            // with nulls included.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Other types cast to null and compare unequal.
            return this.Equals(input as CreateShipmentRequest);
        }

        /// <summary>
        /// Returns true if CreateShipmentRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of CreateShipmentRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CreateShipmentRequest input)
        {
            if (input == null)
                return false;

            // Each field must match. Null matches only null, and position items are compared
            // element by element in order.
            return 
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
                    (this.PositionItems != null &&
                    input.PositionItems != null &&
                    this.PositionItems.SequenceEqual(input.PositionItems))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Wrapping on overflow is intended. Unchecked prevents exceptions in checked builds.
            unchecked // Overflow is fine, just wrap
            {
                // Each non-null field folds in as hash * 59 + h. With all fields null the result
                // is 41, and with only TrackingKey set it is 2419 + its hash.
                int hashCode = 41;
                if (this.TrackingKey != null)
                    hashCode = hashCode * 59 + this.TrackingKey.GetHashCode();
                if (this.ShipDate != null)
                    hashCode = hashCode * 59 + this.ShipDate.GetHashCode();
                if (this.ShipFromAddress != null)
                    hashCode = hashCode * 59 + this.ShipFromAddress.GetHashCode();
                // Uses a hash over the list's items, not the hash of the list instance itself.
                if (this.PositionItems != null)
                    hashCode = hashCode * 59 + this.PositionItems.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }
    }
}
