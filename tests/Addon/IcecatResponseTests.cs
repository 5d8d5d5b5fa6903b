/*
 * Checks how IcecatResponse reads a catalogue XML answer (product data, EAN, description and
 * features) and how it reports an answer without a product. It then calls private connector
 * methods by reflection against new ERP databases created on the shared server. Those tests check
 * that added pictures take the next free picture numbers and that an answer without an EAN keeps
 * the article's EAN. For three catalogue connectors, they also check that writing an attribute
 * value another article already holds leaves that other article's value untouched.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Backend.Tests.Common;
using Draderel.Addon.Katalogdaten.icecat;
using CodecheckConnector = Draderel.Addon.Katalogdaten.codecheck.CodecheckConnector;
using OpenEanConnector = Draderel.Addon.Katalogdaten.openEan.OpenEanConnector;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.Table;
using Xunit;

namespace Backend.Tests.Addon
{
    /// <summary>
    /// All classes of this collection share one server fixture and do not run against it at the
    /// same time.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class IcecatResponseTests
    {
        private readonly SqlStandIn _server;

        public IcecatResponseTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>
        /// A new ERP database with the attribute and text tables that the catalogue connectors write.
        /// </summary>
        private DatabaseConnector CreateAttributeDatabase(string name)
        {
            // The database is created through master first, because only then can a connection
            // name it.
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE " + name);
            }
            // The open connection is returned, so the caller owns it and disposes it with using.
            var wawi = _server.Connect(name);
            // An attribute row names its article and attribute, and it points through kText at a
            // row of ttextattr that holds the value.
            wawi.Execute("CREATE TABLE tattribut (kAttribut INT PRIMARY KEY, kArtikel INT NULL, kKategorie INT NULL, kString INT NULL, kText INT NULL, kInt INT NULL, kFloat INT NULL, cName VARCHAR(255) NULL, cInternet VARCHAR(255) NULL, nPos INT NULL, nDruck INT NULL)");
            wawi.Execute("CREATE TABLE ttextattr (kTextAttr INT PRIMARY KEY, cValue TEXT NULL)");
            return wawi;
        }

        /// <summary>
        /// One product with an EAN, a description and two features. Other tests edit this text with
        /// Replace, so the substrings they replace must stay exactly as written here.
        /// </summary>
        private const string Answer =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<ICECAT-interface>\n" +
            " <Product Code=\"1\" ID=\"4711\" Name=\"Stick 16\" Prod_id=\"ST-16\" Quality=\"ICECAT\" ReleaseDate=\"2020-01-01\" Title=\"Acme Stick 16\"" +
            " HighPic=\"h.jpg\" HighPicHeight=\"800\" HighPicSize=\"1000\" HighPicWidth=\"800\" LowPic=\"l.jpg\" LowPicHeight=\"200\" LowPicSize=\"100\" LowPicWidth=\"200\"" +
            " Pic500x500=\"p.jpg\" Pic500x500Height=\"500\" Pic500x500Size=\"500\" Pic500x500Width=\"500\" ThumbPic=\"t.jpg\" ThumbPicSize=\"10\">\n" +
            "  <EANCode EAN=\"4006381333931\"/>\n" +
            "  <ProductDescription LongDesc=\"Line one\\nLine two\" ShortDesc=\"Short\"/>\n" +
            "  <ProductFeature Value=\"16 GB\"><Feature><Name Value=\"Speicher\"/></Feature></ProductFeature>\n" +
            "  <ProductFeature Value=\"USB 3.0\"><Feature><Name Value=\"Anschluss\"/></Feature></ProductFeature>\n" +
            " </Product>\n" +
            "</ICECAT-interface>";

        [Fact]
        public void Reads_product_ean_description_and_every_feature()
        {
            // The constructor parses the whole answer, and Success and Result are read from it.
            var response = new IcecatResponse(Answer);

            Assert.Equal(SuccessValue.Success, response.Success);
            Assert.Equal("Stick 16", response.Result.Name);
            Assert.Equal("4006381333931", response.Result.EAN);
            // In the XML, LongDesc holds a backslash followed by n (the C# text "\\n"), not a line
            // break. The parser turns that pair into <br>.
            Assert.Equal("Line one<br>Line two", response.Result.LongDesc);
            // Feature names are sorted, so the assert does not depend on the order the parser
            // keeps them in.
            Assert.Equal(new[] { "Anschluss", "Speicher" }, response.Result.ProductFeature.Select(f => f.Key).OrderBy(k => k));
        }

        [Fact]
        public void A_product_without_ean_or_thumbnail_size_keeps_its_data_features_and_pictures()
        {
            // Removes the EANCode element, puts a gallery with one picture in its place, and drops
            // the product's ThumbPicSize attribute.
            var answer = Answer.Replace("  <EANCode EAN=\"4006381333931\"/>\n", "  <ProductGallery><ProductPicture Pic=\"g.jpg\" Size=\"300\" ThumbPic=\"gt.jpg\"/></ProductGallery>\n").Replace(" ThumbPicSize=\"10\"", string.Empty);

            var response = new IcecatResponse(answer);

            Assert.Equal("Stick 16", response.Result.Name);
            // Without an EANCode element, EAN stays null while the rest of the product is still
            // read.
            Assert.Null(response.Result.EAN);
            Assert.Equal(2, response.Result.ProductFeature.Count);
            Assert.Equal("g.jpg", Assert.Single(response.Result.ProductGallery).Pic);
        }

        [Fact]
        public void An_answer_without_status_code_is_no_data()
        {
            // With no Product element at all, Success is NoData and Result is null rather than an
            // empty product.
            var response = new IcecatResponse("<ICECAT-interface><Error>no product</Error></ICECAT-interface>");

            Assert.Equal(SuccessValue.NoData, response.Success);
            Assert.Null(response.Result);
        }

        [Fact]
        public void Pictures_added_to_an_article_with_a_picture_take_the_next_free_slots()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE ICECATBILD");
            }
            using (var wawi = _server.Connect("ICECATBILD"))
            {
                // Picture table of the ERP side. nNr is the picture number and cInetPict its
                // two-character text.
                wawi.Execute("CREATE TABLE tArtikelBild (kArtikelBild INT NOT NULL PRIMARY KEY, pict VARBINARY(MAX) NULL, kArtikel INT NULL, cPath NVARCHAR(255) NULL, nSize INT NULL, cDelInet NVARCHAR(255) NULL, cInet NVARCHAR(255) NULL, nNr TINYINT NULL, cInetPict NVARCHAR(255) NULL, dMod NVARCHAR(255) NULL, kMainArtikelBild INT NULL)");
                // Article 9023 already has one picture with number 1, written as '01'.
                wawi.Execute("INSERT INTO tArtikelBild (kArtikelBild, kArtikel, nSize, nNr, cInetPict) VALUES (1, 9023, 50, 1, '01')");
                // icecatActivePicture is set, and the article brings two pictures of sizes 100 and
                // 200.
                var connector = new IcecatConnector(new UShop { Id = 9023, Name = "Katalog" }, new ShopSettings()) { icecatActivePicture = true };
                var artikel = new Artikel { WawiId = 9023, ArtikelBilder = new List<ArtikelBild> { new ArtikelBild { Size = 100, Image = new byte[] { 1 } }, new ArtikelBild { Size = 200, Image = new byte[] { 2 } } } };

                // SendToWawi is private, so it is called by reflection. An exception inside it
                // comes out wrapped in a TargetInvocationException.
                typeof(IcecatConnector).GetMethod("SendToWawi", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(connector, new object[] { wawi, artikel });

                // Ordered by nNr, the pictures must read 01, 02, 03: the two new pictures take
                // numbers 2 and 3 instead of reusing 1.
                Assert.Equal(new[] { "01", "02", "03" }, wawi.Select<TArtikelBildFull>().Where(TArtikelBildFull.Columns.Artikel, 9023).Execute().OrderBy(b => b.Nr).Select(b => b.InetPict));
            }
        }

        [Fact]
        public void An_answer_without_ean_keeps_the_articles_ean()
        {
            using (var wawi = CreateAttributeDatabase("ICECATEAN"))
            {
                var connector = new IcecatConnector(new UShop { Id = 9032, Name = "Katalog" }, new ShopSettings());
                var artikel = new Artikel { WawiId = 9032, Name = "Stick 16", Ean = "4006381333931" };

                // The answer is the sample with its EANCode line removed.
                typeof(IcecatConnector).GetMethod("VerarbeiteResponse", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(connector, new object[] { wawi, artikel, new IcecatResponse(Answer.Replace("  <EANCode EAN=\"4006381333931\"/>\n", string.Empty)) });

                // Mpn is taken from the product's Prod_id, ST-16, which shows the answer was
                // processed, while the article's EAN stays 4006381333931.
                Assert.Equal("ST-16", artikel.Mpn);
                Assert.Equal("4006381333931", artikel.Ean);
            }
        }

        [Fact]
        public void A_feature_value_another_article_holds_too_gets_its_own_text_row()
        {
            using (var wawi = CreateAttributeDatabase("ICECATATTR"))
            {
                // Text row 1 ('16 GB') already belongs to article 9030's Speicher attribute.
                wawi.Execute("INSERT INTO ttextattr (kTextAttr, cValue) VALUES (1, '16 GB')");
                wawi.Execute("INSERT INTO tattribut (kAttribut, kArtikel, kText, cName) VALUES (1, 9030, 1, 'Speicher')");
                var connector = new IcecatConnector(new UShop { Id = 9031, Name = "Katalog" }, new ShopSettings()) { icecatActiveAttribute = true };
                var sendToWawi = typeof(IcecatConnector).GetMethod("SendToWawi", BindingFlags.NonPublic | BindingFlags.Instance);

                // The first write for article 9031 uses the same value, 16 GB. If it reused text
                // row 1, the second write (32 GB) would change article 9030 as well, so the
                // asserts require 9030 to keep 16 GB and 9031 to read 32 GB.
                sendToWawi.Invoke(connector, new object[] { wawi, new Artikel { WawiId = 9031, ArtikelAttribute = new List<ArtikelAttribut> { new ArtikelAttribut { Titel = "Speicher", Wert = "16 GB" } } } });
                sendToWawi.Invoke(connector, new object[] { wawi, new Artikel { WawiId = 9031, ArtikelAttribute = new List<ArtikelAttribut> { new ArtikelAttribut { Titel = "Speicher", Wert = "32 GB" } } } });

                Assert.Equal("16 GB", TArtikelAttribute.GetByArtikelIdName(wawi, 9030, "Speicher").Value);
                Assert.Equal("32 GB", TArtikelAttribute.GetByArtikelIdName(wawi, 9031, "Speicher").Value);
            }
        }

        [Fact]
        public void An_open_ean_attribute_value_another_article_holds_too_gets_its_own_text_row()
        {
            using (var wawi = CreateAttributeDatabase("OPENEANATTR"))
            {
                // The same sequence for the open EAN connector: article 9033 holds 'ja', and
                // article 9034 is written 'ja' and then 'nein'.
                wawi.Execute("INSERT INTO ttextattr (kTextAttr, cValue) VALUES (1, 'ja')");
                wawi.Execute("INSERT INTO tattribut (kAttribut, kArtikel, kText, cName) VALUES (1, 9033, 1, 'laktosefrei')");
                var connector = new OpenEanConnector(new UShop { Id = 9034, Name = "Katalog" }, new ShopSettings());
                var sendToWawi = typeof(OpenEanConnector).GetMethod("SendToWawi", BindingFlags.NonPublic | BindingFlags.Instance);

                sendToWawi.Invoke(connector, new object[] { wawi, new Artikel { WawiId = 9034, ArtikelAttribute = new List<ArtikelAttribut> { new ArtikelAttribut { Titel = "laktosefrei", Wert = "ja" } } } });
                sendToWawi.Invoke(connector, new object[] { wawi, new Artikel { WawiId = 9034, ArtikelAttribute = new List<ArtikelAttribut> { new ArtikelAttribut { Titel = "laktosefrei", Wert = "nein" } } } });

                Assert.Equal("ja", TArtikelAttribute.GetByArtikelIdName(wawi, 9033, "laktosefrei").Value);
                Assert.Equal("nein", TArtikelAttribute.GetByArtikelIdName(wawi, 9034, "laktosefrei").Value);
            }
        }

        [Fact]
        public void A_codecheck_attribute_value_another_article_holds_too_gets_its_own_text_row()
        {
            using (var wawi = CreateAttributeDatabase("CODECHECKATTR"))
            {
                // Unlike the other two attribute tests, this one also gives the database a
                // tArtikel table.
                wawi.Execute("CREATE TABLE tArtikel (kArtikel INT PRIMARY KEY)");
                wawi.Execute("INSERT INTO ttextattr (kTextAttr, cValue) VALUES (1, '100% Baumwolle')");
                wawi.Execute("INSERT INTO tattribut (kAttribut, kArtikel, kText, cName) VALUES (1, 9035, 1, 'Material')");
                var connector = new CodecheckConnector(new UShop { Id = 9036, Name = "Katalog" }, new ShopSettings());
                var sendToWawi = typeof(CodecheckConnector).GetMethod("SendToWawi", BindingFlags.NonPublic | BindingFlags.Instance);

                // The same sequence for the codecheck connector: 100% Baumwolle, then 100% Leinen,
                // with article 9035's row as the one that must stay unchanged.
                sendToWawi.Invoke(connector, new object[] { wawi, new Artikel { WawiId = 9036, ArtikelAttribute = new List<ArtikelAttribut> { new ArtikelAttribut { Titel = "Material", Wert = "100% Baumwolle" } } } });
                sendToWawi.Invoke(connector, new object[] { wawi, new Artikel { WawiId = 9036, ArtikelAttribute = new List<ArtikelAttribut> { new ArtikelAttribut { Titel = "Material", Wert = "100% Leinen" } } } });

                Assert.Equal("100% Baumwolle", TArtikelAttribute.GetByArtikelIdName(wawi, 9035, "Material").Value);
                Assert.Equal("100% Leinen", TArtikelAttribute.GetByArtikelIdName(wawi, 9036, "Material").Value);
            }
        }
    }
}
