/*
 * Data classes that Newtonsoft.Json fills from a DeepL translator response, matched by the
 * JsonProperty key names rather than the C# property names.
 */
namespace Draderel.Addon.Translator
{
    using System;

    using Newtonsoft.Json;

    using Draderel.Common.Interface;

    /// <summary>
    /// Type and Details are the two top-level keys; every other field sits inside the details
    /// object.
    /// </summary>
    public class DeepLResponse
    {
        [JsonProperty(PropertyName = "type")]
        public DeepLType Type { get; set; }

        [JsonProperty(PropertyName = "details")]
        public DeepLDetails Details { get; set; }
    }

    public class DeepLDetails
    {
        [JsonProperty(PropertyName = "source_lang")]
        public string SourceLang { get; set; }

        [JsonProperty(PropertyName = "target_lang")]
        public string TargetLang { get; set; }

        /// <summary>
        /// The numeric fields are nullable, so a key missing from the JSON stays null instead of
        /// reading as 0.
        /// </summary>
        [JsonProperty(PropertyName = "text_length")]
        public int? TextLength { get; set; }

        [JsonProperty(PropertyName = "current_usage")]
        public int? CurrentUsage { get; set; }

        [JsonProperty(PropertyName = "monthly_limit")]
        public int? MonthlyLimit { get; set; }

        [JsonProperty(PropertyName = "code")]
        public int? Code { get; set; }

        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }

        [JsonProperty(PropertyName = "licencekey")]
        public string Licencekey { get; set; }
    }



}
