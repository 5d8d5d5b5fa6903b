using Newtonsoft.Json;
using System; 
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
	/// <summary>
	/// MarketPlaceStatusApiResult
	/// </summary>
	public class MarketPlaceStatusApiResult : IEquatable<MarketPlaceStatusApiResult>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MarketPlaceStatusApiResult" /> class.
		/// </summary>
		/// <param name="marketPlaceStatus">marketPlaceStatus.</param>
		/// <param name="links">links.</param>
		public MarketPlaceStatusApiResult(List<MarketPlaceStatus> marketPlaceStatus = null, List<Link> links = null)
		{
			// Both lists are kept as the references given; either may be null.
			this.MarketPlaceStatus = marketPlaceStatus;
			this.Links = links;
		}

		/// <summary>
		/// Gets or Sets MarketPlaceStatus
		/// </summary>
		[JsonProperty(PropertyName = "marketPlaceStatus")]
		public List<MarketPlaceStatus> MarketPlaceStatus { get; set; }

		/// <summary>
		/// Gets or Sets Links
		/// </summary>
		[JsonProperty(PropertyName = "links")]
		public List<Link> Links { get; set; }

		/// <summary>
		/// Get a MarketPlaceStatusApiResult object from an InterfaceObject (common base classs) instance, with the required details to represent the data in our shop
		/// </summary>
		public static MarketPlaceStatusApiResult FromInterfaceObject(UShop shop, Object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
		{
			// Shop is checked before interfaceObject, so a call with both null reports only the
			// shop.
			if (shop == null)
			{
				// The caller text is built from the compiler-filled member name, file name and
				// line number.
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusApiResult.FromInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(failureMessage);
			}
			if (interfaceObject == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusApiResult.FromInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(failureMessage);
			}
			// For non-null arguments, the method always returns null. The catch only logs, with a
			// fallback text for an empty exception message, before the trailing null return.
			try
			{
			   return null;
		    }
			catch(Exception ex)
			{
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Products.v1.MarketPlaceStatusApiResult.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
			}
   
            return null;
		}

		/// <summary>
		/// A null shop or a null result throws InvalidDataException after a warning is logged;
		/// otherwise the method returns null.
		/// </summary>
		public static object ToInterfaceObject(UShop shop, MarketPlaceStatusApiResult marketplacestatusapiresult, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
		{
			if (shop == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusApiResult.ToInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(failureMessage);
			}
			if (marketplacestatusapiresult == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "marketplacestatusapiresult is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatusApiResult.ToInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(failureMessage);
			}
			// Every non-null call ends in null. A caught exception is logged with the shop and is
			// not rethrown.
			try
			{
				return null;
			}
			catch(Exception ex)
			{
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Products.v1.MarketPlaceStatusApiResult.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
			}
			return null;
		}

		/// <summary>
		/// Convert this MarketPlaceStatusApiResult instance into a generic InterfaceObject abstraction (base class of all our InterfaceObjects) instance
		/// </summary>
		public object ToInterfaceObject(UShop shop)
		{
			// The caller-info values filled in here describe this wrapper, not the caller of the
			// instance method.
			return MarketPlaceStatusApiResult.ToInterfaceObject(shop, this);
		}


		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("class MarketPlaceStatusApiResult {\n");
			// Lists print as their type name through Append(object); a null list prints as an
			// empty value.
			sb.Append("  MarketPlaceStatus: ").Append(MarketPlaceStatus).Append("\n");
			sb.Append("  Links: ").Append(Links).Append("\n");
			sb.Append("}\n");
			return sb.ToString();
		}

		/// <summary>
		/// Returns the JSON string presentation of the object
		/// </summary>
		/// <returns>JSON string presentation of the object</returns>
		public virtual string ToJson()
		{
			// Indented JSON. Null lists are written as JSON null rather than left out.
			return JsonConvert.SerializeObject(this, Formatting.Indented);
		}
		
		/// <summary>
		/// Returns true if objects are equal
		/// </summary>
		/// <param name="input">Object to be compared</param>
		/// <returns>Boolean</returns>
		public override bool Equals(object input)
		{
			return this.Equals(input as MarketPlaceStatusApiResult);
		}

		/// <summary>
		/// Returns true if MarketPlaceStatusApiResult instances are equal
		/// </summary>
		/// <param name="input">Instance of MarketPlaceStatusApiResult to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(MarketPlaceStatusApiResult input)
		{
			// A null argument, or a non-matching type passed through Equals(object), gives false.
			if (input == null)
				return false;

			// Each list must be the same reference, or both null, or match item by item in order.
			// A null list never equals an empty one.
			return 
				(
					this.MarketPlaceStatus == input.MarketPlaceStatus ||
					this.MarketPlaceStatus != null &&
					input.MarketPlaceStatus != null &&
                    this.MarketPlaceStatus.SequenceEqual(input.MarketPlaceStatus)	
				) && 
				(
					this.Links == input.Links ||
					this.Links != null &&
					input.Links != null &&
                    this.Links.SequenceEqual(input.Links)	
				);
		}

		/// <summary>
		/// Gets the hash code
		/// </summary>
		/// <returns>Hash code</returns>
		public override int GetHashCode()
		{
			// Seed 41, factor 59, null lists skipped. Example: only Links set with hash h gives
			// 2419 + h, and overflow wraps.
			unchecked // Overflow is fine, just wrap
			{
				int hashCode = 41;
				if (this.MarketPlaceStatus != null)
					hashCode = hashCode * 59 + this.MarketPlaceStatus.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
				if (this.Links != null)
					hashCode = hashCode * 59 + this.Links.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
				return hashCode;
			}
		}

	}

}
