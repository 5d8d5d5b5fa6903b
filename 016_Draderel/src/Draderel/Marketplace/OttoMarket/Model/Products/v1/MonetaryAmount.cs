/*
 * Holds an amount and a currency code as JSON-mapped properties. It also provides conversion entry
 * points to and from a shop-bound interface object, text and JSON output, and value equality. Each
 * static conversion method checks that the UShop and its second argument are not null, writes a
 * warning to the log and throws InvalidDataException if either is. The instance ToInterfaceObject
 * forwards to the static one, passing itself. Equals and GetHashCode walk the same two properties,
 * so an instance works as a dictionary key only while it is not changed.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Draderel.Common.Logging;

using U = Draderel.Common.Database.Unicorn;

namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    public class MonetaryAmount :  IEquatable<MonetaryAmount>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="MonetaryAmount" /> class.
        /// </summary>
        /// <param name="amount">Amount.</param>
        /// <param name="currency">Currency.</param>
        public MonetaryAmount(decimal? amount = default(decimal?), string currency = default(string))
        {
            // Both arguments default to null, so new MonetaryAmount() leaves both properties null.
            // Under Newtonsoft's default settings, ToJson then writes them as JSON nulls.
            this.Amount = amount;
            this.Currency = currency;
        }
        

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
        /// The compiler fills the three caller parameters at each call site, so callers pass only
        /// shop and interfaceObject. These values serve only to name the caller in the warnings
        /// below.
        /// </summary>
        public static MonetaryAmount FromInterfaceObject(
            U.UShop shop,
            object interfaceObject,
            [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] Int32 sourceLineNumber = 0)
        {
            // shop is checked first, so when both arguments are null the shop message is the one
            // logged and thrown.
            if (shop == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // The shop is not handed to the logger here because it is the null value; the
                // later warnings pass it as context.
                Log.Warning("Products.v1.MonetaryAmount.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod);
                throw new InvalidDataException(message);
            }

            if (interfaceObject == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.MonetaryAmount.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Products.v1.MonetaryAmount.FromInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                return null;
            }
        }


        /// <summary>
        /// Uses the same caller-info parameters and check order as FromInterfaceObject: shop first,
        /// then the amount to convert.
        /// </summary>
        public static object ToInterfaceObject(
            U.UShop shop,
            MonetaryAmount monetaryamount,
            [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] Int32 sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.MonetaryAmount.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod);
                throw new InvalidDataException(message);
            }

            if (monetaryamount == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "monetaryamount is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.MonetaryAmount.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Products.v1.MonetaryAmount.ToInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                return null;
            }
        }

        /// <summary>
        /// Because this overload makes the call itself, the compiler fills the caller information
        /// with this method's own name and file. Warnings raised through this path therefore point
        /// here, not at whoever called this overload.
        /// </summary>
        public object ToInterfaceObject(U.UShop shop)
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
            sb.Append("class MonetaryAmount {\n");
            // A null Amount appends nothing after the label. A set value is formatted with the
            // current culture, so 12.5 can appear as 12,5.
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

            // Each property matches when both sides are null or both hold equal values. Currency
            // uses ordinal, case-sensitive comparison, so "EUR" and "eur" differ. Amount uses
            // decimal equality, so 1.0 and 1.00 match.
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
                // Starts at 41 and folds in each non-null property as hash*59 + propertyHash,
                // Amount first. With both properties null the result is 41; with only Amount set
                // it is 2419 plus the amount's hash.
                int hashCode = 41;
                if (this.Amount != null)
                    hashCode = hashCode * 59 + this.Amount.GetHashCode();
                if (this.Currency != null)
                    hashCode = hashCode * 59 + this.Currency.GetHashCode();

                return hashCode;
            }
        }

    }
}
