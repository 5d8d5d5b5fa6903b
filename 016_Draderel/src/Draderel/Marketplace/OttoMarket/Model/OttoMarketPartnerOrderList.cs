using System.Collections.Generic;
using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    /// <summary>
    /// An order list page. The JSON key is "ressources", spelled as in the example reply.
    /// </summary>
    public class OttoMarketPartnerOrderList
    {
        [JsonProperty(PropertyName = "ressources")]
        public List<OttoMarketBestellungItem> Items { get; set; }

        [JsonProperty(PropertyName = "links")]
        public List<OttoMarketLink> Links { get; set; }
    }
}
