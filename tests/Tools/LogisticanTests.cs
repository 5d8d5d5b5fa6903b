/*
 * Tests the label tool: the weight and goods-value sums of its article page, its small task
 * executor, and the reading and storing of shipments and labels in the product and ERP databases.
 * LogisticanTests needs no database; each test builds a LabelInfo in memory, opens FormLogistican
 * on it and calls ViewWeight.CalculateShouldWeightAndWarenwert, whose results land on that same
 * LabelInfo. LogisticanDatabaseTests share the SQL Server fixture. WithShipment recreates the
 * product tables, registers an active shop with its ERP login, inserts a shipment, runs the test
 * body and then removes it all again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using Backend.Tests.Common;
using BaseConfiguration.Forms.Panels;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Logistican;
using Draderel.Logistican.shipcloud;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Backend.Tests.Tools
{
    public class LogisticanTests
    {
        [Fact]
        public void Article_page_works_out_the_expected_grams()
        {
            // The mug weight is chosen so that rounding shows: three mugs of 0.2501 kg make 750.3
            // g, and the expected 751 means the total is rounded up once, where rounding each mug
            // up would give 753 and rounding to nearest 750.
            var labelInfo = new LabelInfo
            {
                Logistiker = new DHL(),
                Lieferanschrift = new Anschrift { Nachname = "Muster", Adresse = new Adresse { Straße = "Hauptstraße", Hausnummer = "1", PLZ = "10115", Ort = "Berlin", Land = Land.DE } },
                Zusatzgewicht = 0.5,
                Articles = new List<LabelArticle>
                {
                    new LabelArticle { Artikel = new Artikel { Name = "Becher", ArtikelGewicht = 0.2501f, Preis = 4.5m }, MaxPossibleAmount = 3 },
                    new LabelArticle { Artikel = new Artikel { Name = "Teller", VersandGewicht = 1.0f, ArtikelGewicht = 9.0f, Preis = 10m }, MaxPossibleAmount = 2 }
                },
                Parcels = new List<Parcel> { new Parcel { Weight = 200, Chosen = true }, new Parcel { Weight = 999 } }
            };

            // The plate's amount is changed inside the block, after the form has set the starting
            // amounts; set before the form is made, it would be overwritten.
            using (new FormLogistican(labelInfo))
            {
                // The article page starts every article at its full amount; the user then packs
                // no plates into this parcel.
                labelInfo.Articles[1].AmountInParcel = 0;
                // The sum is called on the type, not on the form, and runs while the form is still
                // open.
                ViewWeight.CalculateShouldWeightAndWarenwert();
            }

            // 500 g extra + ceil(250.1 * 3) = 751 g of mugs + the chosen 200 g box.
            Assert.Equal(1451, labelInfo.Weight);
        }

        [Fact]
        public void Declared_goods_value_counts_each_packed_item()
        {
            // The goods value is price times packed amount: 4.5 × 3 = 13.5.
            var labelInfo = new LabelInfo
            {
                Logistiker = new DHL(),
                Lieferanschrift = new Anschrift { Nachname = "Muster", Adresse = new Adresse { Straße = "Hauptstraße", Hausnummer = "1", PLZ = "10115", Ort = "Berlin", Land = Land.DE } },
                Articles = new List<LabelArticle>
                {
                    new LabelArticle { Artikel = new Artikel { Name = "Becher", ArtikelGewicht = 0.25f, Preis = 4.5m }, MaxPossibleAmount = 3 }
                },
                Parcels = new List<Parcel> { new Parcel { Weight = 200, Chosen = true } }
            };

            using (new FormLogistican(labelInfo))
            {
                ViewWeight.CalculateShouldWeightAndWarenwert();
            }

            // The article page packs all three mugs.
            Assert.Equal(13.5m, labelInfo.Warenwert);
        }

        [Fact]
        public void Abort_ends_every_worker_although_each_aborted_one_leaves_the_pool()
        {
            // Four workers; after StartUp they wait for tasks.
            var executor = new TinyTaskExecutor("Abort", 4);
            executor.StartUp();
            try
            {
                // The workers wait for their first task.
                Thread.Sleep(300);

                // Abort must end all four workers even though each aborted one is removed from the
                // pool while Abort goes through it; the test passes when Abort and Shutdown return
                // without throwing.
                executor.Abort();
            }
            finally
            {
                // Shutdown runs after Abort as well, so it must cope with workers that are already
                // gone.
                executor.Shutdown();
            }
        }
    }

    [Collection(SqlStandInCollection.Name)]
    public class LogisticanDatabaseTests
    {
        /// <summary>
        /// The product's tables the tool reads by the fixed database name; other tests of the stand-in make some of
        /// them in other forms, so they are made anew here and dropped after.
        /// </summary>
        private static readonly string[] Tables =
        {
            "CREATE TABLE tShop (kId INT PRIMARY KEY, kMarketplaceId INT NULL, cName VARCHAR(255) NULL)",
            "CREATE TABLE tEinstellungen (kId INT IDENTITY(1,1) PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)",
            "CREATE TABLE tEinstellungenShop (kId INT IDENTITY(1,1) PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)",
            "CREATE TABLE tLabel (kId INT IDENTITY(1,1) PRIMARY KEY, kShopId BIGINT NULL, kWawiId BIGINT NULL, cLieferscheinNr NVARCHAR(MAX) NULL, dDateTime DATETIME NULL, cComputerName NVARCHAR(MAX) NULL, bInProcess BIT NULL, bAbort BIT NULL, bPrint BIT NULL, bError BIT NULL, xLabel VARBINARY(MAX) NULL, cMessage NVARCHAR(MAX) NULL)"
        };

        private readonly SqlStandIn _server;

        public LogisticanDatabaseTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>
        /// Runs the test with an active shipcloud shop whose ERP database is the stand-in's eazybusiness at the
        /// given server, and a new shipment (no tracking number yet) in its tVersand.
        /// </summary>
        private void WithShipment(long shopId, long versandId, string jtlInstance, Action<DatabaseConnector, DatabaseConnector, UShop> test)
        {
            using (var db = _server.Connect())
            using (var wawi = _server.Connect("eazybusiness"))
            {
                // The table name is the third word of each CREATE statement: "CREATE TABLE tShop
                // (..." gives tShop.
                var tables = Tables.Select(create => create.Split(' ')[2]).ToList();
                foreach (var table in tables)
                {
                    // This drops leftovers of other tests in other forms; a table that does not
                    // exist is ignored.
                    try { db.Execute("DROP TABLE " + table); } catch (Exception) { }
                }
                try
                {
                    foreach (var create in Tables)
                        db.Execute(create);
                    // The marketplace column takes the enum's integer value, so GetShop reads this
                    // row back as a shop of that marketplace.
                    db.Execute($"INSERT INTO tShop (kId, kMarketplaceId, cName) VALUES ({shopId}, {(int)Marketplaces.Shipcloud}, 'shipcloud')");
                    var shop = UShop.GetShop(db, shopId);
                    var settings = ShopSettings.Load(db, shop);
                    // The loaded settings are changed and saved, so the shop counts as active and
                    // its ERP login points at the given server and database.
                    settings.ShopAktiv = true;
                    settings.JtlAccess.Instance = jtlInstance;
                    settings.JtlAccess.Database = "eazybusiness";
                    settings.JtlAccess.User = "sa";
                    settings.JtlAccess.Password = "test";
                    ShopSettings.Save(db, shop, settings, "test");
                    // One id serves as the shipment, its delivery note and its shipping method, so
                    // the rows a test adds can link to it by that single number.
                    wawi.Execute($"INSERT INTO tVersand (kVersand, kLieferschein, kVersandArt, dErstellt) VALUES ({versandId}, {versandId}, {versandId}, GETDATE())");

                    test(db, wawi, shop);
                }
                finally
                {
                    // Only this shipment is removed from the shared ERP table, while the product
                    // tables are dropped whole.
                    wawi.Execute($"DELETE FROM tVersand WHERE kVersand = {versandId}");
                    foreach (var table in tables)
                        db.Execute("DROP TABLE " + table);
                }
            }
        }

        [Fact]
        public void A_queued_check_runs_through_the_executor_and_reads_a_new_shipment()
        {
            // The ERP on this machine is named as the configuration tool writes a local one: the check puts the
            // product's own server in its place.
            WithShipment(2501, 925001, "127.0.0.1", (db, wawi, shop) =>
            {
                // A single worker, so the queued check runs on an executor thread and not on the
                // test thread.
                var executor = new TinyTaskExecutor("Test", 1);
                executor.StartUp();
                try
                {
                    // As TinyCore's timer queues it.
                    executor.AddTask(new TaskCheckLogistican());
                    var until = DateTime.Now.AddSeconds(30);
                    // Polls every 200 ms for up to 30 s until the label of shipment 925001 is
                    // marked as an error; the loop ends either way, and the assertion below tells
                    // which.
                    while (!ULabel.IsError(db, shop, 925001) && DateTime.Now < until)
                        Thread.Sleep(200);
                }
                finally
                {
                    executor.Shutdown();
                }

                // The shipment was read; its delivery note is missing, which the check records on its label.
                Assert.Equal("Der Lieferschein wurde nicht gefunden.", ULabel.GetAll(db, shop).Single().Message);
            });
        }

        [Fact]
        public void A_stored_label_is_read_back_for_printing_again_from_the_tables_the_setup_makes()
        {
            // Each entry names a database and the script that makes the product tables in it, one
            // from the test helpers and one from the configuration tool's embedded draderel
            // resource, so the label table is checked in both forms.
            var scripts = new Dictionary<string, Action<DatabaseConnector>>
            {
                { "LABELINSTALLER", SqlStandIn.CreateProductTables },
                { "LABELCONFIG", db => db.Execute(new ResourceManager("BaseConfiguration.Properties.Resources", typeof(PanelTables).Assembly).GetString("draderel")) }
            };
            foreach (var script in scripts)
            {
                using (var master = _server.Connect("master"))
                {
                    // The names have no guard, so neither database may exist yet on the server.
                    master.Execute("CREATE DATABASE " + script.Key);
                }
                using (var db = _server.Connect(script.Key))
                {
                    script.Value(db);
                    var shop = new UShop { Id = 2502, Marketplace = Marketplaces.Shipcloud };
                    // A short byte array that includes 0x00 and 0xFF; the round trip must keep it
                    // byte for byte.
                    var pdf = new byte[] { 0x25, 0x50, 0x44, 0x46, 0x00, 0xFF };
                    // The bytes are stored under shop 2502 and shipment 925002, and GetPrint below
                    // reads them back by the same pair.
                    ULabel.SetPrint(db, shop, 925002, pdf);

                    // What "Label erneut drucken" reads.
                    Assert.Equal(pdf, ULabel.GetPrint(db, shop, 925002));
                }
            }
        }

        /// <summary>The connector's reading of a shipment, before the label wizard shows it.</summary>
        private sealed class ReadingConnector : ShipcloudConnector
        {
            public ReadingConnector(UShop shop) : base(shop)
            {
            }

            public LabelInfo Read(DatabaseConnector wawi, long versandId)
            {
                // Calls the base class's ReadLabelInfo with a VersandInfo carrying only the
                // shipment id, plus an empty error list.
                return ReadLabelInfo(wawi, new VersandInfo { WawiId = versandId }, new List<Draderel.Common.Exceptions.ItemError>());
            }
        }

        [Fact]
        public void The_label_wizard_gets_the_articles_of_the_delivery_note_and_their_weight()
        {
            WithShipment(2504, 925004, _server.Instance, (db, wawi, shop) =>
            {
                // These rows build, all on id 925004, the chain behind the shipment: shipping
                // method, delivery note, order, customer, address, article and order positions.
                // The delivery note ships 2 of the 3 ordered mugs plus the shipping position with
                // kArtikel 0, so the reader must take amounts from the delivery note and leave
                // that position out.
                var rows = new[]
                {
                    "tversandart (kVersandArt, cName) VALUES (925004, 'DHL')",
                    "tLieferschein (kLieferschein, kBestellung, cLieferscheinNr) VALUES (925004, 925004, 'LS-925004')",
                    "Verkauf.tAuftrag (kAuftrag, kKunde, cAuftragsNr) VALUES (925004, 925004, 'AU-925004')",
                    "tkunde (kKunde, cKundenNr) VALUES (925004, 'K-1')",
                    "Verkauf.tAuftragAdresse (kAuftrag, cName, cStrasse, cPLZ, cOrt, cLand, cISO, nTyp) VALUES (925004, 'Muster', 'Hauptstraße 1', '10115', 'Berlin', 'Deutschland', 'DE', 0)",
                    "tArtikel (kArtikel, cArtNr, fGewicht, fArtGewicht, cAktiv) VALUES (925004, 'BECHER', 0.3, 0.25, 'Y')",
                    // Two mugs of the order go out with this delivery note; its shipping position has no article.
                    "Verkauf.tAuftragPosition (kAuftragPosition, kArtikel, kAuftrag, cArtNr, cName, fAnzahl, fVKNetto, fMwSt) VALUES (925004, 925004, 925004, 'BECHER', 'Becher', 3, 10, 19)",
                    "Verkauf.tAuftragPosition (kAuftragPosition, kArtikel, kAuftrag, cName, fAnzahl, fVKNetto, fMwSt) VALUES (925005, 0, 925004, 'Versand', 1, 4, 19)",
                    "tLieferscheinPos (kLieferscheinPos, kLieferschein, kBestellPos, fAnzahl) VALUES (925004, 925004, 925004, 2)",
                    "tLieferscheinPos (kLieferscheinPos, kLieferschein, kBestellPos, fAnzahl) VALUES (925005, 925004, 925005, 1)"
                };
                try
                {
                    foreach (var row in rows)
                        wawi.Execute("INSERT INTO " + row);
                    var connector = new ReadingConnector(shop);
                    connector.OnCreate();

                    var labelInfo = connector.Read(wawi, 925004);

                    var article = labelInfo.Articles.Single();
                    Assert.Equal("Becher", article.Artikel.Name);
                    // This is the delivery note's 2, not the order's 3.
                    Assert.Equal(2, article.MaxPossibleAmount);
                    using (new FormLogistican(labelInfo))
                    {
                        // The sum uses the article's fGewicht of 0.3 and not fArtGewicht of 0.25,
                        // which would give 500.
                        ViewWeight.CalculateShouldWeightAndWarenwert();
                    }
                    // Two mugs of 300 g shipping weight.
                    Assert.Equal(600, labelInfo.Weight);
                }
                finally
                {
                    // This runs in finally, so a failed assertion still removes the rows from the
                    // shared ERP database.
                    foreach (var row in rows)
                    {
                        // The table is the first word, the key the first column name after the
                        // opening parenthesis, and the id the first value: "tkunde (kKunde,
                        // cKundenNr) VALUES (925004, 'K-1')" gives DELETE FROM tkunde WHERE kKunde
                        // = 925004.
                        var table = row.Split(' ')[0];
                        var key = row.Split('(', ',')[1];
                        var id = row.Split(new[] { "VALUES (" }, StringSplitOptions.None)[1].Split(',')[0];
                        wawi.Execute($"DELETE FROM {table} WHERE {key} = {id}");
                    }
                }
            });
        }

        [Fact]
        public void A_stored_label_leaves_its_tracking_number_in_the_shipment()
        {
            WithShipment(2503, 925003, _server.Instance, (db, wawi, shop) =>
            {
                var pdfFile = Path.GetTempFileName();
                try
                {
                    File.WriteAllBytes(pdfFile, new byte[] { 0x25, 0x50, 0x44, 0x46 });
                    // Create picks the connector from the shop's marketplace, so for this shop the
                    // cast holds.
                    var connector = (ShipcloudConnector)LogisticanConnectors.Create(shop);
                    connector.OnCreate();
                    // As CreateLabel fills it from the carrier's answer.
                    var labelInfo = new LabelInfo { WawiId = 925003, TrackingId = "00340434161094042557", LabelUrl = new Uri(pdfFile).AbsoluteUri };

                    // StoreLabel writes the tracking number into the ERP shipment and the bytes
                    // behind LabelUrl into the product database's label table; the two assertions
                    // check each of these.
                    connector.StoreLabel(db, labelInfo);

                    Assert.Equal("00340434161094042557", TVersand.GetById(wawi, 925003, true).IdentCode);
                    Assert.Equal(new byte[] { 0x25, 0x50, 0x44, 0x46 }, ULabel.GetPrint(db, shop, 925003));
                }
                finally
                {
                    // Removes the temp file in finally, so it is deleted even when an assertion
                    // fails.
                    File.Delete(pdfFile);
                }
            });
        }
    }
}
