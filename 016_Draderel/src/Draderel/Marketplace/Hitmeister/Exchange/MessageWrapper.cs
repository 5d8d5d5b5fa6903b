using Newtonsoft.Json;

namespace Draderel.Marketplace.Hitmeister.Exchange
{
    /// <summary>
    /// The error body of a marketplace REST API, {"message": "..."}; the connectors turn its text into the item error.
    /// </summary>
    public class MessageWrapper
    {
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
