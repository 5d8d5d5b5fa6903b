/*
 * Etsy unit and language choices; only language carries a JSON string converter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Draderel.Marketplace.Etsy.Models
{
    public enum item_dimension_unit { @in, ft, mm, cm, m }
    public enum item_weight_units { oz, lb, g, kg }
    /// <summary>
    /// Newtonsoft writes names as text and uses any EnumMember value given, so en goes out as
    /// MACHINE_en and en_Us as en-US.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum language { de, [System.Runtime.Serialization.EnumMember(Value = "MACHINE_en")] en, [System.Runtime.Serialization.EnumMember(Value = "en-US")] en_Us, es, fr, it, ja, nl, pl, pt, ru }
}
