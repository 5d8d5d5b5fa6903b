using System;
using System.Collections.Generic;
using System.Reflection;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Xunit;

namespace Backend.Tests.Scheduler
{
    [Collection("Scheduler")]
    public class TaskSyncArtikelTests
    {
        [Fact]
        public void Sync_jobs_of_one_shop_slice_and_kind_are_queued_once()
        {
            var shop = new UShop { Id = 3 };
            var settings = new ShopSettings();
            settings.JtlAccess.Instance = "127.0.0.1,1";
            settings.JtlAccess.Database = "eazybusiness";
            settings.JtlAccess.User = "sa";
            settings.JtlAccess.Password = "none";
            var app = new ApplicationSettings();
            var executor = new TaskExecutor("Test", 1);
            // Nothing listens there: the job records can not be written, which the jobs only log.
            var noServer = new DatabaseLogin { Instance = "127.0.0.1,1", Database = "unicorn", User = "sa", Password = "none", Pooling = true, ConnectionTimeout = 1, CommandTimeout = 1 };
            using (var unicorn = new DatabaseConnector(noServer))
            {
                // Jobs are told apart by shop, slice and sync kind.
                Assert.True(executor.AddTask(unicorn, new TaskSyncArtikel(SyncType.QuickRest, shop, settings, app, new ModuloSplit(4, 1))));
                // The task's own name of the stock service's quick run is the same kind of run.
                Assert.False(executor.AddTask(unicorn, new TaskSyncArtikel(SyncType.QuickRest, shop, settings, app, new ModuloSplit(4, 1))));
                // Another sync kind for the same shop and slice is another job.
                Assert.True(executor.AddTask(unicorn, new TaskSyncArtikel(SyncType.LazyAdd, shop, settings, app, new ModuloSplit(4, 1))));
                Assert.True(executor.AddTask(unicorn, new TaskSyncArtikel(SyncType.QuickRest, shop, settings, app, new ModuloSplit(4, 2))));
            }
            Assert.Equal(3, executor.GetTasksCount());
        }
    }

    /// <summary>The stock service's quick update of an article on the SQL Server stand-in.</summary>
    [Collection(SqlStandInCollection.Name)]
    public class TaskSyncArtikelQuickTests
    {
        /// <summary>A connector that keeps the articles given to its quick update.</summary>
        private sealed class RecordingConnector : MarketplaceConnector
        {
            public readonly List<Artikel> Sent = new List<Artikel>();

            public RecordingConnector(UShop shop) : base(shop, "Recording")
            {
            }

            public override List<ArtikelBaseFields> AssertBase() => new List<ArtikelBaseFields>();
            public override List<ArtikelFields> AssertArtikel() => new List<ArtikelFields>();
            public override List<KategorieFields> AssertKategorien() => new List<KategorieFields>();
            public override List<Bestellung> Bestellungen => new List<Bestellung>();

            public override void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
            {
                Sent.Add(artikel);
                // Reports success with no shop id.
                onSuccess(null);
            }
        }

        private readonly SqlStandIn _server;

        public TaskSyncArtikelQuickTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void A_quick_update_sends_an_article_only_when_its_price_or_tiered_stock_changed()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE QUICKUPDATETEST");
            }
            using (var unicorn = _server.Connect("QUICKUPDATETEST"))
            {
                // A fresh database per test class, holding the product tables that the quick
                // update reads and writes.
                SqlStandIn.CreateProductTables(unicorn);
                var shop = new UShop { Id = 8902 };
                var settings = new ShopSettings();
                settings.JtlAccess.Instance = _server.Instance;
                settings.JtlAccess.Database = "eazybusiness";
                settings.JtlAccess.User = "sa";
                settings.JtlAccess.Password = "test";
                // Stocks up to 10 are sent as 5. That is how 8 below becomes 5.
                var app = new ApplicationSettings { BestandsstaffelungActive = true, BestandsstaffelungSteps = new List<BestandsstaffelungStep> { new BestandsstaffelungStep { UpTo = 10, Stock = 5 } } };
                // Uploaded with price 9.90 and stock 5.
                UArtikel.Success(unicorn, shop, new Artikel { WawiId = 21, ShopId = "M-21", Preis = 9.90m, LagerbestandWawi = 5 }, string.Empty);
                var task = new TaskSyncArtikel(SyncType.QuickRest, shop, settings, app);
                var connector = new RecordingConnector(shop);
                typeof(MarketplaceConnector).GetProperty("ShopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, settings);
                // DoWork is never run here, so the connector and the database it would set up are
                // put into the task by reflection.
                typeof(TaskSyncArtikel).GetField("marketplace", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(task, connector);
                typeof(TaskArtikel).GetField("Unicorn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(task, unicorn);
                // Next is looked up by its exact parameter types: the article and the action.
                var next = typeof(TaskSyncArtikel).GetMethod("Next", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Artikel), typeof(ActionValue) }, null);

                // A stock of 8 is sent as 5, as stored.
                next.Invoke(task, new object[] { new Artikel { WawiId = 21, ShopId = "M-21", Preis = 9.90m, LagerbestandWawi = 8, PicturesLoaded = true }, ActionValue.ModQuick });
                // The price is unchanged, and the tiered stock of 5 equals the stored 5, so
                // nothing is sent.
                Assert.Empty(connector.Sent);

                // A new price is sent, with the tiered stock.
                next.Invoke(task, new object[] { new Artikel { WawiId = 21, ShopId = "M-21", Preis = 8.90m, LagerbestandWawi = 8, PicturesLoaded = true }, ActionValue.ModQuick });
                // The price changed from 9.90 to 8.90, so the article is sent, carrying the tiered
                // stock of 5 rather than 8.
                Assert.Equal(5, Assert.Single(connector.Sent).Lagerbestand);
            }
        }
    }
}
