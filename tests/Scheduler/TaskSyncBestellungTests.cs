using System;
using System.Collections.Generic;
using System.Linq;
using Backend.Tests.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Marketplace.IndividualFeed;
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
                db.Execute("CREATE TABLE tBestellung (kId INT PRIMARY KEY, bPlayground BIT NULL, cMarketplace VARCHAR(255) NULL, kShopId BIGINT NULL, cWawiOrderId VARCHAR(255) NULL, cMarketplaceOrderId VARCHAR(255) NULL, dOrderDate DATETIME NULL, fValue DECIMAL(18,4) NULL, bSend BIT NULL, bPaid BIT NULL, bCanceled BIT NULL, bFinished BIT NULL, bStatistic BIT NULL, bFeedback BIT NULL, bOrderConfirmation BIT NULL, cKdNrMarketplace VARCHAR(255) NULL, cShopArtIds TEXT NULL, bTracking BIT NULL, bInLogistics BIT NULL, bLocked BIT NULL, cMarketplaceOrderNumber VARCHAR(255) NULL, cOption1 TEXT NULL, cOption2 TEXT NULL, nCheckFlag BIGINT NULL, bCkeckInvoiceDownload BIT NULL)");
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
    }
}
