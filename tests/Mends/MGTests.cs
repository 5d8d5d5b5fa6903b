using System;
using System.Collections.Generic;
using System.Reflection;
using Backend.Tests.Marketplace;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace.IndividualFeed.Helper;
using Draderel.Marketplace.ManoMano;
using Draderel.Marketplace.MetroMarkets.Model;
using Draderel.Marketplace.OttoMarket.Model;
using Newtonsoft.Json;
using RestSharp;
using Xunit;

namespace Backend.Tests.Mends
{
    public class MGTests
    {
        private const string Buyer = @"""buyerDetails"": { ""id"": ""K77"", ""firstName"": ""Eva"", ""lastName"": ""Muster"",
    ""address"": { ""billing"": { ""firstName"": ""Eva"", ""lastName"": ""Muster"", ""street"": ""Hauptstr."", ""housenumber"": ""5"",
      ""postalCode"": ""10115"", ""city"": ""Berlin"", ""country"": ""DE"" } } }";

        [Fact]
        public void A_failed_Metro_order_paid_by_invoice_comes_in_cancelled_and_as_invoice()
        {
            var order = JsonConvert.DeserializeObject<MetroMarketsBestellung>(
                @"{ ""orderId"": ""a1b2-c3"", ""orderNumber"": ""M-5"", ""status"": 5, ""paymentMethod"": ""openinvoice"", " + Buyer + " }");

            var bestellung = order.ToBestellung(new UShop { Id = 3, Name = "Metro" }, new ShopSettings());

            Assert.Equal(Status.Storniert, bestellung.BestellStatus);
            Assert.Equal(Zahlungsart.Rechnung, bestellung.Zahlungsart);
        }

        [Fact]
        public void An_Otto_order_date_is_read_as_UTC()
        {
            var order = JsonConvert.DeserializeObject<OttoMarketBestellung>(
                @"{ ""orderId"": ""a1b2-c3"", ""orderNumber"": ""B-1"", ""status"": 3, ""created"": ""2024-01-15T10:00:00"", " + Buyer + " }");

            var bestellung = order.ToBestellung(new UShop { Id = 3, Name = "Otto" }, new ShopSettings());

            Assert.Equal(new DateTime(2024, 1, 15, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), bestellung.Bestelldatum);
        }

        [Fact]
        public void An_object_value_in_the_individual_feed_has_its_quotes_doubled()
        {
            var row = new IndividualFeedArtikel();

            row.InserData(new Dictionary<string, string> { { "a", "b" } });

            Assert.Equal("\"{\"\"a\"\":\"\"b\"\"}\";", row.CustomAttributes);
        }

        [Fact]
        public void A_ManoMano_confirmation_the_marketplace_refuses_is_reported_as_an_error()
        {
            using (var server = new LocalServer(200, "text/xml", "<content><code>4</code><message>order unknown</message></content>"))
            {
                var connector = new ManoManoConnector(new UShop { Id = 9201, Name = "ManoMano", Marketplace = Marketplaces.ManoMano });
                typeof(ManoManoConnector).GetField("_access", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new ManoManoAccess { Login = "l", Password = "p" });
                typeof(ManoManoConnector).GetField("_restClient", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new RestClient(server.Url));
                var confirmed = false;
                List<ItemError> errors = null;

                connector.AcceptOrder("R-1", message => confirmed = true, e => errors = e);

                Assert.False(confirmed);
                Assert.NotNull(errors);
            }
        }
    }
}
