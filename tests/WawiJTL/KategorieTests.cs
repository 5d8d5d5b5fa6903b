using System.Linq;
using Backend.Tests.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Backend.Tests.WawiJTL
{
    /// <summary> The ERP's categories as the article sync reads them, on the SQL Server stand-in. </summary>
    [Collection(SqlStandInCollection.Name)]
    public class KategorieTests
    {
        private readonly SqlStandIn _server;

        public KategorieTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary> A database of its own with the ERP's category tables (as in eazybusiness.sql) and the product's category settings. </summary>
        private DatabaseConnector CategoryDatabase(string name)
        {
            using (var master = _server.Connect("master"))
            {
                // The name is appended to the SQL as it stands. Each test passes a fixed name of
                // its own, so no two tests share a database.
                master.Execute("CREATE DATABASE " + name);
            }
            // The connection is handed back open, and the caller's using block disposes it.
            var db = _server.Connect(name);
            db.Execute("CREATE TABLE tversion (cVersion NVARCHAR(255) NOT NULL PRIMARY KEY)");
            // One version row, so a read of tversion gives a single value.
            db.Execute("INSERT INTO tversion (cVersion) VALUES ('1.5.48.0')");
            db.Execute("CREATE TABLE tkategorie (kKategorie INT NOT NULL PRIMARY KEY, kOberKategorie INT NULL, nSort INT NULL, cAktiv NVARCHAR(255) NULL)");
            db.Execute("CREATE TABLE tKategorieSprache (kKategorie INT NULL, kSprache INT NULL, cName NVARCHAR(255) NULL, cBeschreibung NVARCHAR(255) NULL, kPlattform INT NULL, kShop INT NULL, cUrlPfad NVARCHAR(255) NULL, cTitleTag NVARCHAR(255) NULL, cMetaDescription NVARCHAR(255) NULL, cMetaKeywords NVARCHAR(255) NULL)");
            db.Execute("CREATE TABLE tKategorieAttribut (kKategorieAttribut INT NOT NULL PRIMARY KEY, kKategorie INT NULL, kAttribut INT NULL, kShop INT NULL)");
            db.Execute("CREATE TABLE tKategorieAttributSprache (kKategorieAttribut INT NULL, kSprache INT NULL, cWertVarchar NVARCHAR(255) NULL, nWertInt INT NULL, fWertDecimal DECIMAL(25,13) NULL, dWertDateTime DATETIME NULL)");
            db.Execute("CREATE TABLE tAttribut (kAttribut INT NOT NULL PRIMARY KEY, nIstMehrsprachig INT NULL, nIstFreifeld INT NULL, nSortierung INT NULL, cBeschreibung NVARCHAR(255) NULL, nBezugstyp INT NULL, nAusgabeweg INT NULL, nIstStandard INT NULL, kFeldTyp INT NULL, cRegEx NVARCHAR(255) NULL, cGruppeName NVARCHAR(255) NULL, nReadOnly INT NULL, nAktivFuerArtikelOhneWarengruppe INT NULL, nIstPflichtfeld INT NULL, kBestellPos INT NULL, kStueckliste INT NULL, kArtikel BIGINT NULL, fAnzahl DECIMAL(25,13) NULL)");
            db.Execute("CREATE TABLE tAttributSprache (kAttribut INT NULL, kSprache INT NULL, cName NVARCHAR(255) NULL, cWertListe NVARCHAR(255) NULL)");
            // The product's category settings sit in the same database, because the tests pass
            // this one connection as both the ERP side and the product side.
            db.Execute("CREATE TABLE tEinstellungenKategorie (kId INT PRIMARY KEY, kWawiKatId BIGINT NULL, kShopId BIGINT NULL, cGroup NVARCHAR(255) NULL, cKey NVARCHAR(255) NULL, cValue NVARCHAR(MAX) NULL)");
            return db;
        }

        [Fact]
        public void A_category_without_parent_gets_the_root_categories_as_its_subcategories()
        {
            using (var db = CategoryDatabase("ROOTCATEGORIESTEST"))
            {
                // kOberKategorie 0 marks a root. Category 12 below it is no root, so it must not
                // show up.
                db.Execute("INSERT INTO tkategorie (kKategorie, kOberKategorie, nSort, cAktiv) VALUES (11, 0, 1, 'Y')");
                db.Execute("INSERT INTO tkategorie (kKategorie, kOberKategorie, nSort, cAktiv) VALUES (12, 11, 1, 'Y')");
                var shop = new UShop { Id = 9921, Name = "Main", Marketplace = Marketplaces.Etsy };
                var kategorie = new Kategorie { WawiId = 11 };

                // As the article sync checks a category before it adds it (TaskSyncArtikel.Assert).
                TKategorie.LoadSubcategories(db, db, shop, kategorie, new ShopSettings());

                // Exactly one subcategory, and it is 11 itself: the result holds the roots, not
                // the children of 11.
                Assert.Equal(11, Assert.Single(kategorie.SubCategories).WawiId);
            }
        }

        [Fact]
        public void A_category_attribute_with_the_draderel_prefix_reaches_the_category()
        {
            using (var db = CategoryDatabase("CATEGORYATTRIBUTESTEST"))
            {
                db.Execute("INSERT INTO tkategorie (kKategorie, kOberKategorie, nSort, cAktiv) VALUES (21, 0, 1, 'Y')");
                db.Execute("INSERT INTO tkategorie (kKategorie, kOberKategorie, nSort, cAktiv) VALUES (22, 21, 1, 'Y')");
                db.Execute("INSERT INTO tAttribut (kAttribut, nIstMehrsprachig) VALUES (31, 0)");
                // The attribute name has the form prefix|marketplace|name, and its marketplace
                // part matches the shop's.
                db.Execute("INSERT INTO tAttributSprache (kAttribut, kSprache, cName) VALUES (31, 1, 'Draderel|Etsy|Farbe')");
                // The attribute hangs on child 22, not on 21, so the tree must carry it down to
                // the child node.
                db.Execute("INSERT INTO tKategorieAttribut (kKategorieAttribut, kKategorie, kAttribut, kShop) VALUES (41, 22, 31, 0)");
                db.Execute("INSERT INTO tKategorieAttributSprache (kKategorieAttribut, kSprache, cWertVarchar) VALUES (41, 1, 'Blau')");
                var shop = new UShop { Id = 9922, Name = "Main", Marketplace = Marketplaces.Etsy };

                // As the change detection walks a changed category's subtree (TaskDetectChangeCache).
                var tree = TKategorie.GetChildrenTree(db, db, shop, new Kategorie { WawiId = 21 }, new ShopSettings());

                // Key and value come out lower-cased, though 'Farbe' and 'Blau' are stored
                // capitalised.
                Assert.Equal("blau", tree.Children.Single().Value.FunktionsAttribute["farbe"]);
            }
        }
    }
}
