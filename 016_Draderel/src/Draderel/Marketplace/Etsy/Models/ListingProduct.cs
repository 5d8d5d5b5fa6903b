using System.Collections.Generic;
using Newtonsoft.Json;
using Draderel.Utils;

namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// One product (variant) of a listing's inventory: its property values and its offerings.
	/// </summary>
	public class ListingProduct
	{
		public long product_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string sku { get; set; }
		public PropertyValue[] property_values { get; set; }
		public ListingOffering[] offerings { get; set; }
		public bool is_deleted { get; set; }
	}

	/// <summary>
	/// Price and quantity of a product; the answer gives the price as a money object.
	/// </summary>
	public class ListingOffering
	{
		public long offering_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public float price { get; set; }
		public int quantity { get; set; }
		public bool is_enabled { get; set; }
		public bool is_deleted { get; set; }
	}

	/// <summary>
	/// The values met for one variation property, and the value ids of those that are predefined.
	/// </summary>
	public class PropIdValues
	{
		public long PropertyId { get; set; }
		public List<string> PossibleValues { get; } = new List<string>();
		public Dictionary<string, long> LookUpId { get; } = new Dictionary<string, long>();
	}

	public static class ListingProductExtensions
	{
		/// <summary>
		/// The products as the inventory update takes them.
		/// </summary>
		public static string ToJson(this IEnumerable<ListingProduct> products)
		{
			return Serializer.SerializeEtsy(products);
		}
	}
}
