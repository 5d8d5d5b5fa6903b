/*
 * Each test feeds the marketplace request handler or connector a crafted answer and checks what
 * comes out. Refused builds a 400 response and runs it through MetroMarketsRequest.Handle, which
 * reports errors through a callback. The tests compare the single resulting error with the shared
 * ItemError instances. The order test points the static MetroMarketsRequest.BaseUrl at a
 * LocalServer, which answers a list call and then a detail call. Because BaseUrl is shared static
 * state, the test puts it back to null in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace;
using Draderel.Marketplace.Metro_Markets;
using Draderel.Marketplace.MetroMarkets;
using Draderel.Utils;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class MetroMarketsRequestTests
    {
        /// <summary>
        /// Runs a refused call through Handle and returns its lone error; the test fails here if
        /// Handle reports success or reports anything other than exactly one error.
        /// </summary>
        private static ItemError Refused(string method, string path, string body)
        {
            // The response URI joins the API base with the given path, so Handle sees which
            // resource and method were refused.
            var response = new ApiRequest.ApiResponse
            {
                StatusCode = 400,
                HttpMethod = method,
                Body = new Some<string>(body),
                ResponseUri = new Some<Uri>(new Uri("https://app-seller-inventory.prod.de.metro-marketplace.cloud/openapi/v1/" + path))
            };
            var errors = new List<ItemError>();
            // errors.AddRange is the callback, so every error Handle reports lands in the list.
            var ok = MetroMarketsRequest.Handle(response, errors.AddRange, new MetroMarketsAccess { ClientKey = "client" }, new UShop { Id = 5 });
            Assert.False(ok);
            return Assert.Single(errors);
        }

        [Fact]
        public void A_refused_offer_with_an_invalid_gtin_counts_as_an_unknown_article()
        {
            // The parameter name has surrounding spaces and upper case, and the expected
            // ArticleNotFound shows that the name match must tolerate both.
            var error = Refused("POST", "offers", "{\"status\":400,\"title\":\"Bad Request\",\"invalidParams\":[{\"name\":\" GTIN \",\"reason\":\"unknown\"}]}");

            Assert.Equal(ItemError.Artikel.Allgemeines.ArticleNotFound, error);
        }

        [Fact]
        public void The_details_of_one_refusal_stay_with_its_error_and_not_with_the_shared_one()
        {
            // The two refusals differ only in their reason text, so any mix-up between their
            // details would show in the asserts below.
            var first = Refused("POST", "offers", "{\"status\":400,\"invalidParams\":[{\"name\":\"price\",\"reason\":\"first\"}]}");
            var second = Refused("POST", "offers", "{\"status\":400,\"invalidParams\":[{\"name\":\"price\",\"reason\":\"second\"}]}");

            Assert.Contains("first", first.AdditionalInformation);
            Assert.Contains("second", second.AdditionalInformation);
            // The shared ParamterNotValid must keep no details, so each refusal's reason has to
            // live on an error of its own rather than on the shared instance.
            Assert.Null(ItemError.Artikel.Allgemeines.ParamterNotValid.AdditionalInformation);
        }

        [Fact]
        public void Other_invalid_parameters_and_plain_messages_are_mapped_by_their_kind()
        {
            Assert.Equal(ItemError.Artikel.Allgemeines.ParamterNotValid,
                Refused("PATCH", "offers", "{\"status\":400,\"invalidParams\":[{\"name\":\"price\",\"reason\":\"negative\"}]}"));
            // Without a status in the body the message's words decide.
            Assert.Equal(ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong,
                Refused("GET", "orders", "{\"message\":\"Timestamp lies in the Future\"}"));
        }

        [Fact]
        public void An_order_of_the_list_is_fetched_whole_and_becomes_an_order_through_the_connector()
        {
            // The list gives status 3 but the full order gives status 1, and the order comes out
            // as Neue_Bestellung, so its fields are taken from the detail answer.
            const string list = @"{ ""items"": [ { ""orderId"": ""a1b2-c3"", ""status"": 3 } ], ""totalCount"": 1 }";
            const string order = @"{
  ""orderId"": ""a1b2-c3"", ""orderNumber"": ""M-100"", ""status"": 1, ""created"": ""2024-03-01T10:00:00+01:00"", ""paymentMethod"": ""creditcard"",
  ""shippingCost"": { ""amount"": 4.90, ""currency"": ""EUR"" }, ""total"": { ""amount"": 24.88, ""currency"": ""EUR"" },
  ""buyerDetails"": { ""id"": ""K77"", ""firstName"": ""Eva"", ""lastName"": ""Muster"",
    ""address"": { ""shipping"": { ""firstName"": ""Eva"", ""lastName"": ""Muster"", ""street"": ""Hauptstr."", ""housenumber"": ""5"",
      ""postalCode"": ""10115"", ""city"": ""Berlin"", ""country"": ""DE"" } } },
  ""orderLines"": [ { ""idOrderLine"": ""L1"", ""productName"": ""Tasse"", ""quantity"": 2, ""sku"": ""T-1"", ""gtin"": ""4006381333931"",
    ""pricePerItem"": { ""amount"": 9.99, ""currency"": ""EUR"" }, ""tax"": { ""taxRate"": 19, ""amount"": 3.19 } } ]
}";
            // The server answers one request per body, in order: first the list, then the order.
            using (var server = new LocalServer(200, "application/json", list, order))
            {
                MetroMarketsRequest.BaseUrl = server.Url;
                try
                {
                    var connector = new MetroMarketsConnector(new UShop { Id = 9602, Name = "Metro", Marketplace = Marketplaces.MetroMarkets });
                    // ShopSettings and _access are not public, so reflection sets them;
                    // ZahlungUebernehmen and the keys are what the connector reads while fetching.
                    typeof(MarketplaceConnector).GetProperty("ShopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new ShopSettings { ZahlungUebernehmen = true });
                    typeof(MetroMarketsConnector).GetField("_access", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new MetroMarketsAccess { ClientKey = "client", SecretKey = "secret" });

                    // Reading Bestellungen makes both calls: the list, then one detail call for
                    // its single entry.
                    var bestellung = Assert.Single(connector.Bestellungen);

                    // RequestPath keeps only the last request, which is the detail call built from
                    // the list's orderId.
                    Assert.Equal("/v1/orders/a1b2-c3", server.RequestPath);
                    Assert.Equal("a1b2-c3", bestellung.ShopId);
                    Assert.Equal("M-100", bestellung.Bestellnummer);
                    Assert.Equal(Status.Neue_Bestellung, bestellung.BestellStatus);
                    Assert.Equal(Zahlungsart.Kreditkarte, bestellung.Zahlungsart);
                    Assert.Equal(Waehrung.EURO, bestellung.Waehrung);
                    // This is the answer's total as given, and it matches 2 × 9.99 + 4.90 = 24.88.
                    Assert.Equal(24.88m, bestellung.Gesamtkosten);
                    Assert.Equal(4.90m, bestellung.Versandkosten);
                    Assert.Equal("Muster", bestellung.Kunde.Nachname);
                    // The answer carries only a shipping address, yet the billing address's city
                    // is Berlin, so the billing address is filled from it.
                    Assert.Equal("Berlin", bestellung.Rechnungsanschrift.Adresse.Ort);
                    var line = Assert.Single(bestellung.Artikel);
                    Assert.Equal("T-1", line.ArtikelNummer);
                    // 2 × 9.99 = 19.98, the quantity times the price per item.
                    Assert.Equal(19.98m, line.GesamtPreis);
                }
                finally
                {
                    // This restores the static default so that other tests do not call the local
                    // port.
                    MetroMarketsRequest.BaseUrl = null;
                }
            }
        }
    }
}
