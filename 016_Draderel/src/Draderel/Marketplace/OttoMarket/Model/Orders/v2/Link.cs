using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
namespace Draderel.Marketplace.OttoMarket.Model.Orders.v2
{
    /// <summary>
    /// Value type for a named link: two links are equal when both Rel and Href match, with null
    /// matching only null.
    /// </summary>
    public class Link :  IEquatable<Link>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Link" /> class.
        /// </summary>
        /// <param name="rel">Name of the link</param>
        /// <param name="href">Target of the link</param>
        public Link(string rel = null, string href = null)
        {
            // Both arguments are optional, so a Link may hold a null Rel or Href; ToString, Equals
            // and GetHashCode all accept nulls.
            this.Rel = rel;
            this.Href = href;
        }

        /// <summary>
        /// Name of the link
        /// </summary>
        /// <value>Name of the link</value>
        [JsonProperty(PropertyName = "rel")]
        public string Rel { get; set; }

        /// <summary>
        /// Target of the link
        /// </summary>
        /// <value>Target of the link</value>
        [JsonProperty(PropertyName = "href")]
        public string Href { get; set; }

        /// <summary>
        /// The caller attributes are filled in by the compiler at each call site, so a warning
        /// names the calling file, member and line, not this method.
        /// </summary>
        public static Link FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
			#region Perform setup
			// A null shop is checked first because the warning below passes shop to the log. This
			// warning is written without it.
			if (shop == null)
			{
				// Only the file name without its folder or extension is kept, for example
				// "OrderImport.Run() on line: 120".
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Orders.v2.Link.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(message);
			}
			// A missing source object is logged and thrown rather than returned as null, so
			// callers can tell bad input from a failed conversion.
			if (interfaceObject == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Orders.v2.Link.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(message);
			}
			#endregion

			#region Perform methodic conversion

			// Any exception inside the conversion is logged with its message, or a placeholder
			// when the message is empty, and the result is null instead of an exception.
			try { return default(Link); } catch (Exception e) { var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}"; Log.Warning($"Orders.v2.Link.FromInterfaceObject():\r\n{e.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop); return default(Link); }
			#endregion
		}

		/// <summary>
		/// Checks its inputs in the same order as FromInterfaceObject, so a null shop is reported
		/// before a null link.
		/// </summary>
		public static object ToInterfaceObject(UShop shop, Link link, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
		{
			#region Perform setup
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Orders.v2.Link.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(message);
			}
			if (link == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "link is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Orders.v2.Link.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(message);
			}
			#endregion

			#region Perform methodic conversion

			// Failures are logged against the shop and returned as null, so callers must check the
			// result for null.
			try { return default(Link); } catch (Exception e) { var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}"; Log.Warning($"Orders.v2.Link.ToInterfaceObject():\r\n{e.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop); return default(object); }
			#endregion
		}

		/// <summary>
		/// The caller attributes are captured here, so warnings from this overload point at this
		/// line, not the outer caller.
		/// </summary>
		public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop, this);

		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
        {
            // A null Rel or Href appends nothing, leaving the label followed directly by the
            // newline.
            var sb = new StringBuilder();
            sb.Append("class Link {\n");
            sb.Append("  Rel: ").Append(Rel).Append("\n");
            sb.Append("  Href: ").Append(Href).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() => Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input) => Equals(input as Link);

        /// <summary>
        /// Returns true if Link instances are equal
        /// </summary>
        /// <param name="input">Instance of Link to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Link input)
        {
            // Any instance is unequal to null. Equals(object) also lands here for objects of other
            // types, because the "as" cast yields null.
            if (input == null)
                return false;

            // The == test covers both values being null or the same string. Equals is then called
            // only on a non-null value, so it never throws.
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
            // Multiplying by 59 can exceed int range. Unchecked wraps the result instead of
            // throwing OverflowException.
            unchecked // Overflow is fine, just wrap
            {
                // With both values null the hash is 41. With only Rel set it is 41 * 59 + Rel's
                // hash, which is 2419 + that hash.
                int hashCode = 41;

                // A null value is skipped rather than hashed, so equal links, including ones with
                // nulls, always get equal hashes.
                if (this.Rel != null)
                    hashCode = hashCode * 59 + this.Rel.GetHashCode();
                if (this.Href != null)
                    hashCode = hashCode * 59 + this.Href.GetHashCode();

                return hashCode;
            }
        }
    }

}
