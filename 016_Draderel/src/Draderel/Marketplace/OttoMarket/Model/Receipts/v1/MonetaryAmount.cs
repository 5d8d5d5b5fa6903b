using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Draderel.Marketplace.OttoMarket.Model.Receipts.v1
{
    /// <summary>
    /// Money value made of a nullable decimal amount and a currency string. Neither field is
    /// required, so either can be null.
    /// </summary>
    public class MonetaryAmount : IEquatable<MonetaryAmount>
    {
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
        /// Initializes a new instance of the <see cref="MonetaryAmount" /> class.
        /// </summary>
        /// <param name="amount">amount.</param>
        /// <param name="currency">currency.</param>
        public MonetaryAmount(decimal? amount = default(decimal?), string currency = default(string))
        {
            // Amount and currency are stored unchecked: null, negative or zero values, and any
            // currency text, are all accepted.
            this.Amount = amount;
            this.Currency = currency;
        }

        /// <summary>
        /// Converts from the specified 'unicorn' interfaces.
        /// </summary>
        /// <remarks>
        /// Thrown if one of the required parameters is a null reference.
        /// </remarks>
        /// <param name="shop">
        /// The shop whose Id should be used in the converted object.
        /// </param>
        /// <param name="interfaceObject">
        /// The object that should be converted.
        /// </param>
        public static MonetaryAmount FromInterfaceObject(Common.Database.Unicorn.UShop shop, object interfaceObject,
                                                   [CallerMemberName] string memberName = null,
                                                   [CallerFilePath] string   sourceFilePath = null,
                                                   [CallerLineNumber] int    sourceLineNumber = 0)
        {
            // Null arguments throw after logging; the try body returns null.
            if( shop == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                string warningMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // Logged without a shop because the shop is the missing argument.
                Common.Logging.Log.Warning( "Receipts.v1.MonetaryAmount.FromInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation );
                throw new InvalidDataException( warningMessage );
            }
            if( interfaceObject == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                string warningMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning( "Receipts.v1.MonetaryAmount.FromInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
                throw new InvalidDataException( warningMessage );
            }
            try {
                // Nothing is converted yet; valid input always returns null.
                return null;
            } catch( Exception exception ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                Common.Logging.Log.Warning( "Receipts.v1.MonetaryAmount.FromInterfaceObject():" + "\r\n" + ( exception.Message ).WithFallback( "[no exception message]" ) + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
                return null;
            }
        }

        /// <summary>
        /// Converts to the specified 'unicorn' interfaces.
        /// </summary>
        /// <remarks>
        /// Thrown if one of the required parameters is a null reference.
        /// </remarks>
        /// <param name="shop">
        /// The shop whose Id should be used in the converted object.
        /// </param>
        /// <param name="monetaryamount">
        /// The monetaryamount that should be converted.
        /// </param>
        public static object ToInterfaceObject(Common.Database.Unicorn.UShop shop,
                                               MonetaryAmount   monetaryamount,
                                               [CallerMemberName]
                                               string memberName = null,
                                               [CallerFilePath]
                                               string sourceFilePath = null,
                                               [CallerLineNumber]
                                               int sourceLineNumber = 0)
        {
            // A null shop or a null amount throws InvalidDataException after logging a warning.
            if( shop == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath),
                    memberName,
                    sourceLineNumber );
                string warningMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning( "Receipts.v1.MonetaryAmount.ToInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation );
                throw new InvalidDataException( warningMessage );
            }
            if( monetaryamount == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                string warningMessage = "monetaryamount is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning( "Receipts.v1.MonetaryAmount.ToInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
                throw new InvalidDataException( warningMessage );
            }
            try {
                // Returns null for every valid input.
                return null;
            }
            catch( Exception exception ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                Common.Logging.Log.Warning( "Receipts.v1.MonetaryAmount.ToInterfaceObject():" + "\r\n" + ( exception.Message ).WithFallback( "[no exception message]" ) + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
                return null;
            }
        }

        /// <summary>
        /// Converts to the specified 'unicorn' interfaces.
        /// </summary>
        /// <remarks>
        /// Thrown if one of the required parameters is a null reference.
        /// </remarks>
        /// <param name="shop">
        /// The shop whose Id should be used in the converted object.
        /// </param>
        public object ToInterfaceObject( Common.Database.Unicorn.UShop shop )
        {
            // Caller information resolves to this wrapper, not the caller's code.
            return ToInterfaceObject( shop, this );
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class MonetaryAmount {\n");
            // A null Amount prints as an empty value; a decimal prints using the current culture,
            // so the decimal separator may vary by machine.
            sb.Append("  Amount: ").Append(Amount).Append("\n");
            sb.Append("  Currency: ").Append(Currency).Append("\n");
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
            return this.Equals(input as MonetaryAmount);
        }

        /// <summary>
        /// Returns true if MonetaryAmount instances are equal
        /// </summary>
        /// <param name="input">Instance of MonetaryAmount to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MonetaryAmount input)
        {
            if (input == null)
                return false;

            // Decimal equality ignores scale, so 1.0 and 1.00 compare equal, and the currency must
            // match exactly, with case significant.
            return 
                (
                    this.Amount == input.Amount ||
                    (this.Amount != null &&
                    this.Amount.Equals(input.Amount))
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
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hash = 41;
                // decimal.GetHashCode is consistent with value equality, so 1.0 and 1.00 hash the
                // same and keep Equals and GetHashCode in agreement.
                if (this.Amount != null)
                    hash = hash * 59 + this.Amount.GetHashCode();
                if (this.Currency != null)
                    hash = hash * 59 + this.Currency.GetHashCode();
                return hash;
            }
        }
    }
}
