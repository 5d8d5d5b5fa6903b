/*
 * Runs a background service that keeps a group of sibling services alive and starts Updater.exe on
 * a schedule. OnStart calls DoWork, which stops existing timers and destroys existing threads
 * before creating one thread per task; each thread body only logs and registers a timer through
 * AddTimer, and the timer callbacks (the Do methods) do the periodic work. The tasks cover several
 * things: the update check against registry and database flags, starting stopped services,
 * scanning recent log entries for runtime errors, deleting day-old update folders from temp
 * directories, killing processes when a resource check asks for shutdown, and a periodic full
 * restart of the services. Each callback first checks the inherited AwaitingStop flag, which
 * OnStop sets, and destroys its own thread when it is true. The watchdog and the log monitor pause
 * while an update is in progress or scheduled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Scheduler;
using Draderel.Utils;

namespace Draderel.UpdateService
{
    /// <summary>
    /// Service host whose behaviour comes from OnStart, OnStop and the timer callbacks registered
    /// in DoWork; the service proxies, AddTimer, StartThread and DestroyThread are used here
    /// without being declared in this class.
    /// </summary>
    public class UpdateService : ServiceExpander
    {
        /// <summary>
        /// Just do it.
        /// </summary>
        public static void Main()
        {
            // Process entry point: hands a new instance to Run and logs any exception that escapes
            // it.
            Log.Method();
            try
            {
                Log.Info("Running update service");
                // Run takes over the calling thread while the service is hosted, so the catch
                // blocks below only see failures that escape the service host itself.
                Run(new UpdateService());
            }
            catch (DatabaseException ex)
            {
                Log.Error(ex);
                // After logging, the exception is rethrown so it still leaves Main; database
                // failures go to the error log, and everything else goes to the Wtf channel.
                throw;
            }
            catch (System.Exception ex)
            {
                Log.Wtf(ex);
                throw;
            }
        }

        /// <summary>
        /// Static timestamp shared by every DoLogMonitor run: only log entries at or after it are
        /// examined, and it is moved to now after each completed scan. It starts at the moment the
        /// class is first used, so the first scan covers entries since then.
        /// </summary>
        private static DateTime lastMonitor = DateTime.Now;

        /// <summary>
        /// Creates the update service.
        /// </summary>
        public UpdateService()
            : base("UpdateService")
        {
            // Turning off AutoLog stops the ServiceBase machinery from writing its own start and
            // stop entries to the event log; this class logs through Log instead.
            AutoLog = false;
            Log.Method();
            // ServiceName identifies the service to the service control manager, so it must match
            // the name under which the service is installed.
            ServiceName = "draderelupdate";
            Log.Info("Creating update service");
        }

        /// <summary>
        /// Each of the following fields holds the thread built by the matching Generate method.
        /// DoWork and OnStop pass all of them to DestroyThread, and each Do callback destroys its
        /// own thread once AwaitingStop is set.
        /// </summary>
        private Thread threadUpdateService;

        private Thread threadWatchdog;

        private Thread threadLogMonitor;

        private Thread threadCleanupOldUpdateFiles;

        private Thread threadRessourcesLimit;

        private Thread threadServicesRestart;

        /// <summary>
        /// Creates his own thread to close duplicate applications.
        /// Creates a timer with an interval of 5 minutes.
        /// </summary>
        private void GenerateThreadCloseDuplicateApplications()
        {
            // Assigns the thread to ThreadCloseDuplicateApplications, which is not declared in
            // this class and so comes from ServiceExpander. The thread body only registers a
            // five-minute timer whose ticks run DoCloseDuplicateApplications.
            ThreadCloseDuplicateApplications = new Thread(() =>
            {
                Log.Info("Started update service");

                //Creates a timer (and destroy the previous one) and starts a new thread with every tick
                AddTimer(TimeSpan.FromMinutes(5), DoCloseDuplicateApplications);
            })
            {
                // Unlike the other threads built here, this one is a background thread, so on its
                // own it does not keep the process alive.
                Name = CurrentServiceName + "_ThreadCloseDuplicateApplications",
                IsBackground = true
            };
        }

        /// <summary>
        /// Checks for a new update
        /// </summary>
        private void GenerateThreadUpdateService()
        {
            // The thread body only computes an interval and registers DoUpdateService on a timer;
            // the update logic runs in the timer callback.
            threadUpdateService = new Thread(() =>
            {
                Log.Info("Started update service");

                // share update check over time
                int randomOffset = DateTime.Now.Second % 30;

                // increased number of minutes to allow operator to start a manual update
                var nextInterval = (int)TimeSpan.FromMinutes(30 + randomOffset).TotalMilliseconds;

                // The interval is 30 minutes plus the current second modulo 30, so it ranges from
                // 30 to 59 minutes. For example, a start at second 47 gives an offset of 17 and 47
                // minutes, which is 2,820,000 ms. Machines that start at different seconds
                // therefore check at different times.
                AddTimer(nextInterval, DoUpdateService);
            })
            {
                // Thread name used for diagnostics only; it does not match the method that
                // actually runs on the timer.
                Name = $"UpdateService.TriggerUpdater()"
            };
        }

        /// <summary>
        /// Timer callback for the update task. It resolves the registry "update in progress" state
        /// first and may return early; otherwise it consumes an operator request and then starts
        /// Updater.exe, unless updates are suppressed.
        /// </summary>
        private void DoUpdateService()
        {
             // Once OnStop has set AwaitingStop, the callback removes its own thread, waiting up
             // to the given five seconds, and does no work.
             if (AwaitingStop)
             {
                 DestroyThread(threadUpdateService, CoreParameter.Seconds(5));
                 return;
             }

            // The connection stays open for the whole callback so the same settings object can be
            // loaded, changed and saved back through it.
            using (var connector = new DatabaseConnector(UnicornLogin))
            {
                // Settings are loaded once per tick. Flags changed below are written back only
                // through the explicit SaveSettings calls.
                var settings = SettingsConnector.LoadSettings(connector);

                // check if an update is in progress
                if (RegistryFlags.UpdateInProgress)
                {
                    Log.Verbose("Update in progress");
                    // A validity timestamp exists, so a previous tick has already seen this
                    // update. Only its expiry decides whether the flags are reset.
                    if (RegistryFlags.UpdateInProgressValid.HasValue)
                    {
                        var updateInProgressValid = RegistryFlags.UpdateInProgressValid.Value;
                        Log.ReleaseVerbose("UpdateInProgressValid flag valid " + string.Format("for {0:hh\\:mm\\:ss}", updateInProgressValid - DateTime.Now));
                        // Example: the flag is first seen at 10:00, so it stays valid until 12:00.
                        // A tick at 12:15 finds 12:00 < 12:15, clears both registry values, resets
                        // UpdateAvailable and StartRemoteUpdate, and saves them, so the next tick
                        // behaves as if no update had run.
                        if (updateInProgressValid < DateTime.Now)
                        {
                            Log.Info("Clearing UpdateInProgressValid flag", updateInProgressValid - DateTime.Now);

                            RegistryFlags.UpdateInProgressValid = null;
                            RegistryFlags.UpdateInProgress = false;

                            settings.UpdateAvailable = false;
                            settings.StartRemoteUpdate = false;
                            // Even after the stale flag is cleared, this tick still returns
                            // without checking for an update; the next check happens on the
                            // following timer tick.
                            SettingsConnector.SaveSettings(connector, "UpdaterService::ThreadUpdateService", settings);
                            return;
                        }

                        // UpdateInProgressValid hasn't expired yet so skip the update
                        else
                        {
                            // The validity window is still open, so this tick neither starts the
                            // updater nor changes any settings.
                            return;
                        }
                    }
                    else
                    {
                        Log.Info("Detected update in progress");
                        // First sighting of an in-progress update. It starts a two-hour window,
                        // after which the branch above treats the flag as stale and clears it.
                        RegistryFlags.UpdateInProgressValid = DateTime.Now.AddHours(2); // add 2 hours for time needed by an update

                        // skip this cycle - another update is in progress check it in 30 min
                        return;
                    }
                }
                else
                {
                    // flag is not valid anymore
                    RegistryFlags.UpdateInProgressValid = null;
                    // Without an in-progress flag, any leftover validity timestamp is discarded,
                    // so a later update flag starts a new two-hour window.
                    Log.ReleaseVerbose("Check for an update flag");
                    if (settings.StartRemoteUpdate)
                    {
                        // update now if the operator has requested an update
                        try
                        {
                            // The operator request is cleared and saved before Updater.exe is
                            // launched, so a launch that throws does not repeat on every tick. If
                            // saving fails, the launch is skipped and only an error is logged.
                            // Control then falls through to the scheduled check below.
                            settings.StartRemoteUpdate = false;
                            SettingsConnector.SaveSettings(connector, nameof(UpdateService), settings);
                            UnicornEnvironment.RunLocalTemp(true, "Updater.exe");
                        }
                        catch (System.Exception ex)
                        {
                            Log.Error("Error on checking update flag: {0}", ex.Message);
                            Log.Error(ex);
                        }
                    }
                }

                //Check for an update

                Log.Info("Check for an update");
                // The scheduled check runs when SuppressUpdateUntil is now or in the past. A
                // future value skips this tick; updater launch failures are logged and do not stop
                // the timer callback.
                if (settings.SuppressUpdateUntil <= DateTime.Now)
                {
                    try
                    {
                        Log.Info("Start Updater in {0}", UnicornEnvironment.TempEnvironmentPath);
                        UnicornEnvironment.RunLocalTemp(true, "Updater.exe");
                    }
                    catch (System.Exception ex)
                    {
                        Log.Error("Error on checking update: {0}", ex.Message);
                        Log.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the Core service responds(not sleeping).
        /// Creates a timer with an interval of 10 minutes.
        /// </summary>
        private void GenerateThreadWatchdog()
        {
            // The thread body only registers DoWatchdog on a ten-minute timer.
            threadWatchdog = new Thread(() =>
            {
                Log.Info("Started watchdog");
                AddTimer(CoreParameter.Minutes(10), DoWatchdog);
            });
        }

        /// <summary>
        /// Just do it.
        /// </summary>
        private void DoWatchdog()
        {
            // Timer callback that restarts the Core service when no article was processed
            // recently, then starts any of the six managed services that are stopped or paused.
            if (AwaitingStop)
            {
                DestroyThread(threadWatchdog, CoreParameter.Seconds(5));
                return;
            }

            var instanceName = UnicornInstance.InstanceName;
            Log.Info("Watchdog is monitoring unicorn 2 service: {0}", instanceName);

            try
            {
                // A failure to read the registry flag is only logged as a warning, and the
                // watchdog then continues as if no update were running.
                if (RegistryFlags.UpdateInProgress)
                {
                    Log.Info("Watchdog is pausing, because an update is in progress");
                    return;
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            using (var connector = new DatabaseConnector(UnicornLogin))
            {
                // When an update is requested or available, the whole watchdog tick is skipped,
                // including the service status checks below.
                var settings = ApplicationSettings.Load(connector);
                if (settings.StartRemoteUpdate || settings.UpdateAvailable)
                {
                    Log.Info("Watchdog is pausing, because an update is scheduled");
                    return;
                }

                try
                {
                    // Cut-off 180 minutes back. For example, at 14:00 only UArtikel rows with
                    // LastProcess after 11:00 count as recent activity.
                    var timeout = DateTime.Now.AddMinutes(-180);
                    // Counts UArtikel rows newer than the cut-off in the database. A count of zero
                    // is taken to mean that Core is not processing, and it is restarted.
                    if (connector.AggregateFunction<UArtikel>()
                        .Count()
                        .Where(UArtikel.Columns.LastProcess, ">", timeout)
                        .Execute() == 0
                    )
                    {
                        Log.Info("Core service seems to be sleeping, restart service now");

                        CoreServiceProxy.Restart(instanceName);
                        // The ten-second pause gives the restarted Core service time to come up
                        // before its status is read further down.
                        Thread.Sleep(10000);
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Warning(ex);
                }
            }

            try
            {
                // Each of the six status blocks has its own try, so a failure querying one service
                // does not prevent checking the others. Stopped, paused and pending-stop or
                // pending-pause states lead to Start; NotFound is only logged; any other state is
                // logged at verbose level.
                var status = CoreServiceProxy.GetStatus(instanceName);
                switch (status)
                {
                    case ServiceState.NotFound:
                        Log.Warning("Core service not found");
                        break;

                    case ServiceState.Stopped:
                    case ServiceState.StopPending:
                    case ServiceState.Paused:
                    case ServiceState.PausePending:
                        Log.Info("Core service was not running, start service now");
                        CoreServiceProxy.Start(instanceName);
                        break;

                    default:
                        Log.Verbose($"{CurrentServiceName}.Watchdog: Core service is ServiceState.{status}");
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                // Same status handling as for Core, applied to the Order service with the same
                // instance name.
                var status = OrderServiceProxy.GetStatus(instanceName);
                switch (status)
                {
                    case ServiceState.NotFound:
                        Log.Warning("Order service not found");
                        break;

                    case ServiceState.Stopped:
                    case ServiceState.StopPending:
                    case ServiceState.Paused:
                    case ServiceState.PausePending:
                        Log.Info("Order service was not running, start service now");
                        OrderServiceProxy.Start(instanceName);
                        break;

                    default:
                        Log.Verbose($"{CurrentServiceName}.Watchdog: Order service is ServiceState.{status}");
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                var status = WawiServiceProxy.GetStatus(instanceName);
                switch (status)
                {
                    case ServiceState.NotFound:
                        Log.Warning("Wawi service not found");
                        break;

                    case ServiceState.Stopped:
                    case ServiceState.StopPending:
                    case ServiceState.Paused:
                    case ServiceState.PausePending:
                        Log.Info("Wawi service was not running, start service now");
                        WawiServiceProxy.Start(instanceName);
                        break;

                    default:
                        Log.Verbose($"{CurrentServiceName}.Watchdog: Wawi service is ServiceState.{status}");
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                var status = RessourcesServiceProxy.GetStatus(instanceName);
                switch (status)
                {
                    case ServiceState.NotFound:
                        Log.Warning("Ressources service not found");
                        break;

                    case ServiceState.Stopped:
                    case ServiceState.StopPending:
                    case ServiceState.Paused:
                    case ServiceState.PausePending:
                        Log.Info("Ressources service was not running, start service now");
                        RessourcesServiceProxy.Start(instanceName);
                        break;

                    default:
                        Log.Verbose($"{CurrentServiceName}.Watchdog: Ressources service is ServiceState.{status}");
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                var status = StockServiceProxy.GetStatus(instanceName);
                switch (status)
                {
                    case ServiceState.NotFound:
                        Log.Warning("Stock service not found");
                        break;

                    case ServiceState.Stopped:
                    case ServiceState.StopPending:
                    case ServiceState.Paused:
                    case ServiceState.PausePending:
                        Log.Info("Stock service was not running, start service now");
                        StockServiceProxy.Start(instanceName);
                        break;

                    default:
                        Log.Verbose($"{CurrentServiceName}.Watchdog: Stock service is ServiceState.{status}");
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                // Last status block; the Deletion service gets the same start-if-not-running rule.
                var status = DeletionServiceProxy.GetStatus(instanceName);
                switch (status)
                {
                    case ServiceState.NotFound:
                        Log.Warning("Deletion service not found");
                        break;

                    case ServiceState.Stopped:
                    case ServiceState.StopPending:
                    case ServiceState.Paused:
                    case ServiceState.PausePending:
                        Log.Info("Deletion service was not running, start service now");
                        DeletionServiceProxy.Start(instanceName);
                        break;

                    default:
                        Log.Verbose($"{CurrentServiceName}.Watchdog: Deletion service is ServiceState.{status}");
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Monitors the log for runtime problems of the Core service.
        /// Creates a timer with an interval of 2 minutes.
        /// </summary>
        private void GenerateThreadLogMonitor()
        {
            // The thread body only registers DoLogMonitor on a two-minute timer; the threshold
            // message in DoLogMonitor refers to this interval.
            threadLogMonitor = new Thread(() =>
            {
                Log.Info("Started log monitor");
                AddTimer(TimeSpan.FromMinutes(2), DoLogMonitor);
            });
        }

        /// <summary>
        /// Just do it.
        /// </summary>
        private void DoLogMonitor()
        {
            // Timer callback that makes sure the six managed services are installed and then scans
            // log entries written since the previous scan for runtime-error phrases. It restarts
            // Core when enough of them are found.
            if (AwaitingStop)
            {
                DestroyThread(threadLogMonitor, CoreParameter.Seconds(5));
                return;
            }

            var instanceName = UnicornInstance.InstanceName;
            Log.Info("Watchdog is monitoring log: {0}", instanceName);
            try
            {
                // As in the watchdog, a registry read failure is only logged, and monitoring then
                // continues.
                if (RegistryFlags.UpdateInProgress)
                {
                    Log.Info("Watchdog is pausing, because an update is in progress");
                    return;
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }
            // skip monitoring when awaiting update
            using (var connector = new DatabaseConnector(UnicornLogin))
            {
                // A requested or available update suspends monitoring for this tick. Because the
                // method returns before lastMonitor is updated, the next scan covers entries from
                // this period as well.
                var settings = SettingsConnector.LoadSettings(connector);
                if (settings.StartRemoteUpdate || settings.UpdateAvailable)
                {
                    Log.Info("Watchdog is pausing, because an update is scheduled");
                    return;
                }
            }

            try
            {
                // Each install check has its own try. Without administrator rights a missing
                // service is only reported; with them, Install is attempted, and its failure is
                // logged as a warning.
                if (!CoreServiceProxy.IsInstalled())
                {
                    Log.Warning("Core service is not installed");
                    if (AdminUtils.IsAdministrator())
                    {
                        Log.Info("Try install core service now");
                        CoreServiceProxy.Install();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                if (!WawiServiceProxy.IsInstalled())
                {
                    Log.Warning("Wawi service is not installed");
                    if (AdminUtils.IsAdministrator())
                    {
                        Log.Info("Try install wawi service now");
                        WawiServiceProxy.Install();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                if (!RessourcesServiceProxy.IsInstalled())
                {
                    Log.Warning("Ressources service is not installed");
                    if (AdminUtils.IsAdministrator())
                    {
                        Log.Info("Try install ressources service now");
                        RessourcesServiceProxy.Install();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                if (!OrderServiceProxy.IsInstalled())
                {
                    Log.Warning("Order service is not installed");
                    if (AdminUtils.IsAdministrator())
                    {
                        Log.Info("Try install order service now");
                        OrderServiceProxy.Install();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                if (!StockServiceProxy.IsInstalled())
                {
                    Log.Warning("Stock service is not installed");
                    if (AdminUtils.IsAdministrator())
                    {
                        Log.Info("Try install stock service now");
                        StockServiceProxy.Install();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                if (!DeletionServiceProxy.IsInstalled())
                {
                    Log.Warning("Deletion service is not installed");
                    if (AdminUtils.IsAdministrator())
                    {
                        Log.Info("Try install deletion service now");
                        DeletionServiceProxy.Install();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }
            // Reads the log entries through JsonTxtProvider, with the current time passed as both
            // bounds. Which entries are examined is then narrowed by the lastMonitor filter below.
            var logs = JsonTxtProvider.Instance.Read(DateTime.Now, DateTime.Now, true);
            // With null logs the method returns early without updating lastMonitor, so the next
            // tick looks back to the last successful scan.
            if (logs == null)
            {
                Log.Warning("Watchdog couldn't get logs (logs were null)");
                return;
            }

            // clrCounter counts matching entries in this scan only; the persisted
            // ClrProblemCounter further down counts restarts instead.
            var clrCounter = 0;
            string[] clrProblemToken = { "common language runtime", "ungültiges programm", "invalid program", "speicher zu lesen oder zu schreiben" };
            bool doShutdown = false;
            foreach (var logMessage in logs)
            {
                // Entries older than the previous scan were already examined and are skipped, so
                // each entry is counted in at most one completed scan.
                if (logMessage.TimeStamp < lastMonitor)
                {
                    continue;
                }

                if (logMessage.Message == null)
                {
                    continue;
                }
                // Messages of two characters or fewer are skipped; this also means a bare "[]"
                // never reaches the substring step.
                if (logMessage.Message.Length <= 2)
                {
                    continue;
                }
                // A leading "[]" is removed before matching, so "[]Invalid program" is tested as
                // "Invalid program".
                var message = logMessage.Message.StartsWith("[]") ? logMessage.Message.Substring(2) : logMessage.Message;
                if (message.IsNullOrEmpty())
                {
                    continue;
                }

                // A message counts once if it contains any of the tokens, compared
                // case-insensitively under the current culture.
                if (message.ContainsAny(clrProblemToken, StringComparison.CurrentCultureIgnoreCase))
                {
                    clrCounter++;
                    // At the tenth matching entry the loop stops and a Core restart is scheduled;
                    // nine matches in one scan do nothing.
                    if (clrCounter >= 10)
                    {
                        // The seconds figure in this message is a fixed literal that matches the
                        // two-minute timer and is not measured.
                        Log.Warning($"Watchdog detected invalid progam {clrCounter} times " +
                                    $"in {120} seconds, restart core service now");

                        doShutdown = true;
                        break;
                    }
                }
            }

            // The scan window moves forward whether or not a restart follows, so entries already
            // counted do not trigger a second restart.
            lastMonitor = DateTime.Now;
            if (doShutdown)
            {
                try
                {
                    using (var connector = new DatabaseConnector(UnicornLogin))
                    {
                        var settings = SettingsConnector.LoadSettings(connector);
                        // Example: the last occurrence was at 08:00. A restart at 15:00 is more
                        // than six hours later, so the counter resets to 1; a restart at 12:00 is
                        // within six hours, so it increments, for example from 2 to 3.
                        if (settings.ClrProblemLastOccurance < DateTime.Now.AddHours(-6))
                        {
                            settings.ClrProblemCounter = 1;
                        }
                        else
                        {
                            settings.ClrProblemCounter += 1;
                        }
                        settings.ClrProblemLastOccurance = DateTime.Now;
                        SettingsConnector.SaveSettings(connector, "UpdateService.ThreadLogMonitor", settings, true);
                    }
                }
                catch (System.Exception ex)
                {
                    // Failing to record the occurrence is logged only at verbose level and does
                    // not prevent the restart below.
                    Log.Verbose(ex);
                }

                // The restart sits outside any try here, so an exception from it propagates out of
                // the timer callback.
                CoreServiceProxy.Restart(instanceName);
            }
        }

        /// <summary>
        /// Creates a timer with an interval of <see cref="ServiceExpander.CoreParameter.CleanupOldUpdateFilesIntervall"/> ms.
        /// </summary>
        private void GenerateThreadCleanupOldUpdateFiles()
        {
            // The thread body only registers DoCleanOldUpdateFiles on the timer, using the
            // interval from CoreParameter.
            threadCleanupOldUpdateFiles = new System.Threading.Thread(() =>
            {
                Log.Info("Started thread cleanup old update files");
                AddTimer(CoreParameter.CleanupOldUpdateFilesIntervall, DoCleanOldUpdateFiles, true);
            });
        }

        /// <summary>
        /// Run clean ups
        /// </summary>
        private void DoCleanOldUpdateFiles()
        {
            // Timer callback that collects temp directories from several sources and hands each
            // distinct one to CheckFolderForOldUpdate.
            if (AwaitingStop)
            {
                DestroyThread(threadCleanupOldUpdateFiles, CoreParameter.Seconds(5));
                return;
            }

            try
            {
                // Candidate locations come from the environment, the system temp path and the
                // roaming application-data folder. Environment variables that are not set yield
                // null, and CheckFolderForOldUpdate ignores such entries because Directory.Exists
                // returns false for null.
                var tmpDirs = new List<string>
                {
                    UnicornEnvironment.TempDirPath,
                    Path.GetTempPath().TrimEnd('\\'),
                    Environment.GetEnvironmentVariable("TEMP"),
                    Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.User),
                    Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.Process),
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Local", "Temp")
                };
                try
                {
                    // Adds the AppData\Local\Temp folder of every profile directory under the
                    // fixed C:\Users path. A failure listing profiles is only logged, and the
                    // collected paths are still processed.
                    foreach (var userPath in Directory.GetDirectories(@"C:\Users\")
                    )
                    {
                        // Each profile is handled in its own try, so one inaccessible profile does
                        // not stop the others.
                        try
                        {
                            var tmpPath = Path.Combine(userPath, "AppData", "Local", "Temp");
                            if (Directory.Exists(tmpPath))
                            {
                                tmpDirs.Add(tmpPath);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Log.Warning(ex);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Warning(ex);
                }

                // Distinct compares the strings exactly, so the same folder written with different
                // casing or a trailing backslash is still scanned twice. The TrimEnd above removes
                // the trailing backslash that GetTempPath returns so it matches the other entries.
                var cleanUpFolders = tmpDirs.Distinct();
                foreach (var dir in cleanUpFolders)
                {
                    CheckFolderForOldUpdate(dir);
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }
            Log.Info("Finished check for old update files");
        }

        /// <summary>
        /// Check and delete folders with old installed updates.
        /// </summary>
        /// <param name="path">Location of possible old installed updates.</param>
        private void CheckFolderForOldUpdate(string path)
        {
            try
            {
                // Missing, null or inaccessible paths are skipped without logging.
                if (!Directory.Exists(path))
                {
                    return;
                }
                // The permission check through DirectoryUtils happens before any enumeration, so
                // folders this process cannot access are not scanned.
                if (!DirectoryUtils.HasPermissions(path))
                {
                    return;
                }

                Log.Info("Check folder {0} for old update files", path);
                // Folders created less than 24 hours ago are kept. For example, at 12:00 the
                // cut-off is 12:00 the previous day.
                var oldestTime = DateTime.Now.AddDays(-1);
                // Every file named updateInstaller.zip anywhere below the path marks its
                // containing folder as a candidate update folder.
                var files = Directory.EnumerateFiles(path, "updateInstaller.zip", SearchOption.AllDirectories);
                var updateFolders = new List<string>();
                foreach (var filePath in files)
                {
                    try
                    {
                        var folder = Path.GetDirectoryName(filePath);
                        if (string.IsNullOrEmpty(folder))
                        {
                            continue;
                        }

                        // updateFolders records folders already decided, whether kept or deleted,
                        // so a folder is not examined again.
                        if (updateFolders.Contains(folder))
                        {
                            continue;
                        }

                        // Folders whose own name starts with "instanz", in any casing, are never
                        // deleted.
                        if (Path.GetFileName(folder).StartsWith("instanz", StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        Log.Info("Found folder " + folder);
                        // Example: a folder created 30 hours ago is older than the cut-off and is
                        // deleted, while one created 3 hours ago is logged as too new and
                        // remembered.
                        if (Directory.GetCreationTime(folder) > oldestTime)
                        {
                            Log.Info("{0} is not old enough", folder);
                            updateFolders.Add(folder);
                            continue;
                        }

                        // Removes the folder recursively. A failed deletion is not recorded, so
                        // another updateInstaller.zip in the same folder would cause a retry in
                        // this scan.
                        DirectoryUtils.DeleteIfExists(folder, true);
                        if (!Directory.Exists(folder))
                        {
                            Log.Info("{0} successfully deleted", folder);
                            updateFolders.Add(folder);
                            // Short pause after each successful deletion.
                            Thread.Sleep(50);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any error outside the per-file try, including one from the enumeration itself,
                // ends the scan of this path and is logged only at verbose level.
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Stops the Core service and kills processes when the resources limit is reached.
        /// Creates a timer with an interval of 2 minutes.
        /// </summary>
        private void GenerateThreadRessourcesLimit()
        {
            // The thread body only registers DoRessourcesLimit on a two-minute timer.
            threadRessourcesLimit = new Thread(() =>
            {
                Log.Info("Started resources limit");
                AddTimer(TimeSpan.FromMinutes(2), DoRessourcesLimit);
            });
        }

        /// <summary>
        /// Just do it.
        /// </summary>
        private void DoRessourcesLimit()
        {
            // Timer callback that stops Core when ProcessUtils.CheckShutdown, given
            // CoreParameter.NoShutdown, returns true. If Core is still running after a minute and
            // the check still returns true, it kills Core and related processes by name.
            if (AwaitingStop)
            {
                DestroyThread(threadRessourcesLimit, CoreParameter.Seconds(5));
                return;
            }

            var instanceName = UnicornInstance.InstanceName;
            Log.Info("Watchdog is monitoring resources limit: {0}", instanceName);

            // Check for a running process
            bool isRunning = false;
            // isRunning stays false unless the status is a running-type state, so a status query
            // that throws or a NotFound result skips the whole shutdown path.
            try
            {
                switch (CoreServiceProxy.GetStatus(instanceName))
                {
                    // A missing Core service is reinstalled when the process has administrator
                    // rights; DoCatched wraps the Install call.
                    case ServiceState.NotFound:
                        Log.Warning("Core service not found");
                        if (AdminUtils.IsAdministrator())
                        {
                            Log.Warning("Try install core service now");
                            ExceptionUtils.DoCatched(CoreServiceProxy.Install);
                        }
                        break;

                    case ServiceState.Stopped:
                    case ServiceState.StopPending:
                    case ServiceState.Paused:
                    case ServiceState.PausePending:
                        Log.Info("Core service is not running");
                        break;

                    default:
                        isRunning = true;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Log.Warning(ex);
            }
            // The shutdown path requires both a running Core and a true result from CheckShutdown.
            if (isRunning && ProcessUtils.CheckShutdown(CoreParameter.NoShutdown))
            {
                // Try to stop service
                CoreServiceProxy.Stop(instanceName);
                // Blocks this timer callback for a full minute to give the stop request time to
                // complete before the status is checked again.
                Thread.Sleep((int)TimeSpan.FromMinutes(1).TotalMilliseconds);

                try
                {
                    // isRunning is reset before the second check, so an exception or a stopped,
                    // paused or missing service means no processes are killed.
                    isRunning = false;
                    switch (CoreServiceProxy.GetStatus(instanceName))
                    {
                        case ServiceState.NotFound:
                            Log.Warning("Core service not found");
                            if (AdminUtils.IsAdministrator())
                            {
                                Log.Warning("Try install core service now");
                                ExceptionUtils.DoCatched(CoreServiceProxy.Install);
                            }
                            break;

                        case ServiceState.Stopped:
                        case ServiceState.StopPending:
                        case ServiceState.Paused:
                        case ServiceState.PausePending:
                            Log.Info("Core service is not running");
                            break;

                        default:
                            isRunning = true;
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Warning(ex);
                }

                if (isRunning && ProcessUtils.CheckShutdown(CoreParameter.NoShutdown))
                {
                    // This service's own process id is excluded, so killing by name cannot
                    // terminate the caller. Every name in the list below is then killed, including
                    // the managed services and other tools.
                    var excluded = new List<int>();
                    var self = Process.GetCurrentProcess();
                    if (self.Id > 0)
                    {
                        excluded.Add(self.Id);
                    }

                    // Kill core service
                    ProcessUtils.KillProcesses("Draderel", excluded);
                    ProcessUtils.KillProcesses("Core", excluded);
                    ProcessUtils.KillProcesses("Logistican", excluded);

                    // Kill other processes that might consume ressources
                    ProcessUtils.KillProcesses("LogViewer", excluded);
                    ProcessUtils.KillProcesses("HeidiSQL", excluded);
                    ProcessUtils.KillProcesses("heidisql", excluded);
                    ProcessUtils.KillProcesses("prnthlpr", excluded);
                    ProcessUtils.KillProcesses("SumatraPDF", excluded);
                    ProcessUtils.KillProcesses("OrderService", excluded);
                    ProcessUtils.KillProcesses("StockService", excluded);
                    ProcessUtils.KillProcesses("DeletionService", excluded);
                    ProcessUtils.KillProcesses("WawiService", excluded);
                    ProcessUtils.KillProcesses("RessourcesService", excluded);
                }
            }
        }

        /// <summary>
        /// Creates a service restart thread.
        /// </summary>
        private void GenerateThreadServicesRestart()
        {
            // The thread body only registers DoServiceRestart on the timer, using
            // CoreParameter.ServicesRestartIntervall.
            threadServicesRestart = new System.Threading.Thread(() =>
            {
                Log.Info("Started thread services restart");

                AddTimer(CoreParameter.ServicesRestartIntervall, DoServiceRestart);
            });
        }

        /// <summary>
        /// Just do it.
        /// </summary>
        private void DoServiceRestart()
        {
            // Timer callback that restarts all six managed services in three phases: stop the
            // running ones, kill any leftover processes by name, then start them again one after
            // another. Each call has its own try with verbose logging, so a failure in one step
            // does not stop the rest.
            if (AwaitingStop)
            {
                DestroyThread(threadServicesRestart, CoreParameter.Seconds(5));
                return;
            }

            // numServices counts only the services that reported running and whose Stop call
            // returned without throwing; it sets the wait below.
            int numServices = 0;
            try
            {
                if (OrderServiceProxy.IsRunning())
                {
                    OrderServiceProxy.Stop();
                    numServices++;
                }
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                if (WawiServiceProxy.IsRunning())
                {
                    WawiServiceProxy.Stop();
                    numServices++;
                }
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                if (DeletionServiceProxy.IsRunning())
                {
                    DeletionServiceProxy.Stop();
                    numServices++;
                }
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                if (StockServiceProxy.IsRunning())
                {
                    StockServiceProxy.Stop();
                    numServices++;
                }
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                if (RessourcesServiceProxy.IsRunning())
                {
                    RessourcesServiceProxy.Stop();
                    numServices++;
                }
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                // Core comes last in the stop, kill and start phases alike.
                if (CoreServiceProxy.IsRunning())
                {
                    CoreServiceProxy.Stop();
                    numServices++;
                }
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }

            // give them a litte bit time to clear ressources
            if (numServices > 0)
            {
                // Waits five seconds per stopped service. For example, three stopped services give
                // 3 × 5000 = 15,000 ms before any process is killed.
                Thread.Sleep(numServices * (int)TimeSpan.FromSeconds(5).TotalMilliseconds);
            }

            // kill services with active scheduler
            var excluded = new List<int>();
            // Excludes this process's own id from the kills below, as in DoRessourcesLimit.
            var self = Process.GetCurrentProcess();
            if (self.Id > 0)
            {
                excluded.Add(self.Id);
            }
            try
            {
                // Kills any process left under each service's name, whether or not its Stop call
                // above succeeded.
                ProcessUtils.KillProcesses("OrderService", excluded);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                ProcessUtils.KillProcesses("WawiService", excluded);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                ProcessUtils.KillProcesses("DeletionService", excluded);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                ProcessUtils.KillProcesses("StockService", excluded);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                ProcessUtils.KillProcesses("RessourcesService", excluded);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                ProcessUtils.KillProcesses("Core", excluded);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }

            // restart services
            try
            {
                // Starts the services in the same order, pausing ten seconds after each successful
                // Start. If a Start throws, its pause is skipped.
                OrderServiceProxy.Start();
                Thread.Sleep((int)TimeSpan.FromSeconds(10).TotalMilliseconds);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                WawiServiceProxy.Start();
                Thread.Sleep((int)TimeSpan.FromSeconds(10).TotalMilliseconds);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                DeletionServiceProxy.Start();
                Thread.Sleep((int)TimeSpan.FromSeconds(10).TotalMilliseconds);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                StockServiceProxy.Start();
                Thread.Sleep((int)TimeSpan.FromSeconds(10).TotalMilliseconds);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                RessourcesServiceProxy.Start();
                Thread.Sleep((int)TimeSpan.FromSeconds(10).TotalMilliseconds);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                CoreServiceProxy.Start();
                Thread.Sleep((int)TimeSpan.FromSeconds(10).TotalMilliseconds);
            }
            catch (System.Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Starts every thread we want to run.
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            // Logs the start arguments, each boxed as an object.
            Log.Method(args.Select(s => (object)s).ToArray());
            Log.Info("Starting update service");
            // The base start runs before DoWork, so the threads are built only after the base
            // class has done its own start-up.
            base.OnStart(args);
            // All threads and timers are created here; OnStart returns once they are started.
            DoWork();
        }

        private void DoWork()
        {
            // Existing timers are stopped and existing threads destroyed before new ones are
            // built, so each field is reassigned only after its old thread has been handed to
            // DestroyThread.
            StopClearTimers();
            DestroyThread(ThreadCloseDuplicateApplications);
            DestroyThread(threadUpdateService);
            DestroyThread(threadWatchdog);
            DestroyThread(threadLogMonitor);
            DestroyThread(threadCleanupOldUpdateFiles);
            DestroyThread(threadRessourcesLimit);
            DestroyThread(threadServicesRestart);

            // Every thread is created before any is started; the duplicate-application thread is
            // created only when the setting allows it.
            GenerateThreadServicesRestart();
            GenerateThreadRessourcesLimit();
            GenerateThreadCleanupOldUpdateFiles();
            GenerateThreadLogMonitor();
            GenerateThreadWatchdog();
            GenerateThreadUpdateService();

            if (AppSettings.CheckForDuplicateApplications)
            {
                GenerateThreadCloseDuplicateApplications();
            }

            // Called regardless of the setting. When the setting is off,
            // ThreadCloseDuplicateApplications holds whatever value it had before, and no new
            // thread is built for it here.
            StartThread(ThreadCloseDuplicateApplications, "close duplicate applications");

            // Each started thread registers one timer and ends, and the timers then drive the Do
            // callbacks.
            StartThread(threadServicesRestart, "restart services");
            StartThread(threadRessourcesLimit, "monitor resources limit");
            StartThread(threadCleanupOldUpdateFiles, "cleanup old update files");
            StartThread(threadLogMonitor, "log watchdog");
            StartThread(threadWatchdog, "watchdog");
            StartThread(threadUpdateService, "update service");

            Log.Info("Started update service");
        }

        protected override void OnStop()
        {
            Log.Info("Stopping update service");
            Log.Method();
            // AwaitingStop is set before timers and threads are removed, so a callback that fires
            // during shutdown destroys its own thread and returns without doing any work.
            AwaitingStop = true;

            // Same teardown sequence as at the top of DoWork, without creating new threads
            // afterwards.
            StopClearTimers();
            DestroyThread(ThreadCloseDuplicateApplications);
            DestroyThread(threadUpdateService);
            DestroyThread(threadWatchdog);
            DestroyThread(threadLogMonitor);
            DestroyThread(threadCleanupOldUpdateFiles);
            DestroyThread(threadRessourcesLimit);
            DestroyThread(threadServicesRestart);

            Log.Info("Stopped update service");
        }
    }
}
