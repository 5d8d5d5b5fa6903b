/*
 * Represents one navigation link as an optional relation (self, prev or next) and an href string.
 * Json.NET writes them under "rel" and "href", with the relation as its lowercase EnumMember text.
 * The static conversion methods reject a null shop or a null link by logging the caller's location
 * and throwing InvalidDataException. The instance ToInterfaceObject forwards to them. Equals and
 * GetHashCode treat links with the same relation and the same href text as equal, and
 * CategoryGroups relies on this when it compares its link lists item by item.
 */
namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    using System;
    using System.Linq;
    using System.Text;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.IO;

    using Draderel.Common.Logging;
    using Draderel.Common.Database.Unicorn;

    public class Link : IEquatable<Link>
    {
        /// <summary>
        /// Gets or Sets Rel
        /// </summary>
        [JsonProperty(PropertyName = "rel")]
        public RelEnum? Rel { get; set; }

        /// <summary>
        /// Defines Rel
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum RelEnum
        {
            /// <summary>
            /// Enum Self for value: self
            /// </summary>
            [EnumMember(Value = "self")]
            Self = 1,

            /// <summary>
            /// Enum Prev for value: prev
            /// </summary>
            [EnumMember(Value = "prev")]
            Prev = 2,

            /// <summary>
            /// Enum Next for value: next
            /// </summary>
            [EnumMember(Value = "next")]
            Next = 3
        }


        /// <summary>
        /// Both values are optional. A null Rel stays null rather than being replaced with a
        /// member, and the href is stored as given without any format check.
        /// </summary>
        public Link(RelEnum? rel = default, string href = default)
        {
            this.Rel = rel;
            this.Href = href;
        }


        /// <summary>
        /// Gets or Sets Href
        /// </summary>
        [JsonProperty(PropertyName = "href")]
        public string Href { get; set; }

        /// <summary>
        /// The shop is validated before interfaceObject, so with both null only the shop failure is
        /// logged and thrown. The compiler fills the Caller parameters from the call site.
        /// </summary>
        public static Link FromInterfaceObject( UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0 )
        {
            if( shop == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"shop is a required parameter for FromInterfaceObject() and cannot be null";

                // The null shop cannot be attached to this warning, unlike the later ones.
                Log.Warning( $"Products.v1.Link.FromInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}" );
                throw new InvalidDataException( logMessage );
            }

            if( interfaceObject == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.Link.FromInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}", shop );
                throw new InvalidDataException( logMessage );
            }

            try
            {
                return null;
            }
            catch( Exception ex )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // An exception thrown inside the try is logged with the shop and the caller
                // location instead of propagating. The fallback text is used for the message.
                Log.Warning( $"Products.v1.Link.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop );

                return null;
            }
        }

        /// <summary>
        /// Performs the same two checks as FromInterfaceObject, with the Link to convert in place
        /// of interfaceObject.
        /// </summary>
        public static object ToInterfaceObject( UShop shop, Link link, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0 )
        {
            if( shop == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.Link.ToInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}" );
                throw new InvalidDataException( logMessage );
            }

            if( link == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"link is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.Link.ToInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}", shop );
                throw new InvalidDataException( logMessage );
            }

            try
            {
                return null;
            }
            catch( Exception ex )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                Log.Warning( $"Products.v1.Link.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop );

                return null;
            }
        }

        /// <summary>
        /// Forwards without caller arguments, so logged warnings name this wrapper instead of its
        /// own caller.
        /// </summary>
        public object ToInterfaceObject( UShop shop )
        {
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
            // Rel prints by its member name, such as Self rather than "self". A null Rel or Href
            // prints as an empty value.
            sb.Append("  Rel: ").Append(Rel).Append("\n");
            sb.Append("  Href: ").Append(Href).Append("\n");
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

            // Rel uses lifted ==, so two null relations match and null never matches a set one.
            // Href uses string ==, an ordinal case-sensitive comparison, so "/a" and "/A" differ
            // while two null hrefs match.
            return 
                (
                    this.Rel == input.Rel ||
                    (this.Rel != null &&
                    this.Rel.Equals(input.Rel))
                ) && 
                (
                    this.Href == input.Href ||
                    (this.Href != null &&
                    this.Href.Equals(input.Href))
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
                // Self (1) gives 41*59+1 = 2420 before the href hash is folded in, and a link with
                // both values null hashes to 41. String hash codes are not guaranteed to stay the
                // same across runs, so this value should not be stored.
                int hashCode = 41;
                // Suitable nullity checks etc, of course :)
                if (this.Rel != null)
                    hashCode = hashCode * 59 + this.Rel.GetHashCode();
                if (this.Href != null)
                    hashCode = hashCode * 59 + this.Href.GetHashCode();
                return hashCode;
            }
        }
    }
}
