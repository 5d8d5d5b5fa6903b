using System;
using System.Collections.Generic;

using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{
    /// <summary>
    /// Wrapper for the list of error descriptions under the JSON key "errors". The property keeps a
    /// leading underscore so it does not clash with the class name.
    /// </summary>
    public class Errors : IEquatable<Errors>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="Errors" /> class.
        /// </summary>
        /// <param name="errors">errors.</param>
        public Errors(List<ErrorDescription> errors = null)
        {

            // The list reference is stored as given, not copied. Later changes to the caller's
            // list show through, and null stays null.
            this._Errors = errors;
        }

        /// <summary>
        /// Gets or Sets _Errors
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public List<ErrorDescription> _Errors { get; set; }

        /// <summary>
        /// Parses object from an interface object passed in as a parameter.
        /// </summary>
        /// <exception cref="InvalidDataException">Thrown when one or more required data elements are missing.</exception>
        /// <param name="shop">required, not null</param>
        /// <param name="interfaceObject">required, not null</param>
        /// <param name="memberName">caller filled</param>
        /// <param name="sourceFilePath">caller filled</param>
        /// <param name="sourceLineNumber">caller filled</param>
        /// <returns>new instance of this class containing parsed data</returns>
        public static Errors FromInterfaceObject(UShop shop, object interfaceObject,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // ReSharper disable ExplicitCallerInfoArgument
            if (shop == null)
            {
                // Only the file name without extension is used in the caller text, so a full path
                // shortens to "File.Member() on line: N".
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // Shop is null in this branch, so the warning is logged without it.
                Log.Warning("Shipments.v1.Errors.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }

            // Shop is checked first, so when both arguments are null the exception names shop.
            if (interfaceObject == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.Errors.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                // WithFallback supplies fixed text in place of the exception message, so the
                // logged reason is never empty.
                Log.Warning("Shipments.v1.Errors.FromInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
            // ReSharper restore ExplicitCallerInfoArgument
        }

        /// <summary>
        /// Parses this object into an empty interface object
        /// </summary>
        /// <exception cref="InvalidDataException">Thrown when one or more required data elements are missing.</exception>
        /// <param name="shop">required, not null</param>
        /// <param name="errors">required, not null</param>
        /// <param name="memberName">caller filled</param>
        /// <param name="sourceFilePath">caller filled</param>
        /// <param name="sourceLineNumber">caller filled</param>
        /// <returns>interface object</returns>
        public static object ToInterfaceObject(UShop shop, Errors errors,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // ReSharper disable ExplicitCallerInfoArgument
            if (shop == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.Errors.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }

            // Shop is validated before the instance. When both are null, the message names shop.
            if (errors == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "errors is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.Errors.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.Errors.ToInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
            // ReSharper restore ExplicitCallerInfoArgument
        }

        /// <summary>
        /// Parses this object into an empty interface object
        /// </summary>
        /// <exception cref="InvalidDataException">Thrown when one or more required data elements are missing.</exception>
        /// <param name="shop">required, not null</param>
        /// <returns>interface object</returns>
        public object ToInterfaceObject(UShop shop)
        {
            // This delegates to the static overload, so it has the same null checks. The caller
            // info recorded is this method.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Errors {\n");
            // StringBuilder.Append(object) calls the list's ToString, which prints the list type
            // name, not the individual errors. A null list appends nothing.
            sb.Append("  _Errors: ").Append(this._Errors).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The list is serialized under "errors", with each entry using the ErrorDescription
            // JSON names.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not an Errors becomes null here and compares as not equal.
            return this.Equals(input as Errors);
        }

        /// <summary>
        /// Returns true if Errors instances are equal
        /// </summary>
        /// <param name="input">Instance of Errors to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Errors input)
        {
            if (input == null)
                return false;

            // Lists are equal when both are null, or when they have the same length and the items
            // are equal in the same order under ErrorDescription.Equals. Two empty lists are
            // equal, but an empty list and a null list are not.
            return
                (
                    this._Errors == input._Errors ||
                    this._Errors != null &&
                    input._Errors != null &&
                    this._Errors.SequenceEqual(input._Errors)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // With a non-null list, the result is 2419 plus a hash over the list's items. A
            // null list gives 41.
            int hashCode = 41;
            if (this._Errors != null)
                hashCode = hashCode * 59 + this._Errors.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));

            return hashCode;
        }
    }

}
