using System;
using Newtonsoft.Json;

namespace Draderel.Utils
{
    /// <summary>
    /// Reads a boolean that web services send as true/false, as a number (1/0) or as text
    /// ("true", "false", "1", "0", "yes", "no"); writes it as true/false.
    /// </summary>
    public class JsonBooleanConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool) || objectType == typeof(bool?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    // A null reads as null only for bool?; a plain bool gets false instead of an
                    // error.
                    if (objectType == typeof(bool?))
                    {
                        return null;
                    }

                    return false;

                case JsonToken.Boolean:
                    return (bool)reader.Value;

                case JsonToken.Integer:
                case JsonToken.Float:
                    // Any nonzero number is true: 2 and 0.5 give true, 0 and 0.0 give false.
                    return Convert.ToDouble(reader.Value) != 0;

                case JsonToken.String:
                    // Trimmed and lowercased first, so " YES " counts; "y", "n" and an empty
                    // string are accepted too.
                    var text = ((string)reader.Value ?? string.Empty).Trim().ToLowerInvariant();
                    switch (text)
                    {
                        case "true":
                        case "1":
                        case "yes":
                        case "y":
                            return true;

                        case "false":
                        case "0":
                        case "no":
                        case "n":
                        case "":
                            return false;
                    }

                    throw new JsonSerializationException($"'{reader.Value}' is no boolean value.");

                default:
                    // Arrays, objects, dates and other tokens are rejected.
                    throw new JsonSerializationException($"Unexpected token {reader.TokenType} for a boolean value.");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteValue((bool)value);
        }
    }
}
