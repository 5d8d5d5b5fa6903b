/*
 * Represents one entry of an order list response, with the order id, its status and the creation
 * and update times, bound to the JSON keys of the example shown below.
 */
using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    /* Beispiel
     *  {
  "ressources": [
    {
      "orderId": "sorg:d20e5bf1-6986-426d-a470-e87d4190e5a7",
      "status": "ARCHIVED",
      "createdAt": "2025-02-13T10:27:57.004Z",
      "updatedAt": "2025-02-13T10:30:00.739Z"
    }
  ],
  "links": [
    {
      "rel": "self",
      "href": "https://nonlive.otto.market/v2/orders"
    }
  ]
}
     * */
    public class OttoMarketBestellungItem
    {
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// The status is read into the status type nested in OttoMarketBestellung, not kept as
        /// text.
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public OttoMarketBestellung.OttoMarketBestellungStatus Status { get; set; }

        /// <summary>
        /// Both timestamps are kept as the raw strings from the JSON; no date parsing happens here,
        /// so their format passes through unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "createdAt")]
        public string CreatedAt { get; set; }

        [JsonProperty(PropertyName = "updatedAt")]
        public string UpdatedAt { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ({1}), created at: {2}, updated at: {3}",
                OrderId, Status, CreatedAt, UpdatedAt);
        }
    }
}
