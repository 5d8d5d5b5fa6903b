using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    /// <summary>
    /// One price tier that applies from Quantity pieces up. When posting, the price already
    /// includes shipping.
    /// </summary>
    public class OttoMarketOfferVolumePrice
    {
        [JsonProperty(PropertyName = "price")]
        public Money Price { get; set; }

        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }

        public override string ToString()
        {
            return string.Format("ab {0} Stk: {1}", Quantity, Price);
        }
    }
}
