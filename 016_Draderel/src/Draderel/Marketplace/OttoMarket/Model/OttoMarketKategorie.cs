/*
 * Holds one category node read from JSON through the Newtonsoft.Json key names, with its fee, tax
 * entries, attribute definitions and nested child categories. Because Children holds the same
 * type, a nested category tree is read in a single deserialization. Parent ids are a flat list of
 * strings, not object references.
 */
using Draderel.Marketplace.OttoMarket.Model.Shipments.v1;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Marketplace.OttoMarket;
using Draderel.Marketplace;
using System.Collections.Generic;
using Newtonsoft.Json;


namespace Draderel.Marketplace.OttoMarket.Model
{
    public class OttoMarketKategorie
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "transactionFee")]
        public decimal TransactionFee { get; set; }

        [JsonProperty(PropertyName = "taxes")]
        public List<OttoMarketKategorieTax> Taxes { get; set; }

        [JsonProperty(PropertyName = "children")]
        public List<OttoMarketKategorie> Children { get; set; }

        [JsonProperty(PropertyName = "parentsIds")]
        public List<string> ParentsIds { get; set; }

        [JsonProperty(PropertyName = "attributes")]
        public List<OttoMarketKategorieAttribut> Attributes { get; set; }

        public override string ToString()
        {
            // Null Children or Attributes lists count as 0, so a node read without those keys
            // still prints, e.g. "Shoes, 0 children, 0 attributes, id: 7".
            return string.Format("{0}, {1} children, {2} attributes, id: {3}", Name, Children?.Count ?? 0, Attributes?.Count ?? 0, Id);
        }
    }
}
