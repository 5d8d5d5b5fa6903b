/*
 * Holds one shipment entry of an Etsy receipt, as filled into Receipt.ReceiptShipments by the
 * ReceiptShipments include. Its text fields are read through EtsyConverter.
 */
using Newtonsoft.Json;
using Draderel.Utils;

namespace Draderel.Marketplace.Etsy.Models
{
	public class ReceiptShipment
	{
		[JsonConverter(typeof(EtsyConverter))]
		public string carrier_name { get; set; }
		public long receipt_shipping_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string tracking_code { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string tracking_url { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string buyer_note { get; set; }
		public int notification_date { get; set; }
	}
}
