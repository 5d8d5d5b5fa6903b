/*
 * Checks how the JTL article reads and writes handle ERP data on the server that SqlStandIn
 * connects to. It covers four cases: linking an order line to an inactive article, reading an
 * article and its stock from an older schema, filling in variation names, and picking the media
 * files shown in one shop. Tests that use the shared eazybusiness database write rows under fixed
 * ids and delete them in finally blocks. Tests that need another schema create their own database
 * with a distinct name, since CREATE DATABASE fails for a name that already exists. Tests of one
 * xUnit collection run one after another, so the fixed ids do not clash.
 */
using System.Collections.Generic;
using System.Linq;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.Table;
using Xunit;

namespace Backend.Tests.WawiJTL
{
    /// <summary> The ERP's articles as the order import and the article reads take them, on the SQL Server stand-in. </summary>
    [Collection(SqlStandInCollection.Name)]
    public class ArtikelReadTests
    {
        /// <summary>
        /// Each Connect call on this object opens a connection that the test disposes through
        /// using.
        /// </summary>
        private readonly SqlStandIn _server;

        public ArtikelReadTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void An_order_line_for_an_article_inactive_in_the_ERP_is_linked_to_that_article()
        {
            // Works in eazybusiness, so every row written here, including the position
            // AddBestellPos adds, is removed again in the finally block.
            using (var wawi = _server.Connect("eazybusiness"))
            {
                wawi.Execute("INSERT INTO tversion (cVersion) VALUES ('1.5.48.0')");
                wawi.Execute("INSERT INTO tSpracheUsed (kSprache, cNameDeu, cISO, nStandard) VALUES (9401, 'Deutsch', 'ger', 1)");
                // cAktiv 'N' marks the article inactive in the ERP; the test still expects the
                // order line to carry kArtikel 9401.
                wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr, cName, cAktiv, kVaterArtikel) VALUES (9401, 'I-9401', 'Krug', 'N', 0)");
                wawi.Execute("INSERT INTO Verkauf.tAuftrag (kAuftrag, cAuftragsNr, cVersandlandISO) VALUES (9401, 'AU-9401', 'DE')");
                try
                {
                    var shop = new UShop { Id = 9401, Name = "Main", Marketplace = Marketplaces.Etsy };
                    var bestellung = new Bestellung { ShopId = "E-9401", Shop = shop.Convert() };
                    var artikel = new Artikel { WawiId = 9401, ArtikelNummer = "I-9401", Name = "Krug", Menge = 1, Preis = 11.90m, MwSt = Steuer.MwSt19 };
                    // pos is passed by ref, so AddBestellPos can change it; only the written row
                    // is checked.
                    var pos = 0;

                    // As the order check adds a line its order misses (AddBestellPos, through ProcessArtikel).
                    JtlConnector.Create(wawi, shop).AddBestellPos(wawi, shop, new ShopSettings(), 9401, artikel, bestellung, ref pos);

                    // Reads kArtikel of the position written for order 9401 and expects the
                    // inactive article's id.
                    Assert.Equal(9401L, wawi.Execute<long>("SELECT kArtikel FROM Verkauf.tAuftragPosition WHERE kAuftrag = 9401", 0L));
                }
                finally
                {
                    // Positions go first since they belong to order 9401, then the order, the
                    // article and the language row, leaving eazybusiness as it was.
                    wawi.Execute("DELETE FROM Verkauf.tAuftragPosition WHERE kAuftrag = 9401");
                    wawi.Execute("DELETE FROM Verkauf.tAuftrag WHERE kAuftrag = 9401");
                    wawi.Execute("DELETE FROM tArtikel WHERE kArtikel = 9401");
                    wawi.Execute("DELETE FROM tSpracheUsed WHERE kSprache = 9401");
                }
            }
        }

