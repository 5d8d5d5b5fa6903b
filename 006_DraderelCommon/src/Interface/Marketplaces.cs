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
        Breuninger,
        /// <summary>
        /// The beta marketplaces the licence names (Lic.SuppressedBetaMarketplaces).
        /// </summary>
        API,
        AmazonDE,
        AmazonFBA,
        BaseStore,
        Blesta,
        Country,
        eBay,
        eBayKleinanzeigen,
        FinanceProduction,
        FinanceTest,
        GoogleApi,
        Grover,
        IdealoDE,
        Language,
        Logistics,
        Moebelmarius,
        MyShopsMeshTec,
        Ordergroove,
        PhotoArchiving,
        PlentySystems,
        ShareAsale,
        ShareASale,
        SIS365,
        Aftership,
        Vinegentsoftware,
        ZumiDE,
        // The payment provider 024 checks a shop against when it decides the tax rate.
        VR_PAY,
        // The shop system 019 passes over when it looks for untracked articles.
        Shopify,
        // The test marketplace for which 019 applies the DeepL add-on even when automatic translation is off.
        UnicornTester
    }
}
