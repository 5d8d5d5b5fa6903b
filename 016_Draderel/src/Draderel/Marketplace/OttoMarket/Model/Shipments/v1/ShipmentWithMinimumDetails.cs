/*
 * A Newtonsoft.Json shipment record with three optional members: a creation date kept as an
 * unparsed string, a shipment identifier, and a nested TrackingKey, each written under its
 * camel-case JSON name. Equality and hashing combine all three members, so TrackingKey's own
 * Equals and GetHashCode decide how the nested key takes part. The static FromInterfaceObject and
 * ToInterfaceObject check the shop and then the input; a null logs a warning with the calling
 * member, file and line and throws InvalidDataException. The instance ToInterfaceObject forwards
 * to the static overload with itself.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{ 
	/// <summary>
	/// Shipment with minimum set of details
	/// </summary>
	public class ShipmentWithMinimumDetails :  IEquatable<ShipmentWithMinimumDetails>
	{
		/// <summary>
		/// Every argument is optional and stored as given without checks, so an instance built with
		/// no arguments has all three members null.
		/// </summary>
		public ShipmentWithMinimumDetails(string creationDate = null, string shipmentId = null, TrackingKey trackingKey = null)
		{
			// The date is not parsed here, so whatever text arrives is kept, serialized and
			// compared as a plain string.
			CreationDate = creationDate;
			ShipmentId = shipmentId;
			TrackingKey = trackingKey;
		}
		/// <summary>
		/// Shipment creation date
		/// </summary>
		/// <value>Shipment creation date</value>
		[JsonProperty(PropertyName = "creationDate")]
		public string CreationDate { get; set; }

		/// <summary>
		/// Shipment unique identifier
		/// </summary>
		/// <value>Shipment unique identifier</value>
		[JsonProperty(PropertyName = "shipmentId")]
		public string ShipmentId { get; set; }

		/// <summary>
		/// Gets or Sets TrackingKey
		/// </summary>
		[JsonProperty(PropertyName = "trackingKey")]
		public TrackingKey TrackingKey { get; set; }

		/// <summary>
		/// The caller-info parameters record where the call came from for the warning text; callers
		/// do not pass them.
		/// </summary>
		public static ShipmentWithMinimumDetails FromInterfaceObject(UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			// The shop is checked before the input, so when both are null it is the shop message
			// that is logged and thrown.
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning("Shipments.v1.ShipmentWithMinimumDetails.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
				throw new InvalidDataException(message);
			}

			if (interfaceObject == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				// From this point the shop is known to be non-null and goes to Log.Warning as a
				// second argument.
				Log.Warning("Shipments.v1.ShipmentWithMinimumDetails.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
				throw new InvalidDataException(message);
			}

			try
			{
				return null;
			}
			catch (Exception exception)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				// Anything thrown inside the try ends here: it is logged with the call site and
				// turned into a null result rather than propagated.
				Log.Warning("Shipments.v1.ShipmentWithMinimumDetails.FromInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
				return null;
			}
		}

		public static object ToInterfaceObject(UShop shop, ShipmentWithMinimumDetails shipmentwithminimumdetails, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning("Shipments.v1.ShipmentWithMinimumDetails.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
				throw new InvalidDataException(message);
			}

			// A null model is rejected with its own message before the try block, so it never
			// reaches the catch.
			if (shipmentwithminimumdetails == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shipmentwithminimumdetails is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning("Shipments.v1.ShipmentWithMinimumDetails.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
				throw new InvalidDataException(message);
			}

			try
			{
				return null;
			}
			catch (Exception exception)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				Log.Warning("Shipments.v1.ShipmentWithMinimumDetails.ToInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
				return null;
			}
		}

		/// <summary>
		/// Because the static overload is called from this line, its caller-info values name this
		/// method and file, not the code that called this wrapper.
		/// </summary>
		public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop, this);
		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("class ShipmentWithMinimumDetails {\n");
			sb.Append("  CreationDate: ").Append(CreationDate).Append("\n");
			sb.Append("  ShipmentId: ").Append(ShipmentId).Append("\n");
			// TrackingKey contributes its own multi-line ToString, so its "class TrackingKey { ...
			// }" block appears nested inside this one, followed by an extra line break.
			sb.Append("  TrackingKey: ").Append(TrackingKey).Append("\n");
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
			return this.Equals(input as ShipmentWithMinimumDetails);
		}

		/// <summary>
		/// Returns true if ShipmentWithMinimumDetails instances are equal
		/// </summary>
		/// <param name="input">Instance of ShipmentWithMinimumDetails to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(ShipmentWithMinimumDetails input)
		{
			if (input == null)
				return false;

			// Each member matches when both sides are the same reference or both null, or when
			// this side is non-null and its Equals accepts the other. Strings compare by ordinal
			// content. A null on only one side fails, since Equals(null) is false.
			return 
				(
					this.CreationDate == input.CreationDate ||
					(this.CreationDate != null &&
					this.CreationDate.Equals(input.CreationDate))
				) && 
				(
					this.ShipmentId == input.ShipmentId ||
					(this.ShipmentId != null &&
					this.ShipmentId.Equals(input.ShipmentId))
				) && 
				(
					this.TrackingKey == input.TrackingKey ||
					(this.TrackingKey != null &&
					this.TrackingKey.Equals(input.TrackingKey))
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
				int hashCode = 41;
				// Null members are skipped rather than folded in as 0. An instance with only
				// ShipmentId "A" therefore hashes to 41 * 59 + hash("A"), the same as one with
				// only CreationDate "A", even though the two are unequal.
				if (this.CreationDate != null)
					hashCode = hashCode * 59 + this.CreationDate.GetHashCode();
				if (this.ShipmentId != null)
					hashCode = hashCode * 59 + this.ShipmentId.GetHashCode();
				if (this.TrackingKey != null)
					hashCode = hashCode * 59 + this.TrackingKey.GetHashCode();
				return hashCode;
			}
		}

	}
}
