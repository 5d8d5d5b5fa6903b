/*
 * Deserialization target for an offer list response, holding the offers from "items" and the
 * number from "totalCount".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    public class OttoMarketGetOfferGetList
    {
        [JsonProperty(PropertyName = "items")]
        public List<OttoMarketOfferGet> Items { get; set; }

        [JsonProperty(PropertyName = "totalCount")]
        public int TotalCount { get; set; }
    }
}
