/*
 * Holds the offer fields that both the offer read back (OttoMarketOfferGet) and the offer sent
 * (OttoMarketOfferPost) use, each bound to its JSON name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    public class OttoMarketOfferBase
    {

        [JsonProperty(PropertyName = "gtin")]
        public string Gtin { get; set; }

        [JsonProperty(PropertyName = "sku")]
        public string Sku { get; set; }

        [JsonProperty(PropertyName = "mid")]
        public string Mid { get; set; }

        [JsonProperty(PropertyName = "mpn")]
        public string Mpn { get; set; }

        [JsonProperty(PropertyName = "manufacturer")]
        public string Manufacturer { get; set; }


        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }

        [JsonProperty(PropertyName = "price")]
        public Money Price { get; set; }

        /// <summary>
        /// Whole numbers only; the sending subclass clamps ProcessingTime to 0..100 and
        /// MaxProcessingTime to 1..100.
        /// </summary>
        [JsonProperty(PropertyName = "processingTime")]
        public int ProcessingTime { get; set; }

        [JsonProperty(PropertyName = "maxProcessingTime")]
        public int MaxProcessingTime { get; set; }

        /// <summary>
        /// Nullable so an offer for all customer groups can carry no business model: the sender
        /// sets null for that case and the reader maps null back to all customers.
        /// </summary>
        [JsonProperty(PropertyName = "businessModel")]
        public OttoMarketOfferBusinessModel? BusinessModel { get; set; }

        [JsonProperty(PropertyName = "freightForwarding")]
        public bool FreightForwarding { get; set; }

        [JsonProperty(PropertyName = "volumePrices")]
        public List<OttoMarketOfferVolumePrice> VolumePrices { get; set; }

        public override string ToString()
        {
            // Prints only identifiers, stock, price and processing time; Price is rendered through
            // Money.ToString as amount followed by currency.
            return string.Format("EAN: {0}, SKU: {1}, {2} Stk., {3}, Lieferzeit: {4}", Gtin, Sku, Quantity, Price, ProcessingTime);
        }


    }
}
