using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Scheduler;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Xunit;

namespace Backend.Tests.Mends
{
    [Collection("Scheduler")]
    public class METests
    {
        /// <summary> Nothing listens there: the job records can not be written, which the jobs only log. </summary>
        private static readonly DatabaseLogin NoServer = new DatabaseLogin { Instance = "127.0.0.1,1", Database = "unicorn", User = "sa", Password = "none", Pooling = true, ConnectionTimeout = 1, CommandTimeout = 1 };

        private sealed class BlockingTask : Task
        {
            public readonly ManualResetEventSlim Started = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Release = new ManualResetEventSlim();

            public BlockingTask(string name)
            {
                TaskIdentifierName = name;
            }

            public override void Save(DatabaseConnector unicorn, string executor, string status)
            {
            }

            public override void Delete(DatabaseConnector unicorn = null)
            {
            }

            protected override int DoWork()
            {
                Started.Set();
                Release.Wait(TimeSpan.FromSeconds(60));
                return 1;
            }
        }

        [Fact]
        public void A_running_job_is_still_held_by_its_executor_and_not_queued_again()
        {
            var executor = new TaskExecutor("Test", 2);
            executor.StartUp();
            var running = new BlockingTask("Same");
            using (var unicorn = new DatabaseConnector(NoServer))
            {
                Assert.True(executor.AddTask(unicorn, running));
                Assert.True(running.Started.Wait(TimeSpan.FromSeconds(60)));

                // The core clears the job rows only while no executor holds a task.
                Assert.Equal(1, executor.GetTasksCount());
                // The same job is not run a second time beside it.
                var again = new BlockingTask("Same");
                Assert.False(executor.AddTask(unicorn, again));
                again.Release.Set();
            }
            running.Release.Set();
            executor.Shutdown();
        }
    }

    /// <summary>The services and sync jobs read their logins from the registry, which the stand-in sets.</summary>
    [Collection(SqlStandInCollection.Name)]
    public class METestsOnStandIn
    {
        private readonly SqlStandIn _server;

        public METestsOnStandIn(SqlStandIn server)
        {
            _server = server;
        }

        private sealed class Service : ServiceExpander
        {
            private Service() : base("Test")
            {
            }

            public void Start(Thread thread) => StartThread(thread, "test");
        }

        [Fact]
        public void A_service_thread_that_already_runs_is_not_started_again()
        {
            // The services read the licence and settings once, when the first is made.
            using (var master = _server.Connect("master"))
            {
                try { master.Execute("CREATE DATABASE LICENCE"); } catch (Exception) { }
            }
            using (var licence = _server.Connect("LICENCE"))
            using (var unicorn = _server.Connect())
            {
                try { unicorn.Execute("CREATE TABLE tEinstellungen (kId INT PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)"); } catch (Exception) { }
                var madeLicenceTable = false;
                try { licence.Execute(SqlStandIn.CreateLicenceTable); madeLicenceTable = true; } catch (Exception) { }
                try { RuntimeHelpers.RunClassConstructor(typeof(ServiceExpander).TypeHandle); }
                finally
                {
                    if (madeLicenceTable)
                        licence.Execute("DROP TABLE tLicence");
                }
            }
            var service = (Service)FormatterServices.GetUninitializedObject(typeof(Service));
            var release = new ManualResetEventSlim();
            var thread = new Thread(() => release.Wait(TimeSpan.FromSeconds(60))) { IsBackground = true };

            service.Start(thread);
            // The order service starts its check thread twice.
            service.Start(thread);

            release.Set();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)));
        }

        private sealed class VariationsConnector : MarketplaceConnector
        {
            public VariationsConnector(UShop shop) : base(shop, "Variations")
            {
                SupportedFeatures.Add(Features.Vakozuordnungen);
            }

            public override List<ArtikelBaseFields> AssertBase() => new List<ArtikelBaseFields>();
            public override List<ArtikelFields> AssertArtikel() => new List<ArtikelFields>();
            public override List<KategorieFields> AssertKategorien() => new List<KategorieFields>();
            public override List<Bestellung> Bestellungen => new List<Bestellung>();
        }

        [Fact]
        public void A_variation_parent_is_passed_on_once()
        {
            var shop = new UShop { Id = 3 };
            var settings = new ShopSettings();
            settings.JtlAccess.Instance = _server.Instance;
            settings.JtlAccess.Database = "eazybusiness";
            settings.JtlAccess.User = "sa";
            settings.JtlAccess.Password = "test";
            var task = new TaskSyncArtikel(SyncType.LazyRest, shop, settings, new ApplicationSettings());
            typeof(TaskSyncArtikel).GetField("marketplace", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(task, new VariationsConnector(shop));
            var assert = typeof(TaskSyncArtikel).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(m => m.Name == "Assert" && m.IsGenericMethodDefinition).MakeGenericMethod(typeof(Artikel));
            var parent = new Artikel { WawiId = 1, ShopId = "M-1" };
            parent.VakoArtikel.Add(new VakoArtikel { WawiId = 2 });

            var passed = 0;
            assert.Invoke(task, new object[] { null, parent, new Action<Artikel>(a => passed++) });

            Assert.Equal(1, passed);
        }
    }
}
