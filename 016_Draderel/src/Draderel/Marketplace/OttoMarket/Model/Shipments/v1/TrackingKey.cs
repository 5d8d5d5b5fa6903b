using System;
using System.Linq;
using System.IO;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{ 
	/// <summary>
	/// Gets or Sets TrackingKey
	/// </summary>
	public class TrackingKey :  IEquatable<TrackingKey>
	{
		/// <summary>
		/// Carrier identifier
		/// </summary>
		/// <value>Carrier identifier</value>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum CarrierEnum
		{
			/// <summary>
			/// Enum DHL for value: DHL
			/// </summary>
			[EnumMember(Value = "DHL")]
			DHL = 1,

			/// <summary>
			/// Enum DHLFREIGHT for value: DHL_FREIGHT
			/// </summary>
			[EnumMember(Value = "DHL_FREIGHT")]
			DHLFREIGHT = 2,

			/// <summary>
			/// Enum GLS for value: GLS
			/// </summary>
			[EnumMember(Value = "GLS")]
			GLS = 3,

			/// <summary>
			/// Enum HERMES for value: HERMES
			/// </summary>
			[EnumMember(Value = "HERMES")]
			HERMES = 4,

			/// <summary>
			/// Enum DPD for value: DPD
			/// </summary>
			[EnumMember(Value = "DPD")]
			DPD = 5,

			/// <summary>
			/// Enum UPS for value: UPS
			/// </summary>
			[EnumMember(Value = "UPS")]
			UPS = 6,

			/// <summary>
			/// Enum HES for value: HES
			/// </summary>
			[EnumMember(Value = "HES")]
			HES = 7,

			/// <summary>
			/// Enum HELLMANN for value: HELLMANN
			/// </summary>
			[EnumMember(Value = "HELLMANN")]
			HELLMANN = 8,

			/// <summary>
			/// Enum DBSCHENKER for value: DB_SCHENKER
			/// </summary>
			[EnumMember(Value = "DB_SCHENKER")]
			DBSCHENKER = 9,

			/// <summary>
			/// Enum IDS for value: IDS
			/// </summary>
			[EnumMember(Value = "IDS")]
			IDS = 10,

			/// <summary>
			/// Enum EMONS for value: EMONS
			/// </summary>
			[EnumMember(Value = "EMONS")]
			EMONS = 11,

			/// <summary>
			/// Enum DACHSER for value: DACHSER
			/// </summary>
			[EnumMember(Value = "DACHSER")]
			DACHSER = 12,

			/// <summary>
			/// Enum LOGWIN for value: LOGWIN
			/// </summary>
			[EnumMember(Value = "LOGWIN")]
			LOGWIN = 13,

			/// <summary>
			/// Enum KUEHNENAGEL for value: KUEHNE_NAGEL
			/// </summary>
			[EnumMember(Value = "KUEHNE_NAGEL")]
			KUEHNENAGEL = 14,

			/// <summary>
			/// Enum SCHOCKEMOEHLE for value: SCHOCKEMOEHLE
			/// </summary>
			[EnumMember(Value = "SCHOCKEMOEHLE")]
			SCHOCKEMOEHLE = 15,

			/// <summary>
			/// Enum KOCH for value: KOCH
			/// </summary>
			[EnumMember(Value = "KOCH")]
			KOCH = 16,

			/// <summary>
			/// Enum REITHMEIER for value: REITHMEIER
			/// </summary>
			[EnumMember(Value = "REITHMEIER")]
			REITHMEIER = 17,

			/// <summary>
			/// Enum OTHERFORWARDER for value: OTHER_FORWARDER
			/// </summary>
			[EnumMember(Value = "OTHER_FORWARDER")]
			OTHERFORWARDER = 18
        }

		/// <summary>
		/// Carrier identifier
		/// </summary>
		/// <value>Carrier identifier</value>
		[JsonProperty(PropertyName = "carrier")]
		public CarrierEnum Carrier { get; set; }

		/// <summary>
		/// Carrier defaults to 0, which matches no named member because they start at 1.
		/// StringEnumConverter then writes it as the number 0 instead of a name.
		/// </summary>
		public TrackingKey(CarrierEnum carrier = default, string trackingNumber = null)
		{
			Carrier = carrier;
			TrackingNumber = trackingNumber;
		}
		/// <summary>
		/// Tracking number to identify/track this shipment (permitted only if carrier is not &#39;OTHER_FORWARDER&#39;)
		/// </summary>
		/// <value>Tracking number to identify/track this shipment (permitted only if carrier is not &#39;OTHER_FORWARDER&#39;)</value>
		[JsonProperty(PropertyName = "trackingNumber")]
		public string TrackingNumber { get; set; }

		/// <summary>
		/// Every argument rule here matches ShipmentWithMinimumDetails.FromInterfaceObject: a null
		/// shop is checked first and throws without a shop in the log.
		/// </summary>
		public static TrackingKey FromInterfaceObject(UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning("Shipments.v1.TrackingKey.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
				throw new InvalidDataException(message);
			}

			// A null interfaceObject throws after a warning that carries the shop.
			if (interfaceObject == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning("Shipments.v1.TrackingKey.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
				throw new InvalidDataException(message);
			}

			try
			{
				return null;
			}
			catch (Exception exception)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				Log.Warning("Shipments.v1.TrackingKey.FromInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
				return null;
			}
		}

		/// <summary>
		/// A null trackingkey throws InvalidDataException. Only failures inside the try are
		/// swallowed and logged.
		/// </summary>
		public static object ToInterfaceObject(UShop shop, TrackingKey trackingkey, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning("Shipments.v1.TrackingKey.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
				throw new InvalidDataException(message);
			}

			if (trackingkey == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "trackingkey is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning("Shipments.v1.TrackingKey.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
				throw new InvalidDataException(message);
			}

			try
			{
				return null;
			}
			catch (Exception exception)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				Log.Warning("Shipments.v1.TrackingKey.ToInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
				return null;
			}
		}

		/// <summary>
		/// The caller attributes resolve to this forwarding line.
		/// </summary>
		public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop, this);
		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("class TrackingKey {\n");
			// Carrier prints by its C# member name, such as DHLFREIGHT, not by its JSON value
			// DHL_FREIGHT.
			sb.Append("  Carrier: ").Append(Carrier).Append("\n");
			sb.Append("  TrackingNumber: ").Append(TrackingNumber).Append("\n");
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
			return this.Equals(input as TrackingKey);
		}

		/// <summary>
		/// Returns true if TrackingKey instances are equal
		/// </summary>
		/// <param name="input">Instance of TrackingKey to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(TrackingKey input)
		{
			if (input == null)
				return false;

			// Carrier is a value type and never null, so the == test already decides it; the
			// Equals call gives the same answer.
			return 
				(
					this.Carrier == input.Carrier ||
					this.Carrier.Equals(input.Carrier)
				) && 
				(
					this.TrackingNumber == input.TrackingNumber ||
					(this.TrackingNumber != null &&
					this.TrackingNumber.Equals(input.TrackingNumber))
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
				// Carrier is always mixed in, even at its default of 0. An enum hashes to its
				// integer value, so a DHL key with no number gives 41 * 59 + 1 = 2420.
				hashCode = hashCode * 59 + this.Carrier.GetHashCode();
				// A null tracking number adds nothing, so it hashes the same as a key built with
				// only the carrier.
				if (this.TrackingNumber != null)
					hashCode = hashCode * 59 + this.TrackingNumber.GetHashCode();
				return hashCode;
			}
		}

	}
}
