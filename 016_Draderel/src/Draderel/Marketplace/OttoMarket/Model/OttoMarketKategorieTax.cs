/*
 * Holds one tax entry of a category, a type string with a decimal amount, filled from the JSON
 * keys "type" and "amount".
 */
using Draderel.Marketplace.OttoMarket.Model.Shipments.v1;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Marketplace.OttoMarket;
using Draderel.Marketplace;
using Newtonsoft.Json;


namespace Draderel.Marketplace.OttoMarket.Model
{
    public class OttoMarketKategorieTax
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "amount")]
        public decimal Amount { get; set; }

        public override string ToString()
        {
            // The decimal is formatted with the current culture, so an amount of 7.5 prints as
            // "7,5" under a German culture.
            return $"{Type}: {Amount}";
        }
    }
}
