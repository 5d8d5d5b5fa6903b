using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Xunit;

namespace Backend.Tests.Common
{
    /// <summary>
    /// The product's own tables against the SQL Server stand-in, each test in a database of its own.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class ProductTablesTests
    {
        private readonly SqlStandIn _server;

        public ProductTablesTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>
        /// CREATE DATABASE fails on a name that exists, so every test passes a name of its own.
        /// </summary>
        private DatabaseConnector ProductDatabase(string name)
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE " + name);
            }
            var db = _server.Connect(name);
            SqlStandIn.CreateProductTables(db);
            return db;
        }

        /// <summary>
        /// A plain connection outside the connector, to read what was stored.
        /// </summary>
        private object Scalar(string database, string query)
        {
            using (var connection = new SqlConnection($"Server={_server.Instance};Database={database};User Id=sa;Password=test"))
            using (var command = new SqlCommand(query, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void A_deleted_variant_is_queued_as_a_variant_and_taken_out_of_the_queue_again()
        {
            using (var db = ProductDatabase("VARIANTQUEUETEST"))
            {
                var shop = new UShop { Id = 3301 };
                // A variant row with both an article id and a sub id.
                var variant = new UVariant { WawiArtId = 40, SubWawiArtId = 41, ShopArtId = "V-41" };

                UDeletionQueue.InsertManually(db, shop, variant);

                // The deletion task removes a "VakoArtikel" entry as a variant, an "Artikel" one as an article.
                Assert.Equal("VakoArtikel", UDeletionQueue.Get(db, shop).Single().Type);
                // Removing by the same variant leaves the queue empty.
                UDeletionQueue.DeleteManually(db, shop, variant);
                Assert.Empty(UDeletionQueue.Get(db, shop));
            }
        }

        [Fact]
        public void Orders_not_yet_in_the_ERP_do_not_take_each_others_flags()
        {
            using (var db = ProductDatabase("ORDERFLAGSTEST"))
            {
                // Both orders have '0' as their ERP id and the same shop. The flags of PAID must
                // not be copied onto OPEN even though the two rows match on these values.
                db.Execute("INSERT INTO tBestellung (kShopId, cWawiOrderId, cMarketplaceOrderId, bSend, bPaid, bCanceled, bFinished, bStatistic) VALUES (1, '0', 'PAID', 1, 1, 0, 0, 0)");
                db.Execute("INSERT INTO tBestellung (kShopId, cWawiOrderId, cMarketplaceOrderId, bSend, bPaid, bCanceled, bFinished, bStatistic) VALUES (1, '0', 'OPEN', 0, 0, 0, 0, 0)");

                UBestellung.EqualOldDuplicates(db);

                Assert.Equal(0, Convert.ToInt32(Scalar("ORDERFLAGSTEST", "SELECT COUNT(*) FROM tBestellung WHERE cMarketplaceOrderId = 'OPEN' AND (bPaid = 1 OR bSend = 1)")));
            }
        }

        [Fact]
        public void Removing_duplicate_variant_rows_keeps_the_other_rows_under_the_same_sub_id()
        {
            using (var db = ProductDatabase("VARIANTDUPLICATESTEST"))
            {
                const string insert = "INSERT INTO tVariant (bPlayground, kShopId, cType, kWawiArtId, kSubWawiArtId, kSubSubWawiArtId, cOriginId, cStatus) VALUES ";
                // The first two rows are identical. The third shares the sub id but differs in
                // kSubSubWawiArtId and origin, so it must survive.
                db.Execute(insert + "(0, 3303, 'VakoArtikel', 50, 51, 0, 'o1', 'Uploaded')");
                db.Execute(insert + "(0, 3303, 'VakoArtikel', 50, 51, 0, 'o1', 'Uploaded')");
                db.Execute(insert + "(0, 3303, 'VakoArtikel', 50, 51, 52, 'o2', 'Uploaded')");

                UVariant.DeleteDuplicateEntries(db);

                Assert.Equal(1, Convert.ToInt32(Scalar("VARIANTDUPLICATESTEST", "SELECT COUNT(*) FROM tVariant WHERE cOriginId = 'o1'")));
                Assert.Equal(1, Convert.ToInt32(Scalar("VARIANTDUPLICATESTEST", "SELECT COUNT(*) FROM tVariant WHERE cOriginId = 'o2'")));
            }
        }

        [Fact]
        public void The_daily_api_limit_is_stored_on_the_scheduled_articles()
        {
            using (var db = ProductDatabase("APILIMITTEST"))
            {
                // One scheduled article with no errors yet.
                db.Execute("INSERT INTO tArtikel (kShopId, kWawiArtId, kSubWawiArtId, cType, cStatus, kErrorCount) VALUES (3302, 7, -1, 'Artikel', 'Scheduled', 0)");

                UArtikel.SetSuppressedByApiDailyLimit(db, new UShop { Id = 3302 });

                // The error count goes from 0 to 1, and a suppression date is set.
                Assert.Equal(1, Convert.ToInt32(Scalar("APILIMITTEST", "SELECT COUNT(*) FROM tArtikel WHERE kErrorCount = 1 AND dSuppressUntil IS NOT NULL")));
            }
        }

        [Fact]
        public void A_new_timestamped_backup_of_the_product_database_removes_the_older_one()
        {
            // This backs up the product database by its configured name, not a database created by
            // this test.
            var login = new DatabaseLogin { Instance = _server.Instance, Database = UnicornLogin.DatabaseName, User = "sa", Password = "test", ConnectionTimeout = 10, CommandTimeout = 30 };
            var configurator = new DatabaseConfigurator();
            configurator.Connect(login);
            try
            {
                var first = configurator.Backup(login, true, true);
                // The timestamp in the file name is to the second.
                Thread.Sleep(1100);
                var second = configurator.Backup(login, true, true);

                Assert.True(File.Exists(second));
                // Only the newer file is left.
                Assert.False(File.Exists(first));
            }
            finally
            {
                // Disconnects in the finally, so a failed backup does not leave the connection
                // open.
                configurator.Disconnect();
            }
        }
    }
}
