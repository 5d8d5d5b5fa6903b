/*
 * Tests the Hitmeister mapping in both directions and the shipping report. Articles are serialized
 * to the JSON the marketplace receives, and a JSON order is turned into the internal order. A
 * delivery note is also sent to a local HTTP server, to which the marketplace's requests are
 * redirected. That redirect depends on the static ToLocalServer.Url, which is set only around the
 * call and cleared in a finally block.
 */
using System;
using System.Net;
using System.Reflection;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace.Hitmeister;
using Draderel.Marketplace.Hitmeister.Exchange;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class HitmeisterTests
    {
        [Fact]
        public void A_unit_carries_the_condition_code_and_offer_and_drops_the_shipping_group_after_a_refusal()
        {
            // The function attributes "zustand" and "versandgruppe" are the sources of the
            // condition code and the shipping group in the serialized unit.
            var artikel = new Artikel { Ean = "4006381333931", ArtikelNummer = "A-1", FinalPreis = 19.99m, Lieferzeit = 2 };
            artikel.FunktionsAttribute.Add("zustand", "sehr gut");
            artikel.FunktionsAttribute.Add("versandgruppe", "Paket");

            var first = JObject.Parse(JsonConvert.SerializeObject(
                new HitmeisterCreateArtikel(artikel, true, new MarketplaceSettings(), null, new ShopSettings(), false)));
            // The update, built with the second argument false, is expected to carry neither a
            // shipping group nor an EAN.
            var retried = JObject.Parse(JsonConvert.SerializeObject(
                new HitmeisterUpdateArtikel(artikel, false, new MarketplaceSettings(), null, new ShopSettings(), false)));

            // The condition text "sehr gut" is expected to become the code "300", and the article
            // number becomes the offer id.
            Assert.Equal("300", (string) first["condition"]);
            Assert.Equal("A-1", (string) first["id_offer"]);
            Assert.Equal("Paket", (string) first["shipping_group"]);
            Assert.Null(retried["shipping_group"]);
            Assert.Null(retried["ean"]);
        }

        [Fact]
        public void An_order_groups_its_units_by_offer_and_is_sent_only_when_every_unit_is()
        {
            // Units 1 and 2 share offer A-1 and unit 3 is offer B-2; unit 2 still needs sending,
            // so the order as a whole is not yet sent.
            const string json = "{\"id_order\":\"MCP7Q\",\"ts_created\":\"2024-03-01 10:15:00\",\"buyer\":{\"email\":\"eva@example.org\"}," +
                "\"billing_address\":{\"first_name\":\"Eva\",\"last_name\":\"Muster\",\"street\":\"Hauptstr.\",\"house_number\":\"3\",\"postcode\":\"10115\",\"city\":\"Berlin\",\"country\":\"DE\"}," +
                "\"seller_units\":[{\"id_order_unit\":\"1\",\"id_offer\":\"A-1\",\"status\":\"sent\",\"price\":10.5,\"shipping_rate\":4.9}," +
                "{\"id_order_unit\":\"2\",\"id_offer\":\"A-1\",\"status\":\"need_to_be_sent\",\"price\":10.5,\"shipping_rate\":0}," +
                "{\"id_order_unit\":\"3\",\"id_offer\":\"B-2\",\"status\":\"sent\",\"price\":5}]}";

            var bestellung = JsonConvert.DeserializeObject<HitmeisterBestellung>(json)
                .ToBestellung(null, new UShop { Id = 9301, Marketplace = Marketplaces.Hitmeister }, new ShopSettings(), null);

            Assert.Equal("MCP7Q", bestellung.ShopId);
            // One unsent unit keeps the order at Neu.
            Assert.Equal(Status.Neu, bestellung.BestellStatus);
            Assert.Equal(2, bestellung.Artikel.Count);
            // The two A-1 units merge into one line, with quantity 2 and a total of 2 × 10.5 = 21.
            Assert.Equal(2m, bestellung.Artikel[0].Menge);
            Assert.Equal(21m, bestellung.Artikel[0].GesamtPreis);
            // Shipping adds up the units' rates: 4.9 + 0, while unit 3 has no rate and adds
            // nothing.
            Assert.Equal(4.9m, bestellung.Versandkosten);
            // The total is 21 + 5 + 4.9 = 30.9.
            Assert.Equal(30.9m, bestellung.Gesamtkosten);
            Assert.Equal("Berlin", bestellung.Lieferanschrift.Adresse.Ort);
            Assert.Equal("eva@example.org", bestellung.Kunde.Email);
        }

        /// <summary>Sends the marketplace's requests to the local server while one is set.</summary>
        private sealed class ToLocalServer : IWebRequestCreate
        {
            public static string Url;

            /// <summary>
            /// The path's leading slash is trimmed before it is appended to Url; while Url is null,
            /// the request goes to the original uri unchanged.
            /// </summary>
            public WebRequest Create(Uri uri) => WebRequest.CreateHttp(Url == null ? uri : new Uri(Url + uri.PathAndQuery.TrimStart('/')));
        }

        [Fact]
        public void A_delivery_note_sends_each_unit_once_with_its_tracking_and_is_reported_once()
        {
            // The order's two units of one offer; every further request is answered with an empty success.
            const string order = "{\"id_order\":\"MCP7Q\",\"seller_units\":[{\"id_order_unit\":\"11\",\"id_offer\":\"A-1\",\"status\":\"need_to_be_sent\"}," +
                "{\"id_order_unit\":\"12\",\"id_offer\":\"A-1\",\"status\":\"need_to_be_sent\"}]}";
            var info = new BestellVersandInfo(new Bestellung { ShopId = "MCP7Q" });
            var note = new LieferscheinVersandInfo();
            note.Artikel.Add(new Artikel { ArtikelNummer = "A-1", Menge = 2 });
            note.VersandInfos.Add(new VersandInfo { Versanddienstleister = "DHL", TrackingNummer = "00340434161094042557", TrackingUrl = "https://example.org/track" });
            info.LieferscheinVersandInfos.Add(note);
            var reported = 0;

            // RegisterPrefix applies to the whole process, so every request the connector creates
            // under this prefix passes through ToLocalServer.
            WebRequest.RegisterPrefix("https://www.real.de/", new ToLocalServer());
            // The first answer is the order with its two units, and the four "{}" bodies answer
            // the requests that follow.
            using (var server = new LocalServer(200, "application/json", order, "{}", "{}", "{}", "{}"))
            {
                ToLocalServer.Url = server.Url;
                try
                {
                    var connector = new HitmeisterConnector(new UShop { Id = 9302, Name = "Hitmeister", Marketplace = Marketplaces.Hitmeister });
                    // The connector's private _access field is set by reflection to a new
                    // HitmeisterAccess before any call is made.
                    typeof(HitmeisterConnector).GetField("_access", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new HitmeisterAccess());

                    // Each report increments reported, and any error callback fails the test at
                    // once.
                    connector.SetVersendet(info, versandInfo => reported++, errors => Assert.True(false));
                }
                finally
                {
                    ToLocalServer.Url = null;
                }

                // The note has two units and one tracking number, yet the report callback must
                // fire only once for it.
                Assert.Equal(1, reported);
                // The recorded request path is the send call for unit 12, the second unit of the
                // offer.
                Assert.Equal("/api/v1/order-units/12/send", server.RequestPath);
                Assert.Contains("00340434161094042557", server.RequestBody);
            }
        }
    }
}
