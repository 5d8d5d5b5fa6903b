/*
 * Helpers around Newtonsoft.Json that turn an object or a JSON string into JSON text, returning
 * the input or an empty string instead of throwing.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace Draderel.Utils
{
    public class JsonUtils
    {
        public static string Prettify(string json)
        {
            try
            {
                // Input for which HasContent is false is returned as is, without being parsed.
                if (!json.HasContent()) return json;
                using (var stringReader = new StringReader(json))
                using (var stringWriter = new StringWriter())
                {
                    var jsonReader = new JsonTextReader(stringReader);
                    var jsonWriter = new JsonTextWriter(stringWriter) { Formatting = Formatting.Indented };
                    // WriteToken reads from the reader and copies the value it reaches, with all
                    // its children, re-emitted with indentation. Any parse error lands in the
                    // catch, and the original string is returned unchanged.
                    jsonWriter.WriteToken(jsonReader);
                    return stringWriter.ToString();
                }
            }
            catch (Exception)
            {
                return json;
            }
        }
        public static string ToJson(object obj, bool prettify = false)
        {
            try
            {
                // Serializes with default settings. Any exception during serializing or
                // prettifying ends at the empty-string return below.
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(obj);
                if (prettify)
                {
                    json = JsonUtils.Prettify(json);
                }
                return json;
            }
            catch (Exception)
            {

            }
            return string.Empty;
        }
    }
}
