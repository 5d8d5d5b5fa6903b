using System.Collections.Generic;
using System.Reflection;
using Backend.Tests.Common;
using Backend.Tests.Marketplace;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace;
using Draderel.Marketplace.CDiscount;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Marketplace.Idealo.Models;
using Xunit;

namespace Backend.Tests.Mends
{
    [Collection(SqlStandInCollection.Name)]
    public class MFTests
    {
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

        [Fact]
        public void An_Idealo_feed_price_of_a_thousand_or_more_is_written_without_a_thousands_separator()
        {
            var artikel = new Artikel { ArtikelNummer = "A-1", Name = "Sofa", Preis = 1234.5m };

            var row = new IdealoArtikel(artikel, null, new UShop { Id = 9302, Marketplace = Marketplaces.Idealo }, new ShopSettings(),
                new MarketplaceSettings(), new IdealoShopSettings(), new List<string>());

            Assert.Equal("1234.50", row.Preis);
        }
    }
}
