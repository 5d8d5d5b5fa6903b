/*
 * A Windows service that periodically queues per-shop order synchronization tasks onto dedicated
 * task executors. Main hands an instance to the service runtime, and OnStart calls DoWork, which
 * tears down any earlier threads, builds fresh executors and threads, then starts them with the
 * licence check first. Each generated thread only registers a recurring timer, and the real work
 * runs in the matching Do callback. The shop callbacks stop when a stop is pending or the licence
 * is inactive, skip logistics shops and shops outside their time window, and add one task per shop
 * under a static lock. OnStop tears down the same set and may launch a restart batch.
 */
using System;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using Draderel.Common.Database;
using Draderel.Scheduler;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Common;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Common.Database.Unicorn;
using Draderel.Scheduler.Tasks;


namespace OrderService
{
    public class OrderService : ServiceExpander
    {
        /// <summary>
        /// Static locks are shared by every instance; each one wraps the AddTask call of one
        /// callback, and orderGetLocker is used by both DoOrderGet and DoCheck.
        /// </summary>
        private static readonly object orderGetLocker = new object();
        private static readonly object orderSentLocker = new object();
        private static readonly object orderRestLocker = new object();
        private static readonly object orderRetourLocker = new object();
        private static readonly object orderCancellationLocker = new object();
        private static readonly object orderFilesLocker = new object();

        /// <summary>
        /// Starts at DateTime.MinValue, so the first DoModifyWorker tick always reloads settings.
        /// </summary>
        private static DateTime lastModifyWorkerCountLoad;

        private Thread threadModifyWorker;

        private Thread threadOrderGet;
        /// <summary>
        /// Executors are created in DoWork and nulled during its teardown, so OnStop reaches them
        /// with null-conditional calls.
        /// </summary>
        private TaskExecutor executorOrdersGet;

        private Thread threadOrderSent;
        private TaskExecutor executorOrdersSent;

        private Thread threadOrderRest;
        private TaskExecutor executorOrdersRest;

        private Thread threadOrderFiles;
        private TaskExecutor executorOrdersFiles;

        private Thread threadOrderSetOldFinished;

        private Thread threadOrdersCheck;
        private TaskExecutor executorOrdersCheck;

        #region Konstruktor

        /// <summary>
        /// Both catch blocks log and then rethrow with a bare throw, which keeps the original stack
        /// trace; database errors are logged as errors, and anything else goes to Log.Wtf.
        /// </summary>
        public static void Main()
        {
            Log.Method();
            try
            {
                Log.Info("Running order service");
                ServiceBase.Run(new OrderService());
            }
            catch (DatabaseException ex)
            {
                Log.Error(ex);
                throw;
            }
            catch (Exception ex)
            {
                Log.Wtf(ex);
                throw;
            }
        }

        public OrderService()
            : base(nameof(OrderService))
        {
            // AutoLog false turns off ServiceBase's automatic event-log entries for start, stop,
            // pause and continue, leaving logging to Log.
            AutoLog = false;

            Log.Method();

            // ServiceBase uses ServiceName to identify the service to the service control manager,
            // so it must match the installed name.
            ServiceName = "draderelorder";

            Log.Info("Creating order service");
        }

        #endregion

        #region Methoden

        protected override void OnStart(string[] args)
        {
            // Each string argument is boxed to object because Log.Method takes an object array.
            Log.Method(args.Select(s => (object)s).ToArray());

            Log.Info("Starting order service");

            // Base start logic runs before DoWork creates any threads.
            base.OnStart(args);

            DoWork();
        }

