/*
 * Holds one rel and href pair from a list response, such as a "self" link.
 */
using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    public class OttoMarketLink
    {
        [JsonProperty(PropertyName = "rel")]
        public string Rel { get; set; }

        [JsonProperty(PropertyName = "href")]
        public string Href { get; set; }
    }
}
