/*
 * Measures database load by counting waiting tasks, turns the count into a wait level and a wait
 * time per host, and shares those wait times with other callers through the application settings
 * reached with UnicornLogin. CheckDatabase loads the thresholds once, classifies the load,
 * checking again after 5 seconds when it is high, and then updates the in-memory host map and
 * writes this host's entry back to the settings. GetSleepTime reads the map through HostWaitTime,
 * which reloads it from the settings at most every 5 seconds, and turns the stored value into a
 * cooldown in ms. The static fields are shared by every caller in the process. The class also
 * starts a background maintenance pass on the database and tells whether a server name points to
 * this machine.
 */
#region Usings

using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Database.Unicorn.Procedures;
using Draderel.Common.Database.Views;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using UnicornProcedures = Draderel.Common.Database.Unicorn.Procedures.Unicorn;

#endregion

namespace Draderel.Common.Utils
{
    public static class DatabaseUtils
    {
        #region Constants
        
        #region WaitLevel > WaitTimeMs

        /// <summary>
        /// Load classes ordered from lightest to heaviest. Tests such as level &gt; Above depend on
        /// this numeric order, so only High and Critical count as above it. Classification reads
        /// the runtime UpTo fields, not these numbers.
        /// </summary>
        public enum WaitLevel
        {
            Normal = 2,
            Above = 4,
            High = 6,
            Critical = 8
        }

        /// <summary>
        /// Wait time in ms stored per host for each level. GetWaitTime maps a level to one of these
        /// members, and GetSleepTime matches the stored number against the same values, so changing
        /// a member changes which stored entries still match.
        /// </summary>
        public enum WaitTime
        {
            Normal = 0,
            Above = 5,
            High = 50,
            Critical = 500
        }
        #endregion

        #region Runtime set values

        /// <summary>
        /// Thresholds and cooldowns in effect; LoadUserLimits overwrites them from the stored
        /// settings. An UpTo value is the highest waiting-task count still inside that level, and a
        /// Cooldown is the ms that GetSleepTime returns for it.
        /// </summary>
        public static int WaitingTasksDetectFromMs = 200;
        public static int WaitLevelNormalUpTo = 2;
        public static int WaitLevelNormalCooldown = 0;
        public static int WaitLevelAboveUpTo = 4;
        public static int WaitLevelAboveCooldown = 5;
        public static int WaitLevelHighUpTo = 6;
        public static int WaitLevelHighCooldown = 50;
        public static int WaitLevelCriticalUpTo = 8;
        public static int WaitLevelCriticalCooldown = 500;
        
        #endregion

        #region Default Values

        /// <summary>
        /// Hold the same numbers the runtime fields above start with.
        /// </summary>
        public static int WaitingTasksDetectFromMsDefault = 200;
        public static int WaitLevelNormalUpToDefault = 2;
        public static int WaitLevelNormalCooldownDefault = 0;
        public static int WaitLevelAboveUpToDefault = 4;
        public static int WaitLevelAboveCooldownDefault = 5;
        public static int WaitLevelHighUpToDefault = 6;
        public static int WaitLevelHighCooldownDefault = 50;
        public static int WaitLevelCriticalUpToDefault = 8;
        public static int WaitLevelCriticalCooldownDefault = 500;

        #endregion


        /// <summary>
        /// Set only after every value has been read, so a failed load is tried again on the next
        /// CheckDatabase call.
        /// </summary>
        private static bool userLimitsLoadet;

        /// <summary>
        /// Set to false to disable CheckProcess exectution
        /// </summary>
        public static bool AllowCheckProcess = true;

        #endregion

        #region Fields

