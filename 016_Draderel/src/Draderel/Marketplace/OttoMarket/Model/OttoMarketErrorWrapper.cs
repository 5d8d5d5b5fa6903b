using System.Collections.Generic;
using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    /// <summary>
    /// An error answer of the marketplace API: the errors and warnings it names. Either list may be
    /// null when the JSON omits it.
    /// </summary>
    public class OttoMarketErrorWrapper
    {
        [JsonProperty(PropertyName = "errors")]
        public List<OttoMarketErrorOrWarning> Errors { get; set; }

        [JsonProperty(PropertyName = "warnings")]
        public List<OttoMarketErrorOrWarning> Warnings { get; set; }
    }

    /// <summary>
    /// One error or warning: what went wrong (title, detail), where (path) and its code.
    /// </summary>
    public class OttoMarketErrorOrWarning
    {
        [JsonProperty(PropertyName = "path")]
        public string Path { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "detail")]
        public string Detail { get; set; }

        [JsonProperty(PropertyName = "errorCode")]
        public string ErrorCode { get; set; }

        public override string ToString()
        {
            var text = string.IsNullOrEmpty(Detail) ? Title : (string.IsNullOrEmpty(Title) ? Detail : Title + ": " + Detail);
            if (!string.IsNullOrEmpty(ErrorCode))
                text = "[" + ErrorCode + "] " + text;
            if (!string.IsNullOrEmpty(Path))
                text += " (" + Path + ")";
            return text;
        }
    }
}
