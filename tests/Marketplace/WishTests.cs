using System.Collections.Generic;
using System.Reflection;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace;
using Draderel.Marketplace.Wish;
using Draderel.Marketplace.Wish.Exchange;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests.Marketplace
{
    // The order's item is looked up in the product's database: against the stand-in, not a missing server.
    [Collection(SqlStandInCollection.Name)]
    public class WishTests
    {
        /// <summary>
        /// The settings are set by reflection on both the base property and the connector's own
        /// typed field, so code reading either one sees them. A plain ShopSettings leaves the typed
        /// field null, because the "as" cast yields null.
        /// </summary>
        private static WishConnector Connector(ShopSettings settings)
        {
            var connector = new WishConnector(new UShop { Id = 9206, Name = "Wish", Marketplace = Marketplaces.Wish });
            typeof(MarketplaceConnector).GetProperty("ShopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, settings);
            typeof(WishConnector).GetField("_wishShopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, settings as WishShopSettings);
            return connector;
        }

        /// <summary>
        /// The method is looked up by the runtime types of the arguments. Each argument must
        /// therefore be non-null, because GetType on null throws.
        /// </summary>
        private static T Call<T>(WishConnector connector, string method, params object[] args) =>
            (T)typeof(WishConnector).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.ConvertAll(args, a => a.GetType()), null).Invoke(connector, args);

        [Fact]
        public void A_Wish_shop_gets_the_Wish_connector_with_its_article_and_variant_jobs()
        {
            var connector = MarketplaceConnectors.Create(new UShop { Id = 9205, Marketplace = Marketplaces.Wish });

            Assert.IsType<WishConnector>(connector);
            Assert.True(connector.Supports(Features.GetArtikel));
            Assert.True(connector.Supports(Features.AddVakoArtikel) && connector.Supports(Features.UpdateVakoArtikel));
        }

        [Fact]
        public void An_order_answer_becomes_an_order_with_one_item_shipping_per_unit_and_a_placeholder_mail()
        {
            const string answer = @"{ ""code"": 0, ""data"": [ { ""Order"": {
  ""order_id"": ""W-1"", ""order_time"": ""2024-03-01T10:00:00"", ""state"": ""REQUIRE_REVIEW"", ""currency_code"": ""EUR"",
  ""is_wish_express"": true, ""days_to_fulfill"": 5, ""buyer_id"": ""b77"", ""product_id"": ""p1"", ""product_name"": ""Tasse &amp; Teller"",
  ""sku"": ""T-1"", ""quantity"": ""3"", ""price"": ""9.5"", ""shipping"": ""2.5"",
  ""ShippingDetail"": { ""name"": ""Eva Muster"", ""street_address1"": ""Hauptstr. 3"", ""city"": ""Berlin"", ""zipcode"": ""10115"", ""country"": ""DE"", ""state"": ""BE"" } } } ] }";
            var orders = JsonConvert.DeserializeObject<WishBestellungen>(answer);

            // ZahlungUebernehmen is set so that the order is taken as paid.
            var bestellung = Assert.Single(Call<List<Bestellung>>(Connector(new ShopSettings { ZahlungUebernehmen = true }), "HandleOrderData", orders.Data));

            Assert.Equal("W-1", bestellung.ShopId);
            Assert.Equal(Status.Pruefung, bestellung.BestellStatus);
            Assert.Equal(Waehrung.EURO, bestellung.Waehrung);
            Assert.Equal(2, bestellung.Priorität);
            Assert.True(bestellung.Bezahlt);
            // The answer carries no buyer mail, so the expected mail is a placeholder built from
            // the buyer id.
            Assert.Equal("b77@wish.nomail.com", bestellung.Kunde.Email);
            Assert.Equal("Eva", bestellung.Kunde.Vorname);
            // "Hauptstr. 3" is split into street and house number. The name "Eva Muster" is
            // likewise split, with the first word as first name.
            Assert.Equal("Hauptstr.", bestellung.Lieferanschrift.Adresse.Straße);
            Assert.Equal("3", bestellung.Lieferanschrift.Adresse.Hausnummer);
            Assert.Equal("BE", bestellung.Lieferanschrift.Adresse.Bundesland);
            var artikel = Assert.Single(bestellung.Artikel);
            // The HTML entity in the product name is decoded.
            Assert.Equal("Tasse & Teller", artikel.Name);
            // Shipping is charged per unit: 3 × 2.5 = 7.5. The total is 3 × 9.5 + 7.5 = 28.5 + 7.5
            // = 36.
            Assert.Equal(7.5m, bestellung.Versandkosten);
            Assert.Equal(36m, bestellung.Gesamtkosten);
        }

        [Fact]
        public void Tags_are_the_maker_and_the_name_words_without_stopwords_unless_the_article_names_its_own()
        {
            var connector = Connector(new WishShopSettings { ShopLanguage = Sprache.Deutsch });
            var artikel = new Artikel { Name = "Tasse mit Henkel und Deckel", Hersteller = new Hersteller { Name = "Acme" } };

            // In the German shop language, "mit" and "und" are dropped as stopwords, and the maker
            // comes first.
            Assert.Equal("Acme,Tasse,Henkel,Deckel", Call<string>(connector, "GetArtikelTags", artikel));

            artikel.FunktionsAttributeMultiLanguage[Sprache.Deutsch] = new Dictionary<string, string> { { "tags", "Tasse|Becher;Kaffee" } };
            // Once the article names its own tags, both '|' and ';' separate them, and neither the
            // maker nor the name words are added.
            Assert.Equal("Tasse,Becher,Kaffee", Call<string>(connector, "GetArtikelTags", artikel));
        }

        [Fact]
        public void A_shipment_with_a_carrier_the_country_does_not_take_is_refused_before_anything_is_sent()
        {
            List<ItemError> Send(string carrier, Land land)
            {
                var info = new BestellVersandInfo(new Bestellung { ShopId = "W-1", Lieferanschrift = new Anschrift { Adresse = new Adresse { Land = land } } });
                var lieferschein = new LieferscheinVersandInfo();
                lieferschein.VersandInfos.Add(new VersandInfo { Versanddienstleister = carrier });
                info.LieferscheinVersandInfos.Add(lieferschein);
                List<ItemError> errors = null;
                // Any call of the success callback fails the test. The errors are caught through
                // the error callback.
                Connector(new WishShopSettings()).SetVersendet(info, _ => Assert.True(false), e => errors = e);
                return errors;
            }

            // The first carrier is known but not taken for the US. The second is not taken at all,
            // so each case yields its own error.
            Assert.Equal(ItemError.Bestellungen.CarrierIsNotAllowedForThisCountry, Assert.Single(Send("Hermes", Land.US)));
            Assert.Equal(ItemError.Bestellungen.CarrierIsNotAllowed, Assert.Single(Send("Liefery", Land.FR)));
        }
    }
}
