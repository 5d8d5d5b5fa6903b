using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json.Linq;
using RestSharp;
using Draderel.Utils;

namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// The products (variants) of a listing with their offerings, and the property ids on which price,
	/// quantity and SKU vary.
	/// </summary>
	public class ListingInventory
	{
		public List<ListingProduct> products { get; set; }
		public long[] price_on_property { get; set; }
		public long[] quantity_on_property { get; set; }
		public long[] sku_on_property { get; set; }

		/// <summary>
		/// Reads the inventory; with write_missing_inventory the marketplace first builds an inventory for
		/// a listing that has none.
		/// </summary>
		public static Tuple<string, ListingInventory> GetInventory(EtsyConnector connector, long listingId, bool? write_missing_inventory = null)
		{
			Tuple<string, ListingInventory> result = null;

			var parameters = new Dictionary<string, object>();
			if (write_missing_inventory.HasValue)
			{
				parameters["write_missing_inventory"] = write_missing_inventory.Value;
			}
			connector.RequestAuth($"listings/{listingId}/inventory", Method.GET, parameters, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = new Tuple<string, ListingInventory>(null, Serializer.DeserializeEtsy<ListingInventory>(json["results"].ToString()));
				}
				else
				{
					var message = "GetInventory failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, ListingInventory>(message, null);
				}
			});
			return result;
		}

		/// <summary>
		/// Replaces the whole inventory by the given products (JSON); the property lists are sent only
		/// when given.
		/// </summary>
		public static Tuple<string, ListingInventory> UpdateInventory(EtsyConnector connector, long listingId, string products,
			IList<long> price_on_property = null, IList<long> quantity_on_property = null, IList<long> sku_on_property = null)
		{
			Tuple<string, ListingInventory> result = null;

			var parameters = new Dictionary<string, object>()
			{
				{ "products", products }
			};
			if (price_on_property != null)
			{
				parameters["price_on_property"] = string.Join(",", price_on_property);
			}
			if (quantity_on_property != null)
			{
				parameters["quantity_on_property"] = string.Join(",", quantity_on_property);
			}
			if (sku_on_property != null)
			{
				parameters["sku_on_property"] = string.Join(",", sku_on_property);
			}
			connector.RequestAuth($"listings/{listingId}/inventory", Method.PUT, parameters, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = new Tuple<string, ListingInventory>(null, Serializer.DeserializeEtsy<ListingInventory>(json["results"].ToString()));
				}
				else
				{
					var message = "UpdateInventory failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, ListingInventory>(message, null);
				}
			});
			return result;
		}
	}
}
