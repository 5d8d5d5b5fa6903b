using Newtonsoft.Json;

namespace Draderel.Logistican.shipcloud
{
    // The parts of a shipcloud shipment request that Create.cs uses. They stood beside an older
    // copy of Create (ShipcloudCreate.cs, left out), whose Service lacked express and
    // guaranteed_until_noon, which ShipcloudConnector sends.

    /// <summary>
    /// Each entry pairs a service name with its properties; the bank fields carry the
    /// cash-on-delivery payout details.
    /// </summary>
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

    [JsonConverter(typeof(ShipcloudStringEnumConverter))]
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

    [JsonConverter(typeof(ShipcloudStringEnumConverter))]
    public enum Service
    {
        standard,
        returns,
        one_day,
        one_day_early,
        express,
        guaranteed_until_noon
    }
}
