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
	/// A property that listings of a taxonomy node (category) can carry, with its units and predefined
	/// values.
	/// </summary>
	public class TaxonomyNodeProperty
	{
		public long property_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string name { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string display_name { get; set; }
		/// <summary>
		/// The lists start out empty, so a new instance never holds null lists.
		/// </summary>
		public List<TaxonomyPropertyScale> scales { get; set; } = new List<TaxonomyPropertyScale>();
		public bool supports_attributes { get; set; }
		public bool supports_variations { get; set; }
		public List<TaxonomyPropertyValue> possible_values { get; set; } = new List<TaxonomyPropertyValue>();
		public List<TaxonomyPropertyValue> selected_values { get; set; } = new List<TaxonomyPropertyValue>();

		/// <summary>
		/// Returns null when the request fails; the failure is logged.
		/// </summary>
		public static List<TaxonomyNodeProperty> GetTaxonomyNodeProperties(EtsyConnector connector, long taxonomyId, UShop shop)
		{
			List<TaxonomyNodeProperty> result = null;

			// Only a 200 fills the result. Any other status logs a warning against the shop,
			// preferring the body over the status description, and returns null. The result also
			// stays null if the callback is not run before RequestAuth returns.
			connector.RequestAuth($"taxonomy/seller/{taxonomyId}/properties", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = Serializer.DeserializeEtsy<List<TaxonomyNodeProperty>>(json["results"].ToString());
				}
				else
				{
					Log.Warning("GetTaxonomyNodeProperties failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), shop);
				}
			});
			return result;
		}
	}

	public class TaxonomyPropertyScale
	{
		public long scale_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string display_name { get; set; }
	}

	public class TaxonomyPropertyValue
	{
		public long value_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string name { get; set; }
	}
}
