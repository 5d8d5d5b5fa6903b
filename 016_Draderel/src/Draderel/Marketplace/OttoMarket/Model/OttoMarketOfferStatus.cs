using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    /// <summary>
    /// Offer status with a machine code and display text; ToString shows only the text, or an empty
    /// string.
    /// </summary>
    public class OttoMarketOfferStatus
    {
        [JsonProperty(PropertyName = "internalStatus")]
        public OttoMarketOfferStatusInternal InternalStatus { get; set; }

        [JsonProperty(PropertyName = "readableStatus")]
        public string ReadableStatus { get; set; }

        public override string ToString()
        {
            return ReadableStatus ?? "";
        }
    }
}
