using System;
using System.Linq;
using System.Resources;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Core.Service;
using Draderel.Licence;
using Draderel.Scheduler.Tasks;
using Xunit;

namespace Backend.Tests.Scheduler
{
    /// <summary>
    /// The tasks the core and deletion services run for a shop, against the SQL Server stand-in.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class ShopTasksTests
    {
        /// <summary>
        /// The product's tables the tasks read by the fixed database name; other tests of the stand-in make some of
        /// them in other forms, so they are made anew here and dropped after.
        /// </summary>
        private static readonly string[] Tables =
        {
            "CREATE TABLE tShop (kId INT PRIMARY KEY, kMarketplaceId INT NULL, cName VARCHAR(255) NULL)",
            "CREATE TABLE tEinstellungen (kId INT IDENTITY(1,1) PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)",
            "CREATE TABLE tEinstellungenShop (kId INT IDENTITY(1,1) PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)",
            "CREATE TABLE tEinstellungenMarketplace (kId INT IDENTITY(1,1) PRIMARY KEY, kMarketplaceId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)",
            SqlStandIn.CreateArtikelTable,
            // The variants' table holds the article table's columns and those of their origin.
            SqlStandIn.CreateArtikelTable.Replace("tArtikel (", "tVariant (kSubSubWawiArtId BIGINT NULL, cOriginId NVARCHAR(MAX) NULL, cOriginName NVARCHAR(MAX) NULL, cOriginBoth NVARCHAR(MAX) NULL, "),
            "CREATE TABLE tDeletionQueue (kId INT PRIMARY KEY, kShopId BIGINT NULL, cType VARCHAR(255) NULL, kWawiId BIGINT NULL, kSubWawiId BIGINT NULL, cShopId VARCHAR(255) NULL, cOption1 TEXT NULL, cOption2 TEXT NULL, dAddedToQueue DATETIME NULL)"
        };

        private readonly SqlStandIn _server;

        public ShopTasksTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>
        /// Runs the test with a licenced, active shop on a marketplace without a connector of its own (the dummy
        /// connector), its ERP database the stand-in's eazybusiness with the core's tables and views.
        /// </summary>
        private void WithShop(long shopId, Action<DatabaseConnector, UShop> test)
        {
            using (var master = _server.Connect("master"))
            {
                try { master.Execute("CREATE DATABASE LICENCE"); } catch (Exception) { }
            }
            using (var licence = _server.Connect(LicenceLogin.DatabaseName))
            using (var db = _server.Connect())
            {
                var tables = Tables.Select(create => create.Split(' ')[2]).ToList();
                foreach (var table in tables)
                {
                    try { db.Execute("DROP TABLE " + table); } catch (Exception) { }
                }
                try { licence.Execute("DROP TABLE tLicence"); } catch (Exception) { }
                try
                {
                    foreach (var create in Tables)
                        db.Execute(create);
                    licence.Execute(SqlStandIn.CreateLicenceTable);
                    // The connectors read the licence through Lic, which keeps the row for a minute: it is read there
                    // while still inactive, so no later test finds an active licence.
                    var row = new ULicence { Active = Crypter.Encrypt("N"), Marktplace = Crypter.Encrypt("Hood"), Multishop = Crypter.Encrypt("Y") };
                    licence.Insert(row);
                    Lic.IsActive(licence);
                    row.Active = Crypter.Encrypt("Y");
                    licence.Update(row).Execute();

                    using (var wawi = _server.Connect("eazybusiness"))
                    {
                        var resources = new ResourceManager("Draderel.Core.Properties.Resources", typeof(TaskSchedulerUtils).Assembly);
                        wawi.Execute(resources.GetString("wawi"));
                        wawi.Execute(resources.GetString("wawiView"));
                    }
                    db.Execute($"INSERT INTO tShop (kId, kMarketplaceId, cName) VALUES ({shopId}, {(int)Marketplaces.Hood}, 'Hood')");
                    var shop = UShop.GetShops(db).Single();
                    var settings = ShopSettings.Load(db, shop);
                    settings.ShopAktiv = true;
                    settings.SearchNewArtikel = true;
                    settings.JtlAccess.Instance = _server.Instance;
                    settings.JtlAccess.Database = "eazybusiness";
                    settings.JtlAccess.User = "sa";
                    settings.JtlAccess.Password = "test";
                    ShopSettings.Save(db, shop, settings, "test");

                    test(db, shop);
                }
                finally
                {
                    foreach (var table in tables)
                        db.Execute("DROP TABLE " + table);
                    licence.Execute("DROP TABLE tLicence");
                }
            }
        }

        [Fact]
        public void An_article_new_in_the_ERP_is_scheduled_for_adding_by_the_untracked_article_detection()
        {
            WithShop(1601, (db, shop) =>
            {
                using (var wawi = _server.Connect("eazybusiness"))
                {
                    wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr, cAktiv) VALUES (42, 'A-42', 'Y')");
                }

                // The core's timer with no shop modulo known yet: 21 tasks, the one of modulo 0 takes article 42.
                new TaskDetectUntrackedArtikel(0, 21, false).Start();

                var uArtikel = UArtikel.GetFromWawiId(db, shop, new Artikel { WawiId = 42 });
                Assert.Equal(ActionValue.Add, uArtikel.Action);
                Assert.Equal(StatusValue.Scheduled, uArtikel.Status);
            });
        }

        [Fact]
        public void Two_tasks_of_one_shop_one_after_the_other_both_reach_the_connectors_database()
        {
            WithShop(1701, (db, shop) =>
            {
                db.Execute("INSERT INTO tDeletionQueue (kId, kShopId, cType, kWawiId, cShopId, dAddedToQueue) VALUES (1, 1701, 'Artikel', 11, 'M-1', GETDATE())");
                db.Execute("INSERT INTO tDeletionQueue (kId, kShopId, cType, kWawiId, cShopId, dAddedToQueue) VALUES (2, 1701, 'Artikel', 12, 'M-2', GETDATE())");

                // Each asks the shop's connector (one for the process) whether its article is suppressed, then the
                // marketplace; a failure there ends the task with 0.
                foreach (var entry in UDeletionQueue.Get(db, shop))
                    Assert.Equal(1, new TaskDeletionQueue(shop, ShopSettings.Load(db, shop), new ApplicationSettings(), entry, false).Start());
                Assert.Empty(UDeletionQueue.Get(db, shop));
            });
        }
    }
}
