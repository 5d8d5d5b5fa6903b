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
    /// Hypermedia link from a receipt response. Both fields are optional and can be null.
    /// </summary>
    public class Link : IEquatable<Link>
    {
        /// <summary>
        /// Gets or Sets Href
        /// </summary>
        [JsonProperty(PropertyName = "href")]
        public string Href { get; set; }

        /// <summary>
        /// Gets or Sets Rel
        /// </summary>
        [JsonProperty(PropertyName = "rel")]
        public string Rel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Link" /> class.
        /// </summary>
        /// <param name="href">href.</param>
        /// <param name="rel">rel.</param>
        public Link(string href = default(string), string rel = default(string))
        {
            // No null check is made, unlike in LineItem, so a Link can be built with no href or
            // rel.
            this.Href = href;
            this.Rel = rel;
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
        public static Link FromInterfaceObject(Common.Database.Unicorn.UShop shop, object interfaceObject,
                                                   [CallerMemberName] string memberName = null,
                                                   [CallerFilePath] string   sourceFilePath = null,
                                                   [CallerLineNumber] int    sourceLineNumber = 0)
        {
            // A null shop or a null interfaceObject throws after logging; failures inside the try
            // are logged and return null.
            if( shop == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                string warningMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // The warning is logged without a shop argument because the shop is the missing
                // value.
                Common.Logging.Log.Warning( "Receipts.v1.Link.FromInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation );
                throw new InvalidDataException( warningMessage );
            }
            if( interfaceObject == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                string warningMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning( "Receipts.v1.Link.FromInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
                throw new InvalidDataException( warningMessage );
            }
            try {
                // Mapping is not implemented; valid input always yields null.
                return null;
            } catch( Exception exception ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                Common.Logging.Log.Warning( "Receipts.v1.Link.FromInterfaceObject():" + "\r\n" + ( exception.Message ).WithFallback( "[no exception message]" ) + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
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
        /// <param name="link">
        /// The link that should be converted.
        /// </param>
        public static object ToInterfaceObject(Common.Database.Unicorn.UShop shop,
                                               Link   link,
                                               [CallerMemberName]
                                               string memberName = null,
                                               [CallerFilePath]
                                               string sourceFilePath = null,
                                               [CallerLineNumber]
                                               int sourceLineNumber = 0)
        {
            // A null shop or a null link throws InvalidDataException after logging a warning.
            if( shop == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath),
                    memberName,
                    sourceLineNumber );
                string warningMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning( "Receipts.v1.Link.ToInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation );
                throw new InvalidDataException( warningMessage );
            }
            if( link == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                string warningMessage = "link is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning( "Receipts.v1.Link.ToInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
                throw new InvalidDataException( warningMessage );
            }
            try {
                // Always returns null for valid input; only the catch path would log.
                return null;
            }
            catch( Exception exception ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                Common.Logging.Log.Warning( "Receipts.v1.Link.ToInterfaceObject():" + "\r\n" + ( exception.Message ).WithFallback( "[no exception message]" ) + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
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
            // The caller attributes are filled in at this line, so logs point here rather than at
            // the original caller.
            return ToInterfaceObject( shop, this );
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Link {\n");
            // A null Href or Rel appends nothing, leaving an empty value after the label.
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

            // Matching is ordinal and case-sensitive: string.Equals is used with no comparer, so
            // two hrefs that differ only in letter case are different links.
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
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Overflow wraps around; seed 41 and multiplier 59 must stay the same across these
            // model classes only if their hashes are compared with each other, which this code
            // does not do.
            unchecked // Overflow is fine, just wrap
            {
                // With only Href set to a hash of 3, the result is 41 * 59 + 3 = 2422. With both
                // fields null, the result is 41.
                int hash = 41;
                if (this.Href != null)
                    hash = hash * 59 + this.Href.GetHashCode();
                if (this.Rel != null)
                    hash = hash * 59 + this.Rel.GetHashCode();
                return hash;
            }
        }
    }
}
