/*
 * Models one attribute of an Etsy listing and wraps the listing-attribute endpoints that read,
 * replace and delete it. Each static method builds a path from the listing id and the property id
 * and sends it through EtsyConnector.RequestAuth. A local result is set inside the response
 * callback and returned after RequestAuth returns. Reads and updates return a tuple: the error
 * message first and the data second, with the message null on HTTP 200. DeleteAttribute returns
 * only the message, and null there means success.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Draderel.Utils;

namespace Draderel.Marketplace.Etsy.Models
{
	public class PropertyValue
	{
		public long property_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string property_name { get; set; }
		public long? scale_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string scale_name { get; set; }
		public long[] value_ids { get; set; }
		public string[] values { get; set; }


		public static Tuple<string, List<PropertyValue>> GetAttributes(EtsyConnector connector, long listingId)
		{
			Tuple<string, List<PropertyValue>> result = null;

			var parameters = new Dictionary<string, object>();
			// The result is read only after RequestAuth returns, so if the callback has not run by
			// then, the method returns null instead of a tuple.
			connector.RequestAuth($"listings/{listingId}/attributes", Method.GET, parameters, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					// The whole "results" array becomes the list; any status other than 200 yields
					// a message and a null list instead.
					result = new Tuple<string, List<PropertyValue>>(null, Serializer.DeserializeEtsy<List<PropertyValue>>(json["results"].ToString()));
				}
				else
				{
					var message = "GetAttributes failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, List<PropertyValue>>(message, null);
				}
			});
			return result;
		}

		public static Tuple<string, PropertyValue> GetAttribute(EtsyConnector connector, long listingId, long propertyId)
		{
			Tuple<string, PropertyValue> result = null;

			var parameters = new Dictionary<string, object>();
			connector.RequestAuth($"listings/{listingId}/attributes/{propertyId}", Method.GET, parameters, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					// Only the first element of "results" is used; the endpoint is addressed by a
					// single property id.
					result = new Tuple<string, PropertyValue>(null, Serializer.DeserializeEtsy<PropertyValue>(json["results"][0].ToString()));
				}
				else
				{
					var message = "GetAttribute failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, PropertyValue>(message, null);
				}
			});
			return result;
		}

		public static Tuple<string, PropertyValue> UpdateAttribute(EtsyConnector connector, long listingId, long propertyId, IList<long> value_ids = null, IList<string> values = null, long? scale_id = null)
		{
			Tuple<string, PropertyValue> result = null;

			var parameters = new Dictionary<string, object>();
			if (value_ids != null)
			{
				// Ids are sent comma-joined, so [3, 7] becomes "3,7". An empty list still sends an
				// empty string, while null leaves the key out entirely.
				parameters["value_ids"] = string.Join(",", value_ids);
			}
			if (values != null)
			{
				parameters["values"] = string.Join(",", values);
			}
			if (scale_id.HasValue)
			{
				// Each of the three arguments is added only when supplied, so the PUT carries just
				// the values the caller passed.
				parameters["scale_id"] = scale_id.Value;
			}
			connector.RequestAuth($"listings/{listingId}/attributes/{propertyId}", Method.PUT, parameters, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = new Tuple<string, PropertyValue>(null, Serializer.DeserializeEtsy<PropertyValue>(json["results"][0].ToString()));
				}
				else
				{
					var message = "UpdateAttribute failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, PropertyValue>(message, null);
				}
			});
			return result;
		}

		public static string DeleteAttribute(EtsyConnector connector, long listingId, long propertyId)
		{
			string result = null;
			// A delete sends no parameters, and on success there is nothing to deserialize.
			connector.RequestAuth($"listings/{listingId}/attributes/{propertyId}", Method.DELETE, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					result = null;
				}
				else
				{
					var message = "DeleteAttribute failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = message;
				}
			});
			return result;
		}
	}
}
