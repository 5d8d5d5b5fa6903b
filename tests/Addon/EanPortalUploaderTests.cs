/*
 * Runs the core service's EAN portal upload for one shop from start to finish. Each test creates
 * the settings, EAN and portal tables it needs unless they already exist. It saves shop settings
 * whose ERP access points at the ERP database on the same server, adds a company row there and one
 * unsynchronised EAN row, and lets a LocalServer on this machine answer the upload. The handler
 * decrypts the posted data field and replies with an MD5 key and state 100. EanPortalUploader.Url
 * is static, so it is aimed at that server for the call and restored in finally, where the test's
 * rows and tables are also removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Backend.Tests.Common;
using Backend.Tests.Marketplace;
using Draderel.Addon.Katalogdaten.unicornEAN;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Utils;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests.Addon
{
    /// <summary>
    /// The core service's EAN portal upload of one shop, on the SQL Server stand-in, with the portal answering
    /// from this machine.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class EanPortalUploaderTests
    {
        /// <summary>The api key the uploader signs with, which the portal knows.</summary>
        private const string ApiKey = "YOUR_API_KEY";

        /// <summary>
        /// Server fixture injected by xUnit. Every class in this collection gets the same instance,
        /// and the classes do not run against it at the same time.
        /// </summary>
        private readonly SqlStandIn _server;

        public EanPortalUploaderTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void An_unsynchronised_row_goes_out_without_the_sellers_name_and_is_marked_synchronised()
        {
            // Filled only when CREATE TABLE succeeds, and the finally block drops exactly these
            // names.
            var made = new List<string>();
            // Url is static, so its value is kept here and written back in finally. Otherwise
            // later uploads in the same process would still aim at the local server, which is
            // disposed by then.
            var previousUrl = EanPortalUploader.Url;
            using (var unicorn = _server.Connect())
            using (var wawi = _server.Connect("eazybusiness"))
            {
                // Other tests of this stand-in may have made some of these tables: only those made here are dropped.
                foreach (var table in new[]
                {
                    "tEinstellungenShop (kId INT PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)",
                    "tEAN (kId INT PRIMARY KEY, kEAN VARCHAR(20), bSync CHAR(3) NULL, cMPN VARCHAR(255) NULL, cHersteller VARCHAR(255) NULL, cProduktbezeichnung TEXT NULL, cKurzbeschreibung TEXT NULL, cLangbeschreibung TEXT NULL, cAttribute TEXT NULL)",
                    "tPortalNeu (kId INT PRIMARY KEY, cMarketplace VARCHAR(255) NULL, cPortalId VARCHAR(255) NULL, cEan VARCHAR(255) NULL, bSync BIT NULL)"
                })
                {
                    // A failing CREATE, for instance on a table that already exists, is ignored,
                    // and its name is not recorded.
                    try
                    {
                        unicorn.Execute("CREATE TABLE " + table);
                        // The table name is the text before the first space. For example, "tEAN
                        // (kId INT ..." gives "tEAN".
                        made.Add(table.Substring(0, table.IndexOf(' ')));
                    }
                    catch (Exception) { }
                }
                try
                {
                    // Shop id 9020 and EAN 4006381333931 are used only by this test in the file.
                    // Its cleanup therefore cannot remove the rows of the other two tests, which
                    // use 9031 and 9037.
                    var shop = new UShop { Id = 9020, Name = "Portal", Marketplace = Marketplaces.Etsy };
                    // The settings are loaded, changed and saved so that the uploader finds ERP
                    // access settings for this shop that point at the database the wawi connection
                    // uses.
                    var settings = ShopSettings.Load(unicorn, shop);
                    settings.JtlAccess.Instance = _server.Instance;
                    settings.JtlAccess.Database = "eazybusiness";
                    settings.JtlAccess.User = "sa";
                    settings.JtlAccess.Password = "test";
                    ShopSettings.Save(unicorn, shop, settings, "test");
                    // The company row gets the same number as the shop id. Its name is the one the
                    // last sentence of the description repeats, and the asserts below require that
                    // sentence to be gone from what is sent.
                    wawi.Execute("INSERT INTO tfirma (kFirma, cName) VALUES (9020, 'Muster Handel GmbH')");
                    // Sync = false makes this an unsynchronised row. Produktbezeichnung and
                    // Langbeschreibung are the texts checked in the sent data.
                    unicorn.Insert(new UEAN { EAN = "4006381333931", Sync = false, Produktbezeichnung = "Kugelschreiber", Langbeschreibung = "Schreibt blau. Geliefert von Muster Handel GmbH." });

                    // Set by the portal handler. It stays null if the uploader never posts, and
                    // HttpUtility.ParseQueryString(null) then throws, which fails the test.
                    string sent = null;
                    using (var portal = new LocalServer(200, "application/json", body =>
                    {
                        // The form body is split on '&', and each field is split on its first '=',
                        // so a value that contains '=' keeps it. Values are used without URL
                        // decoding, and a repeated field name would make ToDictionary throw.
                        var fields = body.Split('&').Where(f => f.Contains("=")).ToDictionary(f => f.Substring(0, f.IndexOf('=')), f => f.Substring(f.IndexOf('=') + 1));
                        // The data field holds the encrypted upload, and Crypter.Decrypt turns it
                        // back into the plain query string that the asserts read.
                        sent = Crypter.Decrypt(fields["data"]);
                        // The reply's key is the MD5 of the posted api_key2 followed by ApiKey, so
                        // it matches only when both sides use the same key. The state is 100.
                        return JsonConvert.SerializeObject(new { key = HashUtils.CalculateMd5Hash(fields["api_key2"] + ApiKey), state = 100 });
                    }))
                    {
                        // The trailing slash is removed from the server address before it becomes
                        // the uploader's base Url.
                        EanPortalUploader.Url = portal.Url.TrimEnd('/');
                        // The portal server stays up until Handle returns and the using block
                        // ends.
                        new EanPortalUploader(shop).Handle();
                    }

                    // The decrypted text is an ordinary query string, so ParseQueryString decodes
                    // each field by name.
                    var data = HttpUtility.ParseQueryString(sent);
                    Assert.Equal("setEan", data["action"]);
                    Assert.Equal("4006381333931", data["EAN"]);
                    Assert.Contains("Schreibt blau.", data["Langbeschreibung"]);
                    // The seller's sentence must be removed while the sentence before it stays.
                    Assert.DoesNotContain("Muster", data["Langbeschreibung"]);
                    // Reads the row back by its EAN: Handle must have set its Sync flag.
                    Assert.True(unicorn.Select<UEAN>().Where(UEAN.Columns.EAN, "4006381333931").ExecuteFirst().Sync);
                }
                finally
                {
                    // Restored first, so a failing statement below cannot leave Url pointing at
                    // the disposed server.
                    EanPortalUploader.Url = previousUrl;
                    // Deletes only the rows this test inserted, by their keys.
                    wawi.Execute("DELETE FROM tfirma WHERE kFirma = 9020");
                    unicorn.Execute("DELETE FROM tEAN WHERE kEAN = '4006381333931'");
                    foreach (var table in made)
                    {
                        // Dropped after the row deletes. Tables that existed before the test stay,
                        // together with their other rows.
                        unicorn.Execute("DROP TABLE " + table);
                    }
                }
            }
        }

        /// <summary>A word that ends like an abbreviation ("Glas." and "s.") keeps its text when the seller's sentence is taken out.</summary>
        [Fact]
        public void The_ean_portal_upload_keeps_words_that_end_like_an_abbreviation()
        {
            var made = new List<string>();
            var previousUrl = EanPortalUploader.Url;
            using (var unicorn = _server.Connect())
            using (var wawi = _server.Connect("eazybusiness"))
            {
                foreach (var table in new[]
                {
                    "tEinstellungenShop (kId INT PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)",
                    "tEAN (kId INT PRIMARY KEY, kEAN VARCHAR(20), bSync CHAR(3) NULL, cMPN VARCHAR(255) NULL, cHersteller VARCHAR(255) NULL, cProduktbezeichnung TEXT NULL, cKurzbeschreibung TEXT NULL, cLangbeschreibung TEXT NULL, cAttribute TEXT NULL)",
                    "tPortalNeu (kId INT PRIMARY KEY, cMarketplace VARCHAR(255) NULL, cPortalId VARCHAR(255) NULL, cEan VARCHAR(255) NULL, bSync BIT NULL)"
                })
                {
                    try
                    {
                        unicorn.Execute("CREATE TABLE " + table);
                        made.Add(table.Substring(0, table.IndexOf(' ')));
                    }
                    catch (Exception) { }
                }
                try
                {
                    // Shop id 9031 and EAN 4006381333948 keep this test's rows apart from those of
                    // the other two tests.
                    var shop = new UShop { Id = 9031, Name = "Portal", Marketplace = Marketplaces.Etsy };
                    var settings = ShopSettings.Load(unicorn, shop);
                    settings.JtlAccess.Instance = _server.Instance;
                    settings.JtlAccess.Database = "eazybusiness";
                    settings.JtlAccess.User = "sa";
                    settings.JtlAccess.Password = "test";
                    ShopSettings.Save(unicorn, shop, settings, "test");
                    wawi.Execute("INSERT INTO tfirma (kFirma, cName) VALUES (9031, 'Muster Handel GmbH')");
                    // The first sentence ends in "Glas.", which looks like an abbreviation ending
                    // in "s.". The assert needs that whole sentence, full stop included, in the
                    // sent text.
                    unicorn.Insert(new UEAN { EAN = "4006381333948", Sync = false, Produktbezeichnung = "Vase", Langbeschreibung = "Eine Vase aus Glas. Geliefert von Muster Handel GmbH." });

                    string sent = null;
                    using (var portal = new LocalServer(200, "application/json", body =>
                    {
                        var fields = body.Split('&').Where(f => f.Contains("=")).ToDictionary(f => f.Substring(0, f.IndexOf('=')), f => f.Substring(f.IndexOf('=') + 1));
                        sent = Crypter.Decrypt(fields["data"]);
                        // The same key as ApiKey, written out as a literal, so the reply is the
                        // MD5 of api_key2 followed by that key.
                        return JsonConvert.SerializeObject(new { key = HashUtils.CalculateMd5Hash(fields["api_key2"] + "YOUR_API_KEY"), state = 100 });
                    }))
                    {
                        // Same redirection as in the first test. The previous Url is restored in
                        // finally.
                        EanPortalUploader.Url = portal.Url.TrimEnd('/');
                        new EanPortalUploader(shop).Handle();
                    }

                    // Only the kept sentence is checked here. The removal of the seller's sentence
                    // is asserted in the other two tests.
                    Assert.Contains("Eine Vase aus Glas.", HttpUtility.ParseQueryString(sent)["Langbeschreibung"]);
                }
                finally
                {
                    EanPortalUploader.Url = previousUrl;
                    wawi.Execute("DELETE FROM tfirma WHERE kFirma = 9031");
                    unicorn.Execute("DELETE FROM tEAN WHERE kEAN = '4006381333948'");
                    foreach (var table in made)
                    {
                        unicorn.Execute("DROP TABLE " + table);
                    }
                }
            }
        }

        /// <summary>A link in a description keeps its address when the seller's sentence is taken out.</summary>
        [Fact]
        public void The_ean_portal_upload_keeps_the_address_of_a_link()
        {
            var made = new List<string>();
            var previousUrl = EanPortalUploader.Url;
            using (var unicorn = _server.Connect())
            using (var wawi = _server.Connect("eazybusiness"))
            {
                foreach (var table in new[]
                {
                    "tEinstellungenShop (kId INT PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)",
                    "tEAN (kId INT PRIMARY KEY, kEAN VARCHAR(20), bSync CHAR(3) NULL, cMPN VARCHAR(255) NULL, cHersteller VARCHAR(255) NULL, cProduktbezeichnung TEXT NULL, cKurzbeschreibung TEXT NULL, cLangbeschreibung TEXT NULL, cAttribute TEXT NULL)",
                    "tPortalNeu (kId INT PRIMARY KEY, cMarketplace VARCHAR(255) NULL, cPortalId VARCHAR(255) NULL, cEan VARCHAR(255) NULL, bSync BIT NULL)"
                })
                {
                    try
                    {
                        unicorn.Execute("CREATE TABLE " + table);
                        made.Add(table.Substring(0, table.IndexOf(' ')));
                    }
                    catch (Exception) { }
                }
                try
                {
                    // Shop id 9037 and EAN 4006381333955 belong to this test only.
                    var shop = new UShop { Id = 9037, Name = "Portal", Marketplace = Marketplaces.Etsy };
                    var settings = ShopSettings.Load(unicorn, shop);
                    settings.JtlAccess.Instance = _server.Instance;
                    settings.JtlAccess.Database = "eazybusiness";
                    settings.JtlAccess.User = "sa";
                    settings.JtlAccess.Password = "test";
                    ShopSettings.Save(unicorn, shop, settings, "test");
                    wawi.Execute("INSERT INTO tfirma (kFirma, cName) VALUES (9037, 'Muster Handel GmbH')");
                    // The link's href holds a query with '?' and '='. Full stops appear in the
                    // link text's surroundings and in the sentence after it, so the description
                    // has several dots near the anchor.
                    unicorn.Insert(new UEAN { EAN = "4006381333955", Sync = false, Produktbezeichnung = "Lampe", Langbeschreibung = "Die Anleitung: <a href=\"https://acme.example/anleitung?id=5\">https://acme.example/anleitung</a>. Geliefert von Muster Handel GmbH." });

                    string sent = null;
                    using (var portal = new LocalServer(200, "application/json", body =>
                    {
                        var fields = body.Split('&').Where(f => f.Contains("=")).ToDictionary(f => f.Substring(0, f.IndexOf('=')), f => f.Substring(f.IndexOf('=') + 1));
                        sent = Crypter.Decrypt(fields["data"]);
                        return JsonConvert.SerializeObject(new { key = HashUtils.CalculateMd5Hash(fields["api_key2"] + ApiKey), state = 100 });
                    }))
                    {
                        EanPortalUploader.Url = portal.Url.TrimEnd('/');
                        new EanPortalUploader(shop).Handle();
                    }

                    // After query-string decoding, the anchor must come back exactly as inserted,
                    // href and link text included.
                    var langbeschreibung = HttpUtility.ParseQueryString(sent)["Langbeschreibung"];
                    Assert.Contains("<a href=\"https://acme.example/anleitung?id=5\">https://acme.example/anleitung</a>", langbeschreibung);
                    // The seller's sentence after the link is still removed.
                    Assert.DoesNotContain("Muster", langbeschreibung);
                }
                finally
                {
                    EanPortalUploader.Url = previousUrl;
                    wawi.Execute("DELETE FROM tfirma WHERE kFirma = 9037");
                    unicorn.Execute("DELETE FROM tEAN WHERE kEAN = '4006381333955'");
                    foreach (var table in made)
                    {
                        unicorn.Execute("DROP TABLE " + table);
                    }
                }
            }
        }
    }
}
