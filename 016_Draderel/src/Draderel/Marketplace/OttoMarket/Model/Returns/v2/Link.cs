using System;
using System.IO;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using System.Runtime.CompilerServices;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
    /// <summary>
    /// HATEOAS link
    /// </summary>
    public class Link : IEquatable<Link>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Link" /> class.
        /// </summary>
        /// <param name="href">href.</param>
        /// <param name="rel">rel.</param>
        public Link(string href = null, string rel = null)
        {
            // Both values are stored as given; null is allowed and is left out of nothing, so it
            // takes part in equality and hashing as null.
            Href = href;
            Rel = rel;
        }

        /// <summary>
        /// URL or link of the related resource.
        /// </summary>
        /// <value>URL or link of the related resource.</value>
        [JsonProperty(PropertyName = "href")]
        public string Href { get; set; }

        /// <summary>
        /// Name of the URL/link which is used to overview meaning the resource.
        /// </summary>
        /// <value>Name of the URL/link which is used to overview meaning the resource.</value>
        [JsonProperty(PropertyName = "rel")]
        public string Rel { get; set; }

        /// <summary>
        /// Parses an interface object into an object of this type, returning
        /// said parsed object if successful, returning null otherwise.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <param name="interfaceObject">Thing to parse into a Link</param>
        /// <returns>Parsed Link if successful, null otherwise</returns>
        public static Link FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Validation order matters: a missing shop is reported first and logged without a
            // shop, since there is none to attach the entry to.
            if (shop == null)
            {
                // The caller text comes from the compiler-filled Caller* parameters, so callers
                // must not pass them by hand or the log will name the wrong site.
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.Link.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);
                // Missing required input throws InvalidDataException instead of returning null;
                // only failures inside the try block are turned into a null result.
                throw new InvalidDataException(error);
            }

            if (interfaceObject == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                // From here on the shop is known, so it is passed to the logger with the warning.
                Log.Warning("Returns.v2.Link.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(error);
            }

            // The result is currently always null; any exception raised here is logged with the
            // caller and also ends in null.
            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // WithFallback keeps the log line readable when the exception carries an empty
                // message.
                Log.Warning("Returns.v2.Link.FromInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }

        /// <summary>
        /// Parses an object of this type into an interface object, returning
        /// said parsed object if successful, returning null otherwise.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <param name="link">Link to parse into an interface type object</param>
        /// <returns>Parsed interface object if successful, null otherwise</returns>
        public static Object ToInterfaceObject(UShop shop, Link link, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Same contract as FromInterfaceObject: a null shop or link throws, and failures
            // inside the try block give null.
            if (shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.Link.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(error);
            }

            if (link == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "link is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.Link.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(error);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Returns.v2.Link.ToInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }

        /// <summary>
        /// Convenience method to allow us to parse into an interface object
        /// without explicitly referencing the static ToInterfaceObject(). This is exactly the same
        /// as calling `Link.ToInterfaceObject(shop, link)`.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <returns></returns>
        public Object ToInterfaceObject(UShop shop)
        {
            // The compiler fills the Caller* values with this method's own site, not with the site
            // that called it.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Link {\n");
            // A null Href or Rel is appended as nothing, so the line ends right after the label.
            sb.Append("  Href: ").Append(Href).Append("\n");
            sb.Append("  Rel: ").Append(Rel).Append("\n");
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
            // Any object that is not a Link, including null, compares unequal.
            return this.Equals(input as Link);
        }

        /// <summary>
        /// Returns true if Link instances are equal
        /// </summary>
        /// <param name="input">Instance of Link to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Link input)
        {
            if (input == null)
                return false;

            // Each field matches when both are null or both hold the same text; the comparison is
            // ordinal and case-sensitive.
            return
                (
                    this.Href == input.Href ||
                    (this.Href != null &&
                     this.Href.Equals(input.Href))
                ) &&
                (
                    this.Rel == input.Rel ||
                    (this.Rel != null &&
                     this.Rel.Equals(input.Rel))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Null fields are skipped. With both null the hash is 41; with only Rel set it is
                // 41 * 59 + Rel's hash, that is 2419 + Rel's hash.
                int hashCode = 41;
                if (this.Href != null)
                    hashCode = hashCode * 59 + this.Href.GetHashCode();
                if (this.Rel != null)
                    hashCode = hashCode * 59 + this.Rel.GetHashCode();
                return hashCode;
            }
        }
    }
}
