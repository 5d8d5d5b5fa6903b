/*
 * Creates, removes and updates SQL objects in the unicorn database and in each wawi database
 * reached through shop settings, and also handles related housekeeping: stale temp files, an
 * hourly update-check task and per-shop values pushed into wawi. Apart from ClearOldSql, each
 * entry point hands its database or file work to Task.Run and returns at once, so callers never
 * wait for it. The try around each Task.Run only sees errors from starting the task; errors inside
 * the work are caught and logged at each step. This way one unreachable database or failing script
 * does not stop the remaining ones. Wawi databases are found through UShop and ShopSettings on the
 * unicorn connection, so the unicorn connection is always opened first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Core.Properties;
using Draderel.Scheduler;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Core.Service {
    public partial class CoreService : ServiceExpander {
        /// <summary>
        /// Runs synchronously, unlike the other members. Wawi databases are collected in a HashSet,
        /// so a database shared by several shops is cleared once, based on JTLAccess equality. The
        /// unicorn cleanup sits outside the first try, so it still runs when loading shops or
        /// clearing wawi fails.
        /// </summary>
        private static void ClearOldSql(DatabaseConnector unicorn) {
            Log.Info("Clear old wawi trigger, views, procedures, functions, ...");
            try {
                var shops = UShop.GetShops(unicorn, true);

                var jtlAccesses = new HashSet<JTLAccess>();

                foreach (var shopInfo in shops) {
                    var shopSettings = ShopSettings.Load(unicorn, shopInfo);

                    // Only shops with SyncArtikel set add their wawi database, so databases used
                    // only by other shops are left untouched.
                    if (shopSettings.SyncArtikel) {
                        jtlAccesses.Add(shopSettings.JtlAccess);
                    }
                }

                foreach (var jtlAccess in jtlAccesses) {
                    // Each access has its own try, so one failing wawi database only logs a
                    // warning and the loop moves on to the next.
                    try {
                        DatabaseConnector.DoWith(wawi => { wawi.Execute(Resources.wawiClear); }, jtlAccess);
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                }
            } catch (Exception ex) {
                Log.Warning(ex);
            }

            Log.Info("Clear old unicorn trigger, views, procedures, functions");
            try {
                unicorn.Execute(Resources.draderelClear);
            } catch (Exception ex) {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Runs CheckUnicorn and then CheckWawi for every distinct wawi database, passing
        /// excludingVersion (null by default) to both. One appSettings instance is shared by both
        /// phases, and it is saved after each one.
        /// </summary>
        public static void ExecuteUpdateQueriesAndSchedules(string excludingVersion = null) {
            try {
                Task.Run(() => {
                    try {
                        using (var unicorn = new DatabaseConnector(UnicornLogin)) {
                            try {
                                var appSettings = SettingsConnector.LoadSettings(unicorn);

                                // Supplies instance, user and password for the licence database,
                                // which is always opened under the fixed name DRADEREL.
                                var licence = new LicenceLogin();
                                try {
                                    // Reuses the unicorn database and instance, with the password
                                    // read through RegistryMasterLogin.
                                    var masterLogin = new MasterLogin {
                                        Database = UnicornLogin.Database,
                                        Instance = UnicornLogin.Instance,
                                        Password = new RegistryMasterLogin().Password
                                    };

                                    using (var master = new DatabaseConnector(masterLogin)) {
                                        var databaseLogin = new DatabaseLogin {
                                            Database = "DRADEREL",
                                            Instance = licence.Instance,
                                            User = licence.User,
                                            Password = licence.Password
                                        };

                                        // CheckUnicorn needs the master, unicorn and licence
                                        // connections together. If any of them cannot be opened,
                                        // the outer catch logs it, and settings saving and the
                                        // wawi phase still run.
                                        using (var licenceContext = new DatabaseConnector(databaseLogin)) {
                                            try {
                                                UpdateQueries.CheckUnicorn(appSettings, master, unicorn, licenceContext, excludingVersion);
                                            } catch (Exception ex) {
                                                Log.Warning(ex);
                                            }
                                        }
                                    }
                                } catch (Exception ex) {
                                    Log.Warning(ex);
                                }

                                // save queries version
                                SettingsConnector.SaveSettings(unicorn, "Core service", appSettings, false);

                                // Each distinct wawi access gets its own connection and try, so a
                                // failure in one database does not skip the others.
                                var jtlAccesses = UShop.GetDistinctJtlAccesses(unicorn, false);
                                foreach (var jtlAccess in jtlAccesses) {
                                    try {
                                        using (var wawi = new DatabaseConnector(jtlAccess)) {
                                            UpdateQueries.CheckWawi(appSettings, wawi, excludingVersion);
                                        }
                                    } catch (Exception ex) {
                                        Log.Warning(ex);
                                    }
                                }

                                // save queries version
                                SettingsConnector.SaveSettings(unicorn, "Core service", appSettings, false);
                            } catch (Exception ex) {
                                Log.Warning(ex);
                            }
                        }
                    } catch (KeyNotFoundException) {
                        Log.Error("No registry data found");
                    } catch (DatabaseException ex) {
                        Log.Error("Could not execute update queries and schedules");
                        Log.Error(ex);
                    }
                });
            } catch (Exception ex) {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Connects to the unicorn database with the registry master login. It then applies five
        /// script resources to every distinct wawi database, runs CheckUseShopInsteadOfTrigger,
        /// applies three scripts to unicorn, and finally adds or drops the draderel_trVersand
        /// trigger per wawi database. Every script has its own try and logs failures only at
        /// Verbose, so one failing script does not block the ones after it.
        /// </summary>
        private static void ExecuteSqlFile() {
            try {
                Task.Run(() => {
                    try {
                        var masterLogin = new RegistryMasterLogin {Database = UnicornLogin.Database};

                        using (var unicorn = new DatabaseConnector(masterLogin)) {
                            Log.Info("Executing trigger sql file");

                            // Scripts run in this order: procedures, functions, views, procedures,
                            // triggers. A failing connection skips all five for that database
                            // only.
                            var jtlAccesses = UShop.GetDistinctJtlAccesses(unicorn, true);
                            foreach (var jtlAccess in jtlAccesses) {
                                try {
                                    using (var wawi = new DatabaseConnector(jtlAccess)) {
                                        // create procedures
                                        try {
                                            wawi.Execute(Resources.wawi);
                                        } catch (Exception ex) {
                                            Log.Verbose(ex);
                                        }

                                        // create functions
                                        try {
                                            wawi.Execute(Resources.wawiFunction);
                                        } catch (Exception ex) {
                                            Log.Verbose(ex);
                                        }

                                        // create unicorn 2 specific views
                                        try {
                                            wawi.Execute(Resources.wawiView);
                                        } catch (Exception ex) {
                                            Log.Verbose(ex);
                                        }

                                        // create unicorn 2 specific procedures
                                        try {
                                            wawi.Execute(Resources.wawiProcedure);
                                        } catch (Exception ex) {
                                            Log.Verbose(ex);
                                        }

                                        // create unicorn 2 specific trivbgger
                                        try {
                                            wawi.Execute(Resources.wawiTrigger);
                                        } catch (Exception ex) {
                                            Log.Verbose(ex);
                                        }
                                    }
                                } catch (Exception ex) {
                                    Log.Verbose(ex);
                                }
                            }

                            // Runs after every wawi script has been attempted and before the
                            // unicorn scripts.
                            CheckUseShopInsteadOfTrigger();

                            // create unicorn 2 specific views
                            try {
                                unicorn.Execute(Resources.draderelView);
                            } catch (Exception ex) {
                                Log.Verbose(ex);
                            }

                            // create unicorn 2 specific procedures
                            try {
                                unicorn.Execute(Resources.unicornProcedure);
                            } catch (Exception ex) {
                                Log.Verbose(ex);
                            }

                            // create unicorn 2 specific trigger
                            try {
                                unicorn.Execute(Resources.draderelTrigger);
                            } catch (Exception ex) {
                                Log.Verbose(ex);
                            }

                            #region Temporary

                            try {
                                // Every wawi database used by any shop is collected here, next to
                                // the databases used by logistican shops below. Both sets decide
                                // which databases keep the Versand trigger.
                                var wawiJtlAccesses = new HashSet<JTLAccess>();
                                var shops = UShop.GetShops(unicorn, false);
                                foreach (var shopInfo in shops) {
                                    var shopSettings = ShopSettings.Load(unicorn, shopInfo);

                                    wawiJtlAccesses.Add(shopSettings.JtlAccess);
                                }

                                var logisticanJtlAccesses = new HashSet<JTLAccess>();
                                var shopsLogistican = UShop.GetLogistican(unicorn);
                                foreach (var shopLogistican in shopsLogistican) {
                                    var shopSettings = ShopSettings.Load(unicorn, shopLogistican);

                                    logisticanJtlAccesses.Add(shopSettings.JtlAccess);
                                }

                                foreach (var wawiAccess in wawiJtlAccesses) {
                                    // The match uses only Instance and Database, not full
                                    // JTLAccess equality, so entries with other credentials still
                                    // count as the same database. Example: wawi access on instance
                                    // A, database X, with no logistican entry for A/X, has its
                                    // trigger dropped and its pending Versand/Add entries deleted.
                                    if (!logisticanJtlAccesses.Any(
                                        logisticanAccess => logisticanAccess.Instance.Equals(wawiAccess.Instance) && logisticanAccess.Database.Equals(wawiAccess.Database))) {
                                        try {
                                            DatabaseConnector.DoWith(wawi => {
                                                try {
                                                    // The check looks up the name in sysobjects only, so
                                                    // running this again on a database without the
                                                    // trigger does nothing.
                                                    wawi.Execute(
                                                        "IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_trVersand') EXEC('DROP TRIGGER draderel_trVersand')");
                                                } catch (Exception ex) {
                                                    Log.Verbose(ex);
                                                }
                                                // Has its own try, so the cache entries are deleted
                                                // even when dropping the trigger failed.
                                                try {
                                                    wawi.Execute(
                                                        "DELETE FROM draderel_tChangeCache WHERE cType = 'Versand' AND cStatus = 'Add'");
                                                } catch (Exception ex) {
                                                    Log.Verbose(ex);
                                                }
                                            }, wawiAccess);
                                        } catch (Exception ex) {
                                            Log.Verbose(ex);
                                        }
                                    }
                                }

                                // The trigger is created through EXEC so that CREATE TRIGGER can
                                // sit inside the IF, since it must begin its own batch. Single
                                // quotes inside the body are doubled for that reason. An existing
                                // trigger is never altered, so changes to this body do not reach
                                // databases that already have it. On each insert into tVersand,
                                // the cursor walks the inserted rows. It queues an Add/Versand
                                // change only for rows whose cIdentCode is null or empty. Example:
                                // three rows inserted, one with cIdentCode filled, give two calls.
                                foreach (var logisticanAccess in logisticanJtlAccesses) {
                                    try {
                                        DatabaseConnector.DoWith(wawi => {
                                            try {
                                                wawi.Execute(@"IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_trVersand') EXEC('
 CREATE TRIGGER draderel_trVersand
   ON tVersand
  AFTER INSERT
  AS

   DECLARE @kPk INT
   DECLARE @cIdentCode VARCHAR(255)

   DECLARE ins1 CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kVersand, inserted.cIdentCode FROM inserted

   OPEN ins1
   
   FETCH NEXT FROM ins1 INTO @kPk, @cIdentCode

    WHILE (@@FETCH_STATUS = 0)
    BEGIN
     IF (@cIdentCode IS NULL OR @cIdentCode = '''')
     BEGIN
      EXEC draderel_spAddChangedWithRetry @cStatus = ''Add'', @cType = ''Versand'', @kWawiId = @kPk
     END
    FETCH NEXT FROM ins1 INTO @kPk, @cIdentCode
    END
   
   CLOSE ins1
   DEALLOCATE ins1');");
                                            } catch (Exception ex) {
                                                Log.Verbose(ex);
                                            }
                                        }, logisticanAccess);
                                    } catch (Exception ex) {
                                        Log.Verbose(ex);
                                    }
                                }
                            } catch (Exception ex) {
                                Log.Warning(ex);
                            }

                            #endregion
                        }
                    } catch (Exception ex) {
                        Log.Verbose(ex);
                    }
                });
            } catch (Exception ex) {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Scans a list of candidate temp folders and deletes files matching the draderel .tmp
        /// pattern that were created a day or more ago. Distinct removes exact duplicates only,
        /// with case-sensitive comparison. The trailing backslash is trimmed from GetTempPath so it
        /// can equal the TEMP variable. Unset variables give null entries, and Directory.Exists
        /// returns false for them, so they are skipped.
        /// </summary>
        private static void DeleteOldTempPictures() {
            Log.ReleaseVerbose("Delete old temp pictures");

            try {
                Task.Run(() => {
                    var tempDirs = new List<string> {
                        UnicornEnvironment.TempDirPath,
                        Path.GetTempPath().TrimEnd('\\'),
                        Environment.GetEnvironmentVariable("TEMP"),
                        Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.User),
                        Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.Process),
                        Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Local", "Temp")
                    }.Distinct().ToList();

                    // Cutoff is local time minus 24 hours. Example: run at 10:00, a file created
                    // yesterday at 09:59 is deleted and one created at 10:01 is kept.
                    var yesterday = DateTime.Now.AddDays(-1);
                    foreach (var tempDir in tempDirs) {
                        try {
                            if (!Directory.Exists(tempDir)) {
                                continue;
                            }

                            // For the application's own temp folder, access is granted; the
                            // directory is then checked again. If it is still not accessible it is
                            // skipped rather than risking failures on every file.
                            if (!tempDir.HasPermissions()) {
                                // The comparison ignores case, so a differently cased path still
                                // counts as the application's own temp folder.
                                if (string.Equals(tempDir, UnicornEnvironment.TempDirPath, StringComparison.OrdinalIgnoreCase)) {
                                    tempDir.GrandFullAccessToEveryone();
                                }
                                if (!tempDir.HasPermissions()) {
                                    continue;
                                }
                            }

                            // Only files whose names contain "draderel" and end in .tmp are
                            // touched.
                            var files = Directory.GetFiles(tempDir, "*draderel*.tmp");
                            // Each file has its own try, so a locked or vanished file only logs a
                            // warning. GetFiles searches the top folder only, not subfolders.
                            foreach (var file in files) {
                                try {
                                    if (File.GetCreationTime(file) <= yesterday) {
                                        file.DeleteIfExists();
                                    }
                                } catch (Exception ex) {
                                    Log.Warning(ex);
                                }
                            }
                        } catch (Exception ex) {
                            Log.Warning(ex);
                        }
                    }
                });
            } catch (Exception ex) {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Writes the check-update batch synchronously first; a failure is logged at Verbose and
        /// does not stop the task registration.
        /// </summary>
        private static void CreateCheckUpdatesTask() {
            Log.ReleaseVerbose("Create check updates task");

            try {
                ServiceUtils.CreateCheckUpdateBatch();
            } catch (Exception ex) {
                Log.Verbose(ex);
            }

            try {
                Task.Run(() => {
                    try {
                        var masterLogin = new RegistryMasterLogin { Database = UnicornLogin.Database };

                        using (var unicorn = new DatabaseConnector(masterLogin)) {
                            var appSettings = ApplicationSettings.Load(unicorn);
                            // Registration needs both restart credentials; without either one,
                            // nothing is scheduled.
                            if (appSettings.RestartUser.IsNullOrEmpty() || appSettings.RestartPass.IsNullOrEmpty()) {
                                return;
                            }

                            // An existing task with this name is left as it is, so changed
                            // credentials or interval are not applied to it.
                            if (TaskSchedulerUtils.TaskExists("unicorn 2 updater")) {
                                return;
                            }

                            // Schedules ServiceUtils.CheckUpdatePath to run every hour under the
                            // stored restart account.
                            TaskSchedulerUtils.SetTask(ServiceUtils.CheckUpdatePath, TimeSpan.FromHours(1), appSettings.RestartUser,
                                appSettings.RestartPass, "unicorn 2 updater", "Prüft stündlich ob es unicorn 2 Updates gibt", settingsPath: null);
                        }
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                });
            } catch (Exception ex) {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Does nothing unless UseShopInsteadOfTrigger is on in the application settings. When it
        /// is on, it writes each shop's positive ShopInsteadOfTrigger value into that shop's wawi
        /// database through TShop.SetShopGesperrt. Settings are loaded and the unicorn connection
        /// is opened outside any try inside the task, so a failure there ends the task without a
        /// log entry.
        /// </summary>
        public static void CheckShopGesperrt() {
            Log.ReleaseVerbose("Check Shop Gesperrt Status in Wawi");

            try {
                Task.Run(() => {
                    var useShopInsteadOfTrigger = ApplicationSettings.Load().UseShopInsteadOfTrigger;

                    Log.ReleaseVerbose("Shop Instead of Trigger from appSettings is {0}", useShopInsteadOfTrigger ? "ON" : "OFF");

                    if (!useShopInsteadOfTrigger) {
                        return;
                    }
                    
                    var masterLogin = new RegistryMasterLogin { Database = UnicornLogin.Database };

                    using (var unicorn = new DatabaseConnector(masterLogin)) {
                        var shops = UShop.GetShops(unicorn, true);
                        foreach (var shop in shops) {
                            try {
                                var shopSettings = ShopSettings.Load(unicorn, shop);

                                // Zero or negative values skip the shop. Example: 0 is skipped,
                                // while 5 is passed on as 5.
                                if (shopSettings.ShopInsteadOfTrigger <= 0) {
                                    continue;
                                }
                                
                                // One connection is opened per shop, even when several shops share
                                // a wawi database. Errors are logged together with the shop and
                                // the loop continues.
                                using (var wawi = new DatabaseConnector(shopSettings.JtlAccess)) {
                                    TShop.SetShopGesperrt(wawi, shopSettings.ShopInsteadOfTrigger);
                                }
                            } catch (Exception ex) {
                                Log.Warning(ex, shop);
                            }
                        }
                    }
                });
            } catch (Exception ex) {
                Log.Warning(ex);
            }
        }
    }
}
