using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Scheduler;
using Draderel.Wawi.JTL.NewTable;
using TArtikelShop = Draderel.Wawi.JTL.Table.TArtikelShop;
using Xunit;

namespace Backend.Tests.Services
{
    /// <summary>
    /// The services on the SQL Server stand-in: with the licence inactive (the licence server refuses every key) the
    /// deletion, order and stock services' modify-worker timers find the services not allowed to run and stop their own
    /// work; the update service cleans up old update folders.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class ServiceRulesTests
    {
        private readonly SqlStandIn _server;

        public ServiceRulesTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>The licence database with an empty licence table, as the services read it when first made; true when made here.</summary>
        private bool MakeLicenceTable(DatabaseConnector licence, DatabaseConnector unicorn)
        {
            // Other tests of this stand-in may have made them: the licence table is dropped again only if made here.
            try { unicorn.Execute("CREATE TABLE tEinstellungen (kId INT PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)"); } catch (Exception) { }
            try
            {
                licence.Execute(SqlStandIn.CreateLicenceTable);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        [Theory]
        [InlineData(typeof(global::DeletionService.DeletionService))]
        [InlineData(typeof(global::OrderService.OrderService))]
        [InlineData(typeof(global::StockService.StockService))]
        public void A_service_without_an_active_licence_stops_its_own_work(Type serviceType)
        {
            bool madeLicenceTable = false;
            using (var master = _server.Connect("master"))
            {
                try { master.Execute("CREATE DATABASE LICENCE"); } catch (Exception) { }
            }
            using (var licence = _server.Connect("LICENCE"))
            using (var unicorn = _server.Connect())
            {
                madeLicenceTable = MakeLicenceTable(licence, unicorn);
                try
                {
                    SettingsConnector.RefreshAppSettingsCache();
                    var service = (ServiceExpander)Activator.CreateInstance(serviceType);
                    Assert.False(ServiceExpander.LicenceActive);
                    Assert.False(ApplicationSettings.Load(unicorn).OtherServicesAllowedToRun);

                    serviceType.GetMethod("DoModifyWorker", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);

                    Assert.True((bool)typeof(ServiceExpander).GetField("AwaitingStop", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service));
                }
                finally
                {
                    if (madeLicenceTable)
                    {
                        licence.Execute("DROP TABLE tLicence");
                    }
                }
            }
        }

        /// <summary>
        /// The deletion service's reactivation (DoWawiShopActivation, behind its licence check) of an article that its
        /// deactivation took off the shop and the quick delete off the marketplace: it is put back into the shop, leaves
        /// the deleted list and is scheduled to be added again.
        /// </summary>
        [Fact]
        public void A_reactivated_article_leaves_the_deleted_list_and_is_scheduled_to_be_added_again()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE REACTIVATIONTEST");
            }
            using (var unicorn = _server.Connect("REACTIVATIONTEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                SqlStandIn.CreateProductTables(unicorn);
                var shop = new UShop { Id = 8901, Marketplace = Marketplaces.Hitmeister };
                var wawiShop = new WawiShop(7, "Shop");
                var artikel = new Artikel { WawiId = 4711, ArtikelNummer = "A-4711", ShopId = "M-4711" };
                var features = new HashSet<Features>();
                UArtikel.Success(unicorn, shop, artikel, string.Empty);
                TQueue.MarkArtikelForDeletion(unicorn, wawi, wawiShop, artikel, shop, features, 1);
                UArtikel.Success(unicorn, shop, artikel, string.Empty, ActionValue.Del);
                // The deleted list names a deletion an hour after it.
                unicorn.Execute("UPDATE tWawiDeletion SET dDeletionDate = DATEADD(hour, -2, GETDATE())");
                Assert.Equal(4711, Assert.Single(UWawiDeletion.GetDeletedArticles(unicorn, wawiShop, shop.Id)).WawiId);

                TArtikelShop.AddArtikelToShop(wawi, unicorn, wawiShop, artikel, shop, features, 1);

                Assert.Empty(UWawiDeletion.GetDeletedArticles(unicorn, wawiShop, shop.Id));
                Assert.True(TArtikelShop.IsShopActive(wawi, wawiShop, artikel));
                var uArtikel = UArtikel.GetFromWawiId(unicorn, shop, artikel);
                Assert.Equal(ActionValue.Add, uArtikel.Action);
                Assert.Equal(StatusValue.Scheduled, uArtikel.Status);
            }
        }

        /// <summary>
        /// The update service's clean-up of old update files: a folder holding an update installer is deleted once
        /// it is older than a day; a newer one, and a folder without an installer, stay.
        /// </summary>
        [Fact]
        public void The_update_service_deletes_only_update_folders_older_than_a_day()
        {
            var root = Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid().ToString("N"));
            string old = Path.Combine(root, "old"), fresh = Path.Combine(root, "fresh"), other = Path.Combine(root, "other");
            foreach (var folder in new[] { old, fresh, other })
                Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(old, "updateInstaller.zip"), "");
            File.WriteAllText(Path.Combine(fresh, "updateInstaller.zip"), "");
            File.WriteAllText(Path.Combine(other, "setup.zip"), "");
            foreach (var folder in new[] { old, other })
            {
                // Mono on Linux reads a folder's creation time from its last write time.
                Directory.SetCreationTime(folder, DateTime.Now.AddDays(-2));
                Directory.SetLastWriteTime(folder, DateTime.Now.AddDays(-2));
            }
            using (var master = _server.Connect("master"))
            {
                try { master.Execute("CREATE DATABASE LICENCE"); } catch (Exception) { }
            }
            using (var licence = _server.Connect("LICENCE"))
            using (var unicorn = _server.Connect())
            {
                var madeLicenceTable = MakeLicenceTable(licence, unicorn);
                try
                {
                    var service = new global::Draderel.UpdateService.UpdateService();
                    typeof(global::Draderel.UpdateService.UpdateService).GetMethod("CheckFolderForOldUpdate", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(service, new object[] { root });
                }
                finally
                {
                    if (madeLicenceTable)
                        licence.Execute("DROP TABLE tLicence");
                }
            }

            Assert.False(Directory.Exists(old));
            Assert.True(Directory.Exists(fresh));
            Assert.True(Directory.Exists(other));
            Directory.Delete(root, true);
        }

        /// <summary>An old instance folder that holds an update installer is no update folder: the clean-up keeps it.</summary>
        [Fact]
        public void The_update_service_keeps_an_old_instance_folder()
        {
            var root = Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid().ToString("N"));
            var instance = Path.Combine(root, "Instanz 1");
            Directory.CreateDirectory(instance);
            File.WriteAllText(Path.Combine(instance, "updateInstaller.zip"), "");
            // Mono on Linux reads a folder's creation time from its last write time.
            Directory.SetCreationTime(instance, DateTime.Now.AddDays(-2));
            Directory.SetLastWriteTime(instance, DateTime.Now.AddDays(-2));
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
                try
                {
                    var service = new global::Draderel.UpdateService.UpdateService();
                    typeof(global::Draderel.UpdateService.UpdateService).GetMethod("CheckFolderForOldUpdate", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(service, new object[] { root });
                }
                finally
                {
                    if (madeLicenceTable)
                        licence.Execute("DROP TABLE tLicence");
                }
            }

            Assert.True(Directory.Exists(instance));
            Directory.Delete(root, true);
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
    }
}
