using Newtonsoft.Json;
using System; 
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
	/// <summary>
	/// MarketPlaceStatusLink
	/// </summary>
	public class MarketPlaceStatusLink : IEquatable<MarketPlaceStatusLink>
	{
		
		/// <summary>
		/// Gets or Sets Rel
		/// </summary>
		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		public enum RelEnum : int
		{
			/// <summary>
			/// The JSON names are lowercase, "variation" and "shop", through EnumMember and
			/// StringEnumConverter. Numbering starts at 1, so 0 is no named member.
			/// </summary>
			[EnumMember(Value = "variation")]Variation = 1,
			[EnumMember(Value = "shop")]Shop = 2
		};
		/// <summary>
		/// Gets or Sets Rel
		/// </summary>
		[JsonProperty(PropertyName = "rel")]
		public RelEnum? Rel { get; set; }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MarketPlaceStatusLink" /> class.
		/// </summary>
		/// <param name="rel">rel.</param>
		/// <param name="href">href.</param>
		public MarketPlaceStatusLink(RelEnum? rel = null, string href = null)
		{
			// Rel and Href may both be null; a missing rel stays null rather than taking a default
			// member.
			this.Rel = rel;
			this.Href = href;
		}

		/// <summary>
		/// Gets or Sets Href
		/// </summary>
		[JsonProperty(PropertyName = "href")]
		public string Href { get; set; }

		/// <summary>
		/// Get a MarketPlaceStatusLink object from an InterfaceObject (common base classs) instance, with the required details to represent the data in our shop
		/// </summary>
		public static MarketPlaceStatusLink FromInterfaceObject(UShop shop, Object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
		{
			// The shop guard runs first, so a call with both arguments null reports the shop.
			if (shop == null)
			{
				// The caller text is made from the caller-info parameters, with the file name
				// stripped of path and extension.
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusLink.FromInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(failureMessage);
			}
			if (interfaceObject == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusLink.FromInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(failureMessage);
			}
			// For non-null arguments, null is always the result. The catch logs with a fallback
			// message and falls through to null.
			try
			{
			   return null;
		    }
			catch(Exception ex)
			{
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Products.v1.MarketPlaceStatusLink.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
			}
   
            return null;
		}

		/// <summary>
		/// A null shop or a null link throws InvalidDataException after a warning; any other call
		/// returns null.
		/// </summary>
		public static object ToInterfaceObject(UShop shop, MarketPlaceStatusLink marketplacestatuslink, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
		{
			if (shop == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusLink.ToInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(failureMessage);
			}
			if (marketplacestatuslink == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "marketplacestatuslink is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusLink.ToInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(failureMessage);
			}
			// Null is returned from inside the try. A caught exception is logged with the shop and
			// is not rethrown.
			try
			{
				return null;
			}
			catch(Exception ex)
			{
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Products.v1.MarketPlaceStatusLink.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
			}
			return null;
		}

		/// <summary>
		/// Convert this MarketPlaceStatusLink instance into a generic InterfaceObject abstraction (base class of all our InterfaceObjects) instance
		/// </summary>
		public object ToInterfaceObject(UShop shop)
		{
			// The caller-info values come from this line, so logs name this wrapper rather than
			// the outside caller.
			return MarketPlaceStatusLink.ToInterfaceObject(shop, this);
		}


		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			// Rel prints as the member name, e.g. "Variation", not the JSON name. A null Rel or
			// Href prints as an empty value.
			var sb = new StringBuilder();
			sb.Append("class MarketPlaceStatusLink {\n");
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
			// Rel is written as its EnumMember name, e.g. "shop". A null Rel is written as JSON
			// null.
			return JsonConvert.SerializeObject(this, Formatting.Indented);
		}
		
		/// <summary>
		/// Returns true if objects are equal
		/// </summary>
		/// <param name="input">Object to be compared</param>
		/// <returns>Boolean</returns>
		public override bool Equals(object input)
		{
			return this.Equals(input as MarketPlaceStatusLink);
		}

		/// <summary>
		/// Returns true if MarketPlaceStatusLink instances are equal
		/// </summary>
		/// <param name="input">Instance of MarketPlaceStatusLink to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(MarketPlaceStatusLink input)
		{
			// A null argument, or an object of another type passed through Equals(object), gives
			// false.
			if (input == null)
				return false;

			// Rel matches when both are null or hold the same member. Href compares ordinally and
			// case matters, so "a" differs from "A".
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
			// Seed 41, factor 59, null fields skipped. Example: only Href set with hash h gives
			// 2419 + h, and overflow wraps.
			unchecked // Overflow is fine, just wrap
			{
				int hashCode = 41;
				if (this.Rel != null)
					hashCode = hashCode * 59 + this.Rel.GetHashCode();
				if (this.Href != null)
					hashCode = hashCode * 59 + this.Href.GetHashCode();
				return hashCode;
			}
		}

	}

}
