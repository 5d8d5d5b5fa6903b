using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Backend.Tests.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Marketplace.Check24.Helper;
using Draderel.Marketplace.Crowdfox;
using Draderel.Marketplace.Exchange.OpenTrans.v2._1;
using Draderel.Marketplace.MetroMarkets.Model;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Scheduler.Tasks;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class OrderImportTests
    {
        /// <summary>
        /// Two items: the first names its product by SUPPLIER_PID and has an explicit tax rate, the
        /// second uses SUPPLIER_IDREF and only a tax category. Payment type, shipping and extra
        /// costs come as REMARKS.
        /// </summary>
        internal const string OpenTransOrder =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            "<ORDER xmlns=\"http://www.opentrans.org/XMLSchema/2.1\" xmlns:bmecat=\"http://www.bmecat.org/bmecat/2005\" version=\"2.1\" type=\"standard\">" +
            "<ORDER_HEADER><ORDER_INFO><ORDER_ID>C24-4711</ORDER_ID><ORDER_DATE>2024-03-01T10:15:00+01:00</ORDER_DATE>" +
            "<PARTIES>" +
            "<PARTY><bmecat:PARTY_ID type=\"check24\">K-1</bmecat:PARTY_ID><PARTY_ROLE>invoice</PARTY_ROLE><ADDRESS>" +
            "<bmecat:NAME>Muster GmbH</bmecat:NAME><CONTACT_DETAILS><bmecat:SURNAME>Muster</bmecat:SURNAME><bmecat:FIRST_NAME>Eva</bmecat:FIRST_NAME>" +
            "<bmecat:EMAILS><bmecat:EMAIL>eva@example.org</bmecat:EMAIL></bmecat:EMAILS></CONTACT_DETAILS>" +
            "<bmecat:STREET>Hauptstr. 3</bmecat:STREET><bmecat:ZIP>10115</bmecat:ZIP><bmecat:CITY>Berlin</bmecat:CITY><bmecat:COUNTRY_CODED>DE</bmecat:COUNTRY_CODED></ADDRESS></PARTY>" +
            "<PARTY><PARTY_ROLE>delivery</PARTY_ROLE><ADDRESS><bmecat:NAME>Eva Muster</bmecat:NAME><bmecat:NAME2>Eva</bmecat:NAME2><bmecat:NAME3>Muster</bmecat:NAME3>" +
            "<bmecat:STREET>Nebenweg 1</bmecat:STREET><bmecat:ZIP>20095</bmecat:ZIP><bmecat:CITY>Hamburg</bmecat:CITY><bmecat:COUNTRY_CODED>DE</bmecat:COUNTRY_CODED></ADDRESS></PARTY>" +
            "</PARTIES>" +
            "<PAYMENT><ACCOUNT><HOLDER>Eva Muster</HOLDER><BANK_ACCOUNT>DE02120300000000202051</BANK_ACCOUNT><BANK_CODE>BYLADEM1001</BANK_CODE></ACCOUNT></PAYMENT>" +
            "<REMARKS type=\"payment_type\">account</REMARKS><REMARKS type=\"shipping_fee\">4.90</REMARKS><REMARKS type=\"additional_costs\">2.00</REMARKS>" +
            "</ORDER_INFO></ORDER_HEADER>" +
            "<ORDER_ITEM_LIST>" +
            "<ORDER_ITEM><LINE_ITEM_ID>1</LINE_ITEM_ID><PRODUCT_ID><bmecat:SUPPLIER_PID>A-100</bmecat:SUPPLIER_PID></PRODUCT_ID><QUANTITY>2</QUANTITY>" +
            "<PRODUCT_PRICE_FIX><bmecat:PRICE_AMOUNT>10.00</bmecat:PRICE_AMOUNT><TAX_DETAILS_FIX><bmecat:TAX_CATEGORY>standard_rate</bmecat:TAX_CATEGORY><bmecat:TAX>0.19</bmecat:TAX></TAX_DETAILS_FIX></PRODUCT_PRICE_FIX>" +
            "<PRICE_LINE_AMOUNT>20.00</PRICE_LINE_AMOUNT><REMARKS type=\"product_name\">Tasse</REMARKS></ORDER_ITEM>" +
            "<ORDER_ITEM><LINE_ITEM_ID>2</LINE_ITEM_ID><PRODUCT_ID><bmecat:SUPPLIER_IDREF>B-200</bmecat:SUPPLIER_IDREF></PRODUCT_ID><QUANTITY>1</QUANTITY>" +
            "<PRODUCT_PRICE_FIX><bmecat:PRICE_AMOUNT>15.00</bmecat:PRICE_AMOUNT><TAX_DETAILS_FIX><bmecat:TAX_CATEGORY>reduced_rate</bmecat:TAX_CATEGORY></TAX_DETAILS_FIX></PRODUCT_PRICE_FIX></ORDER_ITEM>" +
            "</ORDER_ITEM_LIST><ORDER_SUMMARY><TOTAL_ITEM_NUM>2</TOTAL_ITEM_NUM></ORDER_SUMMARY></ORDER>";

        /// <summary>
        /// Semicolon-separated with every field quoted; the price uses a decimal comma.
        /// </summary>
        internal const string CrowdfoxOrder = "orderIdentNumber;accountNumber;firstName;lastName;street;streetNo;postal;city;shippingcost;sku;productName;price;quantity\r\n"
                                              + "\"CF-1\";\"77\";\"Eva\";\"Muster\";\"Hauptstr.\";\"3\";\"10115\";\"Berlin\";\"4.90\";\"A-100\";\"Tasse\";\"9,95\";\"3\"\r\n";

        /// <summary>
        /// Order.Load reads from a stream, so the XML is wrapped as UTF-8 bytes; the stream is
        /// disposed once conversion ends.
        /// </summary>
        private static Bestellung Convert(string xml)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                return Check24Order.Convert(new UShop { Id = 9201, Marketplace = Marketplaces.Check24 }, new ShopSettings(), Order.Load(stream));
            }
        }

        [Fact]
        public void A_Check24_openTRANS_order_becomes_an_order_with_customer_delivery_items_fees_and_total()
        {
            var bestellung = Convert(OpenTransOrder);

            Assert.Equal("C24-4711", bestellung.ShopId);
            // The payment type 'account' with bank details becomes prepayment, and the bank
            // account is kept as the IBAN.
            Assert.Equal(Zahlungsart.Vorkasse, bestellung.Zahlungsart);
            Assert.Equal("DE02120300000000202051", bestellung.ZahlungDaten.IBAN);
            // Customer name and mail come from the invoice party's contact details, not from its
            // NAME.
            Assert.Equal("Eva", bestellung.Kunde.Vorname);
            Assert.Equal("Muster", bestellung.Kunde.Nachname);
            Assert.Equal("eva@example.org", bestellung.Kunde.Email);
            Assert.Equal("Berlin", bestellung.Kunde.Adresse.Ort);
            // The delivery address comes from the delivery party, so it differs from the
            // customer's city.
            Assert.Equal("Hamburg", bestellung.Lieferanschrift.Adresse.Ort);
            Assert.Equal(4.90m, bestellung.Versandkosten);

            var tasse = bestellung.Artikel.Single(a => a.ShopId == "A-100");
            Assert.Equal("Tasse", tasse.Name);
            Assert.Equal(2, tasse.Menge);
            Assert.Equal(20.00m, tasse.GesamtPreis);
            // An explicit TAX of 0.19 gives the 19% rate.
            Assert.Equal(Steuer.MwSt19, tasse.MwSt);
            var buch = bestellung.Artikel.Single(a => a.ShopId == "B-200");
            Assert.Equal(15.00m, buch.GesamtPreis);
            // With no TAX value, the category reduced_rate alone gives 7%.
            Assert.Equal(Steuer.MwSt7, buch.MwSt);
            // additional_costs becomes its own line named Gebühren rather than part of the
            // shipping cost.
            Assert.Equal(2.00m, bestellung.Artikel.Single(a => a.Name == "Gebühren").GesamtPreis);
            // without TOTAL_AMOUNT the total is shipping plus every line: 4.90 + 20 + 15 + 2
            Assert.Equal(41.90m, bestellung.Gesamtkosten);
        }

        [Fact]
        public void A_Check24_order_without_parties_is_not_imported()
        {
            // Cuts out the whole PARTIES block; without a customer, conversion returns null
            // instead of throwing.
            var xml = OpenTransOrder.Substring(0, OpenTransOrder.IndexOf("<PARTIES>"))
                      + OpenTransOrder.Substring(OpenTransOrder.IndexOf("</PARTIES>") + "</PARTIES>".Length);
            Assert.Null(Convert(xml));
        }

        [Fact]
        public void A_Crowdfox_order_file_is_read_by_column_name_and_quantity_only_with_multi_quantity()
        {
            // The same file is read twice: by default the quantity is forced to 1, and with
            // multi-quantity the file's 3 is kept.
            var single = CrowdfoxConnector.ParseCrowdfoxCsv(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(CrowdfoxOrder))));
            var multi = CrowdfoxConnector.ParseCrowdfoxCsv(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(CrowdfoxOrder))), true);

            var row = Assert.Single(single);
            Assert.Equal("CF-1", row.OrderNumber);
            Assert.Equal("77", row.AccountNumber);
            Assert.Equal("A-100", row.SKU);
            // Fields are taken by header name with their quotes removed; the price stays a string
            // with its comma.
            Assert.Equal("9,95", row.Price);
            Assert.Equal("1", row.Quantity);
            Assert.Equal("3", Assert.Single(multi).Quantity);
        }

        /// <summary>
        /// A buyer with only a billing address, shared by the two JSON orders below.
        /// </summary>
        private const string Buyer = @"""buyerDetails"": { ""id"": ""K77"", ""firstName"": ""Eva"", ""lastName"": ""Muster"",
    ""address"": { ""billing"": { ""firstName"": ""Eva"", ""lastName"": ""Muster"", ""street"": ""Hauptstr."", ""housenumber"": ""5"",
      ""postalCode"": ""10115"", ""city"": ""Berlin"", ""country"": ""DE"" } } }";

        [Fact]
        public void A_failed_Metro_order_paid_by_invoice_comes_in_cancelled_and_as_invoice()
        {
            // Status 5 with openinvoice: the state maps to cancelled and the payment to invoice.
            var order = JsonConvert.DeserializeObject<MetroMarketsBestellung>(
                @"{ ""orderId"": ""a1b2-c3"", ""orderNumber"": ""M-5"", ""status"": 5, ""paymentMethod"": ""openinvoice"", " + Buyer + " }");

            var bestellung = order.ToBestellung(new UShop { Id = 3, Name = "Metro" }, new ShopSettings());

            Assert.Equal(Status.Storniert, bestellung.BestellStatus);
            Assert.Equal(Zahlungsart.Rechnung, bestellung.Zahlungsart);
        }

        [Fact]
        public void An_Otto_order_date_is_read_as_UTC()
        {
            // The date has no offset, so it is taken as UTC and converted to local time; the
            // expected value is converted the same way.
            var order = JsonConvert.DeserializeObject<OttoMarketBestellung>(
                @"{ ""orderId"": ""a1b2-c3"", ""orderNumber"": ""B-1"", ""status"": 3, ""created"": ""2024-01-15T10:00:00"", " + Buyer + " }");

            var bestellung = order.ToBestellung(new UShop { Id = 3, Name = "Otto" }, new ShopSettings());

            Assert.Equal(new DateTime(2024, 1, 15, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), bestellung.Bestelldatum);
        }
    }

    /// <summary>
    /// Tests in this collection run one after another against one shared SqlStandIn.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class OrderImportDatabaseTests
    {
        private readonly SqlStandIn _server;

        public OrderImportDatabaseTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void An_unpaid_Check24_order_read_again_releases_its_held_ERP_order()
        {
            using (var master = _server.Connect("master"))
            {
                // CREATE DATABASE fails if the name already exists, so each test uses a name of
                // its own.
                master.Execute("CREATE DATABASE ORDERRELEASETEST");
            }
            using (var unicorn = _server.Connect("ORDERRELEASETEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                // Product tables go into the fresh database; the ERP tables are in eazybusiness.
                SqlStandIn.CreateProductTables(unicorn);
                var shop = new UShop { Id = 2601, Marketplace = Marketplaces.Check24 };
                // Starts at 3 as the held order; the release is expected to set it to 0.
                var held = new TAuftrag { VorgangStatus = 3 };
                wawi.Insert(held);
                Bestellung bestellung;
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(OrderImportTests.OpenTransOrder)))
                    bestellung = Check24Order.Convert(shop, new ShopSettings(), Order.Load(stream));
                // Not taken as paid (the shop setting ZahlungUebernehmen off): its state alone releases it.
                bestellung.Bezahlt = false;
                // Booked by an earlier run, its statistic sent.
                bestellung.WawiId = held.Id;
                // Saved only after WawiId is set, so the stored order points at the held ERP
                // order.
                UBestellung.Save(unicorn, shop, bestellung);
                UBestellung.SetStatistic(unicorn, shop, bestellung, true);

                // As the order fetch takes it up again, with the ERP connector of a current ERP.
                TaskSyncBestellungGet.HandleBestellung(bestellung, "10115", Land.DE, Sprache.Deutsch, false, shop, ShopSettings.Load(unicorn, shop),
                    JtlConnector.Create(null, shop), wawi, unicorn, "KEY", "mail@example.org", MarketplaceConnectors.Create(shop));

                Assert.Equal(0, TAuftrag.GetById(wawi, held.Id).VorgangStatus);
            }
        }

        [Fact]
        public void A_Crowdfox_order_read_from_its_FTP_server_releases_its_held_ERP_order_and_clears_its_pending_flag()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE CROWDFOXORDERTEST");
            }
            using (var ftp = new LocalFtpServer(new Dictionary<string, string> { { "orders.csv", OrderImportTests.CrowdfoxOrder } }))
            using (var unicorn = _server.Connect("CROWDFOXORDERTEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                SqlStandIn.CreateProductTables(unicorn);
                var shop = new UShop { Id = 2602, Marketplace = Marketplaces.Crowdfox };
                // Server and Port are static; ftp.Port is the free port the local server got.
                CrowdfoxConnector.Server = "127.0.0.1";
                CrowdfoxConnector.Port = ftp.Port;
                var connector = new CrowdfoxConnector(shop);
                typeof(MarketplaceConnector).GetProperty("ShopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new ShopSettings());
                // The licence key and customer number are non-public fields of the base connector,
                // so they are set by reflection.
                typeof(MarketplaceConnector).GetField("LicenceKey", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, "KEY-1");
                typeof(MarketplaceConnector).GetField("KdNr", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, "1");
                // Its product database is the test's.
                typeof(MarketplaceConnector).GetField("<Unicorn>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, unicorn);
                // OnCreate runs after the static server settings and the reflected fields are in
                // place, so it sees them.
                connector.OnCreate();
                // Pending starts at 1 as well; both values are expected to drop to 0.
                var held = new TAuftrag { VorgangStatus = 3, Pending = 1 };
                wawi.Insert(held);

                // As the order task reads it, and the earlier run had booked it (not taken as paid).
                var bestellung = Assert.Single(connector.Bestellungen);
                // Set after the read, since the FTP file carries no ERP id.
                bestellung.WawiId = held.Id;
                UBestellung.Save(unicorn, shop, bestellung);
                UBestellung.SetStatistic(unicorn, shop, bestellung, true);
                TaskSyncBestellungGet.HandleBestellung(bestellung, "10115", Land.DE, Sprache.Deutsch, false, shop, ShopSettings.Load(unicorn, shop),
                    JtlConnector.Create(null, shop), wawi, unicorn, "KEY", "mail@example.org", connector);

                var auftrag = TAuftrag.GetById(wawi, held.Id);
                Assert.Equal(0, auftrag.VorgangStatus);
                Assert.Equal(0, auftrag.Pending);
            }
        }
    }
}
