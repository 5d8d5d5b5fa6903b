using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Scheduler;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using ThreadState = System.Threading.ThreadState;

namespace Draderel.Core.Service
{
    /// <summary>
    /// The members the other pieces of CoreService call: the helper threads DoWork generates and
    /// starts, the stop path, the shop loop of the timer jobs, the worker count check and the
    /// licence and database steps of the start.
    /// </summary>
    public partial class CoreService : ServiceExpander
    {
        /// <summary>
        /// The licence mail read on start (DoWork); the mails of the credential and version checks
        /// fall back to it.
        /// </summary>
        private static new string LicenceMail;

        /// <summary>
        /// Whether the licence is active: the flag of ServiceExpander that the licence check task sets.
        /// </summary>
        private new bool LicenceActive
        {
            get => ServiceExpander.LicenceActive;
            set => ServiceExpander.LicenceActive = value;
        }

        #region licence

        /// <summary>
        /// Reads the licence mail from the licence database; an unreachable database gives null.
        /// </summary>
        private static string GetLicenceMail()
        {
            try
            {
                using (var licence = new DatabaseConnector(LicenceLogin))
                {
                    return Lic.GetEMail(licence);
                }
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
                return null;
            }
        }

        /// <summary>
        /// Asks the licence database whether the licence is active. Errors reach the caller, which
        /// then stops the core.
        /// </summary>
        private static bool CheckLicenceActive(CoreService service)
        {
            using (var licence = new DatabaseConnector(LicenceLogin))
            {
                var active = Lic.IsActive(licence);
                if (!active)
                {
                    Log.Warning("=============================================");
                    Log.Warning(service.ServiceName + ": Licence is not active");
                    Log.Warning("=============================================");
                }

                return active;
            }
        }