        [Fact]
        public void An_article_of_an_older_ERP_is_read_with_its_stock()
        {
            using (var master = _server.Connect("master"))
            {
                // A fresh database lets the older schema be built by hand without touching
                // eazybusiness.
                master.Execute("CREATE DATABASE OLDERPTEST");
            }
            // unicorn comes from Connect() without a name, while wawi opens the database just
            // created.
            using (var unicorn = _server.Connect())
            using (var wawi = _server.Connect("OLDERPTEST"))
            {
                // The older schema: the article row holds its gross price, tax rate, texts and stock.
                wawi.Execute("CREATE TABLE tversion (cVersion NVARCHAR(255) NOT NULL PRIMARY KEY)");
                wawi.Execute("INSERT INTO tversion (cVersion) VALUES ('0.9.9900')");
                // Only the columns created here exist; fLagerbestand holds the stock that must
                // come back as LagerbestandWawi.
                wawi.Execute("CREATE TABLE tartikel (kArtikel INT PRIMARY KEY, cArtNr NVARCHAR(255) NULL, cName NVARCHAR(255) NULL, cAktiv NVARCHAR(1) NULL, kVaterArtikel INT NULL, dErscheinungsdatum DATETIME NULL, cBarcode NVARCHAR(255) NULL, cUPC NVARCHAR(255) NULL, cHAN NVARCHAR(255) NULL, fVKNetto DECIMAL(25,13) NULL, fVKBrutto DECIMAL(25,13) NULL, fEKNetto FLOAT NULL, fMwSt FLOAT NULL, fGewicht FLOAT NULL, fArtGewicht FLOAT NULL, kStueckliste INT NULL, dMod DATETIME NULL, fLagerbestand DECIMAL(25,13) NULL, cBeschreibung NVARCHAR(255) NULL, cKurzBeschreibung NVARCHAR(255) NULL)");
                wawi.Execute("CREATE TABLE tSpracheUsed (kSprache INT PRIMARY KEY, cNameEng NVARCHAR(255) NULL, cNameDeu NVARCHAR(255) NULL, cISO NVARCHAR(255) NULL, nStandard INT NULL)");
                wawi.Execute("CREATE TABLE tArtikelBild (kArtikelBild INT PRIMARY KEY, kArtikel INT NULL, cPath NVARCHAR(255) NULL, nSize INT NULL, nNr INT NULL, dMod NVARCHAR(255) NULL, kMainArtikelBild INT NULL)");
                // One active article with gross price 11.9, tax 19 and stock 42; GetMinimumArtikel
                // must return exactly this one, with 42 read as 42m.
                wawi.Execute("INSERT INTO tartikel (kArtikel, cArtNr, cName, cAktiv, kVaterArtikel, fVKBrutto, fMwSt, fLagerbestand) VALUES (31, 'O-31', 'Krug', 'Y', 0, 11.9, 19, 42)");
                var shop = new UShop { Id = 9402, Name = "Old", Marketplace = Marketplaces.Etsy };

                var connector = JtlConnector.Create(wawi, shop);
                var artikel = Assert.Single(connector.GetMinimumArtikel(wawi, unicorn, 0, null, a => { }, 10, null, new HashSet<Features>(), new List<Sprache> { Sprache.Deutsch }));

                // With this version row and schema in place, Create must hand back a
                // JtlConnector2.
                Assert.IsType<JtlConnector2>(connector);
                Assert.Equal("O-31", artikel.ArtikelNummer);
                Assert.Equal(42m, artikel.LagerbestandWawi);
            }
        }

