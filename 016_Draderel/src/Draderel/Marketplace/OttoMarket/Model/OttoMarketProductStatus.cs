using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    /// <summary>
    /// Product status, shown through its readable text; a missing text prints as an empty string.
    /// </summary>
    public class OttoMarketProductStatus
    {
        [JsonProperty(PropertyName = "internalStatus")]
        public OttoMarketProductStatusInternal InternalStatus { get; set; }

        [JsonProperty(PropertyName = "readableStatus")]
        public string ReadableStatus { get; set; }

        public override string ToString()
        {
            return ReadableStatus ?? "";
        }
    }
}
