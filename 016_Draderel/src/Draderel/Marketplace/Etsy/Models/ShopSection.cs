using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Draderel.Utils;

namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// A section (shop category) of a shop.
	/// </summary>
	public class ShopSection
	{
		public long shop_section_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string title { get; set; }

		/// <summary>
		/// Returns (null, sections) on 200 OK and (message, null) on any other status, with the
		/// body preferred over the status description. Result is only set inside the callback, so
		/// it stays null if RequestAuth returns without calling it.
		/// </summary>
		public static Tuple<string, List<ShopSection>> FindAllShopSections(EtsyConnector connector, long shopId)
		{
			Tuple<string, List<ShopSection>> result = null;

			connector.RequestAuth($"shops/{shopId}/sections", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = new Tuple<string, List<ShopSection>>(null, Serializer.DeserializeEtsy<List<ShopSection>>(json["results"].ToString()));
				}
				else
				{
					var message = "FindAllShopSections failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, List<ShopSection>>(message, null);
				}
			});
			return result;
		}

		/// <summary>
		/// Returns the created section, or null when the request fails.
		/// </summary>
		public static ShopSection CreateShopSection(EtsyConnector connector, long shopId, string title)
		{
			ShopSection result = null;

			var parameters = new Dictionary<string, object>()
			{
				{ "title", title }
			};
			connector.RequestAuth($"shops/{shopId}/sections", Method.POST, parameters, response =>
			{
				// Both 201 and 200 count as success. The created section is the first entry of
				// "results". Any other status returns null without logging.
				if (response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = Serializer.DeserializeEtsy<ShopSection>(json["results"][0].ToString());
				}
			});
			return result;
		}
	}
}
