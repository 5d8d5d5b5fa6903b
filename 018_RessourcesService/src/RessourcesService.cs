/*
 * Runs a background service that keeps periodic jobs alive: a heartbeat, a scheduled application
 * restart, an optional close of duplicate applications, RAM usage and system-spec reports sent
 * through Key.SendRamUsage, and a resource check of processes and of the main and shop databases.
 * OnStart calls DoWork, which tears down any existing timers and threads, fixes two thread-count
 * settings, builds each thread and then starts them; each thread body hands its callback and
 * interval to AddTimer. OnStop sets AwaitingStop before its teardown, so callbacks that still fire
 * destroy their own thread and return, and it can launch a restart batch afterwards. The three
 * locks and the last-check timestamp are static and so shared by every instance.
 */
namespace RessourcesService
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Draderel.Common;
    using Draderel.Common.Database;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Logging;
    using Draderel.Common.Settings;
    using Draderel.Common.Utils;
    using Draderel.Licence;
    using Draderel.Scheduler;
    using Draderel.Utils;

    /// <summary>
    /// Inherits the timer helpers, the heartbeat, restart and duplicate-application thread fields,
    /// AppSettings, the licence values and the stop and restart flags used below.
    /// </summary>
    public class RessourcesService : ServiceExpander
    {
        #region Fields

        /// <summary>
        /// Serializes DoRamUsage, so a callback that fires while the previous one still runs waits
        /// instead of reading and sending usage at the same time.
        /// </summary>
        private static readonly object RamUsageLocker = new object();

        /// <summary>
        /// Serializes DoSystemSpecs and is held across the settings load, the once-a-day check and
        /// the report, so two runs cannot both pass the check.
        /// </summary>
        private static readonly object SystemSpecsLocker = new object();

        /// <summary>
        /// Guards DoRessources, including the read and update of lastRessourcesCheck, so two
        /// overlapping runs cannot both pass the interval check.
        /// </summary>
        private static readonly object RessourcesCheckLocker = new object();

        /// <summary>
        /// Erzeugung eines neuen Threads und das dauerhafte ausführen dieser Funktion
        /// überprüft den RessourcenStatus.
        /// </summary>
        private System.Threading.Thread threadRamUsage;

        /// <summary>
        /// Thread whose body registers DoSystemSpecs with the system-specs interval; DoWork
        /// rebuilds it on every start.
        /// </summary>
        private System.Threading.Thread threadSystemSpecs;

        /// <summary>
        /// Erzeugung eines neuen Threads und das dauerhafte ausführen dieser Funktion
        /// überprüft die Laufzeit der einzelnen Aufträge.
        /// </summary>
        private System.Threading.Thread threadRessources;

        /// <summary>
        /// Starts one hour in the past, so the first DoRessources run passes its interval check
        /// whenever the configured interval is shorter than an hour.
        /// </summary>
        private static DateTime lastRessourcesCheck = DateTime.Now.AddHours(-1);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RessourcesService"/> class.
        /// </summary>
        public RessourcesService()
            : base("RessourcesService")
        {
            this.AutoLog = false;
            Log.Method();
            this.ServiceName = "draderelressources";

            Log.Info("Creating ressources service");
        }

        #endregion

        #region Methods

        /// <summary>
        /// The main.
        /// </summary>
        /// <exception cref="Exception">
        /// Exception
        /// </exception>
        public static void Main()
        {
            Log.Method();

            // DatabaseException is caught before the general Exception, so database failures are
            // logged as errors and everything else through Log.Wtf; both are rethrown, so the
            // process still ends with the failure.
            try
            {
                Log.Info("Running ressources service");
                Run(new RessourcesService());
            }
            catch (DatabaseException e)
            {
                Log.Error(e);
                throw;
            }
            catch (Exception e)
            {
                Log.Wtf(e);
                throw;
            }
        }

        /// <summary>
        /// Beim Starten des Dienstes wird diese Funktion ausgeführt.
        /// </summary>
        /// <param name="args">
        /// An array of strings that contains the args that were specified when
        ///     the service was started.
        /// </param>
        protected override void OnStart(string[] args)
        {
            Log.Method(args);
            Log.Info("Starting ressources service");
            base.OnStart(args);

            this.DoWork();
        }

        /// <summary>
        /// Teardown comes first so that a repeated start replaces the old timers and threads
        /// instead of running a second set beside them; each thread is given 10000 in
        /// DestroyThread.
        /// </summary>
        private void DoWork()
        {
            // Alle Timer Stoppen

            this.StopClearTimers();

            // timer deinstalliern
            this.DestroyThread(this.ThreadCloseDuplicateApplications, 10000);
            this.DestroyThread(this.ThreadRestartApplication, 10000);
            this.DestroyThread(this.ThreadHeartbeat, 10000);

            this.DestroyThread(this.threadSystemSpecs, 10000);
            this.DestroyThread(this.threadRamUsage, 10000);
            this.DestroyThread(this.threadRessources, 10000);

            // Checken ob die Einstellungen erhalten bleiben.

            bool save = false;

            // The two thread counts are forced to 8 and 3 on every start, and the save flag makes
            // the settings write happen only when at least one of them held a different value.
            if (AppSettings.ThreadCount != 8)
            {
                AppSettings.ThreadCount = 8;
                save = true;
            }

            if (AppSettings.UploadThreadCount != 3)
            {
                AppSettings.UploadThreadCount = 3;
                save = true;
            }

            if (save)
            {
                ApplicationSettings.Save(AppSettings, this.CurrentServiceName, true);
            }

            // Threads are only built here; none runs until the StartThread calls below, so every
            // thread exists before any of them starts.
            this.GenerateThreadHeartbeat();
            this.GenerateThreadRessources();
            this.GenerateThreadSystemSpecs();
            this.GenerateThreadRamUsage();

            this.GenerateThreadRestartApplication();

            if (AppSettings.CheckForDuplicateApplications)
            {
                this.GenerateThreadCloseDuplicateApplications();
            }

            // Timers starten

            this.StartThread(this.ThreadHeartbeat, "heartbeat");
            this.StartThread(this.ThreadCloseDuplicateApplications, "close duplicate applications");
            
            this.StartThread(this.ThreadRestartApplication, "restart application");
            this.StartThread(this.threadRessources, "ressources");
            this.StartThread(this.threadSystemSpecs, "systemSpecs");
            this.StartThread(this.threadRamUsage, "ramUsage");

            Log.Info("Started ressources service");
        }

        /// <summary>
        /// Beim Schließen des Dienstes wird diese Funktion ausgeführt.
        /// </summary>
        protected override void OnStop()
        {
            Log.Info("Stopping ressources service");
            Log.Method();
            // AwaitingStop is set before the teardown so that any RAM, system-spec or resource
            // callback firing meanwhile destroys its own thread and returns without doing its
            // work.
            this.AwaitingStop = true;

            // Alle Timer Stoppen

            this.StopClearTimers();

            // timer deinstalliern
            this.DestroyThread(this.ThreadCloseDuplicateApplications, 10000);
            this.DestroyThread(this.ThreadRestartApplication, 10000);
            this.DestroyThread(this.ThreadHeartbeat, 10000);

            this.DestroyThread(this.threadSystemSpecs, 10000);
            this.DestroyThread(this.threadRamUsage, 10000);
            this.DestroyThread(this.threadRessources, 10000);

            Log.Info("Stopped ressources service");

            // The restart batch is launched only after every timer and thread has been torn down.
            if (this.AwaitingRestart)
            {
                DoRestart();
            }
        }

        /// <summary>
        /// Makes sure the restart batch exists, creating it when missing, then starts it as its own
        /// process; a failed creation is logged and the start is still tried, and any other failure
        /// is logged verbosely and swallowed so OnStop completes.
        /// </summary>
        private static void DoRestart()
        {
            try
            {
                Log.Info("Restart ressources service (" + UnicornInstance.InstanceName + ")...");

                if (!File.Exists(ServiceUtils.RestartRessourcesServicePath))
                {
                    try
                    {
                        ServiceUtils.CreateRestartRessourcesServiceBatch();
                    }
                    catch (Exception e)
                    {
                        Log.Verbose(e);
                    }
                }

                Process process = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        CreateNoWindow = false,
                        FileName = ServiceUtils.RestartRessourcesServicePath,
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

        private void GenerateThreadCloseDuplicateApplications()
        {
            // The thread body only hands DoCloseDuplicateApplications to AddTimer with a
            // five-minute interval; IsBackground means the thread does not keep the process alive.
            this.ThreadCloseDuplicateApplications = new System.Threading.Thread(delegate ()
            {
                Log.Info("Started thread close duplicate applications");

                this.AddTimer(TimeSpan.FromMinutes(5), this.DoCloseDuplicateApplications, true);
            })
            {
                Name = this.CurrentServiceName + "_ThreadCloseDuplicateApplications",
                IsBackground = true
            };
        }

        private void GenerateThreadRestartApplication()
        {
            this.ThreadRestartApplication = new System.Threading.Thread(delegate ()
            {
                Log.Info("Started thread restart application");

                // The restart interval comes from CoreParameter.ServicesRestartIntervall and the
                // heartbeat below uses CoreParameter.HeartbeatIntervall.
                this.AddTimer(
                    CoreParameter.ServicesRestartIntervall, 
                    this.DoRestartApplication, 
                    false);
            })
            {
                Name = this.CurrentServiceName + "_ThreadRestartApplication",
                IsBackground = true
            };
        }

        private void GenerateThreadHeartbeat()
        {
            this.ThreadHeartbeat = new System.Threading.Thread(delegate ()
            {
                Log.Verbose("Started thread Heartbeat");

                this.AddTimer(CoreParameter.HeartbeatIntervall, this.DoHeartbeat, false);
            })
            {
                Name = this.CurrentServiceName + "_ThreadHeartbeat",
                IsBackground = true
            };
        }

        private void GenerateThreadRamUsage()
        {
            // Erzeugung eines neuen Threads und das dauerhafte ausführen dieser Funktion um den Arbeitsspeicher zu überprüfen.
            this.threadRamUsage = new System.Threading.Thread(delegate ()
            {
                Log.Verbose("Started thread check ram usage");

                this.AddTimer(CoreParameter.RamUsageIntervall, this.DoRamUsage, true);
            });
        }

        /// <summary>
        /// Sends the usage text with LicenceKey and LicenceKdNr only when it has content; an
        /// exception is logged as a warning with its message only, so the timer keeps firing.
        /// </summary>
        private void DoRamUsage()
        {
            if (this.AwaitingStop)
            {
                // Once a stop is pending, the callback destroys its own thread, allowing five
                // seconds, and skips the report.
                this.DestroyThread(this.threadRamUsage, CoreParameter.Seconds(5));
                return;
            }

            lock (RamUsageLocker)
            {
                try
                {
                    string ramUsages = RamUtils.GetRamUsages();
                    if (!string.IsNullOrWhiteSpace(ramUsages))
                    {
                        Key.SendRamUsage(LicenceKey, LicenceKdNr, ramUsages);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(this.CurrentServiceName + ".DoRamUsage()\r\n" + ex.Message);
                }
            }
        }

        private void GenerateThreadSystemSpecs()
        {
            this.threadSystemSpecs = new System.Threading.Thread(
                delegate () 
            {
                Log.Verbose("Started thread system specs");

                this.AddTimer(CoreParameter.SystemSpecsIntervall, this.DoSystemSpecs, true);
            });
        }

        /// <summary>
        /// Runs its report at most once a day, even across restarts, because the last-check time
        /// lives in the stored application settings: if it lies within the past day the method
        /// returns, unless a debugger is attached. Example: last check at time t, a tick at t plus
        /// 23 hours returns, a tick at t plus 25 hours proceeds.
        /// </summary>
        private void DoSystemSpecs()
        {
            if (this.AwaitingStop)
            {
                this.DestroyThread(this.threadSystemSpecs, CoreParameter.Seconds(5));
                return;
            }

            lock (SystemSpecsLocker)
            {
                try
                {
                    using (DatabaseConnector database = new DatabaseConnector(UnicornLogin))
                    {
                        ApplicationSettings appSets = ApplicationSettings.Load(database);
                        if (!Debugger.IsAttached)
                        {
                            if (appSets.LastSystemSpecsCheck >= DateTime.Now.AddDays(-1))
                            {
                                return;
                            }
                        }

                        // The timestamp is saved before the report is built, so a report that
                        // fails later still counts as that day's check.
                        appSets.LastSystemSpecsCheck = DateTime.Now;

                        ApplicationSettings.Save(appSets, this.CurrentServiceName, true);
                    }

                    // An existing sysinfo.nfo in the temp path is deleted first, so no stale copy
                    // is left in place when SaveSysInfoInFileAndReturnIt runs.
                    string path = Path.Combine(UnicornEnvironment.TempEnvironmentPath, "sysinfo.nfo");
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }

                    string sysinfo = SystemInfo.SaveSysInfoInFileAndReturnIt();

                    if (!string.IsNullOrEmpty(sysinfo))
                    {
                        // The system-info text goes through the same SendRamUsage call as the RAM
                        // report, and only when it is not empty.
                        Key.SendRamUsage(LicenceKey, LicenceKdNr, sysinfo);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(this.CurrentServiceName + ".DoSystemSpecs()\r\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Erzeugung eines neuen Threads und das dauerhafte ausführen dieser Funktion um den UNicorn Prozess zu überprüfen.
        /// </summary>
        private void GenerateThreadRessources()
        {
            // Erzeugung eines neuen Threads und das dauerhafte ausführen dieser
            // Funktion um den UNicorn Prozess zu überprüfen.
            this.threadRessources = new System.Threading.Thread(delegate ()
            {
                int intervall;
                try
                {
                    // The timer period is read once, when the thread starts; if the conversion
                    // throws, 15 seconds is used and the exception logged as a warning.
                    intervall = Convert.ToInt32(AppSettings.CheckProcessIntervallInSeconds);
                }
                catch (Exception ex)
                {
                    intervall = 15;
                    Log.Warning(ex);
                }

                Log.Info("Started thread ressources");

                this.AddTimer(CoreParameter.Seconds(intervall), this.DoRessources, false);
            });
        }

        /// <summary>
        /// Re-reads the interval from the stored settings on every call, so the throttle below
        /// follows the current value even though the timer period was fixed when the thread
        /// started.
        /// </summary>
        private void DoRessources()
        {
            if (this.AwaitingStop)
            {
                this.DestroyThread(this.threadRessources, CoreParameter.Seconds(5));
                return;
            }

            lock (RessourcesCheckLocker)
            {
                using (DatabaseConnector database = new DatabaseConnector(UnicornLogin))
                {
                    ApplicationSettings appSets = ApplicationSettings.Load(database);
                    int intervall;
                    try
                    {
                        intervall = Convert.ToInt32(appSets.CheckProcessIntervallInSeconds);
                    }
                    catch (Exception ex)
                    {
                        intervall = 15;
                        Log.Warning(ex);
                    }

                    int WaitingTaskDetectFromMs;
                    try
                    {
                        WaitingTaskDetectFromMs = Convert.ToInt32(appSets.WaitingTaskDetectFromMs);
                    }
                    catch (Exception ex)
                    {
                        // If conversion throws, 80 is used as the threshold handed to every
                        // CheckDatabase call below.
                        WaitingTaskDetectFromMs = 80;
                        Log.Warning(ex);
                    }

                    // Skips the run when the previous one is closer than the interval. Example
                    // with 15 seconds: last check at 0 s, a call at 10 s compares 0 against a
                    // cutoff of -5, and 0 >= -5, so it returns; a call at 16 s has a cutoff of 1,
                    // so 0 is older and the check runs.
                    if (lastRessourcesCheck >= DateTime.Now.AddSeconds(-1 * intervall))
                    {
                        Log.Info("RessourcesService::DoRessources() have to wait till next allowed timeframe.");
                        return;
                    }

                    // Stamped before the checks run, so a check that throws still blocks the next
                    // one for a full interval.
                    lastRessourcesCheck = DateTime.Now;

                    try
                    {
                        // A failure in CheckProcess is only logged verbosely and does not stop the
                        // database checks that follow.
                        ProcessUtils.CheckProcess(true, CoreParameter.NoShutdown);
                    }
                    catch (Exception exp)
                    {
                        Log.Verbose(exp);
                    }

                    // The main database is checked on the same connection that loaded the
                    // settings.
                    DatabaseUtils.CheckDatabase(database, UnicornLogin, WaitingTaskDetectFromMs);

                    // Each active shop's own database is checked with its own connection; a
                    // failure for one shop is logged as a warning and the loop moves on to the
                    // next shop.
                    foreach (UShop shop in UShop.GetShops(database, false))
                    {
                        try
                        {
                            ShopSettings shopsettings = ShopSettings.Load(database, shop);
                            if (shopsettings.ShopAktiv)
                            {
                                using (DatabaseConnector jdbserver = new DatabaseConnector(shopsettings.JtlAccess))
                                {
                                    DatabaseUtils.CheckDatabase(jdbserver, shopsettings.JtlAccess, WaitingTaskDetectFromMs);
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            Log.Warning(exp);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
