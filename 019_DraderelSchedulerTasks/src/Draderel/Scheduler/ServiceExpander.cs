/*
 * Base class for the scheduler's Windows services. The static constructor runs once per process
 * and loads licence data, application settings and core parameters. The instance constructor
 * applies them to error reporting, proxy and HTTP request settings, and installs a process-wide
 * unhandled exception handler. Derived services drive recurring work through AddTimer and the Do*
 * methods, starting worker threads with StartThread and ending them with DestroyThread and
 * StopClearTimers. The volatile AwaitingStop flag is checked at the top of every Do* and
 * ForEach*Shop method, so a pending stop makes scheduled work return early. When the licence is
 * inactive, settings are saved with both run flags false and OnStop is called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.IO;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using static Draderel.Common.Utils.ExceptionUtils;
using Draderel.Licence;
using Draderel.Utils;
using Timer = System.Timers.Timer;
using ThreadState = System.Threading.ThreadState;

namespace Draderel.Scheduler
{
    public class ServiceExpander : ServiceBase
    {
        #region static
        #region licence
        /// <summary>
        /// Set from the licence database in the static constructor; afterwards only DoLicenceCheck
        /// writes it, and only ever to false. It is volatile because timer and worker threads read
        /// it.
        /// </summary>
        public static volatile bool LicenceActive;

        protected static readonly string LicenceMail;
        protected static readonly string LicenceKey;
        private static readonly string LicenceFirma;
        private static readonly string LicenceInhaber;
        protected static readonly string LicenceKdNr;
        #endregion

        /// <summary>
        /// Used in log messages, in settings saves, and as the process name whose duplicates
        /// DoCloseDuplicateApplications kills.
        /// </summary>
        protected readonly string CurrentServiceName;
        /// <summary>
        /// Read from timer and worker threads, hence volatile. OnStart clears it and
        /// DoRestartApplication sets it.
        /// </summary>
        protected volatile bool AwaitingStop;
        /// <summary>
        /// Set only by DoRestartApplication, together with AwaitingStop.
        /// </summary>
        protected volatile bool AwaitingRestart;

        public static readonly UnicornLogin UnicornLogin = new UnicornLogin();
        public static readonly LicenceLogin LicenceLogin = new LicenceLogin();

        protected static readonly CoreParameter CoreParameter;
        protected static readonly ApplicationSettings AppSettings;

        protected Thread ThreadLicenceCheck;
        protected Thread ThreadCloseDuplicateApplications;
        protected Thread ThreadRestartApplication;
        protected Thread ThreadHeartbeat;

        /// <summary>
        /// This list belongs to each instance, but it is guarded by the static TimersLocker, so all
        /// instances serialize on one lock.
        /// </summary>
        private readonly List<Timer> _timers = new List<Timer>();
        private static readonly object TimersLocker = new object();

        #region constructor
        /// <summary>
        /// Runs once, before the first use of the type. If it throws, the type cannot be used
        /// afterwards, because the runtime reports a TypeInitializationException on every later
        /// access.
        /// </summary>
        static ServiceExpander()
        {
            // OR-ing adds TLS 1.2 to the enabled protocols without removing any that are already
            // enabled.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            using (var db = new DatabaseConnector(LicenceLogin))
            {
                LicenceActive = Lic.IsActive(db);
                LicenceMail = Lic.GetEMail(db);
                LicenceKey = Lic.GetLicence(db);
                LicenceFirma = Lic.GetFirma(db);
                LicenceInhaber = Lic.GetInhaber(db);
                LicenceKdNr = Lic.GetKdNr(db);
            }

            using (var db = new DatabaseConnector(UnicornLogin))
            {
                AppSettings = ApplicationSettings.Load(db);
            }

            CoreParameter = new CoreParameter(CoreParameterFile.Load());
        }
        protected ServiceExpander(string currentServiceName)
        {
            CurrentServiceName = currentServiceName;
            // The same shutdown bookkeeping as in DoLicenceCheck: both run flags are persisted as
            // false, along with a check timestamp.
            if (!LicenceActive)
            { 
                AppSettings.CoreAllowedToRun = false;
                AppSettings.OtherServicesAllowedToRun = false;
                AppSettings.LastRessourcesCheck = DateTime.Now;
                ApplicationSettings.Save(AppSettings, CurrentServiceName, true);
            }

            // The reporter's user identity is set only when a licence mail exists. Any failure is
            // logged at verbose level and ignored.
            if (!string.IsNullOrEmpty(LicenceMail))
            {
                try
                {
                    Raygun.EMail      = LicenceMail;
                    Raygun.Identifier = LicenceKey;
                    Raygun.FullName   = LicenceFirma + " (" + LicenceInhaber + "), KdNr: " + LicenceKdNr;
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }
            }

            // A bad proxy setting is not fatal; the service keeps running without it.
            try
            {
                ProxyUtils.DefaultProxy = AppSettings.Proxy;
                if(ProxyUtils.Host != null)
                    Log.Info(string.Format("Using proxy {0}:{1}", ProxyUtils.Host, ProxyUtils.Port));
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }

            try
            {
                // Convert.ToInt32 throws on non-numeric or overflowing values. If Timeout fails to
                // convert, the three assignments after it are skipped as well, because they share
                // one try block.
                ApiRequest.Timeout = Convert.ToInt32(AppSettings.Timeout);
                ApiRequest.ParallelConnectionLimit = Convert.ToInt32(AppSettings.ParallelConnection);
                ApiRequest.UseNagleAlgorithm = AppSettings.UseNagleAlgorithm;
                ApiRequest.Expect100Continue = AppSettings.Expect100Continue;
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }

            // Each constructed instance adds another handler to the AppDomain. The checks run in
            // order: thread abort or interrupt, socket, missing file, enumeration error, then
            // everything else.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                // Abort and interrupt exceptions return silently, with no logging and no report.
                if (args.ExceptionObject is ThreadAbortException || args.ExceptionObject is ThreadInterruptedException)
                {
                    Thread.ResetAbort();
                    return;
                }

                var socketException = args.ExceptionObject as SocketException;
                if (socketException != null)
                {
                    // Network failures are logged as a warning together with the ping helper's
                    // result, and are not sent to the error reporter.
                    var pingResult = UnhandledExceptionHelper.TryPingGoogle(socketException);
                    Log.Warning(CurrentServiceName, pingResult);
                    return;
                }

                var fileNotFoundException = args.ExceptionObject as FileNotFoundException;
                if (fileNotFoundException != null)
                {
                    // A missing file triggers an attempted warning mail, after which the process
                    // exits with code 0.
                    var warningResult = UnhandledExceptionHelper.TrySendWarningMail(fileNotFoundException);
                    Log.Warning(CurrentServiceName, warningResult);
                    Environment.Exit(0);
                    return;
                }

                var invalidOperationException = args.ExceptionObject as InvalidOperationException;
                // This case is handled only when the message mentions "enumeration" and re-saving
                // the settings succeeds. Otherwise it falls through and is reported.
                if (invalidOperationException != null &&
                    invalidOperationException.Message.Contains("enumeration", StringComparison.InvariantCulture) &&
                    UnhandledExceptionHelper.TryReSaveBadSettings(invalidOperationException, CurrentServiceName))
                {
                    return;
                }

                // Every remaining exception is logged at the highest level and sent to the error
                // reporter.
                Log.Wtf(CurrentServiceName, "Unhandled Exception");
                Log.Wtf(args.ExceptionObject as Exception);
                Raygun.Send(args.ExceptionObject as Exception);
            };
        }
        #endregion
        #endregion
        #region functions

        #region overrides
        protected override void OnStart(string[] args)
        {
            AwaitingStop = false;
            // The service refuses to run alongside the GUI and exits the process with code 5.
            if (GUIUtils.IsGuiRunning())
            {
                Log.Warning("Can't start " + CurrentServiceName + " while GUI is running, close GUI first.");
                Environment.Exit(5);
                return;
            }

           // A one-shot recheck runs on a thread-pool thread one minute after start. If the GUI
           // has been opened by then, OnStop is called from that thread.
           Task.Run(async () =>
           {
               await Task.Delay(TimeSpan.FromMinutes(1));
               if (GUIUtils.IsGuiRunning())
               {
                   Log.Info("GUI is running, stop " + CurrentServiceName + " now");
                   OnStop();
               }
           });

            base.OnStart(args);
        }
        #endregion

        /// <summary>
        /// Any database or other exception counts as an inactive licence, so a connection failure
        /// also shuts the service down. A ThreadAbortException is reset so that execution still
        /// reaches the shutdown check below.
        /// </summary>
        protected void DoLicenceCheck()
        {
            if (AwaitingStop)
                return;

            try
            {
                using (var db = new DatabaseConnector(LicenceLogin))
                {
                    if (!Lic.IsActive(db))
                    {
                        LicenceActive = false;
                        Log.Warning("=============================================");
                        Log.Warning("Licence is not active");
                        Log.Warning("=============================================");
                    }
                }
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (DatabaseException e)
            {
                LicenceActive = false;
                Log.Error("Could not connect to unicorn/licence database, initiate shutdown.");
                Log.Error(e);
            }
            catch (Exception e)
            {
                LicenceActive = false;
                Log.Wtf("Could not connect to unicorn/licence database, initiate shutdown.");
                Log.Wtf(e);
            }

            if (!LicenceActive)
            {
                AppSettings.CoreAllowedToRun = false;
                AppSettings.OtherServicesAllowedToRun = false;
                AppSettings.LastRessourcesCheck = DateTime.Now;
                ApplicationSettings.Save(AppSettings, CurrentServiceName, true);
                // Stops the service after the run flags are saved, so other services read the
                // updated settings.
                OnStop();
            }
        }
        protected void DoCloseDuplicateApplications()
        {
            if (AwaitingStop)
            {
                DestroyThread(ThreadCloseDuplicateApplications, TimeSpan.FromSeconds(5).TotalMilliseconds);
                return;
            }

            // hier nur warten weil parallel starten tendenziell tw nicht gut ist, je nach Arbeitsspeicher kann es zu einen System-Freeze kommen
            // damit sind wir auch mehr darauf ausgelegt, das wir dann einzeln die Anwendungen starten und beenden können (ausser es sind wirklich dup.)
            Thread.Sleep(new Random().Next(1, 120) * 1000);

            int currentId = 0;
            try
            {
                currentId = Process.GetCurrentProcess().Id;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // If the process Id could not be read, it stays 0. The method then returns, because it
            // has no Id to exclude from the kill.
            if (currentId <= 0)
                return;

            try
            {
                // Kills every process named CurrentServiceName except the one with the current Id.
                ProcessUtils.KillProcesses(CurrentServiceName, new List<int> { currentId });
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }
        protected void DoRestartApplication()
        {
            if (AwaitingStop)
                return;

            try
            {
                Log.Info("Automatically restart " + CurrentServiceName + " in max. 60 seconds");
                // Both flags are set before OnStop, so every Do* and ForEach*Shop method that runs
                // during the stop returns early.
                AwaitingStop = true;
                AwaitingRestart = true;
                OnStop();
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }
        protected void DoHeartbeat()
        {
            // Once a stop is pending or the licence is gone, the method tries to end its own
            // heartbeat thread, giving it up to 5 seconds, instead of reporting the service
            // online.
            if (AwaitingStop || !LicenceActive)
            {
                DestroyThread(ThreadHeartbeat, TimeSpan.FromSeconds(5).TotalMilliseconds);
                return;
            }

            UHeartbeat.SetOnline(CurrentServiceName);
        }

        /// <summary>
        /// Exposes the protected OnStart so the service can be run outside the service controller.
        /// </summary>
        public void TestStart()
        {
            OnStart(new string[] { });
        }
        /// <summary>
        /// Exposes the protected OnStop for the same purpose as TestStart.
        /// </summary>
        public void TestStop()
        {
            OnStop();
        }

        protected void StopClearTimers()
        {
            Log.Info("Stopping timers");
            lock (TimersLocker)
            {
                if (_timers.Count == 0)
                    return;

                var counter = _timers.Count - 1;
                // The loop runs backwards so that RemoveAt does not shift timers it has not
                // visited yet. A timer whose Stop or Dispose throws stays in the list, and the
                // Clear below drops it.
                for (var i = counter; i >= 0; i--)
                {
                    try
                    {
                        _timers[i].Stop();
                        _timers[i].Dispose();
                        _timers.RemoveAt(i);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }

                if (_timers.Count == 0)
                    return;

                Log.Verbose("Could not stop all the timers, clearing rest");

                try
                {
                    _timers.Clear();
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
        }
        /// <summary>
        /// Intervals of zero or less are ignored. With AutoReset, the timer repeats, and Elapsed
        /// runs on thread-pool threads, so runs can overlap if an action takes longer than the
        /// interval. For example, AddTimer(60000, a, true) runs a immediately on the thread pool
        /// and then every 60 s.
        /// </summary>
        protected void AddTimer(int intervall/*ms*/, Action action, bool executeNow = false)
        {
            if (intervall <= 0)
                return;

            var timer = new Timer(intervall) { AutoReset = true };
            timer.Elapsed += (sender, args) =>
            {
                action.Invoke();
            };

            lock (TimersLocker)
            {
                _timers.Add(timer);
                // Start is called inside the lock so StopClearTimers cannot clear the list between
                // the Add and the Start.
                timer.Start();
            }

            if (executeNow)
                Task.Run(action);
        }
        /// <summary>
        /// The TimeSpan overload works the same way as the millisecond overload. For example,
        /// TimeSpan.FromMinutes(5) gives a 300000 ms interval.
        /// </summary>
        protected void AddTimer(TimeSpan intervall, Action action, bool executeNow = false)
        {
            if (intervall.TotalMilliseconds <= 0)
                return;

            var timer = new Timer(intervall.TotalMilliseconds) { AutoReset = true };
            timer.Elapsed += (sender, args) =>
            {
                action.Invoke();
            };

            lock (TimersLocker)
            {
                _timers.Add(timer);
                timer.Start();
            }

            if (executeNow)
                Task.Run(action);
        }

        protected void StartThread(Thread thread, string s = null)
        {
            if (thread == null)
                return;

            // siehe https://docs.microsoft.com/en-gb/dotnet/api/system.threading.threadstate?view=netframework-4.7.2
            // Running = 0
            // StopRequested = 1
            // SuspendRequested = 2
            // Background = 4
            // Unstarted = 8
            // Stopped = 16
            // WaitSleepJoin = 32
            // Suspended = 64
            // AbortRequested = 128
            // Aborted = 256
            if (thread.IsAlive)
                return;

            Log.Info(CurrentServiceName + ": Starting thread " + (s ?? "thread"));
            try
            {
                thread.Start();
            }
            catch (ThreadStartException)
            {
                Thread.SpinWait(100);
                thread.Start();
            }
        }
        /// <summary>
        /// Does nothing for a null thread, for the calling thread itself, or for a thread that is
        /// not alive. Otherwise it waits up to msToLive (default 10000 ms, truncated to int) for
        /// the thread to finish, then calls Abort either way. Exceptions are logged rather than
        /// thrown.
        /// </summary>
        public void DestroyThread(Thread thread, double msToLive = 10 * 1000)
        {
            if (thread == null)
                return;

            if (thread == Thread.CurrentThread)
                return;

            if (!thread.IsAlive)
                return;

            try
            {
                if (thread.ThreadState != ThreadState.Unstarted)
                    thread.Join((int)msToLive); // warten oder bis die verbleibende zeit zum beenden des service arum ist. (wenn der vorhanden ist, ansonste die vorgegebene zeit)

                thread.Abort();
            }
            catch (ThreadAbortException e)
            {
                Log.Warning(e);
                Thread.ResetAbort();
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// One database connection serves every callback and is disposed after the loop. The shop
        /// list is shuffled so that no shop always goes first. AwaitingStop is rechecked before
        /// each shop, so a stop ends the loop between shops. Filters are applied in order: shop
        /// active, SyncArtikel, then suppression.
        /// </summary>
        protected void ForEachActiveSyncArtikelShop(string type, Action<DatabaseConnector, UShop, ShopSettings> onShop)
        {
            if (AwaitingStop)
            {
                Log.ReleaseVerbose(CurrentServiceName + " awaiting stop, aborted " + type + " Task");
                return;
            }

            Log.ReleaseVerbose(type + " Timer elapsed");

            using (var db = new DatabaseConnector(UnicornLogin))
            {
                var shops = UShop.GetShops(db);
                Log.Verbose(string.Format("{0}: {1} Shops found", CurrentServiceName, shops.Count));
                shops.Shuffle();

                foreach (var shop in shops)
                {
                    if (AwaitingStop)
                    {
                        Log.ReleaseVerbose(CurrentServiceName + " awaiting stop, aborted " + type + " Task");
                        return;
                    }

                    var shopSettings = ShopSettings.Load(db, shop);
                    if (!shopSettings.ShopAktiv)
                    {
                        Log.Info(string.Format("{0}: Skip shop {1}, Shop is not active", CurrentServiceName, shop));
                        continue;
                    }
                    if (!shopSettings.SyncArtikel)
                    {
                        Log.ReleaseVerbose(string.Format("{0}: Skip shop {1}, SyncArtikel is not active", CurrentServiceName, shop));
                        continue;
                    }

                    // A shop is skipped while ShopSuppressUntil lies in the future. For example, a
                    // value of now plus 30 minutes keeps the shop out of every run for the next 30
                    // minutes.
                    if (shopSettings.ShopSuppressUntil > DateTime.Now)
                    {
                        Log.ReleaseVerbose(string.Format("{0}: Skip shop {1}, Shop is Suppressed until {2:G}", CurrentServiceName, shop, shopSettings.ShopSuppressUntil));
                        continue;
                    }

                    Log.ReleaseVerbose(string.Format("Adding {0} Tasks for {1}", type, shop));
                    onShop(db, shop, shopSettings);
                }
            }
        }
        /// <summary>
        /// Works like ForEachActiveSyncArtikelShop, except the second filter is SyncBestellungen
        /// instead of SyncArtikel.
        /// </summary>
        protected void ForEachActiveSyncBestellungShop(string type, Action<DatabaseConnector, UShop, ShopSettings> onShop)
        {
            if (AwaitingStop)
            {
                Log.ReleaseVerbose(CurrentServiceName + " awaiting stop, aborted " + type + " Task");
                return;
            }

            Log.ReleaseVerbose(type + " Timer elapsed");

            using (var db = new DatabaseConnector(UnicornLogin))
            {
                var shops = UShop.GetShops(db);
                Log.Verbose(string.Format("{0}: {1} Shops found", CurrentServiceName, shops.Count));
                shops.Shuffle();

                foreach (var shop in shops)
                {
                    if (AwaitingStop)
                    {
                        Log.ReleaseVerbose(CurrentServiceName + " awaiting stop, aborted " + type + " Task");
                        return;
                    }

                    var shopSettings = ShopSettings.Load(db, shop);
                    if (!shopSettings.ShopAktiv)
                    {
                        Log.Info(string.Format("{0}: Skip shop {1}, Shop is not active", CurrentServiceName, shop));
                        continue;
                    }
                    if (!shopSettings.SyncBestellungen)
                    {
                        Log.ReleaseVerbose(string.Format("{0}: Skip shop {1}, SyncBestellungen is not active", CurrentServiceName, shop));
                        continue;
                    }

                    if (shopSettings.ShopSuppressUntil > DateTime.Now)
                    {
                        Log.ReleaseVerbose(string.Format("{0}:Skip shop {1}, shop is Suppressed until {2:G}", CurrentServiceName, shop, shopSettings.ShopSuppressUntil));                       
                        continue;
                    }

                    Log.ReleaseVerbose(string.Format("Adding {0} Tasks for {1}", type, shop));
                    onShop(db, shop, shopSettings);
                }
            }
        }
        #endregion
    }
}
