using System;
using System.Linq;
using Backend.Tests.Common;
using Backend.Tests.Marketplace;
using Draderel.Addon.Katalogdaten.unicornEAN;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests.Addon
{
    /// <summary>
    /// The catalogue add-on of the article sync, on the SQL Server stand-in, with the catalogue portal answering
    /// from this machine.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class UnicornEanConnectorTests
    {
        /// <summary>The api key the add-on signs with, which the portal knows.</summary>
        private const string ApiKey = "YOUR_API_KEY";

        private readonly SqlStandIn _server;

        public UnicornEanConnectorTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void An_article_is_filled_from_the_portals_answer_to_its_EAN()
        {
            // Url is static and shared by every connector. It is saved here and restored in the
            // finally, so later tests see the original.
            var previousUrl = UnicornEanConnector.Url;
            using (var master = _server.Connect("master"))
            {
                // CREATE DATABASE fails if the name already exists, so this name must be used by
                // no other test on the same server.
                master.Execute("CREATE DATABASE KATALOGTEST");
            }
            using (var unicorn = _server.Connect())
            using (var wawi = _server.Connect("KATALOGTEST"))
            {
                // The ERP tables the catalogue add-ons keep their last look-up in (the older schema's article
                // attributes), with the ERP's key procedure.
                wawi.Execute("CREATE TABLE tattribut (kAttribut INT PRIMARY KEY, kArtikel INT NULL, kKategorie INT NULL, kString INT NULL, kText INT NULL, kInt INT NULL, kFloat INT NULL, cName VARCHAR(255) NULL, cInternet VARCHAR(255) NULL, nPos INT NULL, nDruck INT NULL)");
                wawi.Execute("CREATE TABLE ttextattr (kTextAttr INT PRIMARY KEY, cValue TEXT NULL)");
                wawi.Execute("CREATE TABLE tpk (cName VARCHAR(255) NULL, nummer INT NULL, dChanged VARCHAR(255) NULL)");
                // On first use of a name the procedure inserts a counter at 0, then increments it
                // and returns it, so the first key handed out for each name is 1.
                wawi.Execute("CREATE PROCEDURE spGetAndUpdatePK @cName VARCHAR(255), @kId INT OUTPUT AS BEGIN IF NOT EXISTS (SELECT 1 FROM tpk WHERE cName = @cName) INSERT INTO tpk (cName, nummer) VALUES (@cName, 0); UPDATE tpk SET nummer = nummer + 1 WHERE cName = @cName; SELECT @kId = nummer FROM tpk WHERE cName = @cName; END");
                try
                {
                    var addon = new UnicornEanConnector(new UShop { Id = 9022, Name = "Katalog" }, new ShopSettings());
                    addon.OnCreate(wawi, unicorn);
                    // The shop setting that switches the catalogue add-ons on always reads false (ShopSettings.Katalogdaten).
                    addon.unicornEanActive = true;
                    var artikel = new Artikel { WawiId = 9022, Name = string.Empty, Ean = "4006381333931", Hersteller = new Hersteller() };

                    string sent = null;
                    using (var portal = new LocalServer(200, "application/json", body =>
                    {
                        // The body is form-encoded. Each field is split at its first '=' only, so
                        // a value that contains '=' stays whole, and fields without '=' are
                        // dropped.
                        var fields = body.Split('&').Where(f => f.Contains("=")).ToDictionary(f => f.Substring(0, f.IndexOf('=')), f => f.Substring(f.IndexOf('=') + 1));
                        // The request's fields travel encrypted in "data"; they are decrypted so
                        // the assertion below can read them.
                        sent = Crypter.Decrypt(fields["data"]);
                        // The reply's key is the MD5 of the request's api_key2 followed by ApiKey.
                        // Name and MPN come from the answer object.
                        return JsonConvert.SerializeObject(new { key = HashUtils.CalculateMd5Hash(fields["api_key2"] + ApiKey), state = 100, answer = new { Produktbezeichnung = "Kugelschreiber", MPN = "K-1" } });
                    }))
                    {
                        // Points the static Url at the local server only while it is listening.
                        UnicornEanConnector.Url = portal.Url.TrimEnd('/');
                        addon.Apply(wawi, unicorn, artikel);
                    }

                    // StartsWith, because further fields may follow the EAN.
                    Assert.StartsWith("action=getEan&EAN=4006381333931", sent);
                    Assert.Equal("Kugelschreiber", artikel.Name);
                    Assert.Equal("K-1", artikel.Mpn);
                    // The look-up is recorded as an attribute on ERP article 9022, which is what
                    // tattribut, ttextattr and spGetAndUpdatePK were created for.
                    Assert.NotNull(TArtikelAttribute.GetByArtikelIdName(wawi, 9022, "unicorn|Katalogdaten|last update U"));
                }
                finally
                {
                    UnicornEanConnector.Url = previousUrl;
                }
            }
        }
    }
}