        /// <summary>
        /// Runs synchronously inside OnStart, so the service control manager waits for it,
        /// including the two-second pause below.
        /// </summary>
        private void DoWork()
        {

            // Teardown comes first so that a repeated start never leaves two sets of threads or
            // executors running side by side.
            StopClearTimers();

            DestroyThread(ThreadCloseDuplicateApplications);
            DestroyThread(ThreadRestartApplication);
            DestroyThread(ThreadLicenceCheck);
            DestroyThread(ThreadHeartbeat);

            DestroyThread(this.threadModifyWorker);
            DestroyThread(this.threadOrderGet);
            this.executorOrdersGet = null;

            DestroyThread(this.threadOrderSent);
            this.executorOrdersSent = null;

            DestroyThread(this.threadOrderRest);
            this.executorOrdersRest = null;

            DestroyThread(this.threadOrderFiles);
            this.executorOrdersFiles = null;

            DestroyThread(this.threadOrderSetOldFinished);

            DestroyThread(this.threadOrdersCheck);
            this.executorOrdersCheck = null;

            // Example: with AppSettings.ThreadCount set to 4 this gives 12 workers each for get,
            // sent and files, and 14 for rest, which takes retour, cancellation and full rest
            // tasks.
            int threadCount = 3 * (int)AppSettings.ThreadCount;

            this.executorOrdersGet = new TaskExecutor("ExecutorOrdersGet", threadCount);
            this.executorOrdersGet.StartUp();

            this.executorOrdersSent = new TaskExecutor("ExecutorOrdersSent", threadCount);
            this.executorOrdersSent.StartUp();

            this.executorOrdersRest = new TaskExecutor("ExecutorOrdersRest", threadCount + 2);
            this.executorOrdersRest.StartUp();

            this.executorOrdersFiles = new TaskExecutor("ExecutorOrdersFiles", threadCount);
            this.executorOrdersFiles.StartUp();

            // A single worker means queued check tasks run one at a time.
            this.executorOrdersCheck = new TaskExecutor("ExecutorOrdersCheck", 1);
            this.executorOrdersCheck.StartUp();

            // Every thread is built before any is started, so the StartThread calls below work on
            // the objects created in this pass.
            GenerateThreadLicenceCheck();
            GenerateThreadHeartbeat();

            GenerateThreadSetOldOrderFinished();
            GenerateThreadOrderRest();
            GenerateThreadOrderFiles();
            GenerateThreadOrderSent();
            GenerateThreadOrderGet();
            GenerateThreadOrdersCheck();
            GenerateThreadModifyWorker();
            GenerateThreadRestartApplication();

            // The duplicate-application thread is only rebuilt when the setting is on, but
            // StartThread below is called in either case with whatever the property holds.
            if (AppSettings.CheckForDuplicateApplications)
            {
                GenerateThreadCloseDuplicateApplications();
            }

            // The licence check starts two seconds before the order threads; their callbacks
            // return early and destroy their own thread while LicenceActive is false.
            StartThread(ThreadLicenceCheck, "licence check");
            Thread.Sleep(TimeSpan.FromSeconds(2));

            StartThread(ThreadHeartbeat, "heartbeat");

            StartThread(ThreadCloseDuplicateApplications, "close duplicate applications");
            StartThread(ThreadRestartApplication, "restart application");

            StartThread(this.threadModifyWorker, "modifyworker");
            StartThread(this.threadOrderGet, "get");
            StartThread(this.threadOrderSent, "sent");
            StartThread(this.threadOrderRest, "rest");
            StartThread(this.threadOrderFiles, "files");
            StartThread(this.threadOrderSetOldFinished, "set old finished");
            StartThread(this.threadOrdersCheck, "check");

            Log.Info("Started order service");

            // The two companion services sit in separate try blocks, so a failure with the first
            // does not skip the second, and neither failure stops this service's startup.
            try
            {
                if (!WawiServiceProxy.IsInstalled())
                {
                    WawiServiceProxy.Install();
                }
                if (!WawiServiceProxy.IsRunning())
                {
                    WawiServiceProxy.Start();
                }
            }
            catch (Exception ex)
            {
                Log.ReleaseVerbose(ex);
            }

            try
            {
                if (!RessourcesServiceProxy.IsInstalled())
                {
                    RessourcesServiceProxy.Install();
                }
                if (!RessourcesServiceProxy.IsRunning())
                {
                    RessourcesServiceProxy.Start();
                }
            }
            catch (Exception ex)
            {
                Log.ReleaseVerbose(ex);
            }
        }