        /// <summary>
        /// Wait time per host, keyed by login instance. CheckDatabase changes single entries in
        /// place, while the HostWaitTime getter and setter replace the whole map.
        /// </summary>
        private static Dictionary<string, long> hostWaitTime = new Dictionary<string, long>();
        /// <summary>
        /// Time the map was last loaded or written. The getter reloads only when this is more than
        /// 5 seconds old.
        /// </summary>
        private static DateTime lastHostWaitTimeSync = DateTime.MinValue;
        /// <summary>
        /// False until the setter or CheckDatabase fills the map. Until then the getter hands out
        /// an empty map and never touches the database.
        /// </summary>
        private static bool waitTimeInitalLoadet;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the check switch and the thresholds from the settings the first time it succeeds;
        /// later calls return at once.
        /// </summary>
        private static void LoadUserLimits()
        {
            if (userLimitsLoadet) return;

            try
            {
                using (DatabaseConnector connector = new DatabaseConnector(new UnicornLogin()))
                {
                    ApplicationSettings settings = SettingsConnector.LoadSettings(connector);
                    // A manual thread count above zero turns the load check off for every later
                    // CheckDatabase call.
                    AllowCheckProcess = settings.ManualThreadCount <= 0;

                    // Convert.ToInt32 throws when a value cannot be converted or does not fit. The
                    // catch then logs a warning, fields assigned before the failure keep their new
                    // values and the rest keep their old ones, and the flag stays false.
                    WaitingTasksDetectFromMs = Convert.ToInt32(settings.WaitingTaskDetectFromMs);
                    WaitLevelNormalUpTo = Convert.ToInt32(settings.WaitingTaskNormalTo);
                    WaitLevelNormalCooldown = Convert.ToInt32(settings.WaitingTaskNormalCooldown);
                    WaitLevelAboveUpTo = Convert.ToInt32(settings.WaitingTaskAboveTo);
                    WaitLevelAboveCooldown = Convert.ToInt32(settings.WaitingTaskAboveCooldown);
                    WaitLevelHighUpTo = Convert.ToInt32(settings.WaitingTaskHighTo);
                    WaitLevelHighCooldown = Convert.ToInt32(settings.WaitingTaskHighCooldown);
                    WaitLevelCriticalUpTo = Convert.ToInt32(settings.WaitingTaskCriticalTo);
                    WaitLevelCriticalCooldown = Convert.ToInt32(settings.WaitingTaskCriticalCooldown);
                    userLimitsLoadet = true;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// The getter returns the cached map and reloads it from the settings when the last sync is
        /// more than 5 seconds old. The setter replaces the cache and writes the whole map into the
        /// settings, so the stored entries of hosts missing from value are dropped.
        /// </summary>
        public static Dictionary<string, long> HostWaitTime
        {
            get
            {
                if (waitTimeInitalLoadet)
                {
                    // Example: a sync at 12:00:00 and a read at 12:00:06 reload the map, while a
                    // read at 12:00:04 returns the cache.
                    if (lastHostWaitTimeSync < DateTime.Now.AddSeconds(-5))
                    {
                        try
                        {
                            using (DatabaseConnector connector = new DatabaseConnector(new UnicornLogin()))
                            {
                                // The reference is replaced, so a map handed out earlier keeps its
                                // old content.
                                hostWaitTime = SettingsConnector.LoadSettings(connector).HostWaitTime;
                            }
                        }
// ReSharper disable once RedundantCatchClause
                        catch (Exception ex)
                        {
                            Log.Verbose(ex);
                        }
                        // Stamped even after a failed load, so a failing database is asked at most
                        // every 5 seconds and the old map is returned in between.
                        lastHostWaitTimeSync = DateTime.Now;
                    }
                    return hostWaitTime;
                }
                // A new map on each call, so changes a caller makes to it are lost.
                return new Dictionary<string, long>();
            }
            set
            {
                // The cache and its flag are set before the database write, so the cache holds
                // value even when saving fails.
                waitTimeInitalLoadet = true;
                hostWaitTime = value;
                lastHostWaitTimeSync = DateTime.Now;
                try
                {
                    using (DatabaseConnector connector = new DatabaseConnector(new UnicornLogin()))
                    {
                        ApplicationSettings settings = SettingsConnector.LoadSettings(connector);
                        settings.HostWaitTime = value;
                        SettingsConnector.SaveSettings(connector, "DatabaseUtils", settings, true);
                    }
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }
            }
        }

        /// <summary>
        /// Turns this host's stored wait time into a cooldown in ms. Stored values come from
        /// GetWaitTime (0, 5, 50 or 500); for example 50 gives WaitLevelHighCooldown. Reading goes
        /// through HostWaitTime, so it may reload from the database, and before any load the map is
        /// empty and every host gets the Normal cooldown.
        /// </summary>
        public static int GetSleepTime(string host)
        {
            long waitTime = HostWaitTime.Get(host, 0L);
            // Any number other than 5, 50 or 500, including 0 and the 0L fallback passed for an
            // absent host, falls to the Normal cooldown.
            switch (waitTime)
            {
                case (long) WaitTime.Above:
                    return WaitLevelAboveCooldown;
                case (long) WaitTime.High:
                    return WaitLevelHighCooldown;
                case (long) WaitTime.Critical:
                    return WaitLevelCriticalCooldown;
                default:
                    return WaitLevelNormalCooldown;
            }
        }

        /// <summary>
        /// Measures load on connector and stores the resulting wait time for login.Instance in the
        /// cache and in the settings. Every exception, from the measurement or from the settings
        /// store, ends in a verbose log entry and is not passed on.
        /// </summary>
        public static void CheckDatabase(DatabaseConnector connector, ILogin login, int waitingTimeMs = 80)
        {
            try
            {
                // Must run before the AllowCheckProcess test, because it is what sets that flag.
                LoadUserLimits();
                if (!AllowCheckProcess)
                {
                    return;
                }

                // Measured before the login test, so a call without a login or instance still
                // queries the view but stores nothing.
                WaitLevel level = CheckWaitingTasks(connector, waitingTimeMs);
                if (login == null || login.Instance == null)
                {
                    return;
                }
                // High or Critical: the calling thread blocks for 5 seconds and measures again, so
                // a short spike that has passed is stored from the second reading. Example: 6
                // tasks (High) and then 2 tasks after the pause give Normal and a wait time of 0.
                if (level > WaitLevel.Above)
                {
                    System.Threading.Thread.Sleep(5000);
                    level = CheckWaitingTasks(connector, waitingTimeMs);

                    if (level > WaitLevel.Above)
                    {
                        Log.Warning("{0} WaitLevel is: {1}", login.Instance, level);
                    }

                }
                // Level to stored number: Normal 0, Above 5, High 50, Critical 500.
                int waitTime = (int) GetWaitTime(level);
                // Marks the cache as loaded so the HostWaitTime getter returns it, and the fresh
                // sync time keeps the getter from reloading over this entry for 5 seconds.
                waitTimeInitalLoadet = true;

                if (!hostWaitTime.ContainsKey(login.Instance))
                {
                    hostWaitTime.Add(login.Instance, waitTime);
                }
                else
                {
                    hostWaitTime[login.Instance] = waitTime;
                }
                lastHostWaitTimeSync = DateTime.Now;

                // A separate connection from connector, which is only used for counting tasks.
                using (DatabaseConnector unicorn = new DatabaseConnector(new UnicornLogin()))
                {
                    ApplicationSettings settings = SettingsConnector.LoadSettings(unicorn);
                    // Only this host's entry goes into the stored map, so the stored wait times
                    // of the other hosts stay, also while the cache has not been loaded yet.
                    Dictionary<string, long> storedWaitTime = settings.HostWaitTime;
                    storedWaitTime[login.Instance] = waitTime;
                    settings.HostWaitTime = storedWaitTime;
                    SettingsConnector.SaveSettings(unicorn, "DatabaseUtils", settings, true);
                }
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Logs a warning for High and Critical. Normal and any other value give 0.
        /// </summary>
        private static WaitTime GetWaitTime(WaitLevel level)
        {
            switch (level)
            {
                case WaitLevel.Above:
                    return WaitTime.Above;
                case WaitLevel.High:
                    Log.Warning("Set WaitTime to {0} ms", ((int)WaitTime.High).ToString());
                    return WaitTime.High;
                case WaitLevel.Critical:
                    Log.Warning("Set WaitTime to {0} ms", ((int)WaitTime.Critical).ToString());
                    return WaitTime.Critical;
                default:
                    return WaitTime.Normal;
            }
        }

        /// <summary>
        /// Checks from the lowest level upward: with the defaults, 3 tasks gives Above, 5 gives
        /// High and 7 or more give Critical.
        /// </summary>
        private static WaitLevel CheckWaitingTasks(DatabaseConnector connector, int waitingTimeMs = 80)
        {
            // waitingTimeMs goes to the view query unchanged. Every count above HighUpTo is
            // Critical, whatever CriticalUpTo holds. If the thresholds are not ascending, a lower
            // level hides a higher one: with NormalUpTo 10 and AboveUpTo 4, a count of 8 is
            // Normal.
            int tasksWaitingUnicorn = VWaitingTasks.GetWaitingTasks(connector, waitingTimeMs);
            if (tasksWaitingUnicorn <= WaitLevelNormalUpTo)
            {
                return WaitLevel.Normal;
            }
            if (tasksWaitingUnicorn <= WaitLevelAboveUpTo)
            {
                return WaitLevel.Above;
            }
            if (tasksWaitingUnicorn <= WaitLevelHighUpTo)
            {
                return WaitLevel.High;
            }
            return WaitLevel.Critical;
        }

        #endregion

        /// <summary>
        /// Tries to optimize database
        /// call in separated thread
        /// </summary>
        public static void OptimizeDatabase()
        {
            // useLog is true here, so a failure while setting up the work is logged as a warning.
            ExceptionUtils.DoCatched(() =>
            {
                // Runs on a connection to the database named by UnicornLogin, opened with
                // RegistryMasterLogin. It reads the settings there before starting the worker,
                // which later uses DbRecoveryMode from them.
                Action<DatabaseConnector> function = unicorn =>
                                                     {
                                                         ApplicationSettings settings = SettingsConnector.LoadSettings(unicorn);

                                                         try
                                                         {
                                                             // The maintenance runs on its own thread, so
                                                             // OptimizeDatabase returns once the thread has
                                                             // started. The catch below covers only creating and
                                                             // starting the thread; exceptions inside it never
                                                             // reach that catch.
                                                             System.Threading.Thread doOptimize = new System.Threading.Thread(() =>
                                                             {
                                                                 // The worker opens its own connection with the same
                                                                 // kind of login instead of using the outer one.
                                                                 DatabaseConnector.DoWith(unicornInternal =>
                                                                 {
                                                                     // Each step sits in its own DoCatched with useLog
                                                                     // false and no logVerbose, so a failing step is not
                                                                     // logged and does not stop the steps after it.
                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         Database.DatabaseConfigurator configurator =
                                                                             new DatabaseConfigurator();
                                                                         // If Connect throws, the backups, the shrink and
                                                                         // Disconnect are all skipped, and the worker goes on
                                                                         // with the optimize procedure.
                                                                         configurator.Connect(new RegistryMasterLogin());

                                                                         ExceptionUtils.DoCatched(() =>
                                                                         {
                                                                             Log.Info("Backup UNICORN database ...");
                                                                             // The data backup and then the log backup share one
                                                                             // wrapper. A backup that returns no content only
                                                                             // logs an info line, but one that throws also skips
                                                                             // the log backup.
                                                                             string file = configurator.Backup(new UnicornLogin(), true, true);
                                                                             if (TextUtils.HasContent(file, false))
                                                                             {
                                                                                 Log.Info("UNICORN database successfully backuped to: {0}", file);
                                                                             }
                                                                             else
                                                                             {
                                                                                 Log.Info("Error on create Backup, check log!");
                                                                             }

                                                                             string logfile = configurator.BackupLog(new UnicornLogin(), true, true);
                                                                             if (TextUtils.HasContent(logfile, false))
                                                                             {
                                                                                 Log.Info("UNICORN database log successfully backuped to: {0}", logfile);
                                                                             }
                                                                             else
                                                                             {
                                                                                 Log.Info("Error on create Log Backup, check log!");
                                                                             }
                                                                         },
                                                                         false,
                                                                         Log.LogLevel.Warning);

                                                                         ExceptionUtils.DoCatched(() =>
                                                                         {
                                                                             // Runs after the backups in a wrapper of its own, so
                                                                             // the shrink still runs when a backup threw.
                                                                             UnicornProcedures.ShrinkDatabase(unicornInternal,
                                                                                 new UnicornLogin().Database,
                                                                                 configurator.GetDataPath());
                                                                         },
                                                                             false,
                                                                             Log.LogLevel.Warning);

                                                                         // Reached whenever Connect succeeded, because the
                                                                         // two steps above catch their own failures.
                                                                         configurator.Disconnect();
                                                                             
                                                                     },
                                                                     false,
                                                                     Log.LogLevel.Warning);

                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         // Uses the recovery mode from the settings read on
                                                                         // the outer connection before the thread started.
                                                                         UnicornProcedures.OptimizeDatabase(unicornInternal, settings.DbRecoveryMode);
                                                                     },
                                                                     false,
                                                                     Log.LogLevel.Warning);

                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         // These statements name the database and its files
                                                                         // directly instead of taking them from UnicornLogin.
                                                                         unicornInternal.Execute("ALTER DATABASE DRADEREL MODIFY FILE (NAME = DRADEREL1, FILEGROWTH = 1024MB)");
                                                                     },
                                                                     false,
                                                                         Log.LogLevel.Warning);

                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         unicornInternal.Execute("ALTER DATABASE DRADEREL MODIFY FILE (NAME = DRADEREL_Log, FILEGROWTH = 1024MB)");
                                                                     },
                                                                     false,
                                                                         Log.LogLevel.Warning);

                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         unicornInternal.Execute("ALTER DATABASE DRADEREL SET AUTO_CLOSE OFF");
                                                                     },
                                                                     false,
                                                                         Log.LogLevel.Warning);

                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         unicornInternal.Execute("ALTER DATABASE DRADEREL SET AUTO_SHRINK OFF WITH NO_WAIT");
                                                                     },
                                                                     false,
                                                                         Log.LogLevel.Warning);

                                                                     // The compatibility level is set step by step from
                                                                     // 90 up to 130. A step that fails is skipped, so the
                                                                     // database ends at the last of these levels the
                                                                     // server accepted.
                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         unicornInternal.Execute("ALTER DATABASE DRADEREL SET COMPATIBILITY_LEVEL = 90");
                                                                     },
                                                                     false,
                                                                         Log.LogLevel.Warning);

                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         unicornInternal.Execute("ALTER DATABASE DRADEREL SET COMPATIBILITY_LEVEL = 100");
                                                                     },
                                                                     false,
                                                                         Log.LogLevel.Warning);

                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         unicornInternal.Execute("ALTER DATABASE DRADEREL SET COMPATIBILITY_LEVEL = 110");
                                                                     },
                                                                     false,
                                                                         Log.LogLevel.Warning);

                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         unicornInternal.Execute("ALTER DATABASE DRADEREL SET COMPATIBILITY_LEVEL = 120");
                                                                     },
                                                                     false,
                                                                         Log.LogLevel.Warning);
                                                                     
                                                                     ExceptionUtils.DoCatched(() =>
                                                                     {
                                                                         unicornInternal.Execute("ALTER DATABASE DRADEREL SET COMPATIBILITY_LEVEL = 130");
                                                                     },
                                                                     false,
                                                                         Log.LogLevel.Warning);
                                                                 }, new RegistryMasterLogin {Database = new UnicornLogin().Database });
                                                             });
                                                             doOptimize.Start();
                                                         }
