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
	/// Title, description and tags of a listing in one more language.
	/// </summary>
	public class ListingTranslation
	{
		public long listing_id { get; set; }
		public language language { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string title { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string description { get; set; }
		public string[] tags { get; set; }

		public static Tuple<string, ListingTranslation> CreateListingTranslation(EtsyConnector connector, long listingId, language language, string title, string description, IList<string> tags)
		{
			return Send(connector, listingId, language, title, description, tags, Method.POST, nameof(CreateListingTranslation));
		}

		public static Tuple<string, ListingTranslation> UpdateListingTranslation(EtsyConnector connector, long listingId, language language, string title, string description, IList<string> tags)
		{
			return Send(connector, listingId, language, title, description, tags, Method.PUT, nameof(UpdateListingTranslation));
		}

		/// <summary>
		/// Title, description or tags that are null are left out of the parameters. Tags are joined
		/// with commas: ["a", "b"] is sent as "a,b", and an empty list is sent as "".
		/// </summary>
		private static Tuple<string, ListingTranslation> Send(EtsyConnector connector, long listingId, language language, string title, string description, IList<string> tags, Method method, string name)
		{
			Tuple<string, ListingTranslation> result = null;

			var parameters = new Dictionary<string, object>();
			if (title != null) parameters["title"] = title;
			if (description != null) parameters["description"] = description;
			if (tags != null) parameters["tags"] = string.Join(",", tags);
			// The language value is written into the path as its ToString form.
			connector.RequestAuth($"listings/{listingId}/translations/{language}", method, parameters, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created)
				{
					var json = JObject.Parse(response.Content);
					result = new Tuple<string, ListingTranslation>(null, Serializer.DeserializeEtsy<ListingTranslation>(json["results"][0].ToString()));
				}
				else
				{
					// name is the public method's name, so messages read e.g.
					// "UpdateListingTranslation failed: ...".
					var message = name + " failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, ListingTranslation>(message, null);
				}
			});
			return result;
		}
	}
}
