using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Settings;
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
                Assert.True(executor.AddTask(unicorn, new TaskSyncArtikel(SyncType.QuickRest, shop, settings, app, new ModuloSplit(4, 1))));
                // The task's own name of the stock service's quick run is the same kind of run.
                Assert.False(executor.AddTask(unicorn, new TaskSyncArtikel(SyncType.QuickRest, shop, settings, app, new ModuloSplit(4, 1))));
                Assert.True(executor.AddTask(unicorn, new TaskSyncArtikel(SyncType.LazyAdd, shop, settings, app, new ModuloSplit(4, 1))));
                Assert.True(executor.AddTask(unicorn, new TaskSyncArtikel(SyncType.QuickRest, shop, settings, app, new ModuloSplit(4, 2))));
            }
            Assert.Equal(3, executor.GetTasksCount());
        }
    }
}
