using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Xunit;

namespace Backend.Tests.Scheduler
{
    [Collection("Scheduler")]
    public class TaskArtikelTests
    {
        /// <summary> An article job of one shop and modulo slice; its name is the same for every slice. </summary>
        private sealed class SliceTask : TaskArtikel
        {
            public SliceTask(UShop shop, ShopSettings shopSettings, ModuloSplit split)
                : base(shop, shopSettings, new ApplicationSettings(), split)
            {
                // Every slice gets the same name, so telling jobs apart has to come from the shop
                // and the split, not from the name.
                TaskIdentifierName = "Slice";
            }

            protected override int DoWork() => 0;
        }

        private static ShopSettings Settings()
        {
            var settings = new ShopSettings();
            // Port 1 on the local host, where nothing listens.
            settings.JtlAccess.Instance = "127.0.0.1,1";
            settings.JtlAccess.Database = "eazybusiness";
            settings.JtlAccess.User = "sa";
            settings.JtlAccess.Password = "none";
            return settings;
        }

        [Fact]
        public void Article_jobs_of_one_shop_and_slice_are_queued_once()
        {
            var shop = new UShop { Id = 3 };
            var otherShop = new UShop { Id = 4 };
            var settings = Settings();
            // The executor is never started, so every accepted job stays queued and is counted
            // below.
            var executor = new TaskExecutor("Test", 1);
            // Nothing listens there: the job records can not be written, which the jobs only log.
            var noServer = new DatabaseLogin { Instance = "127.0.0.1,1", Database = "unicorn", User = "sa", Password = "none", Pooling = true, ConnectionTimeout = 1, CommandTimeout = 1 };
            using (var unicorn = new DatabaseConnector(noServer))
            {
                Assert.True(executor.AddTask(unicorn, new SliceTask(shop, settings, new ModuloSplit(4, 1))));
                // The same shop and the same slice are refused as the same job, even though this
                // is a new object.
                Assert.False(executor.AddTask(unicorn, new SliceTask(shop, settings, new ModuloSplit(4, 1))));
                // Another slice or another shop is another job.
                Assert.True(executor.AddTask(unicorn, new SliceTask(shop, settings, new ModuloSplit(4, 2))));
                Assert.True(executor.AddTask(unicorn, new SliceTask(otherShop, settings, new ModuloSplit(4, 1))));
            }
            Assert.Equal(3, executor.GetTasksCount());
        }
    }
}
