using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using Backend.Tests.Common;
using Backend.Tests.Marketplace;
using Draderel.Addon.Benachrichtigungen;
using Draderel.Common;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Utils;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests.Addon
{
    public class BenachrichtigungTests
    {
        /// <summary>
        /// GetMobil reads the customer's country for numbers without a country code; a German
        /// customer gives the prefix 0049.
        /// </summary>
        private static Kunde GermanCustomer() => new Kunde { Adresse = new Adresse { Land = Land.DE } };

        /// <summary>
        /// Spaces, slashes and hyphens are dropped, and "+" as well as a leading 0 both turn into
        /// 0049: "0151 1234567" gives 0049 + 1511234567.
        /// </summary>
        [Theory]
        [InlineData("+49 151 / 123-4567", "00491511234567")]
        [InlineData("0151 1234567", "00491511234567")]
        public void A_mobile_number_is_put_in_international_form(string input, string expected)
        {
            Assert.Equal(expected, Benachrichtigung.GetMobil(input, GermanCustomer()));
        }

        [Fact]
        public void A_landline_number_is_no_mobile()
        {
            // A number with a landline prefix yields an empty string, not null.
            Assert.Equal(string.Empty, Benachrichtigung.GetMobil("030 1234567", GermanCustomer()));
        }
    }

    /// <summary>
    /// The core's shipping notices of one shop with an ERP of the current schema, on the SQL Server stand-in; the
    /// programs' web requests go through their proxy setting to a server of this machine.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class BenachrichtigungDatabaseTests
    {
        private readonly SqlStandIn _server;

        public BenachrichtigungDatabaseTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void A_shipment_of_the_current_schema_gets_its_notice_by_SMS()
        {
            var made = new List<string>();
            // The proxy setting is static and is restored in the finally block, so later tests do
            // not go to the closed local server.
            var previousProxy = ProxyUtils.DefaultProxy;
            using (var master = _server.Connect("master"))
            {
                // The database may exist from an earlier run; CREATE then fails and the error is
                // ignored.
                try { master.Execute("CREATE DATABASE LICENCE"); } catch (Exception) { }
            }
            using (var unicorn = _server.Connect())
            using (var wawi = _server.Connect("eazybusiness"))
            using (var licence = _server.Connect("LICENCE"))
            {
                // Other tests of this stand-in may have made some of these tables: only those made here are dropped.
                foreach (var (db, table) in new[]
                {
                    (unicorn, "tEinstellungenShop (kId INT PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)"),
                    (unicorn, "tBestellung (kId INT PRIMARY KEY, bPlayground BIT NULL, cMarketplace VARCHAR(255) NULL, kShopId BIGINT NULL, cWawiOrderId VARCHAR(255) NULL, cMarketplaceOrderId VARCHAR(255) NULL, dOrderDate DATETIME NULL, fValue DECIMAL(18,4) NULL, bSend BIT NULL, bPaid BIT NULL, bCanceled BIT NULL, bFinished BIT NULL, bStatistic BIT NULL, bFeedback BIT NULL, bOrderConfirmation BIT NULL, cKdNrMarketplace VARCHAR(255) NULL, cShopArtIds TEXT NULL, bTracking BIT NULL, bInLogistics BIT NULL, bLocked BIT NULL, cMarketplaceOrderNumber VARCHAR(255) NULL, cOption1 TEXT NULL, cOption2 TEXT NULL, nCheckFlag TINYINT NULL, bCkeckInvoiceDownload BIT NULL)"),
                    (unicorn, "tBenachrichtigung (kId INT PRIMARY KEY, cMarketplace VARCHAR(255) NULL, kShopId BIGINT NULL, cWawiOrderId VARCHAR(255) NULL, cMarketplaceOrderId VARCHAR(255) NULL, dOrderDate DATETIME NULL, cLogistiker VARCHAR(255) NULL, cIdentCode VARCHAR(255) NULL, cSMS VARCHAR(255) NULL, cEMail VARCHAR(255) NULL, dSendDate DATETIME NULL)"),
                    (licence, SqlStandIn.CreateLicenceTable.Substring("CREATE TABLE ".Length))
                })
                {
                    try
                    {
                        db.Execute("CREATE TABLE " + table);
                        // The table name is the text before the first space, e.g. "tBestellung";
                        // it decides what the finally block drops.
                        made.Add(table.Substring(0, table.IndexOf(' ')));
                    }
                    catch (Exception) { }
                }
                try
                {
                    // Shop id 9023 is also the key of every ERP row and the filter of the cleanup;
                    // keep these equal.
                    var shop = new UShop { Id = 9023, Name = "Notice", Marketplace = Marketplaces.IndividualFeed };
                    var settings = ShopSettings.Load(unicorn, shop);
                    settings.JtlAccess.Instance = _server.Instance;
                    settings.JtlAccess.Database = "eazybusiness";
                    settings.JtlAccess.User = "sa";
                    settings.JtlAccess.Password = "test";
                    settings.BenachrichtigungActive = true;
                    // Only the configuration tools may choose the channel (SettingsBase.IsAllowed): set as they set it.
                    ((IDictionary<string, string>)typeof(SettingsBase).GetField("_settings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(settings))["BenachrichtigungUseSms"] = "True";
                    // Set to yesterday, before the shipment's creation time of GETDATE().
                    settings.BenachrichtigungActiveSince = DateTime.Now.AddDays(-1);
                    ShopSettings.Save(unicorn, shop, settings, "test");
                    // A table made here is empty already; otherwise all rows are cleared so that
                    // only the licence inserted next is there.
                    if (!made.Contains("tLicence")) licence.Execute("DELETE FROM tLicence");
                    licence.Insert(new ULicence { LicenceKey = Crypter.Encrypt("AAAA-BBBB-CCCC-DDDD") });
                    // WawiId 9023 is the kBestellung of the delivery note below, and GetByWawiId
                    // finds this order by it.
                    UBestellung.Save(unicorn, shop, new Bestellung { Shop = shop.Convert(), ShopId = "N-1", WawiId = 9023, Bestelldatum = DateTime.Now });

                    // The ERP of the current schema: the order's shipment with Hermes, its delivery and billing address.
                    wawi.Execute("INSERT INTO tversion (cVersion) SELECT '1.5.0.0' WHERE NOT EXISTS (SELECT 1 FROM tversion)");
                    wawi.Execute("INSERT INTO tLogistik (kLogistik, cName) VALUES (9023, 'Hermes')");
                    wawi.Execute("INSERT INTO tLieferschein (kLieferschein, kBestellung) VALUES (9023, 9023)");
                    wawi.Execute("INSERT INTO tVersand (kVersand, kLieferschein, kLogistik, cIdentCode, dErstellt) VALUES (9023, 9023, 9023, '00340434161234567890', GETDATE())");
                    wawi.Execute("INSERT INTO tkunde (kKunde, cKundenNr) VALUES (9023, 'K-9023')");
                    // With Switzerland as country, "079 123 45 67" is expected as 0041791234567:
                    // the leading 0 is dropped and 0041 put in front.
                    wawi.Execute("INSERT INTO Verkauf.tAuftragAdresse (kAuftrag, kKunde, cAnrede, cVorname, cName, cPLZ, cLand, cMobil, nTyp) VALUES (9023, 9023, 'Herr', 'Hans', 'Muster', '8001', 'Schweiz', '079 123 45 67', 0)");
                    // The same address again with nTyp 1, so both address types are present.
                    wawi.Execute("INSERT INTO Verkauf.tAuftragAdresse (kAuftrag, kKunde, cAnrede, cVorname, cName, cPLZ, cLand, cMobil, nTyp) VALUES (9023, 9023, 'Herr', 'Hans', 'Muster', '8001', 'Schweiz', '079 123 45 67', 1)");

                    string reserved = null;
                    using (var web = new LocalServer(200, "text/html",
                        request => "Die Sendung ist in Zustellung.",
                        request =>
                        {
                            // Fields are split at "&" and the first "="; values stay as sent,
                            // without URL decoding.
                            var fields = request.Split('&').Where(f => f.Contains("=")).ToDictionary(f => f.Substring(0, f.IndexOf('=')), f => f.Substring(f.IndexOf('=') + 1));
                            reserved = Crypter.Decrypt(fields["data"]);
                            // Signed as the EAN portal signs its answers, with md5 of api_key2 and
                            // a fixed string; state 100 and an answer Id come back.
                            return JsonConvert.SerializeObject(new { key = HashUtils.CalculateMd5Hash(fields["api_key2"] + "YOUR_MD5_ADDITION"), state = 100, answer = new { Id = "7" } });
                        }))
                    {
                        // The short-link service is left out of the proxy, so it cannot be reached: the notice goes without a link.
                        ProxyUtils.DefaultProxy = new WebProxy(web.Url, false, new[] { @"short\.example" });
                        Benachrichtigung.SendNotifications(shop);
                    }

                    Assert.Contains("action=reserveSMS", reserved);
                    Assert.Contains("sms=0041791234567", reserved);
                    // The notice is recorded under the carrier's name and the ident code; finding
                    // the record shows it was sent.
                    Assert.NotNull(UBenachrichtigung.GetByValues(unicorn, UBestellung.GetByWawiId(unicorn, shop, new Bestellung { WawiId = 9023 }), "Hermes", "00340434161234567890"));
                }
                finally
                {
                    // Restored first, so a failing delete below cannot leave the proxy pointing at
                    // the closed server.
                    ProxyUtils.DefaultProxy = previousProxy;
                    wawi.Execute("DELETE FROM tversion WHERE cVersion = '1.5.0.0'");
                    wawi.Execute("DELETE FROM tLogistik WHERE kLogistik = 9023");
                    wawi.Execute("DELETE FROM tLieferschein WHERE kLieferschein = 9023");
                    wawi.Execute("DELETE FROM tVersand WHERE kVersand = 9023");
                    wawi.Execute("DELETE FROM tkunde WHERE kKunde = 9023");
                    wawi.Execute("DELETE FROM Verkauf.tAuftragAdresse WHERE kAuftrag = 9023");
                    foreach (var table in made)
                    {
                        (table == "tLicence" ? licence : unicorn).Execute("DROP TABLE " + table);
                    }
                    // When tLicence existed before, the licence inserted above is removed together
                    // with every other row.
                    if (!made.Contains("tLicence")) licence.Execute("DELETE FROM tLicence");
                    if (!made.Contains("tBenachrichtigung")) unicorn.Execute("DELETE FROM tBenachrichtigung WHERE kShopId = 9023");
                    if (!made.Contains("tBestellung")) unicorn.Execute("DELETE FROM tBestellung WHERE kShopId = 9023");
                    if (!made.Contains("tEinstellungenShop")) unicorn.Execute("DELETE FROM tEinstellungenShop WHERE kShopId = 9023");
                }
            }
        }
    }
}
