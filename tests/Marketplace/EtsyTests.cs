using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Draderel.Common;
using Draderel.Common.Exceptions;
using Backend.Tests.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace;
using Draderel.Marketplace.Etsy;
using Draderel.Marketplace.Etsy.Models;
using Draderel.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests.Marketplace
{
    // The order's items are looked up in the product's database: against the stand-in.
    [Collection(SqlStandInCollection.Name)]
    public class EtsyTests
    {
        [Fact]
        public void An_Etsy_shop_gets_the_Etsy_connector_with_its_order_jobs()
        {
            var connector = MarketplaceConnectors.Create(new UShop { Id = 9501, Marketplace = Marketplaces.Etsy });

            Assert.IsType<EtsyConnector>(connector);
            // Both order import and DirectVako must be supported.
            Assert.True(connector.Supports(Features.Bestellung) && connector.Supports(Features.DirectVako));
        }

        [Fact]
        public void A_receipt_answer_becomes_an_order_with_decoded_texts_buyer_and_lines()
        {
            // The answer carries HTML entities (&quot;, &amp;) that must come out decoded, and the
            // payment method "pp". offering_id 4711 links the line to the article row inserted
            // below.
            const string answer = @"{ ""count"": 1, ""type"": ""Receipt"", ""results"": [ {
  ""receipt_id"": 1234567, ""creation_tsz"": 1709287200, ""name"": ""Eva Muster"", ""first_line"": ""Hauptstr. 3"", ""second_line"": """",
  ""city"": ""Berlin"", ""zip"": ""10115"", ""formatted_address"": ""Eva Muster\nHauptstr. 3\n10115 Berlin\nGermany"",
  ""buyer_user_id"": 77, ""buyer_email"": ""eva@example.org"", ""payment_method"": ""pp"", ""was_paid"": true,
  ""grandtotal"": ""24.90"", ""total_shipping_cost"": ""4.90"", ""currency_code"": ""EUR"", ""discount_amt"": ""0.00"",
  ""message_from_buyer"": ""Bitte &quot;schnell&quot;"", ""Country"": { ""iso_country_code"": ""DE"" }, ""ReceiptShipments"": [],
  ""Transactions"": [ { ""listing_id"": 555, ""title"": ""Tasse &amp; Teller"", ""quantity"": 2, ""price"": ""10.00"",
    ""product_data"": { ""product_id"": 9, ""sku"": ""T-1"", ""property_values"": [],
      ""offerings"": [ { ""offering_id"": 4711, ""price"": { ""amount"": 1000, ""divisor"": 100, ""currency_code"": ""EUR"" }, ""quantity"": 5, ""is_enabled"": true } ] } } ] } ] }";
            // Only the "results" array is read, with the Etsy serializer.
            var receipt = Assert.Single(Serializer.DeserializeEtsy<List<Receipt>>(JObject.Parse(answer)["results"].ToString()));
            var shop = new UShop { Id = 9502, Name = "Etsy", Marketplace = Marketplaces.Etsy };

            Bestellung bestellung;
            using (var unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                // The article the shop uploaded, known by its offering id.
                // With all its columns: a column missing from a read is left out of every later read of the table.
                unicorn.Execute(SqlStandIn.CreateArtikelTable);
                // The row belongs to shop 9502 and keeps the offering id 4711 in cOption1. This is
                // how the line gets WawiId 42.
                unicorn.Execute("INSERT INTO tArtikel (kId, kShopId, cType, cOption1, kWawiArtId) VALUES (1, 9502, 'Artikel', '4711', 42)");
                // No connector: the payments are not asked for (that request would go to the marketplace).
                bestellung = receipt.ToBestellung(null, unicorn, shop, new EtsyShopSettings { ZahlungUebernehmen = true });
            }

            Assert.Equal("1234567", bestellung.ShopId);
            // "pp" becomes PayPal.
            Assert.Equal(Zahlungsart.PayPal, bestellung.Zahlungsart);
            Assert.Equal(Waehrung.EURO, bestellung.Waehrung);
            Assert.True(bestellung.Paid);
            Assert.Equal(24.90m, bestellung.Gesamtkosten);
            Assert.Equal(4.90m, bestellung.Versandkosten);
            Assert.Equal("Eva", bestellung.Kunde.Vorname);
            // The single "name" field "Eva Muster" is split into first and last name.
            Assert.Equal("Muster", bestellung.Kunde.Nachname);
            // "Hauptstr. 3" from first_line is split into street and house number.
            Assert.Equal("Hauptstr.", bestellung.Lieferanschrift.Adresse.Straße);
            Assert.Equal("3", bestellung.Lieferanschrift.Adresse.Hausnummer);
            Assert.Equal(Land.DE, bestellung.Lieferanschrift.Adresse.Land);
            Assert.Equal("Bitte \"schnell\"", bestellung.Kundenbemerkung);
            var artikel = Assert.Single(bestellung.Artikel);
            Assert.Equal("Tasse & Teller", artikel.Name);
            Assert.Equal("T-1", artikel.ArtikelNummer);
            Assert.Equal(42, artikel.WawiId);
            // 10.00 per piece times a quantity of 2 gives 20.
            Assert.Equal(20m, artikel.GesamtPreis);
        }

        [Fact]
        public void A_new_article_without_a_numeric_taxonomy_or_a_shipping_class_is_refused_before_any_request()
        {
            var connector = new EtsyConnector(new UShop { Id = 9503, Name = "Etsy", Marketplace = Marketplaces.Etsy });
            var settings = new EtsyShopSettings { WhoMadeFallback = "i_did" };
            typeof(MarketplaceConnector).GetProperty("ShopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, settings);
            // The settings go into both the base ShopSettings and the connector's own
            // _shopSettings field, since both are read.
            typeof(EtsyConnector).GetField("_shopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, settings);
            var errors = new List<ItemError>();
            string shopId = null;

            // Shipping class 7 is unknown and "Keramik" is no numeric taxonomy, so the success
            // callback is never called and shopId stays null.
            connector.AddArtikel(new Artikel { Name = "Tasse", Preis = 10m, PortalFallbackId = "Keramik", VersandKlasse = 7 }, id => shopId = id, errors.AddRange);

            Assert.Null(shopId);
            // Both errors are reported, shipping class first, then category, and this order is
            // asserted.
            Assert.Equal(new[] { ItemError.Versandklassen.ShippingClassNotFound.Code, ItemError.Artikel.Allgemeines.PortalCategoryNotFound.Code },
                errors.Select(e => e.Code));
        }
    }
}
