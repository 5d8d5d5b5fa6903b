using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// Reads the values of the marketplace's answers: texts come HTML-encoded ("&amp;quot;", "&amp;#39;") and are
	/// decoded; a money object ({ "amount": 1250, "divisor": 100 }) is read as its number (12.5).
	/// Values are written unchanged.
	/// </summary>
	public class EtsyConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(string) || objectType == typeof(float);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var token = JToken.Load(reader);
			if (token.Type == JTokenType.Null)
			{
				return objectType == typeof(float) ? (object)0f : null;
			}
			if (token.Type == JTokenType.Object)
			{
				var divisor = token.Value<float?>("divisor") ?? 1;
				return token.Value<float>("amount") / (divisor == 0 ? 1 : divisor);
			}
			if (objectType == typeof(float))
			{
				return token.ToObject<float>();
			}
			return WebUtility.HtmlDecode(token.ToString());
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteValue(value);
		}
	}
}
