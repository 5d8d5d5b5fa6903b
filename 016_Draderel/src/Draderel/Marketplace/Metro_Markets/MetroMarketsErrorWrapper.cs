using System.Collections.Generic;
using Newtonsoft.Json;

namespace Draderel.Marketplace.Metro_Markets
{
	/// <summary>
	/// An error answer of the marketplace API (problem details: status, type, title, detail, the
	/// invalid parameters, or a list of error texts under details).
	/// </summary>
	public class MetroMarketsErrorWrapper
	{
		[JsonProperty(PropertyName = "status")]
		public int Status { get; set; }

		[JsonProperty(PropertyName = "type")]
		public string Type { get; set; }

		[JsonProperty(PropertyName = "title")]
		public string Title { get; set; }

		[JsonProperty(PropertyName = "detail")]
		public string Detail { get; set; }

		[JsonProperty(PropertyName = "message")]
		public string Message { get; set; }

		[JsonProperty(PropertyName = "invalidParams")]
		public List<MetroMarketsInvalidParam> InvalidParams { get; set; }

		[JsonProperty(PropertyName = "details")]
		public MetroMarketsErrorDetails Details { get; set; }
	}

	public class MetroMarketsInvalidParam
	{
		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "reason")]
		public string Reason { get; set; }
	}

	public class MetroMarketsErrorDetails
	{
		[JsonProperty(PropertyName = "errors")]
		public List<string> Errors { get; set; }
	}
}