        [Fact]
        public void A_variation_refreshed_from_the_ERP_keeps_the_name_of_its_value()
        {
            using (var master = _server.Connect("master"))
            {
                // A database of its own, holding only the variation and language tables created
                // below.
                master.Execute("CREATE DATABASE VARIATIONTEST");
            }
            using (var wawi = _server.Connect("VARIATIONTEST"))
            {
                wawi.Execute("CREATE TABLE tversion (cVersion NVARCHAR(255) NOT NULL PRIMARY KEY)");
                wawi.Execute("CREATE TABLE tSpracheUsed (kSprache INT PRIMARY KEY, cNameEng NVARCHAR(255) NULL, cNameDeu NVARCHAR(255) NULL, cISO NVARCHAR(255) NULL, nStandard INT NULL, cKultur NVARCHAR(255) NULL, cISO2 NVARCHAR(255) NULL)");
                wawi.Execute("CREATE TABLE tEigenschaft (kEigenschaft INT PRIMARY KEY, kArtikel INT NULL, cWaehlbar NVARCHAR(255) NULL, nSort INT NULL, cTyp NVARCHAR(255) NULL, cAktiv NVARCHAR(1) NULL)");
                wawi.Execute("CREATE TABLE tEigenschaftWert (kEigenschaftWert INT PRIMARY KEY, kEigenschaft INT NULL, fAufpreis DECIMAL(25,13) NULL, cArtNr NVARCHAR(255) NULL, nSort INT NULL, fLagerbestand DECIMAL(25,13) NULL, cBarcode NVARCHAR(255) NULL, cAktiv NVARCHAR(1) NULL)");
                wawi.Execute("CREATE TABLE tEigenschaftSprache (kEigenschaft INT NULL, kSprache INT NULL, cName NVARCHAR(255) NULL)");
                wawi.Execute("CREATE TABLE tEigenschaftWertSprache (kEigenschaftWert INT NULL, kSprache INT NULL, cName NVARCHAR(255) NULL)");
                wawi.Execute("INSERT INTO tversion (cVersion) VALUES ('1.5.48.0')");
                // Variation 41 belongs to article 40 and has the single value 42; both rows are
                // active.
                wawi.Execute("INSERT INTO tEigenschaft (kEigenschaft, kArtikel, cAktiv) VALUES (41, 40, 'Y')");
                wawi.Execute("INSERT INTO tEigenschaftWert (kEigenschaftWert, kEigenschaft, cAktiv) VALUES (42, 41, 'Y')");
                // The names exist only under kSprache 2, and the asserts expect Update to use them
                // for Sprache.Deutsch.
                wawi.Execute("INSERT INTO tEigenschaftSprache (kEigenschaft, kSprache, cName) VALUES (41, 2, 'Farbe')");
                wawi.Execute("INSERT INTO tEigenschaftWertSprache (kEigenschaftWert, kSprache, cName) VALUES (42, 2, 'Rot')");
                // Built from the two ids alone; the asserts read the names from this same object,
                // so Update must set them on it.
                var eigenschaft = new WertEigenschaft(41, 42);
                var vako = new VakoArtikel(new Artikel(), new List<WertEigenschaft>());
                // eigenschaft is reachable from artikel only through this per-language list and
                // the VakoArtikel added below.
                vako.EigenschaftenMultiLanguage[Sprache.Deutsch] = new List<WertEigenschaft> { eigenschaft };
                var artikel = new Artikel { WawiId = 40 };
                artikel.VakoArtikel.Add(vako);

                // Called through the NewTable TArtikel on the VARIATIONTEST connection.
                Draderel.Wawi.JTL.NewTable.TArtikel.Update(wawi, new UShop { Id = 9404, Name = "Main", Marketplace = Marketplaces.Etsy }, artikel);

                Assert.Equal("Farbe", eigenschaft.Name);
                Assert.Equal("Rot", eigenschaft.Wert.Wert);
            }
        }

        [Fact]
        public void A_linked_media_file_not_shown_in_the_shop_is_not_added()
        {
            using (var master = _server.Connect("master"))
            {
                // Here unicorn is a product database of its own, holding the shop's settings.
                master.Execute("CREATE DATABASE MEDIENTEST");
            }
            using (var unicorn = _server.Connect("MEDIENTEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                SqlStandIn.CreateProductTables(unicorn);
                var shop = new UShop { Id = 9851, Name = "Medien", Marketplace = Marketplaces.Etsy };
                // LanguageId 1 for shop 9851 matches the kSprache 1 of the name rows below.
                unicorn.Execute("INSERT INTO tEinstellungenShop (kShopId, cGroup, cKey, cValue) VALUES (9851, 'Settings', 'LanguageId', '1')");
                // Two files for article 9851; only 98511 gets a tMedienDateiShop row for shop 9851
                // with cInet 'y', so 98512 is the one expected to be left out.
                wawi.Execute("INSERT INTO tMedienDatei (kMedienDatei, kArtikel, cURL, nSort) VALUES (98511, 9851, 'https://example.com/shown.pdf', 1), (98512, 9851, 'https://example.com/hidden.pdf', 2)");
                wawi.Execute("INSERT INTO tMedienDateiShop (kMedienDatei, kShop, cInet) VALUES (98511, 9851, 'y')");
                // Both files have a name in language 1, so language alone cannot drop the hidden
                // one; only the shop row tells them apart.
                wawi.Execute("INSERT INTO tMedienDateiSprache (kMedienDatei, kSprache, cName) VALUES (98511, 1, 'Shown'), (98512, 1, 'Hidden')");
                try
                {
                    var artikel = new Artikel { WawiId = 9851 };

                    TMedienDatei.AddMedienDateien(wawi, unicorn, shop, artikel);

                    // Exactly one link is expected in ArtikelLinks: the shown file's URL.
                    Assert.Equal(new[] { "https://example.com/shown.pdf" }, artikel.ArtikelLinks.Select(x => x.Url).ToArray());
                }
                finally
                {
                    // Only eazybusiness rows are removed; MEDIENTEST belongs to this test alone.
                    wawi.Execute("DELETE FROM tMedienDatei WHERE kMedienDatei IN (98511, 98512)");
                    wawi.Execute("DELETE FROM tMedienDateiShop WHERE kMedienDatei IN (98511, 98512)");
                    wawi.Execute("DELETE FROM tMedienDateiSprache WHERE kMedienDatei IN (98511, 98512)");
                }
            }
        }
    }
}
