using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using Backend.Tests.Common;
using Backend.Tests.Marketplace;
using Draderel.Addon.Katalogdaten.openEan;
using Draderel.Addon.Katalogdaten.unicornEAN;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Utils;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests.Mends
{
    [Collection(SqlStandInCollection.Name)]
    public class MATests
    {
        private readonly SqlStandIn _server;

        public MATests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>The flag 128 (new attributes) sets none of the seven known ones.</summary>
        [Fact]
        public void Contents_with_the_new_attributes_flag_give_only_the_flags_that_are_set()
        {
            var response = new OpenEanResponse("error=0\r\nname=Kaffee\r\ncontents=200\r\n---\r\n");

            Assert.Equal(new[] { "fair gehandeltes Produkt nach FAIRTRADE™-Standard", "glutenfrei" }, response.Result.Attribute.OrderBy(a => a));
        }

        /// <summary>An old instance folder that holds an update installer is no update folder: the clean-up keeps it.</summary>
        [Fact]
        public void The_update_service_keeps_an_old_instance_folder()
        {
            var root = Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid().ToString("N"));
            var instance = Path.Combine(root, "Instanz 1");
            Directory.CreateDirectory(instance);
            File.WriteAllText(Path.Combine(instance, "updateInstaller.zip"), "");
            // Mono on Linux reads a folder's creation time from its last write time.
            Directory.SetCreationTime(instance, DateTime.Now.AddDays(-2));
            Directory.SetLastWriteTime(instance, DateTime.Now.AddDays(-2));
            using (var master = _server.Connect("master"))
            {
                try { master.Execute("CREATE DATABASE LICENCE"); } catch (Exception) { }
            }
            using (var licence = _server.Connect("LICENCE"))
            using (var unicorn = _server.Connect())
            {
                try { unicorn.Execute("CREATE TABLE tEinstellungen (kId INT PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)"); } catch (Exception) { }
                var madeLicenceTable = false;
                try { licence.Execute(SqlStandIn.CreateLicenceTable); madeLicenceTable = true; } catch (Exception) { }
                try
                {
                    var service = new global::Draderel.UpdateService.UpdateService();
                    typeof(global::Draderel.UpdateService.UpdateService).GetMethod("CheckFolderForOldUpdate", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(service, new object[] { root });
                }
                finally
                {
                    if (madeLicenceTable)
                        licence.Execute("DROP TABLE tLicence");
                }
            }

            Assert.True(Directory.Exists(instance));
            Directory.Delete(root, true);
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
                    var shop = new UShop { Id = 9031, Name = "Portal", Marketplace = Marketplaces.Etsy };
                    var settings = ShopSettings.Load(unicorn, shop);
                    settings.JtlAccess.Instance = _server.Instance;
                    settings.JtlAccess.Database = "eazybusiness";
                    settings.JtlAccess.User = "sa";
                    settings.JtlAccess.Password = "test";
                    ShopSettings.Save(unicorn, shop, settings, "test");
                    wawi.Execute("INSERT INTO tfirma (kFirma, cName) VALUES (9031, 'Muster Handel GmbH')");
                    unicorn.Insert(new UEAN { EAN = "4006381333948", Sync = false, Produktbezeichnung = "Vase", Langbeschreibung = "Eine Vase aus Glas. Geliefert von Muster Handel GmbH." });

                    string sent = null;
                    using (var portal = new LocalServer(200, "application/json", body =>
                    {
                        var fields = body.Split('&').Where(f => f.Contains("=")).ToDictionary(f => f.Substring(0, f.IndexOf('=')), f => f.Substring(f.IndexOf('=') + 1));
                        sent = Crypter.Decrypt(fields["data"]);
                        return JsonConvert.SerializeObject(new { key = HashUtils.CalculateMd5Hash(fields["api_key2"] + "YOUR_API_KEY"), state = 100 });
                    }))
                    {
                        EanPortalUploader.Url = portal.Url.TrimEnd('/');
                        new EanPortalUploader(shop).Handle();
                    }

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
    }
}
