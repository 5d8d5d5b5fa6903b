/*
 * Runs a Windows service that turns scheduled article-sync work for each configured shop into
 * tasks on two task executors, a quick one and a quick-priority one. On start, DoWork tears down
 * old threads and computes per-shop slice counts from article counts. It then creates the
 * executors and starts threads whose bodies only register timers. Those timers call DoModQuick,
 * DoModQuickPrio, DoModifyWorker and the housekeeping callbacks. The two quick callbacks go
 * through ForEachShop, which blocks overlapping passes via a static dictionary, gathers scheduled
 * article ids per active shop and hands each one to a callback that queues a TaskSyncArtikel.
 * DoModifyWorker periodically resizes both executors from stored settings, and OnStop sets
 * AwaitingStop, which the callbacks here check before doing work.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Draderel;
using Draderel.Common;
using Draderel.Common.Enums;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Scheduler;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using TArtikelShop = Draderel.Wawi.JTL.Table.TArtikelShop;

namespace StockService
{
    /// <summary>
    /// Service host built on ServiceExpander. The fields below hold the threads and executors that
    /// DoWork creates and OnStop tears down, plus the shared state used to throttle ForEachShop.
    /// </summary>
    public class StockService : ServiceExpander
    {
        private Thread threadModifyWorker;
        /// <summary>
        /// Static time of the last settings read in DoModifyWorker. It starts at MinValue so the
        /// first tick always reads; later ticks read again only once it is more than five seconds
        /// old.
        /// </summary>
        private static DateTime lastModifyWorkerCountLoad = DateTime.MinValue;

        private Thread threadModQuick = null;
        /// <summary>
        /// Executor for regular quick sync tasks. It is null between the teardown in DoWork and its
        /// recreation, and DoModifyWorker counts only non-null executors when splitting threads.
        /// </summary>
        private TaskExecutor executorQuick = null;

        private Thread threadModQuickPrio = null;
        private TaskExecutor executorQuickPrio = null;
        /// <summary>
        /// Maps a key derived from type, action and shop slice counts to the time a ForEachShop
        /// pass with that key began. Guarded by alreadyRunningLocker and wiped wholesale every ten
        /// minutes, tracked by alreadyRunningLastClear.
        /// </summary>
        private static readonly Dictionary<long, DateTime> AlreadyRunningForEachShops = new Dictionary<long, DateTime>();
        private static readonly object alreadyRunningLocker = new object();
        private static DateTime? alreadyRunningLastClear = null;
        /// <summary>
        /// Per-shop slice counts filled by RechnePseudoGewichtung, each at least 1. They feed
        /// ModuloSplit, SelectModuloIds and the ForEachShop key; quickShopModulo plays the same
        /// part for the regular quick path.
        /// </summary>
        private readonly Dictionary<UShop, int> quickPrioShopModulo = new Dictionary<UShop, int>();
        private readonly Dictionary<UShop, int> quickShopModulo = new Dictionary<UShop, int>();

        /// <summary>
        /// Entry point. Database failures are logged as errors and anything else at Wtf level, and
        /// both are rethrown so the process still fails.
        /// </summary>
        public static void Main()
        {
            Log.Method();

            try
            {
                Log.Info("Running stock service");
                Run(new StockService());
            }
            catch (DatabaseException exception)
            {
                Log.Error(exception);
                throw;
            }
            catch (Exception exception)
            {
                Log.Wtf(exception);
                throw;
            }
        }

        /// <summary>
        /// Passes its name to the base, turns off automatic event logging and sets the service name
        /// the host registers under.
        /// </summary>
        public StockService() : base("StockService")
        {
            AutoLog = false;
            Log.Method();
            ServiceName = "draderelstock";
            Log.Info("Creating stock service");
        }

        protected override void OnStart(string[] args)
        {
            Log.Method(args.Select(s => (object) s).ToArray());

            Log.Info("Starting stock service");

            // Base start logic runs before DoWork, so anything it sets up is ready when threads
            // and timers are created.
            base.OnStart(args);

            DoWork();
        }

        /// <summary>
        /// Computes how many slices each shop's articles are split into. Example: 10,000 articles
        /// with QuickPrioArtikelPerTask 500 gives 20 slices. A result that rounds to 0 is stored as
        /// 1, so the stored count is never zero.
        /// </summary>
        private void RechnePseudoGewichtung()
        {
            using (var unicorn = new DatabaseConnector(UnicornLogin))
            {
                var useShopInsteadOfTrigger = AppSettings.UseShopInsteadOfTrigger;
                var allShops = UShop.GetShops(unicorn);

                foreach (var shop in allShops)
                {
                    long artikelCount;
                    try
                    {
                        var shopSettings = ShopSettings.Load(unicorn, shop);
                        var jtlAccess = shopSettings.JtlAccess;

                        // Shops without a JTL access are skipped and keep whatever slice count
                        // they had, or none.
                        if (jtlAccess.IsNullOrEmpty())
                            continue;

                        var shopInsteadOfTrigger = shopSettings.ShopInsteadOfTrigger;
                        using (var jtlConnector = new DatabaseConnector(jtlAccess))
                        {
                            // When both the global and the shop setting for ShopInsteadOfTrigger
                            // are active, only articles of that Wawi shop are counted; otherwise
                            // all articles without a parent are counted.
                            artikelCount = useShopInsteadOfTrigger && shopInsteadOfTrigger > 0
                                ? TArtikelShop.GetArtikelCount(jtlConnector, new WawiShop(shopInsteadOfTrigger))
                                : TArtikel.GetArtikelCountOhneVater(jtlConnector, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed count skips only this shop; the loop carries on with the rest.
                        Log.Warning(ex);
                        continue;
                    }

                    try
                    {
                        var marketplace = shop.Marketplace;
                        // Tuning values come from the shop's marketplace, so shops on one
                        // marketplace share the per-task article counts.
                        var marketplaceCorePerameters = CoreParameter[marketplace];
                        var quickPrioModulo = (int) Math.Round(artikelCount / marketplaceCorePerameters.QuickPrioArtikelPerTask);
                        var quickModulo = (int) Math.Round(artikelCount / marketplaceCorePerameters.QuickArtikelPerTask);
                        quickPrioShopModulo[shop] = quickPrioModulo > 0 ? quickPrioModulo : 1;
                        quickShopModulo[shop] = quickModulo > 0 ? quickModulo : 1;
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the whole runtime. Every thread is destroyed and the executors dropped first, so
        /// calling it again replaces the previous set instead of adding to it.
        /// </summary>
        private void DoWork()
        {
            StopClearTimers();

            DestroyThread(ThreadCloseDuplicateApplications);
            DestroyThread(ThreadRestartApplication);
            DestroyThread(ThreadLicenceCheck);
            DestroyThread(ThreadHeartbeat);
            DestroyThread(threadModifyWorker);


            DestroyThread(threadModQuickPrio);
            executorQuickPrio = null;

            DestroyThread(threadModQuick);
            executorQuick = null;

            // Slice counts must exist before the quick threads start, because their timers read
            // them when they fire.
            RechnePseudoGewichtung();

            // Thread budgets are integer shares of CoreServiceProxy.ThreadCount: with 12 threads
            // the prio executor gets 6 and the quick one 4. DoModifyWorker later resizes both from
            // the stored settings.
            executorQuickPrio = new TaskExecutor("ExecutorQuickPrio", CoreServiceProxy.ThreadCount / 2, false);
            executorQuickPrio.StartUp();
            executorQuick = new TaskExecutor("ExecutorQuick", CoreServiceProxy.ThreadCount / 3, false);
            executorQuick.StartUp();

            // Threads are only built here; nothing runs until the StartThread calls below.
            GenerateThreadLicenceCheck();
            GenerateThreadHeartbeat();

            GenerateThreadModQuickPrio();
            GenerateThreadModQuick();
            GenerateThreadModifyWorker();

            GenerateThreadRestartApplication();
            if (AppSettings.CheckForDuplicateApplications)
                GenerateThreadCloseDuplicateApplications();

            // The licence check starts first, followed by a two-second pause before the others
            // start. The quick callbacks end their threads whenever LicenceActive is false.
            StartThread(ThreadLicenceCheck, "licence check");
            Thread.Sleep(TimeSpan.FromSeconds(2));
            StartThread(ThreadHeartbeat, "heartbeat");
            StartThread(ThreadCloseDuplicateApplications, "close duplicate applications");
            StartThread(ThreadRestartApplication, "restart application");

            StartThread(threadModifyWorker, "modifyworker");

            StartThread(threadModQuick, "mod quick");
            StartThread(threadModQuickPrio, "mod quick prio");

            Log.Info("Started stock service");

            // Tries to make sure the Wawi and resources services are installed and running.
            // Failures are logged verbosely and do not stop this service.
            try
            {
                if (!WawiServiceProxy.IsInstalled())
                    WawiServiceProxy.Install();
                if (!WawiServiceProxy.IsRunning())
                    WawiServiceProxy.Start();
            }
            catch (Exception ex)
            {
                Log.ReleaseVerbose(ex);
            }

            try
            {
                if (!RessourcesServiceProxy.IsInstalled())
                    RessourcesServiceProxy.Install();
                if (!RessourcesServiceProxy.IsRunning())
                    RessourcesServiceProxy.Start();
            }
            catch (Exception ex)
            {
                Log.ReleaseVerbose(ex);
            }
        }

        /// <summary>
        /// AwaitingStop is set before anything is torn down, so a timer callback that fires
        /// mid-teardown returns early instead of queuing work.
        /// </summary>
        protected override void OnStop()
        {
            Log.Info("Stopping stock service");

            Log.Method();
            AwaitingStop = true;

            StopClearTimers();

            DestroyThread(ThreadCloseDuplicateApplications);
            DestroyThread(ThreadRestartApplication);
            DestroyThread(ThreadLicenceCheck);
            DestroyThread(ThreadHeartbeat);
            DestroyThread(threadModifyWorker);


            // Each feeding thread is destroyed before its executor is shut down, so no new tasks
            // arrive during shutdown. The null checks cover a stop that comes before DoWork
            // created the executors.
            DestroyThread(threadModQuickPrio);
            executorQuickPrio?.Shutdown();

            DestroyThread(threadModQuick);
            executorQuick?.Shutdown();

            Log.Info("Stopped stock service");

            // A restart request is carried out only after everything has stopped.
            if (AwaitingRestart)
            {
                DoRestart();
            }
        }

        /// <summary>
        /// Launches the restart batch file, creating it first if it is missing. A failed creation
        /// is logged and the launch is still attempted, and all errors end in a verbose log.
        /// </summary>
        private static void DoRestart()
        {
            try
            {
                Log.Info("Restart stock service (" + UnicornInstance.InstanceName + ")...");
                if (!File.Exists(ServiceUtils.RestartStockServicePath))
                {
                    try
                    {
                        ServiceUtils.CreateRestartStockServiceBatch();
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

                var batchProcess = new Process
                {
                    StartInfo =
                    {
                        CreateNoWindow = false,
                        FileName = ServiceUtils.RestartStockServicePath,
                        LoadUserProfile = false,
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Verb = "runas"
                    }
                };

                batchProcess.Start();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Each Generate method builds a thread whose only job is to register a timer and return;
        /// the timer then keeps calling the callback. Here, duplicate applications are checked
        /// every five minutes.
        /// </summary>
        private void GenerateThreadCloseDuplicateApplications()
        {
            ThreadCloseDuplicateApplications = new Thread(() =>
            {
                Log.Info("Started thread close duplicate applications");
                AddTimer(TimeSpan.FromMinutes(5), DoCloseDuplicateApplications);
            })
            {
                Name = CurrentServiceName + "_ThreadCloseDuplicateApplications",
                IsBackground = true
            };
        }

        private void GenerateThreadRestartApplication()
        {
            ThreadRestartApplication = new Thread(() =>
            {
                Log.Info("Started thread restart application");
                AddTimer(CoreParameter.ServicesRestartIntervall, DoRestartApplication, false); // Startzeitpunkt muss false sein sonst restartet er direkt
            })
            {
                Name = CurrentServiceName + "_ThreadRestartApplication",
                IsBackground = true
            };
        }

        private void GenerateThreadLicenceCheck()
        {
            ThreadLicenceCheck = new Thread(() =>
            {
                Log.Info("Started thread licence check");
                AddTimer(CoreParameter.LizenzIntervall, DoLicenceCheck);
            })
            {
                Name = CurrentServiceName + "_ThreadLicenceCheck",
                IsBackground = true
            };
        }

        private void GenerateThreadHeartbeat()
        {
            ThreadHeartbeat = new Thread(() =>
            {
                Log.Verbose("Started thread Heartbeat");
                AddTimer(CoreParameter.HeartbeatIntervall, DoHeartbeat, false);
            })
            {
                Name = CurrentServiceName + "_ThreadHeartbeat",
                IsBackground = true
            };
        }

        /// <summary>
        /// Unlike the housekeeping threads, this one gets neither a name nor the background flag;
        /// the same holds for the two quick threads.
        /// </summary>
        private void GenerateThreadModifyWorker()
        {
            threadModifyWorker = new Thread(() =>
            {
                Log.Info("Started thread modifyWorker");
                AddTimer(TimeSpan.FromSeconds(AppSettings.CheckProcessIntervallInSeconds), DoModifyWorker);
            });
        }

        /// <summary>
        /// Resizes both executors from the stored ThreadCount and ThrottleAction. Settings are read
        /// at most every five seconds. Between reads neededThreadCount stays null, so the tick
        /// returns after the run-permission check, which then defaults to allowed.
        /// </summary>
        private void DoModifyWorker()
        {
            if (AwaitingStop)
            {
                DestroyThread(threadModifyWorker, CoreParameter.Seconds(5));
                return;
            }

            try
            {
                int? neededThreadCount = null;
                var throttleAction = ThrottleType.BothDecrease;
                var coreOrOtherServiceAllowedToRun = true;

                try
                {
                    // The timestamp is only advanced after a successful load, so a failed read is
                    // retried on the next tick.
                    if (lastModifyWorkerCountLoad < DateTime.Now.AddSeconds(-5))
                    {
                        using (var unicorn = new DatabaseConnector(UnicornLogin))
                        {
                            var applicationSettings = ApplicationSettings.Load(unicorn);
                            neededThreadCount = Convert.ToInt32(applicationSettings.ThreadCount);
                            throttleAction = applicationSettings.ThrottleAction;
                            coreOrOtherServiceAllowedToRun = applicationSettings.OtherServicesAllowedToRun || applicationSettings.CoreAllowedToRun;
                        }

                        lastModifyWorkerCountLoad = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                // If neither OtherServicesAllowedToRun nor CoreAllowedToRun is set, the service
                // stops itself through OnStop.
                if (!coreOrOtherServiceAllowedToRun)
                {
                    Log.Info("Service isn't anymore allowed to run => call onStop()");
                    AwaitingStop = true;
                    OnStop();
                    return;
                }

                if (!neededThreadCount.HasValue)
                {
                    return;
                }

                var activeExecutorsCount = 0;
                if (executorQuickPrio != null) activeExecutorsCount++;
                if (executorQuick != null) activeExecutorsCount++;

                // Splits the requested count evenly: 7 threads over two executors is 3.5, rounded
                // away from zero to 4 each. A request of 0 becomes 1 through the clamp below.
                var threadsPerExecutor = neededThreadCount.Value;
                if (activeExecutorsCount > 0)
                {
                    threadsPerExecutor = (int) Math.Round(neededThreadCount.Value / (double) activeExecutorsCount, MidpointRounding.AwayFromZero);
                }

                if (threadsPerExecutor < 1)
                {
                    threadsPerExecutor = 1;
                }

                ModifyThreadsPerExecutor(executorQuickPrio, throttleAction, threadsPerExecutor);
                ModifyThreadsPerExecutor(executorQuick, throttleAction, threadsPerExecutor);
            }
            catch (ThreadAbortException)
            {
                // Cancels the pending abort so it does not propagate out of the timer callback.
                Thread.ResetAbort();
            }
            catch (Exception exception)
            {
                Log.Error("Error on adding task to TaskExecutor");
                Log.Error(exception);
            }
        }

        /// <summary>
        /// Removes hanging threads, then sets the worker count with the throttle mode. Each step is
        /// caught separately so a failing kill does not block the resize; a null executor is
        /// ignored.
        /// </summary>
        private static void ModifyThreadsPerExecutor(TaskExecutor taskExecutor, ThrottleType throttleAction, int threadsPerExecutor)
        {
            if (taskExecutor == null)
            {
                return;
            }

            try
            {
                taskExecutor.KillHangingThreads();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                taskExecutor.ModifyWorkerCount(threadsPerExecutor, throttleAction);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        private void GenerateThreadModQuick()
        {
            threadModQuick = new Thread(() =>
            {
                Log.Info("Started thread mod quick");
                AddTimer(CoreParameter.QuickIntervall, DoModQuick, false);
            });
        }

        /// <summary>
        /// Queues regular quick sync tasks, and ends its own thread when stopping or when the
        /// licence is inactive. Tasks are collected per article id by the ForEachShop callback and
        /// handed to executorQuick only in onFinished, in one batch over one connection.
        /// </summary>
        private void DoModQuick()
        {
            if (AwaitingStop || !LicenceActive)
            {
                DestroyThread(threadModQuick, CoreParameter.Seconds(5));
                return;
            }


            var restTasks = new List<Task>();
            var restTasksLocker = new object();

            // Application settings are loaded once per tick and shared by every task created in
            // it.
            var appSettings = ApplicationSettings.Load();

            ForEachShop("Artikel", quickShopModulo, ActionValue.ModQuick, (id, unicorn, shop, shopSettings) =>
            {
                // Only active shops with article sync enabled qualify. The checks below then drop
                // the task if the current time is outside the shop's QuickTimeSpans or before
                // ShopSuppressUntil.
                if (shopSettings.ShopAktiv && shopSettings.SyncArtikel)
                {
                    if (!TimeUtils.IsInRange(shopSettings.QuickTimeSpans))
                    {
                        Log.ReleaseVerbose($"Mod quick sync was suppressed for shop {shop.Name}, because of runtime settings");
                        return;
                    }

                    if (shopSettings.ShopSuppressUntil > DateTime.Now)
                    {
                        Log.ReleaseVerbose($"Mod quick sync was suppressed for shop {shop.Name}, " +
                                           $"because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
                        return;
                    }

                    // Shops whose marketplace supports the aggregation feature are only served in
                    // even minutes, e.g. at 14:02 but not at 14:03.
                    if (MarketplaceConnectors.Supports(shop, Features.SuppresShopPeriodicallyForAggregatingArticlesOnBatch))
                    {
                        if (DateTime.Now.Minute % 2 != 0)
                        {
                            Log.ReleaseVerbose($"Mod quick sync was suppressed for shop {shop.Name}, because it features article aggregation and this minute is odd");
                            return;
                        }
                    }

                    // The task carries the shop's slice count, with 21 passed as the fallback, and
                    // the article id handed in by ForEachShop.
                    Task newTask = new TaskSyncArtikel(SyncType.QuickRest, shop, shopSettings, appSettings, new ModuloSplit(quickShopModulo.Get(shop, 21), id));
                    lock (restTasksLocker)
                        restTasks.Add(newTask);
                }
            }, onFinished =>
            {
                lock (restTasksLocker)
                {
                    // Shuffling mixes shops and articles so no shop is always queued first; lists
                    // of one or two are left as they are.
                    if (restTasks.Count > 2)
                        restTasks.Shuffle();

                    if (restTasks.Count > 0)
                    {
                        using (var unicorn = new DatabaseConnector(UnicornLogin))
                            foreach (var newTask in restTasks)
                                executorQuick.AddTask(unicorn, newTask);
                        restTasks.Clear();
                    }
                }
            });
        }

        private void GenerateThreadModQuickPrio()
        {
            threadModQuickPrio = new Thread(() =>
            {
                Log.Info("Started thread mod quick prio");
                AddTimer(CoreParameter.QuickPrioIntervall, DoModQuickPrio, false);
            });
        }

        /// <summary>
        /// Same flow as DoModQuick, but with QuickRestPrio tasks, the prio slice counts,
        /// ActionValue.ModQuickPrio and executorQuickPrio.
        /// </summary>
        private void DoModQuickPrio()
        {
            if (AwaitingStop || !LicenceActive)
            {
                DestroyThread(threadModQuickPrio, CoreParameter.Seconds(5));
                return;
            }

            var restTasks = new List<Task>();
            var restTasksLocker = new object();

            var appSettings = ApplicationSettings.Load();

            ForEachShop("Artikel", quickPrioShopModulo, ActionValue.ModQuickPrio, (id, unicorn, shop, shopSettings) =>
            {
                if (shopSettings.ShopAktiv && shopSettings.SyncArtikel)
                {
                    if (!TimeUtils.IsInRange(shopSettings.QuickTimeSpans))
                    {
                        Log.ReleaseVerbose($"Mod quick prio sync was suppressed for shop {shop.Name}, because of runtime settings");
                        return;
                    }

                    if (shopSettings.ShopSuppressUntil > DateTime.Now)
                    {
                        Log.ReleaseVerbose($"Mod quick prio sync was suppressed for shop {shop.Name}, " +
                                           $"because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
                        return;
                    }

                    if (MarketplaceConnectors.Supports(shop, Features.SuppresShopPeriodicallyForAggregatingArticlesOnBatch))
                    {
                        if (DateTime.Now.Minute % 2 != 0)
                        {
                            Log.ReleaseVerbose($"Mod quick prio sync was suppressed for shop {shop.Name}, because it features article aggregation and this minute is odd");
                            return;
                        }
                    }

                    Task newTask = new TaskSyncArtikel(SyncType.QuickRestPrio, shop, shopSettings, appSettings, new ModuloSplit(quickPrioShopModulo.Get(shop, 21), id));
                    lock (restTasksLocker)
                        restTasks.Add(newTask);
                }
            }, onFinished =>
            {
                lock (restTasksLocker)
                {
                    if (restTasks.Count > 2)
                        restTasks.Shuffle();

                    if (restTasks.Count > 0)
                    {
                        using (var unicorn = new DatabaseConnector(UnicornLogin))
                            foreach (var newTask in restTasks)
                                executorQuickPrio.AddTask(unicorn, newTask);
                        restTasks.Clear();
                    }
                }
            });
        }

        /// <summary>
        /// Builds a text from all shop ids and slice counts. For example, shops 3 and 7 with counts
        /// 5 and 1 give "|3-5||7-1|", so a change in any count changes the ForEachShop key.
        /// </summary>
        private static string GetHashFromShopModulo(Dictionary<UShop, int> shopModulos)
        {
            return shopModulos.Aggregate(string.Empty, (current, shopModulo) =>
                current + "|" + shopModulo.Key.Id + "-" + shopModulo.Value + "|");
        }

        /// <summary>
        /// Runs one pass for an action. It rejects overlapping passes with the same key, loads
        /// settings for all shops in random order, gathers scheduled article and variant ids of
        /// active shops, shuffles them and calls onShop for each. It then calls onFinished and
        /// releases the key. onFinished runs even after errors, but not when the pass is rejected
        /// or the service is already stopping on entry.
        /// </summary>
        private void ForEachShop(string type, Dictionary<UShop, int> shopModulo, ActionValue action, Action<int, DatabaseConnector, UShop, ShopSettings> onShop, Action<object> onFinished)
        {
            var currentExecutorTasks = 0;
            var startTime = DateTime.Now;
            if (AwaitingStop)
            {
                Log.Verbose("Stock service awaiting stop, aborted {0} Task", type);
                return;
            }

            Log.Verbose("{0} Timer fired", type);

            // The MD5 hash is turned into the key with ExtractDigitsToInt. Because the key covers
            // type, action and all slice counts, passes for different actions do not share a key.
            var checkHashInt = HashUtils.CalculateMd5Hash(type + action + GetHashFromShopModulo(shopModulo)).ExtractDigitsToInt();
            lock (alreadyRunningLocker)
            {
                try
                {
                    // Every ten minutes the whole dictionary is cleared, which also drops entries
                    // of passes that are still running.
                    if (!alreadyRunningLastClear.HasValue || alreadyRunningLastClear < DateTime.Now.AddMinutes(-10))
                    {
                        AlreadyRunningForEachShops.Clear();
                        alreadyRunningLastClear = DateTime.Now;
                    }
                }
                catch
                {
                    // ignored
                }

                // A matching entry younger than five minutes counts as a pass still running, and
                // this one returns. An older entry is treated as stale, removed and replaced.
                if (AlreadyRunningForEachShops.ContainsKey(checkHashInt))
                {
                    var existing = AlreadyRunningForEachShops[checkHashInt];
                    if (existing > DateTime.Now.AddMinutes(-5))
                    {
                        Log.ReleaseVerbose("ForEachShop for type: {0} and action {1} is already running!", type, action);
                        return;
                    }

                    ExceptionUtils.DoCatched(() => { AlreadyRunningForEachShops.Remove(checkHashInt); }, false, Log.LogLevel.Wtf);
                }

                try
                {
                    AlreadyRunningForEachShops.Add(checkHashInt, DateTime.Now);
                }
                catch
                {
                    // If Add fails, the entry for the key is overwritten instead.
                    ExceptionUtils.DoCatched(() => { AlreadyRunningForEachShops[checkHashInt] = DateTime.Now; }, false, Log.LogLevel.Wtf);
                }
            }

            try
            {
                using (var unicorn = new DatabaseConnector(UnicornLogin))
                {
                    try
                    {
                        var allShops = UShop.GetShops(unicorn);
                        Log.Verbose("Stock service: {0} Shops found", allShops.Count);

                        var activeShops = new List<UShop>();
                        var shopSettings = new Dictionary<UShop, ShopSettings>();
                        allShops.Shuffle();

                        foreach (var shop in allShops)
                        {
                            if (AwaitingStop)
                            {
                                Log.Verbose("Stock service awaiting stop, aborted {0} Task", type);
                                break;
                            }

                            // Settings are stored for every shop visited, active or not, and later
                            // passed to onShop for that shop.
                            var shopSetting = ShopSettings.Load(unicorn, shop);
                            shopSettings[shop] = shopSetting;
                            // Shops that are inactive, or suppressed until a future time, get no
                            // ids gathered.
                            if (!shopSetting.ShopAktiv || shopSetting.ShopSuppressUntil > DateTime.Now)
                            {
                                Log.Info("{0} is not active", shop);
                                continue;
                            }

                            activeShops.Add(shop);
                        }

                        var foundArticles = new List<ShopId>();
                        try
                        {
                            foreach (var shop in activeShops)
                            {
                                // The shop's slice count, with 21 as the fallback, goes into both
                                // id queries. Article and variant ids are merged with Union, so an
                                // id present in both is handled once.
                                var modulo = shopModulo.Get(shop, 21);
                                var articleIds = unicorn.SelectModuloIds<UArtikel>(UArtikel.Columns.WawiArtId, modulo, typeof(Artikel).Name, shop, action, StatusValue.Scheduled);
                                var vakoIds = unicorn.SelectModuloIds<UVariant>(UVariant.Columns.WawiArtId, modulo, typeof(VakoArtikel).Name, shop, action, StatusValue.Scheduled);

                                Log.ReleaseVerbose($"{CurrentServiceName}: Found {articleIds.Count} {action} tasks for {shop}");
                                Log.ReleaseVerbose($"{CurrentServiceName}: Found {vakoIds.Count} {action} vako tasks for {shop}");

                                foundArticles.AddRange(articleIds.Union(vakoIds).Select(id => new ShopId() { Shop = shop, Id = id }));
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure here keeps the ids already gathered for earlier shops, and
                            // processing continues with them.
                            Log.Error(ex);
                        }

                        foundArticles.Shuffle();
                        Log.ReleaseVerbose("Now adding {0} Tasks", foundArticles.Count);
                        var added = 1;
                        foreach (var shopId in foundArticles)
                        {
                            Log.Verbose("Adding Tasks for {0} {4} (Id: {1}), {2} / {3}", shopId.Shop, shopId.Id, added++, foundArticles.Count, action);
                            if (AwaitingStop)
                            {
                                Log.Verbose("Core service awaiting stop, aborted {0} Task", type);
                                break;
                            }

                            try
                            {
                                // The counter rises before onShop and falls after it. If onShop
                                // throws, the decrement is skipped and the wait below runs until
                                // one minute after the pass began.
                                currentExecutorTasks++;
                                onShop((int) shopId.Id, unicorn, shopId.Shop, shopSettings.Get(shopId.Shop, new ShopSettings()));
                                currentExecutorTasks--;
                            }
                            catch (Exception exception)
                            {
                                Log.Warning(exception);
                            }
                        }
                    }
                    catch (DatabaseException exception)
                    {
                        Log.Error(exception);
                    }
                    catch (Exception exception)
                    {
                        Log.Wtf(exception);
                    }
                }
            }
            catch (KeyNotFoundException)
            {
                Log.Error("No registry data found");
            }
            catch (DatabaseException exception)
            {
                Log.Error("Could not read shops");
                Log.Error(exception);
            }
            catch (Exception exception)
            {
                Log.Error("Error on adding task to TaskExecutor");
                Log.Error(exception);
            }

            // Waits while the counter is above zero, but never past one minute after startTime.
            while (currentExecutorTasks > 0 && DateTime.Now < startTime.AddMinutes(1))
            {
                Thread.Sleep(10);
            }

            // onFinished gets null; the quick callbacks ignore the argument and flush their
            // collected tasks.
            onFinished(null);

            // Releases the key so the next timer tick can start a new pass. Setting its time an
            // hour back first makes any leftover entry count as stale.
            lock (alreadyRunningLocker)
            {
                try
                {
                    if (AlreadyRunningForEachShops.ContainsKey(checkHashInt))
                        AlreadyRunningForEachShops[checkHashInt] = DateTime.Now.AddHours(-1);
                    AlreadyRunningForEachShops.Remove(checkHashInt);
                }
                catch (Exception exception)
                {
                    Log.Warning(exception);
                }
            }
        }
    }
}
