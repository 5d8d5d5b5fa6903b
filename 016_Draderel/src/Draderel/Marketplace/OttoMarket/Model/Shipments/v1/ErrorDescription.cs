using System;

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
    /// Description of one error returned by the shipment API. Title and path must be present, while
    /// detail may be absent.
    /// </summary>
    public class ErrorDescription : IEquatable<ErrorDescription>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorDescription" /> class.
        /// </summary>
        /// <param name="title">title (required).</param>
        /// <param name="detail">detail (required).</param>
        /// <param name="path">path (required).</param>
        public ErrorDescription(string title = null, string detail = null, string path = null)
        {
            // to ensure "title" is required (not null)
            if (title == null)
            {
                // This throws from the constructor, so no instance can be built through it with a
                // null title. The property setters do not repeat the check.
                throw new InvalidDataException("title is a required property for ErrorDescription and cannot be null");
            }
            else
            {
                // An empty string passes, because only null is rejected.
                this.Title = title;
            }
            // to ensure "path" is required (not null)
            if (path == null)
            {
                // Title is checked before path. If both are null, the exception names title.
                throw new InvalidDataException("path is a required property for ErrorDescription and cannot be null");
            }
            else
            {
                this.Path = path;
            }
            // Detail is optional and is stored without any check, including null.
            this.Detail = detail;
        }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or Sets Detail
        /// </summary>
        [JsonProperty(PropertyName = "detail")]
        public string Detail { get; set; }

        /// <summary>
        /// Gets or Sets Path
        /// </summary>
        [JsonProperty(PropertyName = "path")]
        public string Path { get; set; }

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
        public static ErrorDescription FromInterfaceObject(UShop shop, object interfaceObject,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // ReSharper disable ExplicitCallerInfoArgument
            if (shop == null)
            {
                // The fully qualified System.IO.Path is used here because the Path property of
                // this class hides the type name inside its members.
                string caller = string.Format("{0}.{1}() on line: {2}", System.IO.Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // Shop is null in this branch, so the warning is logged without it.
                Log.Warning("Shipments.v1.ErrorDescription.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }

            // Shop is checked first, so when both arguments are null the message names shop.
            if (interfaceObject == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", System.IO.Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ErrorDescription.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", System.IO.Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                // WithFallback supplies fixed text in place of the exception message, so the
                // warning always carries some reason.
                Log.Warning("Shipments.v1.ErrorDescription.FromInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
            // ReSharper restore ExplicitCallerInfoArgument
        }

        /// <summary>
        /// Parses this object into an empty interface object
        /// </summary>
        /// <exception cref="InvalidDataException">Thrown when one or more required data elements are missing.</exception>
        /// <param name="shop">required, not null</param>
        /// <param name="errordescription">required, not null</param>
        /// <param name="memberName">caller filled</param>
        /// <param name="sourceFilePath">caller filled</param>
        /// <param name="sourceLineNumber">caller filled</param>
        /// <returns>interface object</returns>
        public static object ToInterfaceObject(UShop shop, ErrorDescription errordescription,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string sourceFilePath = null,
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // ReSharper disable ExplicitCallerInfoArgument
            if (shop == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", System.IO.Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ErrorDescription.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }

            // Shop is validated before the instance. When both are null, the message names shop.
            if (errordescription == null)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", System.IO.Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                const string message = "errordescription is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ErrorDescription.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exception)
            {
                string caller = string.Format("{0}.{1}() on line: {2}", System.IO.Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.ErrorDescription.ToInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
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
            sb.Append("class ErrorDescription {\n");
            // Null fields append nothing and show as an empty value after the label. The output
            // always has all three lines.
            sb.Append("  Title: ").Append(Title).Append("\n");
            sb.Append("  Detail: ").Append(Detail).Append("\n");
            sb.Append("  Path: ").Append(Path).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The keys come from the JsonProperty names: "title", "detail" and "path".
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not an ErrorDescription becomes null here and compares as not
            // equal.
            return this.Equals(input as ErrorDescription);
        }

        /// <summary>
        /// Returns true if ErrorDescription instances are equal
        /// </summary>
        /// <param name="input">Instance of ErrorDescription to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ErrorDescription input)
        {
            if (input == null)
                return false;

            // All three fields must match, using ordinal, case-sensitive comparison. A field that
            // is null in both instances counts as equal.
            return
                (
                    this.Title == input.Title ||
                    (this.Title != null && this.Title.Equals(input.Title))
                ) &&
                (
                    this.Detail == input.Detail ||
                    (this.Detail != null && this.Detail.Equals(input.Detail))
                ) &&
                (
                    this.Path == input.Path ||
                    (this.Path != null && this.Path.Equals(input.Path))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Each non-null field folds in as hash = hash * 59 + fieldHash. For example, with only
            // title hash t, the result is 2419 + t. A null field is skipped instead of adding
            // zero, and overflow wraps in the default unchecked context.
            int hashCode = 41;
            if (this.Title != null)
                hashCode = hashCode * 59 + this.Title.GetHashCode();
            if (this.Detail != null)
                hashCode = hashCode * 59 + this.Detail.GetHashCode();
            if (this.Path != null)
                hashCode = hashCode * 59 + this.Path.GetHashCode();

            return hashCode;
        }
    }

}