// ReSharper disable once RedundantCatchClause
                                                         catch (Exception ex)
                                                         {
                                                             Log.Warning("Error on optimizing unicorn database:");
                                                             Log.Warning(ex);
                                                         }
                                                     };
                // Opening this connection runs function. A failure there, or in loading the
                // settings, reaches the outer wrapper.
                DatabaseConnector.DoWith(function, new RegistryMasterLogin() {Database = new UnicornLogin().Database});
            },
            true,
            Log.LogLevel.Warning);
        }

        /// <summary>
        /// Tells whether a server name refers to this machine, first by text markers and then by
        /// DNS. An empty or whitespace name gives false.
        /// </summary>
        public static bool IsLocal(string server)
        {
            if (string.IsNullOrWhiteSpace(server))
            {
                return false;
            }

            // Cuts off a port after a comma or a colon, so "localhost,1433" and "localhost:1433"
            // both become "localhost" before the checks.
            if (server.Contains(","))
            {
                server = server.Substring(0, server.IndexOf(",", StringComparison.Ordinal));
            }

            if (server.Contains(":"))
            {
                server = server.Substring(0, server.IndexOf(":", StringComparison.Ordinal));
            }
            server = server.Trim();

            // These are substring tests, so more text may surround the marker; for example
            // "(localdb)" followed by an instance name matches.
            if (server.Contains("127.0.0.1") ||
                server.Contains("localhost") ||
                server.Contains("(local)") ||
                server.Contains("(localdb)"))
            {
                return true;
            }
            // Resolving this machine's own name sits outside the try, so a failure there reaches
            // the caller.
            System.Net.IPHostEntry localHost = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            System.Net.IPHostEntry host;

            try
            {
                // A name that does not resolve counts as not local.
                host = System.Net.Dns.GetHostEntry(server);
            }
            catch
            {
                return false;
            }

            // True when any resolved address is loopback or equals one of this machine's
            // addresses. IPAddress compares by value, so Array.IndexOf finds separate instances of
            // the same address.
            foreach (System.Net.IPAddress address in host.AddressList)
            {
                if (System.Net.IPAddress.IsLoopback(address) || Array.IndexOf(localHost.AddressList, address) != -1)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
