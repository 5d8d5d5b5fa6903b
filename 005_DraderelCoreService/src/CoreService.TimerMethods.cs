/*
 * Timer callbacks of the core service that queue or run background work. The lazy sync walks the
 * shops from the database and collects pending add and modify ids for articles and variations
 * inside each shop's allowed time windows. It wraps each id in a sync task and hands the shared
 * serial or parallel task lists to their executors. The other callbacks either queue a single task
 * or loop over shops calling notification and EAN upload handlers directly. Shared state is the
 * supported-features cache and four task lists, each guarded by its own lock object.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Draderel.Addon.Benachrichtigungen;
using Draderel.Addon.Katalogdaten.unicornEAN;
using Draderel.Addon.Nachbearbeitung;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Scheduler;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Task = Draderel.Scheduler.Executor.Task;

namespace Draderel.Core.Service
{
    public partial class CoreService : ServiceExpander
    {
        #region lazy syncs

        /// <summary>
        /// For each shop it loads settings, gathers pending ids, chooses serial or parallel
        /// execution, queues add tasks and then modify tasks.
        /// </summary>
        private void LazyAddArtikels()
        {
            // Without an active licence nothing is read or queued.
            if (!LicenceActive) return;

            using (var unicorn = new DatabaseConnector(UnicornLogin))
            {
                // Application settings are loaded once and shared by every task created for every
                // shop in this run.
                var aSettings = ApplicationSettings.Load(unicorn);
                var shops = UShop.GetShops(unicorn);

                foreach (var shop in shops)
                {
                    // Checked per shop, so a stop request ends the run between shops; tasks
                    // already handed over for earlier shops stay with their executors.
                    if (awaitingStop)
                    {
                        Log.Verbose("Core service awaiting stop, aborted Add Artikel Task");
                        return;
                    }
                    var sSettings = ShopSettings.Load(unicorn, shop);

                    const string type = "Lazy sync";
                    // UseShop decides from the shop settings whether this shop takes part; a
                    // skipped shop creates no tasks.
                    if (!UseShop(type, shop.Name, sSettings)) continue;

                    #region fetch ids

                    // The same modulo value is passed to the id queries below and to every
                    // ModuloSplit built from the results.
                    var modulo = lazyShopModulo.Get(shop, 21);

                    //Hole neue / alte Artikel ids
                    var addIds = new List<long>();
                    // Add ids are gathered only while the current time lies inside
                    // AddOnlyTimeSpans; outside it the list stays empty.
                    if (TimeUtils.IsInRange(sSettings.AddOnlyTimeSpans))
                    {
                        //Artikel
                        var artikelIds = unicorn.SelectModuloIds<UArtikel>(UArtikel.Columns.ArtikelId, modulo, typeof(Artikel).Name, shop, ActionValue.Add, StatusValue.Pending, 500);
                        addIds.AddRange(artikelIds);

                        //Variationen
                        var variantenIds = unicorn.SelectModuloIds<UVariant>(UVariant.Columns.ArtikelId, modulo, typeof(VakoArtikel).Name, shop, ActionValue.Add, StatusValue.Pending, 500);
                        addIds.AddRange(variantenIds);

                        //Und mischen
                        addIds = addIds.Distinct().ToList();
                        addIds.Shuffle();
                    }
                    else Log.ReleaseVerbose("Lazy sync (add only) was suppressed for shop " + shop.Name + ", because of runtime settings");

                    //Hole geänderte Artikel ids
                    var modIds = new List<long>();
                    // Modify ids use LazyTimeSpans, independent of the add window, so a shop may
                    // get adds, modifies, both or neither in one run.
                    if (TimeUtils.IsInRange(sSettings.LazyTimeSpans))
                    {
                        //Artikel
                        var artikelIds = unicorn.SelectModuloIds<UArtikel>(UArtikel.Columns.ArtikelId, modulo, typeof(Artikel).Name, shop, ActionValue.Modify, StatusValue.Pending, 500);
                        modIds.AddRange(artikelIds);

                        //Variationen
                        var variantenIds = unicorn.SelectModuloIds<UVariant>(UVariant.Columns.ArtikelId, modulo, typeof(VakoArtikel).Name, shop, ActionValue.Modify, StatusValue.Pending, 500);
                        modIds.AddRange(variantenIds);

                        //Und mischen
                        modIds = modIds.Distinct().ToList();
                        modIds.Shuffle();
                    }
                    else Log.ReleaseVerbose("Lazy sync (mod only) was suppressed for shop " + shop.Name + ", because of runtime settings");

                    #endregion

                    // With nothing pending, the feature lookup and task creation are skipped for
                    // this shop.
                    if (addIds.Count == 0 && modIds.Count == 0) continue;


                    //Prüfverfahren / Prüfzeitraum
                    var independentEach = false;
                    try
                    {
                        // The cache is filled lazily: each shop and feature pair is asked from
                        // MarketplaceConnectors once and the answer reused on later runs, with the
                        // lock serializing access to the shared dictionary.
                        lock (supportedFeaturesLocker)
                        {
                            if (!supportedFeatures.ContainsKey(shop)) supportedFeatures.Add(shop, new Dictionary<Features, bool>());

                            if (!supportedFeatures[shop].ContainsKey(Features.OrderFetchFeature)) supportedFeatures[shop][Features.OrderFetchFeature] = MarketplaceConnectors.Supports(shop, Features.OrderFetchFeature);
                            // Shops that support order fetching are forced onto the serial lists
                            // through forceSerial below.
                            if (supportedFeatures[shop][Features.OrderFetchFeature]) independentEach = true;

                            if (!supportedFeatures[shop].ContainsKey(Features.ArticleListingFeature)) supportedFeatures[shop][Features.ArticleListingFeature] = MarketplaceConnectors.Supports(shop, Features.ArticleListingFeature);
                            if (supportedFeatures[shop][Features.ArticleListingFeature])
                            {
                                //Dieser Shop verwendet aggregierte Artikelstammdaten, deshalb soll der Aggregator nur zu bestimmten Zeitpunkten arbeiten
                                var now = DateTime.Now;
                                // Example: at 14:07 the minute is odd, so this shop is skipped for
                                // the run; at 14:08 it proceeds. The continue leaves the lock and
                                // moves on to the next shop.
                                if (now.Minute % 2 != 0)
                                {
                                    Log.ReleaseVerbose("Lazy sync was suppressed for shop " + shop.Name + ", because it features article aggregation and this minute is odd");
                                    continue;
                                }
                            }
                        }

                    }
                    catch (Exception e) { Log.Warning(e); }
                    // If the feature lookup throws, the warning is logged and independentEach
                    // keeps whatever value it had reached, so the odd-minute skip is not applied
                    // and the shop setting alone may decide.
                    var forceSerial = sSettings.ForceSerial || independentEach;

                    //Und Tasks erstellen ...
                    #region selections and tasks creation

                    modulo = lazyShopModulo.Get(shop, 21);
                    foreach (var addId in addIds)
                    {
                        // Each id is paired with the modulo in a ModuloSplit and gets its own
                        // TaskSyncArtikel.
                        var split = new ModuloSplit(modulo, (int)addId);

                        var task = new TaskSyncArtikel(SyncType.Add, shop, sSettings, aSettings, split);
                        if (forceSerial)
                        {
                            // Contains is checked under the list's lock, so a task the list
                            // considers equal to one already waiting is not added again.
                            lock (serialAddTaskLocker) { if (!serialAddTasks.Contains(task)) serialAddTasks.Add(task); }
                        }
                        else
                        {
                            lock (parallelAddTaskLocker) { if (!parallelAddTasks.Contains(task)) parallelAddTasks.Add(task); }
                        }
                    }

                    // The count covers every task in the shared list, not only those added for
                    // this shop.
                    var serialCount = serialAddTasks.Count;
                    if (serialCount > 0)
                    {
                        Log.Verbose($"Found {serialCount} tasks for lazy add serial");
                        DoTasksToExecutor(serialAddTasks, executorAddSerial);
                    }

                    var parallelCount = parallelAddTasks.Count;
                    if (parallelCount > 0)
                    {
                        Log.Verbose($"Found {parallelCount} tasks for lazy add parallel");
                        DoTasksToExecutor(parallelAddTasks, executorAddParallel);
                    }

                    #endregion

                    // Modify tasks follow the add tasks of the same shop with the same serial or
                    // parallel choice, but use separate lists and the Set executors.
                    foreach (var modId in modIds)
                    {
                        var split = new ModuloSplit(modulo, (int)modId);

                        var task = new TaskSyncArtikel(SyncType.Modify, shop, sSettings, aSettings, split);
                        if (forceSerial)
                        {
                            lock (serialModTaskLocker) { if (!serialModTasks.Contains(task)) serialModTasks.Add(task); }
                        }
                        else
                        {
                            lock (parallelModTaskLocker) { if (!parallelModTasks.Contains(task)) parallelModTasks.Add(task); }
                        }
                    }

                    var modSCount = serialModTasks.Count;
                    if (modSCount > 0)
                    {
                        Log.Verbose($"Found {modSCount} tasks for lazy mod serial");
                        DoTasksToExecutor(serialModTasks, executorSetSerial);
                    }

                    var modPCount = parallelModTasks.Count;
                    if (modPCount > 0)
                    {
                        Log.Verbose($"Found {modPCount} tasks for lazy mod parallel");
                        DoTasksToExecutor(parallelModTasks, executorSetParallel);
                    }
                }
            }
        }

        /// <summary>
        /// Queues one status detection task per tick; the task is built without shop or settings.
        /// </summary>
        private void LazyDetectStatus()
        {
            if (!LicenceActive) return;
            executorDetectStatus.AddTask(new TaskDetectStatus());
        }

        private void LazyUploadEan()
        {
            if (!LicenceActive) return;
            // Queues a single EAN upload task; the per-shop upload in TimeSyncUploadEan runs
            // directly instead.
            executorUploadEan.AddTask(new TaskUploadEan());
        }

        private void LazyUploadReport()
        {
            if (!LicenceActive) return;
            // Queues a single report task when the licence is active.
            executorUploadReport.AddTask(new TaskSendReport());
        }

        #endregion

        #region delayed syncs

        /// <summary>
        /// Only the stop flag is checked, not the licence, so licence checks keep being queued even
        /// while the licence is inactive.
        /// </summary>
        private void DelayedUpdateVersion()
        {
            if (awaitingStop) return;
            try
            {
                executorParallel.AddTask(new TaskCheckLicence(this));
            }
            catch (Exception e)
            {
                // Queueing errors are logged and swallowed so the timer keeps firing.
                Log.Error("Error on adding task to TaskExecutor");
                Log.Error(e);
            }
        }

        #endregion

        #region on time syncs

        private void TimeSyncSendAutoBackup()
        {
            if (!LicenceActive) return;
            try
            {
                using (var unicorn = new DatabaseConnector(UnicornLogin))
                {
                    //Daten holen
                    var settings = SettingsConnector.LoadSettings(unicorn);
                    // With auto backup turned off, the method returns before reading the interval.
                    if (!settings.AutoBackupAktiv) return;

                    var interval = (int)settings.AutoBackupInterval;
                    // Example: interval 24 and last backup yesterday at 08:00 give a due time of
                    // today 08:00; at 09:00 that lies in the past and a backup is queued, at 07:00
                    // nothing happens.
                    var needs = settings.LastAutoBackup.AddHours(interval) < DateTime.Now;

                    if (!needs) return;
                    // Unlike the other calls, this AddTask overload also receives the open
                    // connection.
                    executorParallel.AddTask(unicorn, new TaskBackup());
                }
            }
            catch (KeyNotFoundException)
            {
                // A KeyNotFoundException is reported as missing registry data; any other error is
                // logged without rethrowing.
                Log.Error("No registry data found");
            }
            catch (Exception e)
            {
                Log.Error("Error on adding task to TaskExecutor");
                Log.Error(e);
            }
        }

        private void TimeSyncDetectGhosts()
        {
            if (!LicenceActive) return;

            try
            {
                // Queued as one task on the parallel executor; only the licence gate applies.
                executorParallel.AddTask(new TaskDetectGhosts());
            }
            catch (KeyNotFoundException)
            {
                Log.Error("No registry data found");
            }
            catch (Exception e)
            {
                Log.Error("Error on adding task to TaskExecutor");
                Log.Error(e);
            }
        }

        /// <summary>
        /// Sends notifications directly on the timer thread, one shop after another, instead of
        /// through an executor.
        /// </summary>
        private void TimeSyncSendNotifications()
        {
            if (!LicenceActive) return;

            try
            {
                using (var dbCon = new DatabaseConnector(UnicornLogin))
                {
                    var unicornShops = UShop.GetShops(dbCon);

                    foreach (var shop in unicornShops)
                    {
                        // A failure for one shop is logged as a warning and the loop continues
                        // with the next shop.
                        try { Benachrichtigung.SendNotifications(shop); }
                        catch (Exception e) { Log.Warning(e); }
                    }
                }
            }
            catch (KeyNotFoundException)
            {
                Log.Error("No registry data found");
            }
            catch (Exception e)
            {
                Log.Error("Error on adding task to TaskExecutor");
                Log.Error(e);
            }
        }

        private void TimeSyncUploadEan()
        {
            if (!LicenceActive) return;

            try
            {
                using (var dbCon = new DatabaseConnector(UnicornLogin))
                {
                    var unicornShops = UShop.GetShops(dbCon);

                    foreach (var shop in unicornShops)
                    {
                        // A new EanPortalUploader is built for each shop and its Handle runs
                        // synchronously here, with errors contained per shop as in the
                        // notification loop.
                        try { new EanPortalUploader(shop).Handle(); }
                        catch (Exception e) { Log.Warning(e); }
                    }
                }
            }
            catch (KeyNotFoundException)
            {
                Log.Error("No registry data found");
            }
            catch (Exception e)
            {
                Log.Error("Error on adding task to TaskExecutor");
                Log.Error(e);
            }
        }

        #endregion
    }
}
