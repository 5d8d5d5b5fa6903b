/*
 * Describes one attribute that a category defines, filled from the JSON keys named on each
 * property. Type is a nested object holding text, a value and a unit list, not a plain string.
 * Required marks whether the attribute must be given.
 */
using Draderel.Marketplace.OttoMarket.Model.Shipments.v1;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Marketplace.OttoMarket;
using Draderel.Marketplace;
using Newtonsoft.Json;


namespace Draderel.Marketplace.OttoMarket.Model
{
    public class OttoMarketKategorieAttribut
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "label")]
        public string Label { get; set; }

        [JsonProperty(PropertyName = "csvHeaderLabel")]
        public string CsvHeaderLabel { get; set; }

        [JsonProperty(PropertyName = "type")]
        public OttoMarketKategorieAttributType Type { get; set; }

        [JsonProperty(PropertyName = "required")]
        public bool Required { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        public override string ToString()
        {
            // Prints the Required flag as a word, e.g. "Color (Color), required, id: 12". A null
            // Name or CsvHeaderLabel prints as empty text.
            return $"{Name} ({CsvHeaderLabel}), {(Required ? "required" : "not required")}, id: {Id}";
        }
    }
}
