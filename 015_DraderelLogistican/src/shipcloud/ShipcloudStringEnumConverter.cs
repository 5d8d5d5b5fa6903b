using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Draderel.Logistican.shipcloud
{
    /// <summary>
    /// Writes shipcloud's enum values as the API spells them: the member name in lower case
    /// ("dhl_express", "guaranteed_until_noon"); reads them back ignoring case.
    /// </summary>
    public class ShipcloudStringEnumConverter : StringEnumConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            writer.WriteValue(Enum.GetName(value.GetType(), value)?.ToLowerInvariant() ?? value.ToString());
        }
    }
}
