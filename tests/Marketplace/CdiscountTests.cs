using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Marketplace.CDiscount;
using Draderel.Marketplace.CDiscountAPI;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Backend.Tests.Marketplace
{
    /// <summary>The Cdiscount order answer read into the ERP's customer and order state; offers and orders through the connector.</summary>
    // The connector reads the article settings and the media storage from the product's database: against the stand-in.
    [Collection(SqlStandInCollection.Name)]
    public class CdiscountTests
    {
        private const string Soap = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>{0}</s:Body></s:Envelope>";

        private readonly SqlStandIn _server;

        public CdiscountTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>A connector with the shop's settings and licence as OnCreate loads them, the service pointed at this machine.</summary>
        private static CdiscountConnector Connector(long shopId, LocalServer service)
        {
            MarketplaceAPIServiceClient.ServiceAddress = service.Url + "MarketplaceAPIService.svc";
            var connector = new CdiscountConnector(new UShop { Id = shopId, Name = "Cdiscount", Marketplace = Marketplaces.CDiscount });
            var settings = new ShopSettings();
            settings.Access.To<Draderel.Common.Settings.Access.CDiscountAccess>().AccessToken = "t0k";
            typeof(MarketplaceConnector).GetProperty("ShopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, settings);
            typeof(MarketplaceConnector).GetProperty("MarketplaceSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new MarketplaceSettings());
            typeof(MarketplaceConnector).GetField("LicenceKey", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, "KEY-1");
            return connector;
        }

        /// <summary>
        /// Adds the article through the connector, with the media storage of the product's settings on this machine,
        /// and returns the offers of the package put there.
        /// </summary>
        private XDocument AddedOffers(long shopId, LocalServer service, ResultTask<Artikel> task)
        {
            using (var storage = new LocalServer(200, "text/plain", "https://storage.example/cdiscount/offers.zip"))
            using (var unicorn = _server.Connect())
            {
                try { unicorn.Execute("CREATE TABLE tEinstellungen (kId INT PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)"); } catch (Exception) { }
                try { unicorn.Execute("CREATE TABLE tEinstellungenArtikel (kId INT PRIMARY KEY, kWawiArtId BIGINT NULL, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)"); } catch (Exception) { }
                SettingsConnector.RefreshAppSettingsCache();
                var appSettings = ApplicationSettings.Load(unicorn).GetCopy();
                appSettings.MediaStorageUrl = storage.Url;
                ApplicationSettings.Save(unicorn, appSettings, "test", true);
                try
                {
                    Connector(shopId, service).AddArtikel(new List<ResultTask<Artikel>> { task });

                    string offers = null;
                    using (var zip = new ZipInputStream(new MemoryStream(storage.RequestData)))
                    {
                        for (var entry = zip.GetNextEntry(); entry != null; entry = zip.GetNextEntry())
                        {
                            if (entry.Name.EndsWith("Offers.xml"))
                                offers = new StreamReader(zip).ReadToEnd();
                        }
                    }
                    return XDocument.Parse(offers);
                }
                finally
                {
                    MarketplaceAPIServiceClient.ServiceAddress = null;
                    appSettings.MediaStorageUrl = null;
                    ApplicationSettings.Save(unicorn, appSettings, "test", true);
                }
            }
        }

        [Fact]
        public void A_new_offer_goes_out_as_an_offer_package_on_the_media_storage_whose_link_is_submitted()
        {
            const string submitted = "<SubmitOfferPackageResponse xmlns=\"http://www.cdiscount.com\"><SubmitOfferPackageResult><OperationSuccess>true</OperationSuccess><PackageId>7007</PackageId></SubmitOfferPackageResult></SubmitOfferPackageResponse>";
            using (var service = new LocalServer(200, "text/xml; charset=utf-8", string.Format(Soap, submitted)))
            {
                var artikel = new Artikel { WawiId = 41, ArtikelNummer = "CD-41", Ean = "4006381333931", Preis = 19.9m, PreisUvp = 24.9m, LagerbestandWawi = 5 };
                var errors = new List<ItemError>();
                var answered = false;

                var offers = AddedOffers(9241, service, new ResultTask<Artikel>(artikel, id => answered = true, errors.AddRange));

                Assert.Empty(errors);
                Assert.True(answered);
                // The package on the storage holds the offer in the form of the offer integration.
                var offer = offers.Descendants().Single(e => e.Name.LocalName == "Offer");
                Assert.Equal("OfferPackage", offers.Root.Name.LocalName);
                Assert.Equal("CD-41", (string)offer.Attribute("SellerProductId"));
                Assert.Equal("4006381333931", (string)offer.Attribute("ProductEan"));
                Assert.Equal("19.90", (string)offer.Attribute("Price"));
                Assert.Equal("24.90", (string)offer.Attribute("StrikedPrice"));
                Assert.Equal("5", (string)offer.Attribute("Stock"));
                // Its address is what the service is asked to take in.
                Assert.Equal("\"http://www.cdiscount.com/IMarketplaceAPIService/SubmitOfferPackage\"", service.SoapAction);
                Assert.Contains(">https://storage.example/cdiscount/offers.zip<", service.RequestBody);
                Assert.Contains(">t0k<", service.RequestBody);
            }
        }

        [Fact]
        public void A_reduced_price_goes_out_as_the_offer_price_with_the_normal_price_struck_through()
        {
            const string submitted = "<SubmitOfferPackageResponse xmlns=\"http://www.cdiscount.com\"><SubmitOfferPackageResult><OperationSuccess>true</OperationSuccess><PackageId>7008</PackageId></SubmitOfferPackageResult></SubmitOfferPackageResponse>";
            using (var service = new LocalServer(200, "text/xml; charset=utf-8", string.Format(Soap, submitted)))
            {
                var artikel = new Artikel { WawiId = 42, ArtikelNummer = "CD-42", Ean = "4006381333948", Preis = 19.9m, PreisReduziert = 14.9m, LagerbestandWawi = 5 };

                var offer = AddedOffers(9244, service, new ResultTask<Artikel>(artikel, id => { }, errors => { })).Descendants().Single(e => e.Name.LocalName == "Offer");

                Assert.Equal("14.90", (string)offer.Attribute("Price"));
                Assert.Equal("19.90", (string)offer.Attribute("StrikedPrice"));
            }
        }

        [Fact]
        public void An_article_without_a_CDiscount_attribute_is_offered_on_CDiscount_by_default()
        {
            Assert.Equal("Yes", new CdiscountArtikel().CDiscount);
        }

        [Fact]
        public void A_LowestAllowedPrice_attribute_is_the_floor_price_not_the_article_price()
        {
            var artikel = new CdiscountArtikel { Preis = 20m, ArtikelAttribute = new List<ArtikelAttribut> { new ArtikelAttribut { Titel = "LowestAllowedPrice", Wert = "12" } } };

            Assert.Equal(12m, artikel.LowestAllowedPrice);
        }

        [Fact]
        public void An_order_answer_becomes_an_order_with_customer_and_lines_through_the_connector()
        {
            const string orders =
                "<GetOrderListResponse xmlns=\"http://www.cdiscount.com\"><GetOrderListResult><OperationSuccess>true</OperationSuccess><OrderList><Order>" +
                "<BillingAddress><City>Paris</City><Country>FR</Country><County>N/A</County><Street>Rue de la Paix 12</Street><ZipCode>75002</ZipCode></BillingAddress>" +
                "<CreationDate>2024-03-01T10:00:00</CreationDate><Customer><CustomerId>C-7</CustomerId><FirstName>Anne</FirstName><LastName>Martin</LastName></Customer>" +
                "<InitialTotalShippingChargesAmount>4.90</InitialTotalShippingChargesAmount>" +
                "<OrderLineList><OrderLine><Name>Tasse</Name><ProductEan>4006381333931</ProductEan><PurchasePrice>19.80</PurchasePrice><Quantity>2</Quantity><SellerProductId>CD-41</SellerProductId></OrderLine></OrderLineList>" +
                "<OrderNumber>2403011000ABC</OrderNumber><OrderState>WaitingForSellerAcceptation</OrderState>" +
                "<ShippingAddress><City>Lyon</City><Country>FR</Country><County>N/A</County><Street>Quai Victor 3</Street><ZipCode>69002</ZipCode></ShippingAddress>" +
                "<ValidatedTotalAmount>24.70</ValidatedTotalAmount></Order></OrderList></GetOrderListResult></GetOrderListResponse>";
            using (var service = new LocalServer(200, "text/xml; charset=utf-8", string.Format(Soap, orders)))
            {
                try
                {
                    var bestellung = Assert.Single(Connector(9242, service).Bestellungen);

                    Assert.Equal("\"http://www.cdiscount.com/IMarketplaceAPIService/GetOrderList\"", service.SoapAction);
                    Assert.Contains("FetchOrderLines>true<", service.RequestBody);
                    Assert.Equal("2403011000ABC", bestellung.ShopId);
                    Assert.Equal(Status.Neu, bestellung.BestellStatus);
                    Assert.Equal(24.70m, bestellung.Gesamtkosten);
                    Assert.Equal(4.90m, bestellung.Versandkosten);
                    Assert.Equal("Martin", bestellung.Kunde.Nachname);
                    Assert.Equal("Paris", bestellung.Kunde.Adresse.Ort);
                    Assert.Equal("Quai Victor", bestellung.Lieferanschrift.Adresse.Straße);
                    var line = Assert.Single(bestellung.Artikel);
                    Assert.Equal("CD-41", line.ArtikelNummer);
                    Assert.Equal(9.90m, line.Preis);
                    Assert.Equal(2, line.Menge);
                }
                finally
                {
                    MarketplaceAPIServiceClient.ServiceAddress = null;
                }
            }
        }

        // The converters are internal to the connector's assembly.
        private static readonly Type Converters = typeof(CdiscountConnector).Assembly.GetType("Draderel.Marketplace.CDiscount.CdiscountConverters");

        private static object Call(string method, params object[] args) => Converters.GetMethod(method).Invoke(null, args);

        private static Status State(OrderStateEnum state) => (Status)Call("ConvertOrderState", (OrderStateEnum?)state);

        [Fact]
        public void An_order_customer_gets_street_and_number_apart_and_the_extra_address_lines_as_a_note()
        {
            var address = new Address { Street = "Rue de la Paix 12", ZipCode = "75002", City = "Paris", Country = "FR", County = "N/A", Building = "B", Instructions = "Code 42" };
            var customer = new Customer { CustomerId = "C-7", FirstName = "Anne", LastName = "Martin", Civility = Civility.MRS };

            var kunde = (Kunde)Call("ConvertCDiscountCustomerToKunde", address, customer, new UShop { Id = 9231, Marketplace = Marketplaces.CDiscount });

            Assert.Equal("C-7", kunde.MarktplatzKundennummer);
            Assert.Equal("Rue de la Paix", kunde.Adresse.Straße);
            Assert.Equal("12", kunde.Adresse.Hausnummer);
            Assert.Equal("", kunde.Adresse.Bundesland);
            Assert.Contains("Building: B;", kunde.Adresse.Anmerkung);
            Assert.Contains("Instructions: Code 42;", kunde.Adresse.Anmerkung);
        }

        [Fact]
        public void Order_states_become_new_open_shipped_cancelled_or_blocked()
        {
            Assert.Equal(Status.Neu, State(OrderStateEnum.WaitingForSellerAcceptation));
            Assert.Equal(Status.Offen, State(OrderStateEnum.AcceptedBySeller));
            Assert.Equal(Status.Versendet, State(OrderStateEnum.Shipped));
            Assert.Equal(Status.Storniert, State(OrderStateEnum.CancelledByCustomer));
            Assert.Equal(Status.Blockiert, State(OrderStateEnum.BlockedWaitingForProof));
        }

        [Fact]
        public void A_Cdiscount_order_whose_addresses_have_no_county_is_imported_with_its_customer()
        {
            const string orders =
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                "<GetOrderListResponse xmlns=\"http://www.cdiscount.com\"><GetOrderListResult><OperationSuccess>true</OperationSuccess><OrderList><Order>" +
                "<BillingAddress><City>Paris</City><Country>FR</Country><Street>Rue de la Paix 12</Street><ZipCode>75002</ZipCode></BillingAddress>" +
                "<CreationDate>2024-03-01T10:00:00</CreationDate><Customer><CustomerId>C-7</CustomerId><FirstName>Anne</FirstName><LastName>Martin</LastName></Customer>" +
                "<OrderLineList><OrderLine><Name>Tasse</Name><ProductEan>4006381333931</ProductEan><PurchasePrice>19.80</PurchasePrice><Quantity>2</Quantity><SellerProductId>CD-41</SellerProductId></OrderLine></OrderLineList>" +
                "<OrderNumber>2403011000ABC</OrderNumber><OrderState>WaitingForSellerAcceptation</OrderState>" +
                "<ShippingAddress><City>Lyon</City><Country>FR</Country><Street>Quai Victor 3</Street><ZipCode>69002</ZipCode></ShippingAddress>" +
                "<ValidatedTotalAmount>24.70</ValidatedTotalAmount>" +
                "</Order></OrderList></GetOrderListResult></GetOrderListResponse></s:Body></s:Envelope>";
            using (var service = new LocalServer(200, "text/xml; charset=utf-8", orders))
            {
                try
                {
                    MarketplaceAPIServiceClient.ServiceAddress = service.Url + "MarketplaceAPIService.svc";
                    var connector = new CdiscountConnector(new UShop { Id = 9243, Name = "Cdiscount", Marketplace = Marketplaces.CDiscount });
                    var settings = new ShopSettings();
                    settings.Access.To<Draderel.Common.Settings.Access.CDiscountAccess>().AccessToken = "t0k";
                    typeof(MarketplaceConnector).GetProperty("ShopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, settings);
                    typeof(MarketplaceConnector).GetProperty("MarketplaceSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new MarketplaceSettings());
                    typeof(MarketplaceConnector).GetField("LicenceKey", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, "KEY-1");

                    var bestellung = Assert.Single(connector.Bestellungen);

                    Assert.Equal("Martin", bestellung.Kunde.Nachname);
                    Assert.Equal("Lyon", bestellung.Lieferanschrift.Adresse.Ort);
                }
                finally
                {
                    MarketplaceAPIServiceClient.ServiceAddress = null;
                }
            }
        }
    }
}
