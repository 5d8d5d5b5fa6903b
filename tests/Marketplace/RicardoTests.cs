/*
 * Tests the Ricardo connector and its two clients. RicardoJsonClient is checked against a local
 * HTTP server for its request path, Basic authorization, body wrapping and error answers. The SOAP
 * SellServiceClient is checked for its SOAP action and for how it reads the result. Private static
 * helpers of RicardoConnector are called by reflection, and one test runs an article update
 * against a fresh database created through the shared SQL fixture. The class belongs to an xUnit
 * collection, so it shares that fixture instance and does not run in parallel with the other
 * classes in the collection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Marketplace.Ricardo;
using Marketplace.RicardoSell;
using SellerTransactionResult = Marketplace.RicardoSellerAccount.SellerTransactionResult;
using SoldArticleResult = Marketplace.RicardoSellerAccount.SoldArticleResult;
using Xunit;

namespace Backend.Tests.Marketplace
{
    [Collection(SqlStandInCollection.Name)]
    public class RicardoTests
    {
        /// <summary>
        /// The fixture that xUnit injects, used to create and connect to test databases.
        /// </summary>
        private readonly SqlStandIn _server;

        public RicardoTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void Json_call_sends_the_wrapped_parameter_as_the_token_user_and_reads_the_result()
        {
            using (var server = new LocalServer(200, "application/json", "{\"InsertArticleResult\":{\"ArticleId\":987654,\"ArticleFee\":1.5}}"))
            {
                // The request path is formed from BaseUrl, then the service name with ".Json.svc",
                // then the method, as the path assertion shows.
                var client = new RicardoJsonClient { BaseUrl = server.Url + "ricardoapi", UserName = "token", Password = "pwd" };
                var parameter = new InsertArticleParameter
                {
                    ArticleInformation = new ArticleInformationParameter { CategoryId = 70002, InitialQuantity = 3, BuyNowPrice = 12.35m },
                    Descriptions = new[] { new ArticleDescriptionParameter { ArticleTitle = "Tasse", LanguageId = LanguageCode.SwitzerlandDe } }
                };

                // The parameter object is wrapped in the body under the given name
                // "insertArticleParameter".
                var result = client.Call<InsertArticleResult>("SellService", "InsertArticle", "insertArticleParameter", parameter);

                Assert.Equal(987654, result.ArticleId);
                Assert.Equal("/ricardoapi/SellService.Json.svc/InsertArticle", server.RequestPath);
                // The expected header is "Basic " followed by the base64 of the UTF-8 bytes of
                // "token:pwd".
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("token:pwd")), server.Authorization);
                Assert.Contains("{\"insertArticleParameter\":{", server.RequestBody);
                Assert.Contains("\"CategoryId\":70002", server.RequestBody);
                Assert.Contains("\"ArticleTitle\":\"Tasse\"", server.RequestBody);
                // The data contract's ExtensionData member must not be serialized into the body.
                Assert.DoesNotContain("ExtensionData", server.RequestBody);
            }
        }

        [Fact]
        public void An_error_list_answer_throws_with_type_and_codes()
        {
            var answer = "{\"ErrorCodes\":[{\"Key\":1,\"Value\":\"DailyLimit\"},{\"Key\":34,\"Value\":\"Price\"}],\"ErrorCodesType\":\"ArticleErrors\"}";
            // A status of 500 with an error list in the body must lead to a thrown exception.
            using (var server = new LocalServer(500, "application/json", answer))
            {
                var client = new RicardoJsonClient { BaseUrl = server.Url, UserName = "token" };

                var ex = Assert.Throws<RichardoHelperJsonException>(() =>
                    client.Call<CloseArticleResult>("SellService", "CloseArticle", "closeArticleParameter", new CloseArticleParameter { ArticleId = 5 }));

                Assert.Equal("ArticleErrors", ex.JsonError.ErrorCodesType);
                // The error keys keep the order they had in the answer: 1, then 34.
                Assert.Equal(new[] { 1, 34 }, ex.JsonError.ErrorCodes.ConvertAll(x => x.Key));
                Assert.Equal("Price", ex.JsonError.ErrorCodes[1].Value);
            }
        }

        [Fact]
        public void An_unwrapped_answer_without_errors_is_read_whole()
        {
            var client = new RicardoJsonClient();

            // The body has no CloseArticleResult wrapper, so the whole object is read as the
            // result.
            var result = client.ReadAnswer<CloseArticleResult>("CloseArticle", "{\"ArticleId\":42,\"IsClosed\":true}");

            Assert.Equal(42, result.ArticleId);
            Assert.True(result.IsClosed);
            // An empty error list counts as no error and gives null.
            Assert.Null(RicardoJsonClient.ReadError("{\"ErrorCodes\":[]}"));
        }

        [Fact]
        public void Soap_client_sends_the_contract_action_and_reads_the_generated_result()
        {
            const string answer =
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                "<CloseArticleResponse xmlns=\"http://ricardo.contracts\"><CloseArticleResult xmlns:a=\"http://ricardo.contracts\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\">" +
                "<a:ArticleId>77</a:ArticleId><a:IsClosed>true</a:IsClosed></CloseArticleResult></CloseArticleResponse>" +
                "</s:Body></s:Envelope>";
            using (var server = new LocalServer(200, "text/xml; charset=utf-8", answer))
            {
                var client = new SellServiceClient(new BasicHttpBinding(), new EndpointAddress(server.Url + "SellService.svc"));

                var result = client.CloseArticle(new CloseArticleParameter { ArticleId = 77, AntiforgeryToken = Guid.Empty });

                // BasicHttpBinding sends the contract action as a quoted SOAPAction header.
                Assert.Equal("\"http://ricardo.contracts/ISellService/CloseArticle\"", server.SoapAction);
                // The serializer may prefix the element with a: or d4p1:, so both prefixes are
                // removed before the search.
                Assert.Contains("<ArticleId>77</ArticleId>", server.RequestBody.Replace("a:", string.Empty).Replace("d4p1:", string.Empty));
                Assert.Equal(77, result.ArticleId);
                Assert.True(result.IsClosed);
            }
        }

        /// <summary>
        /// Looks up a private static RicardoConnector method by name and invokes it; a wrong name
        /// gives no method and so fails the call.
        /// </summary>
        private static object CallPrivate(string name, params object[] args)
        {
            return typeof(RicardoConnector).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        [Fact]
        public void A_Ricardo_shop_gets_its_connector()
        {
            Assert.IsType<RicardoConnector>(MarketplaceConnectors.Create(new UShop { Id = 9301, Marketplace = Marketplaces.Ricardo }));
        }

        [Fact]
        public void Known_error_codes_of_an_answer_become_item_errors_and_others_are_left_to_the_caller()
        {
            var errors = new List<ItemError>();
            // errors.AddRange as the callback collects every item error the helper reports.
            Action<List<ItemError>> onError = errors.AddRange;

            Assert.True((bool)CallPrivate("HandleKnownErrorCode", onError, 106));
            Assert.True((bool)CallPrivate("HandleKnownErrorCode", onError, 10));
            // An unknown code returns false and adds nothing, which the final list of only two
            // errors confirms.
            Assert.False((bool)CallPrivate("HandleKnownErrorCode", onError, 999999));

            // The order matches the calls: code 106 gave ArticleNotFound, and code 10 gave
            // PriceTooHigh.
            Assert.Equal(new ItemError[] { ItemError.Artikel.Allgemeines.ArticleNotFound, ItemError.Artikel.Preise.PriceTooHigh }, errors);
        }

        [Fact]
        public void An_update_refused_for_a_higher_quantity_closes_the_listing_to_list_it_anew()
        {
            var asked = new List<string>();
            Func<string, string> answer = body =>
            {
                // Each body starts with {" so the first key runs from index 2 to the next quote;
                // {"closeArticleParameter":{…}} records closeArticleParameter.
                asked.Add(body.Substring(2, body.IndexOf('"', 2) - 2));
                // Only the update is refused, with code 81; every other call is answered with code
                // 999.
                var code = body.Contains("updateArticleParameter") ? 81 : 999;
                return "{\"ErrorCodes\":[{\"Key\":" + code + ",\"Value\":\"Refused\"}],\"ErrorCodesType\":\"ArticleErrors\"}";
            };
            using (var master = _server.Connect("master"))
            {
                // A fresh database is created through the master connection before the test
                // connects to it.
                master.Execute("CREATE DATABASE RICARDORELISTTEST");
            }
            using (var unicorn = _server.Connect("RICARDORELISTTEST"))
            using (var server = new LocalServer(200, "application/json", answer, answer, answer, answer, answer, answer))
            {
                // The product tables are created in the new database before the connector is set
                // up against it.
                SqlStandIn.CreateProductTables(unicorn);
                var connector = new RicardoConnector(new UShop { Id = 9302, Marketplace = Marketplaces.Ricardo });
                typeof(MarketplaceConnector).GetProperty("ShopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new ShopSettings());
                typeof(MarketplaceConnector).GetField("LicenceKey", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, "KEY-1");
                typeof(MarketplaceConnector).GetField("KdNr", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, "1");
                // Unicorn is written through its backing field, so the connector works against the
                // test database.
                typeof(MarketplaceConnector).GetField("<Unicorn>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, unicorn);
                // OnCreate runs first; the test then reads _shopHelper and points its BaseUrl at
                // the local server, so every call goes there.
                connector.OnCreate();
                var helper = typeof(RicardoConnector).GetField("_shopHelper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(connector);
                helper.GetType().GetProperty("BaseUrl").SetValue(helper, server.Url);
                var errors = new List<ItemError>();

                // ShopId 987654 is the listing being updated, and the price of 12 is given both as
                // Preis and as the EURO entry.
                connector.SetArtikel(new Artikel { WawiId = 4711, ShopId = "987654", Name = "Tasse", Beschreibung = "Eine Tasse", Preis = 12m, Preise = { [Waehrung.EURO] = 12m } }, id => { }, errors.AddRange);

                Assert.Contains("updateArticleParameter", asked);
                // After the refused update, the last call must close the listing, and the refusal
                // must reach the error callback.
                Assert.Equal("closeArticleParameter", asked[asked.Count - 1]);
                Assert.NotEmpty(errors);
            }
        }

        [Fact]
        public void A_sold_article_cancelled_wins_over_paid_and_paid_over_sent()
        {
            // Builds a sold article with only the three transaction flags set and maps it to a
            // status.
            Func<bool, bool, bool, Status> map = (cancelled, paid, sent) => (Status)CallPrivate("MapStatus", new SoldArticleResult
            {
                Transaction = new SellerTransactionResult { IsTransactionCancelled = cancelled, IsPaymentReceived = paid, IsArticleSent = sent }
            });

            // With every flag set the result is still Storniert, so cancellation is checked before
            // payment and sending.
            Assert.Equal(Status.Storniert, map(true, true, true));
            Assert.Equal(Status.Bezahlt, map(false, true, true));
            Assert.Equal(Status.Versendet, map(false, false, true));
            // With no flag set the result is Offen.
            Assert.Equal(Status.Offen, map(false, false, false));
        }
    }
}
