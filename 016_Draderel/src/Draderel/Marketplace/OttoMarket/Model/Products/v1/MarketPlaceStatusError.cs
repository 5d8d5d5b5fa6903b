using Newtonsoft.Json;
using System; 
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
	/// <summary>
	/// MarketPlaceStatusError
	/// </summary>
	public class MarketPlaceStatusError : IEquatable<MarketPlaceStatusError>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MarketPlaceStatusError" /> class.
		/// </summary>
		/// <param name="code">Error code.</param>
		/// <param name="title">Litte error text.</param>
		public MarketPlaceStatusError(string code = null, string title = null)
		{
			// Code and Title are stored exactly as given, including null or empty text.
			this.Code = code;
			this.Title = title;
		}

		/// <summary>
		/// Error code
		/// </summary>
		/// <value>Error code</value>
		[JsonProperty(PropertyName = "code")]
		public string Code { get; set; }

		/// <summary>
		/// Litte error text
		/// </summary>
		/// <value>Litte error text</value>
		[JsonProperty(PropertyName = "title")]
		public string Title { get; set; }

		/// <summary>
		/// Get a MarketPlaceStatusError object from an InterfaceObject (common base classs) instance, with the required details to represent the data in our shop
		/// </summary>
		public static MarketPlaceStatusError FromInterfaceObject(UShop shop, Object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
		{
			// The shop is checked first and logged without a shop. A null interfaceObject is
			// logged with the shop.
			if (shop == null)
			{
				// Caller text example: "Poller.Fetch() on line: 17", built from the caller-info
				// parameters.
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusError.FromInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(failureMessage);
			}
			if (interfaceObject == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusError.FromInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(failureMessage);
			}
			// Non-null arguments always give null. The catch logs the message, with a fallback
			// text when it is empty, and returns null.
			try
			{
			   return null;
		    }
			catch(Exception ex)
			{
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Products.v1.MarketPlaceStatusError.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
			}
   
            return null;
		}

		/// <summary>
		/// Null arguments throw InvalidDataException in the order shop, then the error object;
		/// other calls return null.
		/// </summary>
		public static object ToInterfaceObject(UShop shop, MarketPlaceStatusError marketplacestatuserror, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
		{
			if (shop == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusError.ToInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(failureMessage);
			}
			if (marketplacestatuserror == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "marketplacestatuserror is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusError.ToInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(failureMessage);
			}
			// The try block returns null. An exception is logged with the shop and is not passed
			// on.
			try
			{
				return null;
			}
			catch(Exception ex)
			{
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Products.v1.MarketPlaceStatusError.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
			}
			return null;
		}

		/// <summary>
		/// Convert this MarketPlaceStatusError instance into a generic InterfaceObject abstraction (base class of all our InterfaceObjects) instance
		/// </summary>
		public object ToInterfaceObject(UShop shop)
		{
			// The caller-info parameters are filled at this call, so they always name this
			// wrapper.
			return MarketPlaceStatusError.ToInterfaceObject(shop, this);
		}


		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			// A null Code or Title appends nothing, leaving only the label.
			var sb = new StringBuilder();
			sb.Append("class MarketPlaceStatusError {\n");
			sb.Append("  Code: ").Append(Code).Append("\n");
			sb.Append("  Title: ").Append(Title).Append("\n");
			sb.Append("}\n");
			return sb.ToString();
		}

		/// <summary>
		/// Returns the JSON string presentation of the object
		/// </summary>
		/// <returns>JSON string presentation of the object</returns>
		public virtual string ToJson()
		{
			// The output holds "code" and "title", with null written as JSON null.
			return JsonConvert.SerializeObject(this, Formatting.Indented);
		}
		
		/// <summary>
		/// Returns true if objects are equal
		/// </summary>
		/// <param name="input">Object to be compared</param>
		/// <returns>Boolean</returns>
		public override bool Equals(object input)
		{
			return this.Equals(input as MarketPlaceStatusError);
		}

		/// <summary>
		/// Returns true if MarketPlaceStatusError instances are equal
		/// </summary>
		/// <param name="input">Instance of MarketPlaceStatusError to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(MarketPlaceStatusError input)
		{
			// A null argument, or a different type passed through Equals(object), is never equal.
			if (input == null)
				return false;

			// The strings compare ordinally and case matters. Two nulls count as equal, while null
			// and empty text do not.
			return 
				(
					this.Code == input.Code ||
					(this.Code != null && 
					this.Code.Equals(input.Code))
				) && 
				(
					this.Title == input.Title ||
					(this.Title != null && 
					this.Title.Equals(input.Title))
				);
		}

		/// <summary>
		/// Gets the hash code
		/// </summary>
		/// <returns>Hash code</returns>
		public override int GetHashCode()
		{
			// Seed 41 times 59 plus each non-null field hash. Example: only Code set with hash h
			// gives 2419 + h, and overflow wraps.
			unchecked // Overflow is fine, just wrap
			{
				int hashCode = 41;
				if (this.Code != null)
					hashCode = hashCode * 59 + this.Code.GetHashCode();
				if (this.Title != null)
					hashCode = hashCode * 59 + this.Title.GetHashCode();
				return hashCode;
			}
		}

	}

}
