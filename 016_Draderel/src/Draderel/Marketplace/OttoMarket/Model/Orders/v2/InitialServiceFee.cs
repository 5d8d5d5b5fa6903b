using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Text;

namespace Draderel.Marketplace.OttoMarket.Model.Orders.v2 {
    /// <summary>
    /// Service fee attached to order positions. Unlike Address and Amount, every property has a
    /// public setter, so the constructor's non-null rules hold only until a caller reassigns a
    /// property.
    /// </summary>
    public class InitialServiceFee : IEquatable<InitialServiceFee> {
        /// <summary>
        /// Initializes a new instance of the <see cref="InitialServiceFee" /> class.
        /// </summary>
        /// <param name="name">name (required).</param>
        /// <param name="amount">amount (required).</param>
        /// <param name="currency">currency (required).</param>
        /// <param name="positionItemIds">positionItemIds (required).</param>
        public InitialServiceFee(string name = null, decimal? amount = null, string currency = null, List<string> positionItemIds = null) {
            // to ensure "name" is required (not null)
            if (name == null) {
                throw new InvalidDataException("name is a required property for InitialServiceFee and cannot be null");
            }
            this.Name = name;
            // to ensure "amount" is required (not null)
            if (amount == null) {
                throw new InvalidDataException("amount is a required property for InitialServiceFee and cannot be null");
            }
            this.Amount = amount;
            // to ensure "currency" is required (not null)
            if (currency == null) {
                throw new InvalidDataException("currency is a required property for InitialServiceFee and cannot be null");
            }
            this.Currency = currency;
            // to ensure "positionItemIds" is required (not null)
            if (positionItemIds == null) {
                throw new InvalidDataException("positionItemIds is a required property for InitialServiceFee and cannot be null");
            }
            // The list reference is stored as given, not copied. Later changes made through the
            // caller's list alter this fee's equality and hash.
            this.PositionItemIds = positionItemIds;
        }
        
        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Amount
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public decimal? Amount { get; set; }

        /// <summary>
        /// Gets or Sets Currency
        /// </summary>
        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Gets or Sets PositionItemIds
        /// </summary>
        [JsonProperty(PropertyName = "positionItemIds")]
        public List<string> PositionItemIds { get; set; }

        /// <summary>
        /// Create a new <see cref="InitialServiceFee"/> from a wawi object.
        /// </summary>
        /// <param name="shop">A shop to use for writing logs (required).</param>
        /// <param name="interfaceObject">a wawi object (required).</param>
        /// <returns>Always null.</returns>
        public static InitialServiceFee FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName]string memberName = null, [CallerFilePath]string sourceFilePath = null, [CallerLineNumber]int sourceLineNumber = 0) {
            if (shop == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Orders.v2.InitialServiceFee.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if (interfaceObject == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Orders.v2.InitialServiceFee.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            try {
                // Both conversions return null on every path for any valid input. The checks above
                // still throw for missing arguments.
                return null;
            } catch (Exception ex) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Orders.v2.InitialServiceFee.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Returns a wawi object generated from this object.
        /// </summary>
        /// <param name="shop">A shop to use for writing logs (required).</param>
        /// <returns>Always null.</returns>
        public object ToInterfaceObject(UShop shop) {
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Create a new object. 
        /// </summary>
        /// <param name="shop">A shop to use for writing logs (required).</param>
        /// <param name="initialservicefee">A InitialServiceFee (required).</param>
        /// <returns>Always null.</returns>
        public static object ToInterfaceObject(UShop shop, InitialServiceFee initialservicefee, [CallerMemberName]string memberName = null, [CallerFilePath]string sourceFilePath = null, [CallerLineNumber]int sourceLineNumber = 0) {
            if (shop == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Orders.v2.InitialServiceFee.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if (initialservicefee == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "initialservicefee is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Orders.v2.InitialServiceFee.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try {
                return null;
            } catch (Exception ex) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Orders.v2.InitialServiceFee.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }
        
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            var sb = new StringBuilder();
            sb.Append("class InitialServiceFee {\n");
            sb.Append("  Name: ").Append(this.Name).Append("\n");
            sb.Append("  Amount: ").Append(this.Amount).Append("\n");
            sb.Append("  Currency: ").Append(this.Currency).Append("\n");
            // Appending a List writes its type name, not the ids.
            sb.Append("  PositionItemIds: ").Append(this.PositionItemIds).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input) {
            return this.Equals(input as InitialServiceFee);
        }

        /// <summary>
        /// Returns true if InitialServiceFee instances are equal
        /// </summary>
        /// <param name="input">Instance of InitialServiceFee to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(InitialServiceFee input) {
            if (input == null) {
                return false;
            }
            // The ids are compared in order with SequenceEqual, so the same ids in a different
            // order make the fees unequal.
            return 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.Amount == input.Amount ||
                    (this.Amount != null &&
                    this.Amount.Equals(input.Amount))
                ) && 
                (
                    this.Currency == input.Currency ||
                    (this.Currency != null &&
                    this.Currency.Equals(input.Currency))
                ) && 
                (
                    this.PositionItemIds == input.PositionItemIds ||
                    this.PositionItemIds != null &&
                    input.PositionItemIds != null &&
                    this.PositionItemIds.SequenceEqual(input.PositionItemIds)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                var hashCode = 41;
                // Suitable nullity checks etc, of course :)
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.Amount != null)
                    hashCode = hashCode * 59 + this.Amount.GetHashCode();
                if (this.Currency != null)
                    hashCode = hashCode * 59 + this.Currency.GetHashCode();
                if (this.PositionItemIds != null)
                    foreach (var positionItemId in this.PositionItemIds)
                        hashCode = hashCode * 59 + (positionItemId?.GetHashCode() ?? 0);
                return hashCode;
            }
        }
    }

}