        /// <summary>
        /// Also reached directly from DoModifyWorker when settings no longer allow the service to
        /// run.
        /// </summary>
        protected override void OnStop()
        {

            Log.Info("Stopping order service");

            Log.Method();

            // Set before teardown so that any callback firing during shutdown sees the flag and
            // takes its early-return path.
            AwaitingStop = true;

            StopClearTimers();

            DestroyThread(ThreadCloseDuplicateApplications);
            DestroyThread(ThreadRestartApplication);
            DestroyThread(ThreadLicenceCheck);
            DestroyThread(ThreadHeartbeat);

            DestroyThread(this.threadModifyWorker);
            // Each executor is shut down after its feeding thread is destroyed, so no new tasks
            // arrive while it drains; ?. covers an OnStop that runs before DoWork created the
            // executors.
            DestroyThread(this.threadOrderGet); this.executorOrdersGet?.Shutdown();
            DestroyThread(this.threadOrderSent); this.executorOrdersSent?.Shutdown();

            DestroyThread(this.threadOrderRest); this.executorOrdersRest?.Shutdown();
            DestroyThread(this.threadOrderFiles); this.executorOrdersFiles?.Shutdown();

            DestroyThread(this.threadOrderSetOldFinished);

            DestroyThread(this.threadOrdersCheck); this.executorOrdersCheck?.Shutdown();

            Log.Info("Stopped order service");

            // AwaitingRestart is set outside this class's shown methods; when it is true, the
            // restart batch starts once teardown is done.
            if (AwaitingRestart)
            {
                DoRestart();
            }
        }

