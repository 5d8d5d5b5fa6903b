/*
 * Deserializes order answers with Newtonsoft.Json and maps them with ToBestellung, checking state,
 * currency, payment, buyer, addresses and lines. It also checks the answers that map to null, and
 * how OttoMarketRequest.Handle reports a failed call whose body is not error JSON.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Exceptions;
using Draderel.Common.Settings;
using Draderel.Marketplace.OttoMarket;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Utils;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class OttoMarketOrderTests
    {
        /// <summary>
        /// The amounts are in CHF, the buyer's first name is the placeholder, and the buyer has
        /// only a billing address; the tests below rely on each of these.
        /// </summary>
        private const string Answer = @"{
  ""orderId"": ""a1b2-c3"", ""orderNumber"": ""B-100"", ""status"": 3, ""created"": ""2024-03-01T10:00:00+01:00"",
  ""paymentMethod"": ""Credit_Card"",
  ""shippingCost"": { ""amount"": 4.90, ""currency"": ""CHF"" },
  ""subTotal"": { ""amount"": 29.97, ""currency"": ""CHF"" },
  ""total"": { ""amount"": 34.87, ""currency"": ""CHF"" },
  ""buyerDetails"": { ""id"": ""K77"", ""firstName"": ""Buyer"", ""lastName"": ""Meier"", ""companyVat"": ""DE1"",
    ""address"": { ""billing"": { ""firstName"": ""Anna"", ""lastName"": ""Buyer"", ""street"": ""Hauptstr."", ""housenumber"": ""5"",
      ""postalCode"": ""10115"", ""city"": ""Berlin"", ""country"": ""DE"", ""companyName"": ""Meier GmbH"" } } },
  ""orderLines"": [ { ""idOrderLine"": ""L1"", ""productName"": ""Tasse"", ""quantity"": 3, ""sku"": ""T-1"", ""gtin"": ""4000000000000"",
    ""pricePerItem"": { ""amount"": 9.99, ""currency"": ""CHF"" }, ""tax"": { ""taxRate"": 19, ""amount"": 4.78 } } ]
}";

        [Fact]
        public void An_answered_order_becomes_an_order_with_state_currency_buyer_and_lines()
        {
            var order = JsonConvert.DeserializeObject<OttoMarketBestellung>(Answer);

            // ZahlungUebernehmen is set, and the order is expected to come out paid.
            var bestellung = order.ToBestellung(new UShop { Id = 3, Name = "Otto" }, new ShopSettings { ZahlungUebernehmen = true });

            // Here status 3 maps to Offen.
            Assert.Equal(Status.Offen, bestellung.BestellStatus);
            Assert.Equal(Zahlungsart.Kreditkarte, bestellung.Zahlungsart);
            // The CHF amounts give SWISSFRANC.
            Assert.Equal(Waehrung.SWISSFRANC, bestellung.Waehrung);
            Assert.True(bestellung.Bezahlt);
            Assert.Equal(34.87m, bestellung.Gesamtkosten);
            Assert.Equal(4.90m, bestellung.Versandkosten);
            // "Buyer" is a placeholder: the first name comes from the billing address, the last name stays.
            Assert.Equal("Anna", bestellung.Kunde.Vorname);
            Assert.Equal("Meier", bestellung.Kunde.Nachname);
            // The answer has no mail, so the mail is built from the buyer id K77.
            Assert.Equal("nomail_K77@metro.nomail.com", bestellung.Kunde.Email);
            // Without a shipping address the billing address is delivered to.
            Assert.Equal("Berlin", bestellung.Lieferanschrift.Adresse.Ort);
            // The delivery company comes from the billing address's companyName.
            Assert.Equal("Meier GmbH", bestellung.Lieferanschrift.Firma);
            var line = Assert.Single(bestellung.Artikel);
            // 3 × 9.99 = 29.97, which equals the answer's subTotal.
            Assert.Equal(29.97m, line.GesamtPreis);
            Assert.Equal("T-1", line.ArtikelNummer);
        }

        [Theory]
        [InlineData(@"{ ""orderId"": ""12345"", ""status"": 1 }")]
        [InlineData(@"{ ""orderId"": ""a-1"", ""status"": 1, ""buyerDetails"": { ""id"": ""K1"", ""address"": { } } }")]
        public void Test_orders_and_orders_without_an_address_are_skipped(string answer)
        {
            var order = JsonConvert.DeserializeObject<OttoMarketBestellung>(answer);

            // Either input gives null rather than an order: one has only an id and a status, the
            // other an empty address object.
            Assert.Null(order.ToBestellung(new UShop { Id = 3 }, new ShopSettings()));
        }

        [Theory]
        [InlineData("<html><body>502 Bad Gateway</body></html>")]
        [InlineData("")]
        public void A_failed_call_without_an_error_json_is_reported_as_failed(string body)
        {
            var response = new ApiRequest.ApiResponse
            {
                StatusCode = 502,
                HttpMethod = "GET",
                Body = new Some<string>(body),
                ResponseUri = new Some<Uri>(new Uri("https://api.otto.market/v2/orders"))
            };
            var errors = new List<ItemError>();

            // Both an HTML page and an empty body must give false and exactly one error, even
            // though neither can be read as an error answer.
            Assert.False(OttoMarketRequest.Handle(response, errors.AddRange));
            Assert.Single(errors);
        }
    }
}
