/*
 * Data classes for a JSON shipment-creation request, with snake_case property names that
 * Newtonsoft.Json writes unchanged as the field names. Create nests the recipient Address, the
 * Package and an array of Additional_services, and each additional service carries one Properties
 * object holding an amount, a currency and bank fields. Both enums carry StringEnumConverter, so
 * they serialize as member names rather than numbers.
 */
using Newtonsoft.Json;

namespace Draderel.Logistican.shipcloud
{
    public class Create
    {
        public Carrier carrier { get; set; }
        public Service service { get; set; }
        public string reference_number { get; set; }
        public bool create_shipping_label { get; set; }
        public Address to { get; set; }
        public Package package { get; set; }
        public Additional_services[] additional_services { get; set; }
        public string description { get; set; }
    }

    public class Additional_services
    {
        public string name { get; set; }
        public Properties properties { get; set; }
    }

    public class Properties
    {
        public double amount { get; set; }
        public string currency { get; set; }
        public string bank_account_holder { get; set; }
        public string bank_name { get; set; }
        public string bank_account_number { get; set; }
        public string bank_code { get; set; }
    }
    
    /// <summary>
    /// With this converter, Carrier.dhl_express is written as "dhl_express" instead of its ordinal
    /// 6.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum Carrier
    {
        dhl,
        ups,
        dpd,
        hermes,
        gls,
        iloxx,
        dhl_express,
        angel_de,
        cargo_international,
        dpag,
        go,
        parcel_one,
        seven_senders,
        tnt,
        packeta,
        liefery
    }

    /// <summary>
    /// Also serialized by name, so Service.one_day is sent as "one_day".
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum Service
    {
        standard,
        returns,
        one_day,
        one_day_early
    }
}