        /// <summary>
        /// Every error is caught and logged at verbose level, so a failed restart never throws out
        /// of OnStop.
        /// </summary>
        private static void DoRestart()
        {
            try
            {
                Log.Info("Restart order service (" + UnicornInstance.InstanceName + ")...");

                // The batch is only created when missing; if creation fails, the start below is
                // still tried and its failure is logged by the outer catch.
                if (!File.Exists(ServiceUtils.RestartOrderServicePath))
                {
                    try
                    {
                        ServiceUtils.CreateRestartOrderServiceBatch();
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

                Process process = new Process();
                process.StartInfo = new ProcessStartInfo()
                {
                    CreateNoWindow = false,
                    FileName = ServiceUtils.RestartOrderServicePath,
                    LoadUserProfile = false,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    Verb = "runas"
                };

                process.Start();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        private void GenerateThreadCloseDuplicateApplications()
        {
            // The thread body just registers a five-minute timer and ends; the recurring work
            // happens in DoCloseDuplicateApplications.
            this.ThreadCloseDuplicateApplications = new Thread(() =>
            {
                Log.Info("Started thread close duplicate applications");
                AddTimer(TimeSpan.FromMinutes(5), DoCloseDuplicateApplications);
            })
            {
                // Background threads do not keep the process alive, and the name prefix ties the
                // thread to this service in diagnostics.
                Name = CurrentServiceName + "_" + "ThreadCloseDuplicateApplications",
                IsBackground = true
            };
        }

        private void GenerateThreadRestartApplication()
        {
            this.ThreadRestartApplication = new Thread(() =>
            {
                Log.Info("Started thread restart application");
                AddTimer(CoreParameter.ServicesRestartIntervall, DoRestartApplication);
            })
            {
                Name = CurrentServiceName + "_" + "ThreadRestartApplication",
                IsBackground = true
            };
        }

        private void GenerateThreadLicenceCheck()
        {
            this.ThreadLicenceCheck = new Thread(() =>
            {
                Log.Info("Started thread licence check");
                AddTimer(CoreParameter.LizenzIntervall, DoLicenceCheck);
            })
            {
                Name = CurrentServiceName + "_" + "ThreadLicenceCheck",
                IsBackground = true
            };
        }

        private void GenerateThreadHeartbeat()
        {
            this.ThreadHeartbeat = new Thread(() =>
            {
                Log.Verbose("Started thread Heartbeat");
                AddTimer(CoreParameter.HeartbeatIntervall, DoHeartbeat);
            })
            {
                Name = CurrentServiceName + "_" + "ThreadHeartbeat",
                IsBackground = true
            };
        }

        private void GenerateThreadModifyWorker()
        {
            this.threadModifyWorker = new Thread(() =>
            {
                Log.Info("Started thread modifyWorker");
                // The interval comes from AppSettings in seconds, for example 30 gives a 30-second
                // period.
                AddTimer(TimeSpan.FromSeconds(AppSettings.CheckProcessIntervallInSeconds), DoModifyWorker, true);
            });
        }

        /// <summary>
        /// Reloads application settings at most about every five seconds and stops the service when
        /// neither OtherServicesAllowedToRun nor CoreAllowedToRun is set.
        /// </summary>
        private void DoModifyWorker()
        {
            if (this.AwaitingStop)
            {
                DestroyThread(this.threadModifyWorker, CoreParameter.Seconds(5));
                return;
            }

            try
            {
                // Defaults to true, so a skipped or failed reload never stops the service.
                bool serviceIsRunning = true;

                // Einstellungen neuladen, falls fällig
                try
                {
                    // Example: last load at 12:00:00, tick at 12:00:03 gives no reload; a tick at
                    // 12:00:06 reloads because the last load is earlier than now minus five
                    // seconds.
                    if (lastModifyWorkerCountLoad < DateTime.Now.AddSeconds(-5))
                    {
                        using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
                        {
                            ApplicationSettings appSettings = ApplicationSettings.Load(unicorn);

                            Convert.ToInt32(appSettings.ThreadCount);
                            _ = appSettings.ThrottleAction;
                            serviceIsRunning = (appSettings.OtherServicesAllowedToRun || appSettings.CoreAllowedToRun);
                        }

                        // The timestamp is only updated after a successful load, so a failing load
                        // is retried on the next tick.
                        lastModifyWorkerCountLoad = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                if (!serviceIsRunning)
                {
                    Log.Info("Service isn't anymore allowed to run => call onStop()");
                    // The flag is set before OnStop so this callback and the others see the
                    // pending stop during teardown.
                    this.AwaitingStop = true;
                    OnStop();
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels a pending thread abort, so the callback returns normally
                // instead of letting the abort end the timer's thread.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                Log.Error("Error on adding task to TaskExecutor");
                Log.Error(ex);
            }
        }

        private void GenerateThreadOrderGet()
        {
            this.threadOrderGet = new Thread(() =>
            {
                Log.Info("Started thread order get");
                AddTimer(CoreParameter.BestellungQuickIntervall, DoOrderGet, true);
            });
        }

        /// <summary>
        /// Queues one get task per eligible shop; the connection passed by
        /// ForEachActiveSyncBestellungShop is not used here.
        /// </summary>
        private void DoOrderGet()
        {
            if (this.AwaitingStop || !LicenceActive)
            {
                DestroyThread(this.threadOrderGet, CoreParameter.Seconds(5));
                return;
            }

            ForEachActiveSyncBestellungShop("Bestellung", (unicorn, shop, shopSettings) =>
            {

                // Logistics shops are skipped in every shop callback in this class.
                if (shop.IsLogistican) return;

                // Shops whose OrderTimeSpans do not include the current time are only logged at
                // release-verbose level and retried on the next tick.
                if (!TimeUtils.IsInRange(shopSettings.OrderTimeSpans))
                {
                    Log.ReleaseVerbose("Order sync was suppressed for shop " + shop.Name + ", because of runtime settings");
                    return;
                }

                // Aufträge einstellen
                lock (OrderService.orderGetLocker)
                {
                    Log.ReleaseVerbose($"Started get bestellungen for shop: {shop}");

                    // The static lock makes concurrent timer ticks add their tasks to the shared
                    // executor one at a time.
                    this.executorOrdersGet.AddTask(new TaskSyncBestellungGet(shop, shopSettings));
                }
            });
        }

        private void GenerateThreadOrderSent()
        {
            this.threadOrderSent = new Thread(() =>
            {
                Log.Info("Started thread order sent");
                // The ten-second wait before registering the timer puts the sent, rest and files
                // cycles behind the get cycle's start.
                Thread.Sleep(TimeSpan.FromSeconds(10));
                AddTimer(CoreParameter.BestellungSlowIntervall, DoOrderSent, true);
            });
        }

        private void DoOrderSent()
        {
            if (this.AwaitingStop || !LicenceActive)
            {
                DestroyThread(this.threadOrderSent, CoreParameter.Seconds(5));
                return;
            }

            ForEachActiveSyncBestellungShop("Bestellung", (unicorn, shop, shopSettings) =>
            {

                if (shop.IsLogistican) return;

                if (!TimeUtils.IsInRange(shopSettings.OrderTimeSpans))
                {
                    Log.ReleaseVerbose("Order sync was suppressed for shop " + shop.Name + ", because of runtime settings");
                    return;
                }

                // Aufträge einstellen
                lock (OrderService.orderSentLocker)
                {
                    Log.ReleaseVerbose($"Started sent bestellungen for shop: {shop}");

                    this.executorOrdersSent.AddTask(new TaskSyncBestellungSent(shop, shopSettings));
                }
            });
        }

        private void GenerateThreadOrderRest()
        {
            this.threadOrderRest = new Thread(() =>
            {
                Log.Info("Started thread order rest");
                Thread.Sleep(TimeSpan.FromSeconds(10));
                AddTimer(CoreParameter.BestellungSlowIntervall, DoOrderRest, false);
            });
        }

        /// <summary>
        /// Makes three passes over active shops, queuing retour-only tasks, then cancellation-only
        /// tasks, then full rest tasks, all onto executorOrdersRest, each pass under its own lock.
        /// </summary>
        private void DoOrderRest()
        {
            if (this.AwaitingStop || !LicenceActive)
            {
                DestroyThread(this.threadOrderRest, CoreParameter.Seconds(5));
                return;
            }

            // The first argument picks which kind of active sync the shop list is filtered on:
            // Retour here, Stornos and Bestellung in the later passes.
            ForEachActiveSyncBestellungShop("Retour", (unicorn, shop, shopSettings) =>
            {
                if (shop.IsLogistican) return;

                if (!TimeUtils.IsInRange(shopSettings.OrderTimeSpans))
                {
                    Log.ReleaseVerbose("Retour sync was suppressed for shop " + shop.Name + ", because of runtime settings");
                    return;
                }

                // Aufträge einstellen
                lock (OrderService.orderRetourLocker)
                {
                    Log.ReleaseVerbose($"Started retour bestellungen for shop: {shop}");

                    // OnlyRetour limits this task to returns, so it does not repeat the full rest
                    // sync queued in the third pass.
                    this.executorOrdersRest.AddTask(new TaskSyncBestellungRest(shop, shopSettings) { OnlyRetour = true });
                }
            });

            ForEachActiveSyncBestellungShop("Stornos", (unicorn, shop, shopSettings) =>
            {
                if (shop.IsLogistican) return;

                if (!TimeUtils.IsInRange(shopSettings.OrderTimeSpans))
                {
                    Log.ReleaseVerbose("Storno sync was suppressed for shop " + shop.Name + ", because of runtime settings");
                    return;
                }

                // Aufträge einstellen
                lock (OrderService.orderCancellationLocker)
                {
                    Log.ReleaseVerbose($"Started storno bestellungen for shop: {shop}");

                    // OnlyCancellations limits this task to cancellations; like the retour task,
                    // it shares the rest executor and its extra two workers.
                    this.executorOrdersRest.AddTask(new TaskSyncBestellungRest(shop, shopSettings) { OnlyCancellations = true });
                }
            });

            ForEachActiveSyncBestellungShop("Bestellung", (unicorn, shop, shopSettings) =>
            {
                if (shop.IsLogistican) return;

                if (!TimeUtils.IsInRange(shopSettings.OrderTimeSpans))
                {
                    Log.ReleaseVerbose("Order sync was suppressed for shop " + shop.Name + ", because of runtime settings");
                    return;
                }

                // Aufträge einstellen
                lock (OrderService.orderRestLocker)
                {
                    Log.ReleaseVerbose($"Started rest bestellungen for shop: {shop}");

                    this.executorOrdersRest.AddTask(new TaskSyncBestellungRest(shop, shopSettings));
                }
            });
        }

        private void GenerateThreadOrderFiles()
        {
            this.threadOrderFiles = new Thread(() =>
            {
                Log.Info("Started thread order files");
                Thread.Sleep(TimeSpan.FromSeconds(10));
                AddTimer(CoreParameter.BestellungSlowIntervall, DoOrderFiles, true);
            });
        }

        private void DoOrderFiles()
        {
            if (this.AwaitingStop || !LicenceActive)
            {
                DestroyThread(this.threadOrderFiles, CoreParameter.Seconds(5));
                return;
            }

            ForEachActiveSyncBestellungShop("Bestellung", (unicorn, shop, shopSettings) =>
            {
                if (shop.IsLogistican) return;

                if (!TimeUtils.IsInRange(shopSettings.OrderTimeSpans))
                {
                    Log.ReleaseVerbose("Order sync was suppressed for shop " + shop.Name + ", because of runtime settings");
                    return;
                }

                // Aufträge einstellen
                lock (OrderService.orderFilesLocker)
                {
                    Log.ReleaseVerbose($"Started files bestellungen for shop: {shop}");

                    this.executorOrdersFiles.AddTask(new TaskSyncBestellungFiles(shop, shopSettings));
                }
            });
        }

        private void GenerateThreadSetOldOrderFinished()
        {
            this.threadOrderSetOldFinished = new Thread(() =>
            {
                Log.Info("Started thread order set old finished");
                AddTimer(CoreParameter.BestellungSlowIntervall, DoSetOldFinished, true);
            });
        }

        /// <summary>
        /// Not tied to any shop: opens one database connection per tick and runs both order updates
        /// on it.
        /// </summary>
        private void DoSetOldFinished()
        {
            if (this.AwaitingStop || !LicenceActive)
            {
                DestroyThread(this.threadOrderSetOldFinished, CoreParameter.Seconds(5));
                return;
            }

            try
            {
                using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
                {
                    // EqualOldDuplicates runs before SetAllOldFinished on the same connection, and
                    // the using block disposes the connection afterwards.
                    UBestellung.EqualOldDuplicates(unicorn);
                    UBestellung.SetAllOldFinished(unicorn);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged as warnings; the timer runs the method again on the
                // next tick.
                Log.Warning(ex);
            }


        }

        private void GenerateThreadOrdersCheck()
        {
            this.threadOrdersCheck = new Thread(() =>
            {
                Log.Info("Started thread order check finished");
                // Fifteen minutes is passed as milliseconds: 15 × 60 × 1000 = 900000.
                AddTimer((int)TimeSpan.FromMinutes(15).TotalMilliseconds, DoCheck);
            });
        }

        /// <summary>
        /// Queues a check task per eligible shop onto the single-worker check executor.
        /// </summary>
        private void DoCheck()
        {
            if (this.AwaitingStop || !LicenceActive)
            {
                DestroyThread(this.threadOrdersCheck, CoreParameter.Seconds(5));
                return;
            }

            ForEachActiveSyncBestellungShop("Bestellung", (unicorn, shop, shopSettings) =>
            {
                if (shop.IsLogistican) return;

                if (!TimeUtils.IsInRange(shopSettings.OrderTimeSpans))
                {
                    Log.ReleaseVerbose("Order sync was suppressed for shop " + shop.Name + ", because of runtime settings");
                    return;
                }

                // Aufträge einstellen
                lock (OrderService.orderGetLocker)
                {
                    Log.ReleaseVerbose($"Started check bestellungen for shop: {shop}");

                    // The check task receives only the shop's JtlAccess value, while the other
                    // tasks get the full shop settings.
                    this.executorOrdersCheck.AddTask(new TaskSyncBestellungCheck(shop, shopSettings.JtlAccess));
                }
            });
        }

        #endregion
    }
}
