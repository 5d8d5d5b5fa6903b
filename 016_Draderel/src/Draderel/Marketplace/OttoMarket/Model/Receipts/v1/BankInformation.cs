/*
 * Holds the four bank detail strings of a receipt as a Json.NET model whose constructor rejects
 * null for each of them, and adds static hooks for converting to and from a shop-bound interface
 * object. Both static converters check their arguments first. A missing argument is logged as a
 * warning that names the calling file, member and line, and then InvalidDataException is thrown.
 * The body then runs in a try block whose failures are logged and returned as null. ToString,
 * ToJson, Equals and GetHashCode all read the same four properties, so a new property has to be
 * added to each of them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Receipts.v1
{
    /// <summary>
    /// Instances compare by value over all four strings. Every property has a public setter, so
    /// changing one after the object is used as a dictionary or set key changes its hash and the
    /// entry can no longer be found.
    /// </summary>
    public class BankInformation : IEquatable<BankInformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BankInformation" /> class.
        /// </summary>
        /// <param name="accountOwner">assumed account owner (required).</param>
        /// <param name="bankName">assumed bank name (required).</param>
        /// <param name="iban">assumed IBAN (required).</param>
        /// <param name="bic">assumed BIC (required).</param>
        public BankInformation(string accountOwner = default(string), string bankName = default(string), string iban = default(string), string bic = default(string))
        {
            // to ensure "accountOwner" is required (not null)
            if (accountOwner == null)
            {
                // Checks run in parameter order, so a call with several nulls reports only the
                // first one. A parameterless call fails here, since every parameter defaults to
                // null. Json.NET must build this type through this constructor because it has no
                // parameterless one, so a payload lacking one of the four keys ends in this
                // exception.
                throw new InvalidDataException("accountOwner is a required property for BankInformation and cannot be null");
            }
            else
            {
                // Only construction is guarded; the public setters still accept null later, which
                // is why Equals, GetHashCode and ToString all handle null properties.
                this.AccountOwner = accountOwner;
            }
            // to ensure "bankName" is required (not null)
            if (bankName == null)
            {
                throw new InvalidDataException("bankName is a required property for BankInformation and cannot be null");
            }
            else
            {
                this.BankName = bankName;
            }
            // to ensure "iban" is required (not null)
            if (iban == null)
            {
                throw new InvalidDataException("iban is a required property for BankInformation and cannot be null");
            }
            else
            {
                this.Iban = iban;
            }
            // to ensure "bic" is required (not null)
            if (bic == null)
            {
                throw new InvalidDataException("bic is a required property for BankInformation and cannot be null");
            }
            else
            {
                this.Bic = bic;
            }
        }

        /// <summary>
        /// assumed account owner
        /// </summary>
        /// <value>assumed account owner</value>
        [JsonProperty(PropertyName = "accountOwner")]
        public string AccountOwner { get; set; }

        /// <summary>
        /// assumed bank name
        /// </summary>
        /// <value>assumed bank name</value>
        [JsonProperty(PropertyName = "bankName")]
        public string BankName { get; set; }

        /// <summary>
        /// assumed IBAN
        /// </summary>
        /// <value>assumed IBAN</value>
        [JsonProperty(PropertyName = "iban")]
        public string Iban { get; set; }

        /// <summary>
        /// assumed BIC
        /// </summary>
        /// <value>assumed BIC</value>
        [JsonProperty(PropertyName = "bic")]
        public string Bic { get; set; }

        /// <summary>
        /// The three trailing parameters are filled in by the compiler at the call site, so the
        /// warnings below report who called; callers should not pass them.
        /// </summary>
        public static BankInformation FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // shop is checked before interfaceObject, so when both are null only the shop error is
            // raised.
            if (shop == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // shop is null on this path, so the warning is logged without it, unlike the later
                // warnings, which pass shop along.
                Log.Warning("Receipts.v1.BankInformation.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);

                throw new InvalidDataException(error);
            }

            if (interfaceObject == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                // From here on shop is known to be non-null and is handed to the logger together
                // with the message.
                Log.Warning("Receipts.v1.BankInformation.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);

                throw new InvalidDataException(error);
            }

            // Once both arguments pass, the result comes from this block.
            try
            {
                return null;
            }
            catch (Exception e)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);

                // The exception message goes through WithFallback with a placeholder text. The
                // exception is not rethrown, so callers see only a null result and have to check
                // for it.
                Log.Warning("Receipts.v1.BankInformation.FromInterfaceObject():\r\n" + e.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);

                return null;
            }
        }

        /// <summary>
        /// Mirrors FromInterfaceObject: same argument order of checks, same caller report, same
        /// null result if the try block throws.
        /// </summary>
        public static object ToInterfaceObject(UShop shop, BankInformation bankinformation, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Receipts.v1.BankInformation.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);

                throw new InvalidDataException(error);
            }

            // Tested after shop, so a null shop hides a null bankinformation in the log.
            if (bankinformation == null)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var error = "bankinformation is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Receipts.v1.BankInformation.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);

                throw new InvalidDataException(error);
            }

            try
            {
                return null;
            }
            catch (Exception e)
            {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);

                Log.Warning("Receipts.v1.BankInformation.ToInterfaceObject():\r\n" + e.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);

                return null;
            }
        }

        /// <summary>
        /// Forwards this instance to the static overload. Caller info is not passed on, so the
        /// compiler fills it with this method and this file, and warnings point here rather than at
        /// the real caller.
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
            // Null properties append nothing after their label, so a null IBAN prints as "  Iban:
            // " followed by a newline.
            var sb = new StringBuilder();
            sb.Append("class BankInformation {\n");
            sb.Append("  AccountOwner: ").Append(AccountOwner).Append("\n");
            sb.Append("  BankName: ").Append(BankName).Append("\n");
            sb.Append("  Iban: ").Append(Iban).Append("\n");
            sb.Append("  Bic: ").Append(Bic).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Keys come from the JsonProperty names (accountOwner, bankName, iban, bic), not the
            // C# property names. The method is virtual, so subclasses may change the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns null or any other type into null, which the typed overload answers
            // with false.
            return this.Equals(input as BankInformation);
        }

        /// <summary>
        /// Returns true if BankInformation instances are equal
        /// </summary>
        /// <param name="input">Instance of BankInformation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(BankInformation input)
        {
            // A null input is never equal, even though two null references would be equal under
            // ==.
            if (input == null)
                return false;

            // For strings, == already compares values and is true when both sides are null. A
            // property that is null on one side only makes the whole result false. All four
            // properties must match.
            return
                (
                  this.AccountOwner == input.AccountOwner ||
                  (this.AccountOwner != null &&
                  this.AccountOwner.Equals(input.AccountOwner))
                ) &&
                (
                  this.BankName == input.BankName ||
                  (this.BankName != null &&
                  this.BankName.Equals(input.BankName))
                ) &&
                (
                  this.Iban == input.Iban ||
                  (this.Iban != null &&
                  this.Iban.Equals(input.Iban))
                ) &&
                (
                  this.Bic == input.Bic ||
                  (this.Bic != null &&
                  this.Bic.Equals(input.Bic))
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
                // Starts at 41 and folds in each non-null property as hash*59 + h. With only
                // AccountOwner set to hash h, the result is 2419 + h. Null properties add nothing,
                // and equal objects get equal hashes because they have equal strings.
                int hashCode = 41;
                if (this.AccountOwner != null)
                    hashCode = hashCode * 59 + this.AccountOwner.GetHashCode();
                if (this.BankName != null)
                    hashCode = hashCode * 59 + this.BankName.GetHashCode();
                if (this.Iban != null)
                    hashCode = hashCode * 59 + this.Iban.GetHashCode();
                if (this.Bic != null)
                    hashCode = hashCode * 59 + this.Bic.GetHashCode();
                return hashCode;
            }
        }
    }
}
