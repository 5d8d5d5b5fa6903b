/*
 * Checks shop storage in the product's own database on the shared server. It covers inserting
 * shops and the ids they get, and listing marketplace, logistics and active shops. It also covers
 * saving and reading shop settings through ShopSettings.Save and ShopSettings.Update, and running
 * a stored procedure without waiting before reusing the same connection.
 */
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Xunit;

namespace Backend.Tests.Common
{
    /// <summary>
    /// The shops and their settings in the product's own database, against the SQL Server
    /// stand-in.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class ShopDatabaseTests
    {
        /// <summary>
        /// Server fixture shared by the collection.
        /// </summary>
        private readonly SqlStandIn _server;

        public ShopDatabaseTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void Shops_are_stored_and_their_settings_saved_and_read_back()
        {
            using (var db = _server.Connect())
            {
                // Minimal tables, with only the columns these calls use.
                db.Execute("CREATE TABLE tShop (kId INT PRIMARY KEY, kMarketplaceId INT NULL, cName VARCHAR(255) NULL)");
                db.Execute("CREATE TABLE tEinstellungenShop (kId INT PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)");

                var etsy = new UShop { Name = "Main", Marketplace = Marketplaces.Etsy };
                var shipping = new UShop { Name = "Versand", Marketplace = Marketplaces.Shipcloud };
                // Inserted in this order, so Main gets 1 and Versand gets 2.
                db.Insert(etsy);
                db.Insert(shipping);

                // The keys come from the connector: the next free id.
                Assert.Equal(1, etsy.Id);
                Assert.Equal(2, shipping.Id);

                // Marketplace shops and logistics shops are listed apart.
                var shops = UShop.GetShops(db, forceAll: false, fetchLicenced: false);
                Assert.Equal(new[] { "Main" }, shops.Select(s => s.Name));
                Assert.Equal(Marketplaces.Etsy, shops[0].Marketplace);
                Assert.Equal(new[] { "Versand" }, UShop.GetLogistican(db).Select(s => s.Name));
                // No shop is active yet, because ShopAktiv has not been saved.
                Assert.Empty(UShop.GetActiveShops(db, false, false));

                var settings = ShopSettings.Load(db, shops[0]);
                settings.ShopAktiv = true;
                // Save writes the settings as group, key and value rows into tEinstellungenShop.
                ShopSettings.Save(db, shops[0], settings, "test");

                // Read back raw: the bool is stored as the text True under the group Settings.
                var stored = UEinstellungenShop.GetMappings(db, shops[0], true);
                Assert.Equal("True", stored["Settings"]["ShopAktiv"]);
                // After the save, the shop counts as active.
                Assert.Equal(new[] { "Main" }, UShop.GetActiveShops(db, false, false).Select(s => s.Name));
            }
        }

        [Fact]
        public void A_procedure_started_without_waiting_is_ended_and_its_connection_serves_the_next_command()
        {
            // Each of these tests uses its own new database, created through master.
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE PROCEDURETEST");
            }
            using (var db = _server.Connect("PROCEDURETEST"))
            {
                db.Execute("CREATE TABLE tRun (kId INT NULL)");
                db.Execute("CREATE PROCEDURE spRun @Id INT AS BEGIN INSERT INTO tRun (kId) VALUES (@Id) END");
                var done = new System.Threading.ManualResetEvent(false);

                // The callback sets the event once the procedure has finished, and Id 5 is the
                // value it inserts.
                db.ExecuteProcedureWithoutWaiting("spRun", new System.Collections.Generic.Dictionary<string, object> { { "Id", 5 } }, result => done.Set(), null);

                // Waits at most 10 seconds, so a procedure that never finishes fails the test
                // instead of hanging it.
                Assert.True(done.WaitOne(10000));
                // The same connection then runs a count, which must see the one row the procedure
                // inserted.
                Assert.Equal(1, db.Execute("SELECT COUNT(*) FROM tRun WHERE kId = 5", 0));
            }
        }

        [Fact]
        public void Updated_shop_settings_are_saved()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE SHOPSETTINGSTEST");
            }
            using (var db = _server.Connect("SHOPSETTINGSTEST"))
            {
                db.Execute("CREATE TABLE tEinstellungenShop (kId INT PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)");
                // Shop 8902 needs no tShop row here, because only its settings rows are written.
                var shop = new UShop { Id = 8902, Marketplace = Marketplaces.Etsy };

                // Update applies the delegate to the shop's settings and saves the result, with
                // 'test' passed as in Save.
                ShopSettings.Update(db, shop, "test", settings => settings.ShopAktiv = true);

                // Read back raw, to show the value reached the table and not just the object.
                Assert.Equal("True", UEinstellungenShop.GetMappings(db, shop, true)["Settings"]["ShopAktiv"]);
            }
        }
    }
}
