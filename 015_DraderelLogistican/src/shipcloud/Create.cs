/*
 * Holds one shipment request that CreateLabel builds from a LabelInfo and posts to the shipments
 * endpoint. It combines carrier, service, package, recipient address and optional cash-on-delivery
 * data.
 */
using Newtonsoft.Json;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;

namespace Draderel.Logistican.shipcloud
{
	public class Create
	{
		[JsonProperty(ItemConverterType = typeof(ShipcloudStringEnumConverter))]
		public Carrier carrier { get; set; }

		[JsonProperty(ItemConverterType = typeof(ShipcloudStringEnumConverter))]
		public Service service { get; set; }

		public Additional_services[] additional_services { get; set; }

	    public string reference_number { get; set; }

		/// <summary>
		/// Defaults to true, and CreateLabel also sets it explicitly.
		/// </summary>
		public bool create_shipping_label { get; set; } = true;

		public Package package { get; set; }

		// The address of your customer, who should receive the shipment
		public Address to { get; set; }

		public string description { get; set; }
	}
}