        /// <summary>
        /// Lets the core (and the other services) run or stops them: a forced call stops them, else
        /// the licence decides when checkLicence is set, and without a check they may run.
        /// </summary>
        private static void StopStartCore(bool force, bool checkLicence = true, [CallerMemberName] string caller = null)
        {
            Log.ReleaseVerbose($"{CurrentServiceName}:{nameof(StopStartCore)}({nameof(force)}={force}, {nameof(checkLicence)}={checkLicence}) from {caller}");

            bool stop = force;
            if (!stop && checkLicence)
            {
                try
                {
                    using (var licence = new DatabaseConnector(LicenceLogin))
                    {
                        stop = !Lic.IsActive(licence);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                    stop = true;
                }
            }

            try
            {
                StopStartCore(stop, !stop);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        #endregion

        #region start steps

        /// <summary>
        /// Compares the unicorn and licence databases with the tables the code maps. Missing
        /// columns are logged; the configuration tool repairs them.
        /// </summary>
        private static void UpdateDatabases()
        {
            try
            {
                DatabaseConnector.DoWith(unicorn =>
                {
                    foreach (var error in unicorn.CheckConsistencyExcept(typeof(ULicence)))
                        Log.Warning("unicorn database: {0}: {1}", error.Key.Name, string.Join(", ", error.Value));
                }, UnicornLogin);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                DatabaseConnector.DoWith(licence =>
                {
                    foreach (var error in licence.CheckConsistencyOf(typeof(ULicence)))
                        Log.Warning("licence database: {0}: {1}", error.Key.Name, string.Join(", ", error.Value));
                }, LicenceLogin);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// A shop whose Wawi access lacks a field (instance, user or password) gets them from a
        /// complete access of another shop to the same Wawi database.
        /// </summary>
        private static void RepairBrokenJtlAccess()
        {
            try
            {
                DatabaseConnector.DoWith(unicorn =>
                {
                    var all = UShop.GetShops(unicorn, false)
                        .Select(shop => new { Shop = shop, Settings = ShopSettings.Load(unicorn, shop) })
                        .Where(s => s.Settings != null && !s.Settings.JtlAccess.IsNullOrEmpty())
                        .ToList();
                    var valid = all.Where(s => s.Settings.JtlAccess.IsFormallyValid()).Select(s => s.Settings.JtlAccess).ToList();

                    foreach (var broken in all.Where(s => !s.Settings.JtlAccess.IsFormallyValid()))
                    {
                        var access = broken.Settings.JtlAccess;
                        var source = valid.FirstOrDefault(v => string.Equals(v.Database, access.Database, StringComparison.OrdinalIgnoreCase)
                                                               && (access.Instance.IsNullOrEmpty() || string.Equals(v.Instance, access.Instance, StringComparison.OrdinalIgnoreCase)));
                        if (source == null)
                        {
                            Log.Warning("Wawi access of shop {0} is incomplete ({1})", broken.Shop, access);
                            continue;
                        }

                        access.Instance = source.Instance;
                        access.User = source.User;
                        access.Password = source.Password;
                        ShopSettings.Save(unicorn, broken.Shop, broken.Settings, CurrentServiceName);
                        Log.Info("Repaired wawi access of shop {0}", broken.Shop);
                    }
                }, UnicornLogin);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Whether the Wawi database's version is one the add-on supports.
        /// </summary>
        private static bool CheckWawiVersion(DatabaseConnector unicorn, ShopSettings shopSettings, DatabaseConnector wawi)
        {
            return Wawi.JTL.Table.TVersion.CheckWawiVersion(wawi);
        }

        #endregion

        #region shops

        /// <summary>
        /// Runs onShop for every shop that has settings, sharing one unicorn connection. A failing
        /// shop is logged and the next one follows; a pending stop ends the loop between shops.
        /// With lockShopSettings the work on each shop holds the shop settings lock, so two jobs
        /// do not save the same shop's settings over each other.
        /// </summary>
        private void ForEachShop(string type, Action<DatabaseConnector, UShop, ShopSettings> onShop, bool lockShopSettings = true)
        {
            if (awaitingStop)
            {
                Log.ReleaseVerbose(CurrentServiceName + " awaiting stop, aborted " + type + " Task");
                return;
            }

            try
            {
                using (var unicorn = new DatabaseConnector(UnicornLogin))
                {
                    foreach (var shop in UShop.GetShops(unicorn, false))
                    {
                        if (awaitingStop)
                        {
                            Log.ReleaseVerbose(CurrentServiceName + " awaiting stop, aborted " + type + " Task");
                            return;
                        }

                        try
                        {
                            if (lockShopSettings)
                            {
                                lock (shopSettingsLocker)
                                {
                                    var shopSettings = ShopSettings.Load(unicorn, shop);
                                    if (shopSettings != null)
                                        onShop(unicorn, shop, shopSettings);
                                }
                            }
                            else
                            {
                                var shopSettings = ShopSettings.Load(unicorn, shop);
                                if (shopSettings != null)
                                    onShop(unicorn, shop, shopSettings);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(type + ": shop " + shop);
                            Log.Warning(ex);
                        }
                    }
                }
            }
            catch (KeyNotFoundException)
            {
                Log.Error("No registry data found");
            }
            catch (Exception ex)
            {
                Log.Error(type + ": could not read shops");
                Log.Error(ex);
            }
        }

        #endregion

        #region worker count

        /// <summary>
        /// Reloads the thread count, throttle and run permission from the settings at most every 5
        /// seconds and hands count and throttle to the sync executors, split among them.
        /// </summary>
        private void ModifyWorkerCount()
        {
            if (lastModifyWorkerCountLoad >= DateTime.Now.AddSeconds(-5))
                return;

            using (var unicorn = new DatabaseConnector(UnicornLogin))
            {
                var appSettings = ApplicationSettings.Load(unicorn);
                threadCount = Convert.ToInt32(appSettings.ThreadCount);
                throttleAction = appSettings.ThrottleAction;
                coreAllowedToRun = appSettings.CoreAllowedToRun;
            }
            lastModifyWorkerCountLoad = DateTime.Now;

            var executors = SyncExecutors.Where(e => e != null).ToList();
            if (executors.Count == 0)
                return;

            // For example 12 threads on 4 sync executors give 3 each; at least 1 stays.
            var perExecutor = Math.Max(1, (int)Math.Round(threadCount / (double)executors.Count, MidpointRounding.AwayFromZero));
            foreach (var executor in executors)
            {
                try
                {
                    executor.ModifyWorkerCount(perExecutor, throttleAction);
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }
            }
        }

        #endregion

        #region threads

        private static new void StartThread(Thread thread, string s = null)
        {
            if (thread == null || thread.ThreadState == ThreadState.Running || thread.IsAlive)
                return;

            Log.Info(CurrentServiceName + ": Starting thread " + (s ?? "thread"));
            try
            {
                thread.Start();
            }
            catch (ThreadStateException ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Waits up to 10 seconds for the thread to end, then aborts it; never acts on the calling
        /// thread.
        /// </summary>
        private static void DestroyThread(Thread thread)
        {
            if (thread == null || thread == Thread.CurrentThread || !thread.IsAlive)
                return;

            try
            {
                if (thread.ThreadState != ThreadState.Unstarted)
                    thread.Join(CoreParameter.Seconds(10));
                thread.Abort();
            }
            catch (ThreadAbortException ex)
            {
                Log.Warning(ex);
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Each thread body only registers its timer and ends; the timer runs the job.
        /// </summary>
        private Thread NewTimerThread(string name, int intervall, Action action, bool executeNow)
        {
            return new Thread(() =>
            {
                Log.Info("Started thread " + name);
                AddTimer(intervall, () =>
                {
                    if (awaitingStop)
                        return;
                    try
                    {
                        action();
                    }
                    catch (ThreadAbortException)
                    {
                        Thread.ResetAbort();
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }, executeNow);
            })
            {
                Name = CurrentServiceName + "_" + name,
                IsBackground = true
            };
        }

        private void GenerateThreadClearUTask()
        {
            // Job rows are cleared only while no executor holds a task, so no running job loses
            // its row.
            threadClearUTask = NewTimerThread("ThreadClearUTask", coreParameter.ClearOldEntriesIntervall, () =>
            {
                if (Executors.Any(e => e != null && e.GetTasksCount() > 0))
                    return;
                DatabaseConnector.DoWith(unicorn => UTask.Clear(unicorn), UnicornLogin);
            }, false);
        }

        private void GenerateThreadClearInvalidAttributSprache()
        {
            threadClearInvalidAttributSprache = NewTimerThread("ThreadClearInvalidAttributSprache", coreParameter.ClearOldEntriesIntervall, () =>
            {
                if (!LicenceActive)
                    return;
                List<JTLAccess> accesses = null;
                DatabaseConnector.DoWith(unicorn => { accesses = UShop.GetDistinctJtlAccesses(unicorn); }, UnicornLogin);
                foreach (var access in accesses ?? new List<JTLAccess>())
                {
                    try
                    {
                        DatabaseConnector.DoWith(wawi => TAttributSprache.ClearInvalidAttributSprache(wawi), access);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }, true);
        }

        private void GenerateThreadWatchdog()
        {
            // The update service watches the core; the core watches the update service.
            threadWatchdog = NewTimerThread("ThreadWatchdog", coreParameter.WatchdogIntervall, () =>
            {
                if (!coreAllowedToRun)
                    return;
                if (!UpdateServiceProxy.IsRunning())
                {
                    Log.Info("Watchdog: update service is not running, starting it");
                    UpdateServiceProxy.Start();
                }
            }, false);
        }

        private void GenerateThreadMonitorActivity()
        {
            threadMonitorActivity = NewTimerThread("ThreadMonitorActivity", coreParameter.MonitorIntervall, () =>
            {
                if (!LicenceActive)
                    return;
                DatabaseConnector.DoWith(unicorn =>
                {
                    foreach (var shop in UShop.GetShops(unicorn, false))
                        Common.Database.Unicorn.Procedures.Unicorn.MonitorActvity(unicorn, shop.Id);
                }, UnicornLogin);
            }, false);
        }

        private void GenerateThreadUploadLog()
        {
            // Keeps the log table small: uploaded rows and rows older than a day are removed (the
            // upload to the vendor's log server has no client in this code).
            theadUploadLog = NewTimerThread("ThreadUploadLog", coreParameter.UploadLogIntervall, () => ULog.Clear(), false);
        }

        private void GenerateThreadHeartbeat()
        {
            threadHeartbeat = NewTimerThread("ThreadHeartbeat", coreParameter.HeartbeatIntervall, () =>
            {
                if (!LicenceActive)
                    return;
                UHeartbeat.SetOnline(CurrentServiceName);
            }, true);
        }

        private void GenerateThreadCheckMarketplaceOfflineDateTime()
        {
            // A marketplace that goes offline on a known date: the user is told once a day until
            // the date has passed.
            threadCheckMarketplaceOfflineDateTime = NewTimerThread("ThreadCheckMarketplaceOfflineDateTime", coreParameter.CheckMarkeplaceOfflineIntervall, () =>
            {
                ForEachShop("CheckMarketplaceOfflineDateTime", (unicorn, shop, shopSettings) =>
                {
                    if (!shopSettings.ShopAktiv)
                        return;
                    // The connector stays open: MarketplaceConnectors keeps it for the shop's tasks.
                    var offline = MarketplaceConnectors.Create(shop)?.MarketplaceOfflineDateTime;
                    if (offline == null || offline < DateTime.Now)
                        return;
                    ApplicationSettings.SetGuiNotification($"Der Marktplatz {shop.Marketplace} (Shop {shop.Name}) wird am {offline:dd.MM.yyyy} abgeschaltet.");
                }, false);
            }, true);
        }

        private void GenerateThreadOptimizeDatabase()
        {
            threadOptimizeDatabase = NewTimerThread("ThreadOptimizeDatabase", CoreParameter.Days(1), DatabaseUtils.OptimizeDatabase, false);
        }

        private void GenerateThreadCloseDuplicateApplications()
        {
            threadCloseDuplicateApplications = NewTimerThread("ThreadCloseDuplicateApplications", CoreParameter.Minutes(5), DoCloseDuplicateApplications, false);
        }

        #endregion

        #region stop

        protected override void OnStop()
        {
            Log.Info("Stopping core service");
            Log.Method();

            awaitingStop = true;
            AwaitingStop = true;

            StopClearTimers();
            DestroyThread(threadCloseDuplicateApplications);
            DestroyThread(threadOptimizeDatabase);
            DestroyThread(threadMonitorActivity);
            DestroyThread(threadWatchdog);
            DestroyThread(theadUploadLog);
            DestroyThread(threadHeartbeat);
            DestroyThread(threadCheckMarketplaceOfflineDateTime);
            DestroyThread(threadClearUTask);
            DestroyThread(threadClearInvalidAttributSprache);

            ShutdownSyncExecutors();
            ShutdownExecutors();

            Log.Info("Stopped core service");

            if (awaitingRestart)
            {
                awaitingRestart = false;
                threadRestart = new Thread(DoRestart) { Name = CurrentServiceName + "_ThreadRestart", IsBackground = true };
                threadRestart.Start();
            }
        }

        /// <summary>
        /// Launches the restart batch as a separate process, which starts the core again after
        /// this one stopped. A missing batch is created first.
        /// </summary>
        private static void DoRestart()
        {
            try
            {
                Log.Info("Restart core service (" + UnicornInstance.InstanceName + ")...");
                if (!File.Exists(ServiceUtils.RestartCoreServicePath))
                {
                    try
                    {
                        ServiceUtils.CreateRestartCoreServiceBatch();
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

                var process = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        CreateNoWindow = false,
                        FileName = ServiceUtils.RestartCoreServicePath,
                        LoadUserProfile = false,
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Verb = "runas"
                    }
                };
                process.Start();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        #endregion
    }
}
