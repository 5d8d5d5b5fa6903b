using Newtonsoft.Json;

namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// A sold line of a receipt: the listing, the product as sold, quantity and unit price.
	/// </summary>
	public class Transaction
	{
		public long transaction_id { get; set; }
		public long listing_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string title { get; set; }
		public int quantity { get; set; }
		public float price { get; set; }
		public ListingProduct product_data { get; set; }
	}

	public class Country
	{
		public long country_id { get; set; }
		public string iso_country_code { get; set; }
	}

	// The associations below are named by the models' fields; no request asks for them, so they carry
	// no members.
	public class User { }
	public class GuestUser { }
	public class Shop { }
	public class ShippingInfo { }
	public class ShippingUpgrade { }
	public class PaymentTemplate { }
	public class Manufacturer { }
	public class Variations_Property { }
	public class Coupon { }
}
