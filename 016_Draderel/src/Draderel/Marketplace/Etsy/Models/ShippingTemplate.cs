using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// A shipping profile of the seller; listings name it by its id.
	/// </summary>
	public class ShippingTemplate
	{
		public long shipping_template_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string title { get; set; }

		/// <summary>
		/// Returns an empty list when the request fails; the failure is logged.
		/// </summary>
		public static List<ShippingTemplate> FindAllUserShippingProfiles(EtsyConnector connector, long userId, UShop shop)
		{
			var result = new List<ShippingTemplate>();

			connector.RequestAuth($"users/{userId}/shipping/templates", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = Serializer.DeserializeEtsy<List<ShippingTemplate>>(json["results"].ToString());
				}
				else
				{
					Log.Warning("FindAllUserShippingProfiles failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), shop);
				}
			});
			return result;
		}
	}
}
