/*
 * Holds an attribute's type as read from JSON: a text, a decimal value and a list of allowed unit
 * strings.
 */
using Draderel.Marketplace.OttoMarket.Model.Shipments.v1;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Marketplace.OttoMarket;
using Draderel.Marketplace;
using System.Collections.Generic;
using Newtonsoft.Json;


namespace Draderel.Marketplace.OttoMarket.Model
{
    public class OttoMarketKategorieAttributType
    {
        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }

        [JsonProperty(PropertyName = "value")]
        public decimal Value { get; set; }
        /// <summary>
        /// Despite the blank line below, this attribute applies to PossibleUnits and maps the
        /// "possibleUnits" key.
        /// </summary>
        [JsonProperty(PropertyName = "possibleUnits")]

        public List<string> PossibleUnits { get; set; }

        public override string ToString()
        {
            // A missing unit list reports 0 possible units instead of throwing.
            return
                $"{Text}: {Value}, {PossibleUnits?.Count ?? 0} possible units";
        }
    }
}
