using Newtonsoft.Json;
using System; 
using System.Collections.Generic;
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
	/// Status-Objekt
	/// </summary>
	public class MarketPlaceStatus : IEquatable<MarketPlaceStatus>
	{
		
		/// <summary>
		/// Gets or Sets Status
		/// </summary>
		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		public enum StatusEnum : int
		{
			/// <summary>
			/// StringEnumConverter reads and writes these EnumMember names, e.g. "ONLINE", not the
			/// numbers. Numbering starts at 1, so 0 is not a named member. Status is nullable, so a
			/// missing field stays null.
			/// </summary>
			[EnumMember(Value = "PENDING")]PENDING = 1,
			[EnumMember(Value = "ONLINE")]ONLINE = 2,
			[EnumMember(Value = "RESTRICTED")]RESTRICTED = 3,
			[EnumMember(Value = "REJECTED")]REJECTED = 4,
			[EnumMember(Value = "INACTIVE")]INACTIVE = 5
		};
		/// <summary>
		/// Status
		/// </summary>
		[JsonProperty(PropertyName = "status")]
		public StatusEnum? Status { get; set; }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MarketPlaceStatus" /> class.
		/// </summary>
		/// <param name="sku">sku.</param>
		/// <param name="status">Status.</param>
		/// <param name="errors">errors.</param>
		/// <param name="links">links.</param>
		/// <param name="lastModified">Unix Timestamp of last update of entry (long).</param>
		public MarketPlaceStatus(string sku = null, StatusEnum? status = null, List<MarketPlaceStatusError> errors = null, List<MarketPlaceStatusLink> links = null, long? lastModified = null)
		{
			// The lists are stored as the same references the caller passed, so later changes to
			// those lists show up here. Every argument may be null.
			this.Sku = sku;
			this.Status = status;
			this.Errors = errors;
			this.Links = links;
			this.LastModified = lastModified;
		}

		/// <summary>
		/// Gets or Sets Sku
		/// </summary>
		[JsonProperty(PropertyName = "sku")]
		public string Sku { get; set; }

		/// <summary>
		/// Gets or Sets Errors
		/// </summary>
		[JsonProperty(PropertyName = "errors")]
		public List<MarketPlaceStatusError> Errors { get; set; }

		/// <summary>
		/// Gets or Sets Links
		/// </summary>
		[JsonProperty(PropertyName = "links")]
		public List<MarketPlaceStatusLink> Links { get; set; }

		/// <summary>
		/// Unix Timestamp of last update of entry
		/// </summary>
		/// <value>Unix Timestamp of last update of entry</value>
		[JsonProperty(PropertyName = "lastModified")]
		public long? LastModified { get; set; }

		/// <summary>
		/// Get a MarketPlaceStatus object from an InterfaceObject (common base classs) instance, with the required details to represent the data in our shop
		/// </summary>
		public static MarketPlaceStatus FromInterfaceObject(UShop shop, Object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
		{
			// The shop check runs before the interfaceObject check. If both are null, this message
			// is the one logged and thrown. It is logged without the shop, because there is none
			// to pass.
			if (shop == null)
			{
				// The caller text comes from the caller-info attributes, e.g. "Sync.RunJob() on
				// line: 42". The file name is taken without its path or extension.
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatus.FromInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(failureMessage);
			}
			if (interfaceObject == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				// From here on the shop is known, so it goes to the log call alongside the
				// message.
				Log.Warning($"Products.v1.MarketPlaceStatus.FromInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(failureMessage);
			}
     
			// For two non-null arguments, the result is always null. The catch logs the exception
			// message, or a fallback text when the message is empty, and then falls through to the
			// final null return.
			try
			{
			   return null;
		    }
			catch(Exception ex)
			{
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Products.v1.MarketPlaceStatus.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
			}
   
            return null;
		}

		/// <summary>
		/// Same guard order as above: shop first, then the instance. A null argument throws
		/// InvalidDataException; otherwise the result is null.
		/// </summary>
		public static object ToInterfaceObject(UShop shop, MarketPlaceStatus marketplacestatus, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
		{
			if (shop == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatus.ToInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(failureMessage);
			}
			if (marketplacestatus == null)
			{
				string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				string failureMessage = "marketplacestatus is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.MarketPlaceStatus.ToInterfaceObject():\r\n{failureMessage}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(failureMessage);
			}
			try
			{
				return null;
			}
			catch(Exception ex)
			{
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Products.v1.MarketPlaceStatus.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
			}
			return null;
		}

		/// <summary>
		/// Convert this MarketPlaceStatus instance into a generic InterfaceObject abstraction (base class of all our InterfaceObjects) instance
		/// </summary>
		public object ToInterfaceObject(UShop shop)
		{
			// The caller-info arguments are left to the compiler here, so they record this wrapper
			// and this file, not whoever called the instance method.
			return MarketPlaceStatus.ToInterfaceObject(shop, this);
		}


		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			// Append(object) on a list writes its type name, not its items. A null value appends
			// nothing, leaving just the label.
			var sb = new StringBuilder();
			sb.Append("class MarketPlaceStatus {\n");
			sb.Append("  Sku: ").Append(Sku).Append("\n");
			sb.Append("  Status: ").Append(Status).Append("\n");
			sb.Append("  Errors: ").Append(Errors).Append("\n");
			sb.Append("  Links: ").Append(Links).Append("\n");
			sb.Append("  LastModified: ").Append(LastModified).Append("\n");
			sb.Append("}\n");
			return sb.ToString();
		}

		/// <summary>
		/// Returns the JSON string presentation of the object
		/// </summary>
		/// <returns>JSON string presentation of the object</returns>
		public virtual string ToJson()
		{
			// Status is written as its EnumMember name. Null properties are still written, as JSON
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
			return this.Equals(input as MarketPlaceStatus);
		}

		/// <summary>
		/// Returns true if MarketPlaceStatus instances are equal
		/// </summary>
		/// <param name="input">Instance of MarketPlaceStatus to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(MarketPlaceStatus input)
		{
			// A null argument, or an object of another type (through Equals(object)), is never
			// equal.
			if (input == null)
				return false;

			// Two nulls, or the same reference, count as equal. Lists are compared item by item,
			// in order, through each item's Equals. A null list and an empty list are not equal,
			// and neither are the same items in a different order.
			return 
				(
					this.Sku == input.Sku ||
					(this.Sku != null && 
					this.Sku.Equals(input.Sku))
				) && 
				(
					this.Status == input.Status ||
					(this.Status != null && 
					this.Status.Equals(input.Status))
				) && 
				(
					this.Errors == input.Errors ||
					this.Errors != null &&
					input.Errors != null &&
                    this.Errors.SequenceEqual(input.Errors)	
				) && 
				(
					this.Links == input.Links ||
					this.Links != null &&
					input.Links != null &&
                    this.Links.SequenceEqual(input.Links)	
				) && 
				(
					this.LastModified == input.LastModified ||
					(this.LastModified != null && 
					this.LastModified.Equals(input.LastModified))
				);
		}

		/// <summary>
		/// Gets the hash code
		/// </summary>
		/// <returns>Hash code</returns>
		public override int GetHashCode()
		{
			// The hash starts at 41, and each non-null field folds in as hash * 59 + field hash.
			// Null fields are skipped. Example: if only Sku is set with hash h, the result is 41 *
			// 59 + h = 2419 + h.
			unchecked // Overflow is fine, just wrap
			{
				int hashCode = 41;
				if (this.Sku != null)
					hashCode = hashCode * 59 + this.Sku.GetHashCode();
				if (this.Status != null)
					hashCode = hashCode * 59 + this.Status.GetHashCode();
				if (this.Errors != null)
					hashCode = hashCode * 59 + this.Errors.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
				if (this.Links != null)
					hashCode = hashCode * 59 + this.Links.Aggregate(17, (h, l) => h * 59 + (l != null ? l.GetHashCode() : 0));
				if (this.LastModified != null)
					hashCode = hashCode * 59 + this.LastModified.GetHashCode();
				return hashCode;
			}
		}

	}

}
