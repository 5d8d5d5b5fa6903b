using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using Backend.Tests.Common;
using BaseConfiguration.Forms.Panels;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Marketplace.IndividualFeed;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Backend.Tests.Scheduler
{
    /// <summary>
    /// The rules the order-sync tasks (TaskSyncBestellung*) rest on: what a marketplace that lacks a call
    /// reports, and how the order flags they set decide which orders the next runs take up again.
    /// </summary>
    public class TaskSyncBestellungTests
    {
        [Fact]
        public void A_call_the_marketplace_lacks_is_reported_in_the_form_the_order_tasks_take()
        {
            var connector = new IndividualFeedConnector(new UShop { Id = 9301, Marketplace = Marketplaces.IndividualFeed });
            var storno = new Storno(new Bestellung { ShopId = "A-1" });
            string done = null;

            // Plainly a missing cancellation counts as done (the order is then cancelled locally) ...
            connector.SettStorno(storno, s => done = s, e => Assert.Empty(e));
            Assert.Equal("notImplemented", done);

            // ... while the task that sends the ERP's cancellations asks to hear of it and keeps the order.
            done = null;
            Assert.Throws<NotImplementedException>(() =>
                connector.SettStorno(storno, s => done = s, e => { }, throwNotImplementedException: true));
            Assert.Null(done);

            // A missing invoice download gives the one error the invoice task takes as nothing to do.
            List<ItemError> errors = null;
            connector.DownloaddInvoices(new UBestellung(), new List<string>(), r => Assert.True(false), e => errors = e);
            Assert.Equal(new[] { ItemError.Sonstiges.MissingActionCall }, errors);
        }

        [Fact]
        public void The_three_rest_passes_of_one_shop_are_all_queued()
        {
            var shop = new UShop { Id = 4 };
            var settings = new ShopSettings();
            settings.JtlAccess.Instance = "127.0.0.1,1";
            settings.JtlAccess.Database = "eazybusiness";
            settings.JtlAccess.User = "sa";
            settings.JtlAccess.Password = "none";
            var executor = new TaskExecutor("Test", 1);
            // Nothing listens there: the job records can not be written, which the jobs only log.
            var noServer = new DatabaseLogin { Instance = "127.0.0.1,1", Database = "unicorn", User = "sa", Password = "none", Pooling = true, ConnectionTimeout = 1, CommandTimeout = 1 };
            using (var unicorn = new DatabaseConnector(noServer))
            {
                // As the order service's rest timer (DoOrderRest) queues them.
                Assert.True(executor.AddTask(unicorn, new TaskSyncBestellungRest(shop, settings) { OnlyRetour = true }));
                Assert.True(executor.AddTask(unicorn, new TaskSyncBestellungRest(shop, settings) { OnlyCancellations = true }));
                Assert.True(executor.AddTask(unicorn, new TaskSyncBestellungRest(shop, settings)));
                Assert.False(executor.AddTask(unicorn, new TaskSyncBestellungRest(shop, settings) { OnlyRetour = true }));
            }
            Assert.Equal(3, executor.GetTasksCount());
        }
    }

    [Collection(SqlStandInCollection.Name)]
    public class TaskSyncBestellungDatabaseTests
    {
        private readonly SqlStandIn _server;

        public TaskSyncBestellungDatabaseTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void Shipping_finishes_a_paid_order_and_only_a_tracking_id_ends_the_tracking_runs()
        {
            using (var db = _server.Connect())
            {
                db.Execute("CREATE TABLE tBestellung (kId INT PRIMARY KEY, bPlayground BIT NULL, cMarketplace VARCHAR(255) NULL, kShopId BIGINT NULL, cWawiOrderId VARCHAR(255) NULL, cMarketplaceOrderId VARCHAR(255) NULL, dOrderDate DATETIME NULL, fValue DECIMAL(18,4) NULL, bSend BIT NULL, bPaid BIT NULL, bCanceled BIT NULL, bFinished BIT NULL, bStatistic BIT NULL, bFeedback BIT NULL, bOrderConfirmation BIT NULL, cKdNrMarketplace VARCHAR(255) NULL, cShopArtIds TEXT NULL, bTracking BIT NULL, bInLogistics BIT NULL, bLocked BIT NULL, cMarketplaceOrderNumber VARCHAR(255) NULL, cOption1 TEXT NULL, cOption2 TEXT NULL, nCheckFlag TINYINT NULL, bCkeckInvoiceDownload BIT NULL)");
                var shop = new UShop { Id = 5, Marketplace = Marketplaces.IndividualFeed };
                var order = new Bestellung { Shop = shop.Convert(), ShopId = "M-1", WawiId = 71, Bestelldatum = DateTime.Now };
                var other = new Bestellung { Shop = shop.Convert(), ShopId = "M-2", WawiId = 72, Bestelldatum = DateTime.Now };

                UBestellung.SetPaid(db, shop, order, true);
                order.Paid = true;
                // Shipped without a tracking id: finished, but the tracking run takes it up again.
                UBestellung.SetSend(db, shop, order, true, false);
                Assert.True(UBestellung.GetByWawiId(db, shop, order).Finished);
                Assert.Equal(new[] { "M-1" }, UBestellung.GetWithoutTracking(db, shop).Select(b => b.MarketplaceOrderId));

                UBestellung.SetSend(db, shop, order, true, true);
                Assert.Empty(UBestellung.GetWithoutTracking(db, shop));

                // An unpaid order is not finished by shipping; a cancelled one leaves the statistic and is finished.
                UBestellung.SetSend(db, shop, other, true, true);
                Assert.False(UBestellung.GetByWawiId(db, shop, other).Finished);
                UBestellung.SetCanceled(db, shop, other, true);
                var cancelled = UBestellung.GetByWawiId(db, shop, other);
                Assert.True(cancelled.Finished);
                Assert.False(cancelled.Statistic);
            }
        }

        [Fact]
        public void A_Check24_order_is_confirmed_through_its_connector_before_the_order_task_reports_it_shipped()
        {
            using (var db = _server.Connect())
            {
                try { db.Execute("DROP TABLE tBestellung"); } catch (Exception) { }
                db.Execute("CREATE TABLE tBestellung (kId INT PRIMARY KEY, bPlayground BIT NULL, cMarketplace VARCHAR(255) NULL, kShopId BIGINT NULL, cWawiOrderId VARCHAR(255) NULL, cMarketplaceOrderId VARCHAR(255) NULL, dOrderDate DATETIME NULL, fValue DECIMAL(18,4) NULL, bSend BIT NULL, bPaid BIT NULL, bCanceled BIT NULL, bFinished BIT NULL, bStatistic BIT NULL, bFeedback BIT NULL, bOrderConfirmation BIT NULL, cKdNrMarketplace VARCHAR(255) NULL, cShopArtIds TEXT NULL, bTracking BIT NULL, bInLogistics BIT NULL, bLocked BIT NULL, cMarketplaceOrderNumber VARCHAR(255) NULL, cOption1 TEXT NULL, cOption2 TEXT NULL, nCheckFlag TINYINT NULL, bCkeckInvoiceDownload BIT NULL)");
                try
                {
                    // The connectors that declare the merchant's order confirmation in their own names open the gate
                    // of the order fetch (TaskSyncBestellungGet) as well.
                    var id = 2610;
                    foreach (var marketplace in new[] { Marketplaces.Idealo, Marketplaces.ManoMano, Marketplaces.Pelriro, Marketplaces.InternationalMarketplaceNetwork })
                        Assert.True(MarketplaceConnectors.Create(new UShop { Id = id++, Marketplace = marketplace }).Supports(Features.SyncAuftragsbestätigung), marketplace.ToString());

                    var shop = new UShop { Id = 2602, Marketplace = Marketplaces.Check24 };
                    var order = new Bestellung { Shop = shop.Convert(), ShopId = "C24-1", WawiId = 91, Bestelldatum = DateTime.Now };
                    UBestellung.Save(db, shop, order);
                    var settings = new ShopSettings();
                    settings.JtlAccess.Instance = _server.Instance;
                    settings.JtlAccess.Database = "eazybusiness";
                    settings.JtlAccess.User = "sa";
                    settings.JtlAccess.Password = "test";
                    var task = new TaskSyncBestellungSent(shop, settings);

                    // As the shipped order is handled: the confirmation goes first, through the connector's own step
                    // (its order file, none here, is moved on its FTP server), and is recorded.
                    var confirmed = typeof(TaskSyncBestellungSent).GetMethod("CallSetAuftragsbestätigung", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(task, new object[] { new BestellVersandInfo(order) });
                    Assert.True((bool)confirmed);
                    Assert.True(UBestellung.GetByShopId(db, shop, order).OrderConfirmation);
                }
                finally
                {
                    db.Execute("DROP TABLE tBestellung");
                }
            }
        }

        [Fact]
        public void The_order_check_reads_and_sets_the_check_flag_of_an_order_stored_in_the_set_up_tables()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE ORDERCHECKTEST");
            }
            using (var db = _server.Connect("ORDERCHECKTEST"))
            {
                // The tables as the configuration wizard (002) and the installer (009) make them.
                db.Execute(new ResourceManager("BaseConfiguration.Properties.Resources", typeof(PanelTables).Assembly).GetString("draderel"));
                var shop = new UShop { Id = 6, Marketplace = Marketplaces.IndividualFeed };
                var order = new Bestellung { Shop = shop.Convert(), ShopId = "C-1", WawiId = 81, Bestelldatum = DateTime.Now };
                UBestellung.Save(db, shop, order);

                // What TaskSyncBestellungCheck reads of a stored order, and the flag it records.
                var stored = UBestellung.GetByShopId(db, shop, order);
                Assert.Equal(UBestellung.CheckFlags.Default, stored.CheckFlag);
                stored.CheckFlag = UBestellung.CheckFlags.Fixed;
                db.Update(stored).Execute();
                Assert.Equal(UBestellung.CheckFlags.Fixed, UBestellung.GetByShopId(db, shop, order).CheckFlag);
            }
        }

        [Fact]
        public void A_return_takes_only_the_merchant_handled_positions_and_the_shipping_of_its_order()
        {
            using (var wawi = _server.Connect("eazybusiness"))
            {
                wawi.Insert(new TAuftragPosition { Auftrag = 9701, Artikel = 11, Type = BestellposType.Artikel, Anzahl = 2 });
                wawi.Insert(new TAuftragPosition { Auftrag = 9701, Artikel = 12, Type = BestellposType.Versand, Anzahl = 1 });
                wawi.Insert(new TAuftragPosition { Auftrag = 9701, Artikel = 13, Type = BestellposType.Gutschein, Anzahl = 1 });

                // As TaskSyncBestellungRest rebuilds a returned order: the voucher is no merchant-handled position.
                var positions = TAuftragPosition.GetArtikelIdAnzahlByBestellungId(wawi, 9701, onlyMerchantHandled: true, withShippingCosts: true);
                Assert.Equal(new[] { 11, 12 }, positions.Select(p => p.ArtikelId).OrderBy(id => id));
            }
        }

        [Fact]
        public void A_cancelled_ERP_order_reads_as_missing_where_soft_deleted_orders_are_not_allowed()
        {
            using (var wawi = _server.Connect("eazybusiness"))
            {
                // The ERP deletes an order by cancelling it (Wawi.AuftragLoeschen).
                var deleted = new TAuftrag { Storno = 1 };
                wawi.Insert(deleted);

                Assert.NotNull(TAuftrag.GetById(wawi, deleted.Id));
                Assert.Null(TAuftrag.GetById(wawi, deleted.Id, allowSoftDeleted: false));
            }
        }
    }
}
