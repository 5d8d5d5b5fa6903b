using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Draderel.Common.Interface
{
    /// <summary>
    /// StringEnumConverter writes members by name in JSON. Renaming a member breaks stored or
    /// exchanged JSON, while reordering does not.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Marketplaces
    {
        All,
        Default,
        Amazon,
        Auvito,
        /// <summary>
        /// Obsolete members are kept so that their names still deserialize and later numbers stay
        /// the same.
        /// </summary>
        [Obsolete]
        DaWanda,
        Ebay,
        /// <summary>
        /// The Description gives the display name, which differs from the member name.
        /// </summary>
        [System.ComponentModel.Description("Kaufland")]
        Hitmeister,
        Hood,
        Lafeo,
        [System.ComponentModel.Description("AllYouNeed")]
        [Obsolete]
        MeinPaket,
        [Obsolete]
        Rakuten,
        Ricardo,
        Shopgate,
        Sportrade,
        [Obsolete]
        SumoScout,
        Yatego,
        ApiLokal,
        ApiWeb,
        Dummy,
        Shipcloud,
        Ricardoshops,
        WillHaben,
        Etsy,
        Draderel,
        Check24,
        Fyndiq,
        CDiscount,
        Priceminister,
        Smartvie,
        Crowdfox,
        Idealo,
        Plus,
        Atalanda,
        GarteXxl,
        Euronics,
        Kleiderkreisel,
        Fnac,
        Tesco,
        Pixmania,
        Bol,
        Allegro,
        Eprice,
        Fruugo,
        Spartoo,
        Chrono24,
        Groupon,
        Home24,
        Wish,
        ManoMano,
        Sellerlogic,
        DeepL,
        IndividualFeed,
        Pelriro,
        MetroMarkets,
        InternationalMarketplaceNetwork,
        OttoMarket,
        Wayfair,
        FacebookMarketplace,
        GoogleMarketplace,
        Check24Fashion,
        Breuninger
    }
}
