using System;
using System.IO;
using System.Linq;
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
    /// Money value for an order: a required amount plus an ISO currency code. Both are fixed once
    /// the object is built.
    /// </summary>
    public class Amount : IEquatable<Amount> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Amount" /> class.
        /// </summary>
        /// <param name="amount">amount (required).</param>
        /// <param name="currency">currency (required).</param>
        public Amount(decimal? amount = null, string currency = null) {
            // to ensure "amount" is required (not null)
            if (amount == null) {
                // The amount is nullable only so that a missing JSON value can be detected. After
                // construction _Amount is never null.
                throw new InvalidDataException("amount is a required property for Amount and cannot be null");
            }

            // to ensure "currency" is required (not null)
            if (currency == null) {
                throw new InvalidDataException("currency is a required property for Amount and cannot be null");
            }

            this._Amount = amount;
            this.Currency = currency;
        }

        /// <summary>
        /// Gets Amount
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public decimal? _Amount { get; }

        /// <summary>
        /// Gets Currency
        /// </summary>
        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; }

        /// <summary>
        /// Get the Wawi Währung associated with the given <see cref="Amount"/>.
        /// </summary>
        /// <param name="shop">A shop to use for writing logs (required).</param>
        /// <param name="amount">An Amount object to test.</param>
        /// <returns>The Währung from an Amount.</returns>
        public static Waehrung GetWaehrung(UShop shop, Amount amount, [CallerMemberName]string memberName = null, [CallerFilePath]string sourceFilePath = null, [CallerLineNumber]int sourceLineNumber = 0) {
            // As in the other models, missing inputs are thrown, but a code the mapping cannot
            // resolve falls back to EUR instead.
            if (shop == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for GetWaehrung() and cannot be null";
                Log.Warning($"Orders.v2.Amount.GetWaehrung():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if (amount == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "amount is a required parameter for GetWaehrung() and cannot be null";
                // This warning is written without the shop even though the shop was already
                // checked, so it goes to the general log rather than the shop's log.
                Log.Warning($"Orders.v2.Amount.GetWaehrung():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            // The constructor only rejects null, so an empty currency can still reach this point.
            // It is rejected here before the ISO mapping is attempted.
            if (!amount.Currency.HasContent()) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "Currency is a required parameter for GetWaehrung() and cannot be null or empty";
                Log.Warning($"Orders.v2.Amount.GetWaehrung():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            try {
                return WaehrungsUtil.MapFromIso(amount.Currency);
            } catch (Exception ex) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Orders.v2.Amount.GetWaehrung():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                // An unrecognised currency is silently treated as euros after logging. An amount
                // in an unknown currency is therefore booked as EUR with no change to the number.
                return Waehrung.EURO;
            }
        }

        /// <summary>
        /// Get the Wawi Währung associated with this <see cref="Amount"/>.
        /// </summary>
        /// <param name="shop">A shop to use for writing logs (required).</param>
        /// <returns>The Währung from an Amount.</returns>
        public Waehrung GetWaehrung(UShop shop, [CallerMemberName]string memberName = null, [CallerFilePath]string sourceFilePath = null, [CallerLineNumber]int sourceLineNumber = 0) {
            // The caller attributes are not forwarded, so warnings report this method as the
            // caller instead of the external call site.
            return Amount.GetWaehrung(shop, this);
        }

        /// <summary>
        /// Create a new <see cref="Amount"/> from a Wawi <see cref="Waehrung"/> and
        /// an amount.
        /// </summary>
        /// <param name="shop">A shop to use for writing logs (required).</param>
        /// <param name="waehrung">An Währung object.</param>
        /// <param name="summe">A decimal value.</param>
        /// <returns>An Amount instance or null.</returns>
        public static Amount FromWaehrungAndSumme(UShop shop, Waehrung waehrung, decimal summe, [CallerMemberName]string memberName = null, [CallerFilePath]string sourceFilePath = null, [CallerLineNumber]int sourceLineNumber = 0) {
            if (shop == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for FromWaehrungAndSumme() and cannot be null";
                Log.Warning($"Orders.v2.Amount.FromWaehrungAndSumme():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            // A failed ISO conversion, or a null result that the constructor rejects, is logged
            // and returns null. The decimal sum is copied unchanged.
            try {
                var currency = WaehrungsUtil.ToIso(waehrung);
                var result = new Amount(summe, currency);
                return result;
            } catch (Exception ex) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Orders.v2.Amount.FromWaehrungAndSumme():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            var sb = new StringBuilder();
            sb.Append("class Amount {\n");
            sb.Append("  _Amount: ").Append(this._Amount).Append("\n");
            sb.Append("  Currency: ").Append(this.Currency).Append("\n");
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
            return this.Equals(input as Amount);
        }

        /// <summary>
        /// Returns true if Amount instances are equal
        /// </summary>
        /// <param name="input">Instance of Amount to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Amount input) {
            if (input == null) {
                return false;
            }
            // Decimal equality compares value and ignores scale, so 10.0 and 10.00 in the same
            // currency are equal. Their hashes agree as well.
            return 
                (
                    this._Amount == input._Amount ||
                    (this._Amount != null &&
                    this._Amount.Equals(input._Amount))
                ) && 
                (
                    this.Currency == input.Currency ||
                    (this.Currency != null &&
                    this.Currency.Equals(input.Currency))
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
                if (this._Amount != null)
                    hashCode = hashCode * 59 + this._Amount.GetHashCode();
                if (this.Currency != null)
                    hashCode = hashCode * 59 + this.Currency.GetHashCode();
                return hashCode;
            }
        }
    }

}
