/*
 * Classes mirroring the Google translator JSON response, whose lowercase property names
 * Newtonsoft.Json matches to the JSON keys. The data object holds arrays of languages, detections
 * and translations.
 */
using Newtonsoft.Json;
using Draderel.Utils;

namespace Draderel.Addon.Translator
{
       class GoogleTranslatorResponse
        {
            public Data data { get; set; }
        }

        class Data
        {
            public Language[] languages { get; set; }
            public Detection[] detections { get; set; }
            public Translation[] translations { get; set; }
        }

        class Language
        {
            public string language { get; set; }
            public string name { get; set; }
        }

        class Detection
        {
            public string language { get; set; }
            public double confidence { get; set; }
            /// <summary>
            /// isReliable is read through JsonBooleanConverter from Draderel.Utils instead of the
            /// default boolean handling.
            /// </summary>
            [JsonConverter(typeof(JsonBooleanConverter))]
            public bool isReliable { get; set; }
        }

        /// <summary>
        /// Translation is public, while the other classes here keep the default internal access.
        /// </summary>
        public class Translation
        {
            public string translatedText { get; set; }
            public string detectedSourceLanguage { get; set; }
        }
    

}
