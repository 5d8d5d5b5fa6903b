/*
 * Holds startup housekeeping for the core service, along with the shared static state the partial
 * class uses: executor lists, logins, lock objects and throttling values. Most routines log a
 * line, hand their work to Task.Run and return at once, so callers never wait and failures inside
 * the task are only logged as warnings. CheckUseShopInsteadOfTrigger decides whether the
 * UseShopInsteadOfTrigger mode is on, repairs or creates each Unicorn shop's Wawi shop record,
 * then removes trigger objects from every distinct Wawi database. The other routines write batch
 * files, record the highest Wawi version, run the trShop script, mark picture uploads as done and
 * rewrite stored type names once. Per-shop work in several routines holds the static Locker, so
 * these tasks take turns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Scheduler;
using Draderel.Scheduler.Attribute;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using System.IO;
using Task = System.Threading.Tasks.Task;
using TShop = Draderel.Wawi.JTL.NewTable.TShop;

namespace Draderel.Core.Service
{
    public partial class CoreService : ServiceExpander
    {
        /// <summary>
        /// Runs in the background and returns as soon as the task is queued. The work has three
        /// phases on the Unicorn and Wawi databases. First it decides whether
        /// UseShopInsteadOfTrigger is on. Then it repairs each shop's link to a Wawi shop. Finally
        /// it removes trigger objects and reports Wawi shops that no Unicorn shop owns. The last
        /// two phases run only when the mode is on and AllowShopRepair is set.
        /// </summary>
        [Stopwatch]
        private static void CheckUseShopInsteadOfTrigger()
        {
            Log.ReleaseVerbose("Check Shop Instead of Trigger");
            // This catch only sees failures to queue the task. Exceptions thrown inside the task
            // are handled by the inner catch, which logs them as warnings.
            try
            {
                Task.Run(() =>
                {
                    try
                    {
                        Log.ReleaseVerbose("Check necessary or unused triggers");
                        // The application settings are loaded once per run, and this same object
                        // is saved again if the scan below switches the flag on.
                        var appSettings = ApplicationSettings.Load();
                        var useKShop = appSettings.UseShopInsteadOfTrigger;
                        Log.ReleaseVerbose("Shop Instead of Trigger from appSettings is {0}", useKShop ? "ON" : "OFF");
                        // Stays null when the application flag was already on; phase two then
                        // loads the shop list itself.
                        List<UShop> shops = null;
                        // Shops are scanned only while the flag is off. The first active shop with
                        // a positive ShopInsteadOfTrigger id turns the flag on and saves it under
                        // the current service name, and the scan stops there.
                        if (!useKShop)
                        {
                            using (var unicorn = new DatabaseConnector(new RegistryMasterLogin {Database = UnicornLogin.Database}))
                            {
                                shops = UShop.GetShops(unicorn);
                                foreach (var shop in shops)
                                {
                                    // Locker is taken per shop, not around the whole loop, so
                                    // other routines that lock it can run between two shops.
                                    lock (Locker)
                                    {
                                        try
                                        {
                                            var settings = ShopSettings.Load(unicorn, shop);
                                            if (settings.ShopAktiv && settings.ShopInsteadOfTrigger > 0)
                                            {
                                                Log.ReleaseVerbose("Shop {0} is active and uses kShop {1}", shop, settings.ShopInsteadOfTrigger);
                                                useKShop = true;
                                                appSettings.UseShopInsteadOfTrigger = true;
                                                ApplicationSettings.Save(appSettings, CurrentServiceName);
                                                break;
                                            }
                                            Log.ReleaseVerbose("Shop {0} is inactive or uses kShop {1}", shop, settings.ShopInsteadOfTrigger);
                                        }
                                        catch (Exception e)
                                        {
                                            // A shop whose settings fail to load is skipped, and
                                            // the scan goes on with the next one.
                                            Log.Warning(e);
                                        }
                                    }
                                }
                            }
                        }
                        Log.ReleaseVerbose("Shop Instead of Trigger after check is {0}", useKShop ? "ON" : "OFF");

                        // Both exits end the task with no repair and no trigger cleanup.
                        if (!useKShop)
                            return;
                        if (!appSettings.AllowShopRepair)
                            return;
                        using (var unicorn = new DatabaseConnector(new RegistryMasterLogin { Database = UnicornLogin.Database }))
                        {
                            // When the scan above ran, its list is reused. GetShops returned every
                            // shop even if the scan broke early, so the list is complete.
                            if (shops == null)
                                shops = UShop.GetShops(unicorn);
                            // Distinct Wawi connections, kept for the cleanup phase. Repeats are
                            // dropped according to JTLAccess equality, so a Wawi shared by several
                            // shops is cleaned once.
                            var wawis = new HashSet<JTLAccess>();
                            foreach (var shop in shops)
                            {
                                lock (Locker)
                                {
                                    Log.ReleaseVerbose("Check Shop {0}", shop);
                                    // Logistican shops are left out of both the repair and the set
                                    // of Wawi databases.
                                    if (shop.IsLogistican)
                                    {
                                        Log.ReleaseVerbose("Shop {0} is logistican", shop);
                                        continue;
                                    }
                                    var settings = ShopSettings.Load(unicorn, shop);
                                    // The access is added before connecting, so a Wawi that fails
                                    // below still gets the trigger cleanup later.
                                    wawis.Add(settings.JtlAccess);
                                    try
                                    {
                                        using (var wawi = new DatabaseConnector(settings.JtlAccess))
                                        {
                                            TShop tShop = null;
                                            // A ShopInsteadOfTrigger of zero or less means no Wawi
                                            // shop is linked yet. The lookup is then skipped and
                                            // tShop stays null.
                                            if (settings.ShopInsteadOfTrigger > 0)
                                            {
                                                tShop = TShop.GetById(wawi, settings.ShopInsteadOfTrigger);
                                            }

                                            Log.ReleaseVerbose("tShop for kShop {0} is {1}null" , settings.ShopInsteadOfTrigger, tShop != null ? "NOT " : "");
                                            // Recovery step: among the Wawi's Unicorn shop
                                            // records, the one whose stored Unicorn shop id equals
                                            // this shop's Id is relinked, and all three shop ids
                                            // point to it. Example: GetById finds nothing for id
                                            // 7, Wawi shop 12 carries Unicorn id 3 and this shop
                                            // has Id 3. The ids then change from 7 to 12 and are
                                            // saved at once.
                                            if (tShop == null)
                                            {
                                                var unicornTShops = TShop.FindAllUnicornShops(wawi);
                                                if (unicornTShops != null)
                                                    foreach (var unicornTShop in unicornTShops)
                                                    {
                                                        var unicornShopId = TShop.GetUnicornShopId(unicornTShop);
                                                        // The > 0 test stops records whose stored Unicorn id
                                                        // is zero or less from matching.
                                                        if (unicornShopId > 0 && unicornShopId == shop.Id)
                                                        {
                                                            Log.ReleaseVerbose("Successfully restored tShop {0}", unicornTShop.Id);
                                                            settings.ShopInsteadOfTrigger = unicornTShop.Id;
                                                            settings.ArticleDetailsFromShop = unicornTShop.Id;
                                                            settings.OrderAsShop = unicornTShop.Id;
                                                            ShopSettings.Save(unicorn, shop, settings, CurrentServiceName);
                                                            tShop = unicornTShop;
                                                            break;
                                                        }
                                                    }
                                            }
                                            // Neither lookup found a Wawi shop, so a new one is
                                            // created. Its name is built from the marketplace
                                            // description plus whatever remains of the shop name.
                                            if (tShop == null)
                                            {
                                                var marktplatzName = shop.Marketplace.GetDescription();
                                                // Example: marketplace description Market and shop
                                                // name Market Nord give shopName Nord and kShopName
                                                // unicorn 2: Market (Nord). A shop named just Market
                                                // leaves an empty shopName and gives unicorn 2:
                                                // Market.
                                                var shopName = shop.Name.Replace(marktplatzName, String.Empty).Trim();
                                                var kShopName = "unicorn 2: " + marktplatzName;
                                                if (shopName.HasContent())
                                                    kShopName += " (" + shopName + ")";
                                                Log.ReleaseVerbose("Try Create tShop with name {0}" , kShopName);
                                                MarketplaceConnector connector = null;
                                                // The connector is optional. If creation fails, the
                                                // error is logged verbosely, OnCreate is skipped and
                                                // CreateShop receives null for the supported
                                                // languages.
                                                try
                                                {
                                                    connector = Draderel.Marketplace.MarketplaceConnectors.Create(shop);
                                                }
                                                catch (Exception e)
                                                {
                                                    Log.Verbose(e);
                                                }
                                                if (connector != null)
                                                    connector.OnCreate();
                                                // The final true argument and the shop settings go
                                                // to CreateShop together. Its result is trusted only
                                                // when it carries a positive WawiId.
                                                var wawiShop = TShop.CreateShop(wawi, kShopName, settings, shop, true, connector?.SupportedLanguages);
                                                // On success tShop becomes a bare record that
                                                // carries only the new id, which is all the queue
                                                // cleanup below reads.
                                                if (wawiShop != null && wawiShop.WawiId > 0)
                                                {
                                                    Log.ReleaseVerbose("Successfully created tShop {0}", wawiShop.WawiId);
                                                    settings.ShopInsteadOfTrigger = wawiShop.WawiId;
                                                    settings.ArticleDetailsFromShop = wawiShop.WawiId;
                                                    settings.OrderAsShop = wawiShop.WawiId;
                                                    tShop = new TShop() {Id = wawiShop.WawiId};
                                                }
                                                else
                                                {
                                                    // Without a Wawi shop, the Unicorn shop is switched
                                                    // off. A German notice for the GUI explains that the
                                                    // matching Wawi shop is missing and that the shop
                                                    // settings should be checked. The change is
                                                    // persisted by the Save call below.
                                                    var shopOffText =
                                                        $"Shop {shop.Name} (Marktplatz: {shop.Marketplace}) wurde deaktiviert,\r\n" +
                                                        "da der zugehörige Wawishop fehlt.\r\nBitte öffnen Sie die Shopeinstellungen in unicorn 2\r\nund prüfen Sie die Verbindung zum passenden Wawishop.";
                                                    Log.ReleaseVerbose(shopOffText);
                                                    settings.ShopAktiv = false;
                                                    ApplicationSettings.SetGuiNotification(shopOffText);
                                                }
                                            }
                                            // Keeps the article-detail and order shop ids equal to
                                            // ShopInsteadOfTrigger whenever it is positive,
                                            // including when the first lookup succeeded and those
                                            // ids had drifted.
                                            if (settings.ShopInsteadOfTrigger > 0)
                                            {
                                                settings.ArticleDetailsFromShop = settings.ShopInsteadOfTrigger;
                                                settings.OrderAsShop = settings.ShopInsteadOfTrigger;
                                            }
                                            // Saved on every path, so a deactivation or a changed
                                            // id is persisted even when no Wawi shop was found or
                                            // created.
                                            ShopSettings.Save(unicorn, shop, settings, CurrentServiceName);
                                            // Queue cleanup runs only for a known Wawi shop id. A
                                            // failure here is logged verbosely and does not undo
                                            // the settings already saved.
                                            if (tShop != null && tShop.Id > 0)
                                            {
                                                try
                                                {
                                                    TQueue.ClearUnusedQueueEntries(wawi, tShop.Id);
                                                }
                                                catch (Exception e)
                                                {
                                                    Log.Verbose(e);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // Any failure for one shop, such as a Wawi that cannot be
                                        // reached, is logged and the loop moves on to the next
                                        // shop.
                                        Log.Warning(e);
                                    }
                                }
                            }
                            {
                                // The bare block limits these name lists to the cleanup phase.
                                // Each trigger and view is dropped only if sysobjects has an
                                // object of that name, so repeated runs do nothing for objects
                                // that are already gone.
                                var triggers = new[] {
                                    "draderel_trArtikel" ,
                                    "draderel_trBestand" ,
                                    "draderel_trPreis" ,
                                    "draderel_trArtikelSonderpreis" ,
                                    "draderel_trSonderpreis" ,
                                    "draderel_trKategorie" ,
                                    "draderel_trKundengruppe",
                                };
                                var views = new[] {
                                    "draderel_vKategorie",
                                    "draderel_vArtikel",
                                    "draderel_vArtikelQuick"
                                };
                                // Runs once per distinct Wawi collected above, even when several
                                // Unicorn shops share it.
                                foreach (var wawiAccess in wawis)
                                {
                                    try
                                    {
                                        using (var wawi = new DatabaseConnector(wawiAccess))
                                        {
                                            foreach (var trigger in triggers)
                                            {
                                                // Each drop has its own try, so one failing object
                                                // does not stop the remaining drops.
                                                try
                                                {
                                                    wawi.Execute($"IF EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = '{trigger}') EXEC('DROP TRIGGER {trigger}')");
                                                }
                                                catch (Exception e)
                                                {
                                                    Log.Verbose(e);
                                                }
                                            }
                                            foreach (var view in views)
                                            {
                                                try
                                                {
                                                    wawi.Execute($"IF EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = '{view}') EXEC('DROP VIEW {view}')");
                                                }
                                                catch (Exception e)
                                                {
                                                    Log.Verbose(e);
                                                }
                                            }
                                            // Clears the existing-article table and the Artikel
                                            // rows of the change cache. Each statement is tried
                                            // separately, and failures are only logged verbosely.
                                            try
                                            {
                                                wawi.Execute($"TRUNCATE TABLE draderel_tExistingArtikel");
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Verbose(e);
                                            }
                                            try
                                            {
                                                wawi.Execute($"DELETE FROM draderel_tChangeCache WHERE cType = 'Artikel'");
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Verbose(e);
                                            }
                                            // Second part: look for Unicorn shop records in this
                                            // Wawi that no Unicorn shop claims.
                                            var wawishops = TShop.FindAllUnicornShops(wawi);
                                            if (wawishops == null)
                                                return;
                                            foreach (var wawishop in wawishops)
                                            {
                                                lock (Locker)
                                                {
                                                    // A Wawi shop counts as claimed if any
                                                    // non-logistican shop, from any Wawi, has null
                                                    // settings, a ShopInsteadOfTrigger of zero or less,
                                                    // or exactly this id. So a single shop without a
                                                    // linked id marks every Wawi shop as claimed, and
                                                    // nothing is reported for this Wawi.
                                                    var isActive = false;
                                                    foreach (var shop in shops)
                                                    {
                                                        if (shop.IsLogistican)
                                                            continue;
                                                        var settings = ShopSettings.Load(unicorn, shop);
                                                        if (settings == null || settings.ShopInsteadOfTrigger <= 0 || settings.ShopInsteadOfTrigger == wawishop.Id)
                                                        {
                                                            isActive = true;
                                                            break;
                                                        }
                                                    }
                                                    if (isActive)
                                                        continue;
                                                    Log.ReleaseVerbose("TShop {0} has no active UShop", wawishop.Id);
                                                    // For an unclaimed record, the stored Unicorn shop
                                                    // id tells which shop it believes it belongs to. A
                                                    // value of 0 means there is no such link, and the
                                                    // record is skipped.
                                                    var shopId = TShop.GetUnicornShopId(wawishop);
                                                    if (shopId == 0)
                                                    {
                                                        continue;
                                                    }
                                                    Log.ReleaseVerbose("TShop {0} thinks of UShop {1}", wawishop.Id, shopId);
                                                    // Both outcomes only log: either the shop is
                                                    // missing, or the shop is now linked to another Wawi
                                                    // shop id. No Wawi shop is deleted here. A found
                                                    // shop whose settings are null or still match this
                                                    // id logs nothing.
                                                    var uShop = UShop.GetShop(unicorn, shopId);
                                                    if (uShop == null)
                                                    {
                                                        Log.ReleaseVerbose("Couldnt find UShop {0}", shopId);
                                                        Log.ReleaseVerbose("unicorn is not allowed to delete a shop!");
                                                    }
                                                    else
                                                    {
                                                        var otherSettings = ShopSettings.Load(unicorn, uShop);
                                                        if (otherSettings != null && otherSettings.ShopInsteadOfTrigger != wawishop.Id)
                                                        {
                                                            Log.ReleaseVerbose("Found UShop {0}, but he has TShop {1}", shopId, otherSettings.ShopInsteadOfTrigger);
                                                            Log.ReleaseVerbose("unicorn is not allowed to delete a shop!");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // A Wawi that cannot be opened, or any error while
                                        // cleaning it, is logged, and the next Wawi is handled.
                                        Log.Warning(e);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                });
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Starts six hours before the class is first initialized.
        /// </summary>
        private static DateTime lastSetArtikelModForOtherType = DateTime.Now.AddHours(-6);

        /// <summary>
        /// Feature flags per shop. The field is volatile, so a dictionary reference replaced on one
        /// thread is seen by other threads.
        /// </summary>
        private static volatile Dictionary<UShop, Dictionary<Features, bool>> supportedFeatures =
            new Dictionary<UShop, Dictionary<Features, bool>>();

        /// <summary>
        /// Executor lists created once. Being readonly stops the field from being reassigned, but
        /// the list contents can still change.
        /// </summary>
        private static readonly List<TaskExecutor> Executors = new List<TaskExecutor>();
        private static readonly List<TaskExecutor> SyncExecutors = new List<TaskExecutor>();

        /// <summary>
        /// Login objects shared by all routines. Most routines build a RegistryMasterLogin from
        /// UnicornLogin.Database, while CreateWawiShopTrigger connects with UnicornLogin itself.
        /// </summary>
        private static readonly UnicornLogin UnicornLogin = new UnicornLogin();
        private static readonly LicenceLogin LicenceLogin = new LicenceLogin();

        /// <summary>
        /// Separate lock objects for serial and parallel add tasks, serial and parallel modify
        /// tasks, the feature table, shop settings and timers.
        /// </summary>
        private static readonly object serialAddTaskLocker = new object();
        private static readonly object parallelAddTaskLocker = new object();
        private static readonly object serialModTaskLocker = new object();
        private static readonly object parallelModTaskLocker = new object();
        private static readonly object supportedFeaturesLocker = new object();
        private static readonly object shopSettingsLocker = new object();
        private static readonly object timersLocker = new object();

        /// <summary>
        /// Initial values: 12 threads, no throttling, and the core allowed to run.
        /// </summary>
        private static int threadCount = 12;
        private static ThrottleType throttleAction = ThrottleType.Nothing;
        private static bool coreAllowedToRun = true;

        /// <summary>
        /// Locker serializes per-shop work in CheckUseShopInsteadOfTrigger and
        /// SetPictureUploadComplete. LockerWawiVersion guards the version walk in
        /// GetHighestWawiVersion.
        /// </summary>
        private static readonly object Locker = new object();
        private static readonly object LockerWawiVersion = new object();

        /// <summary>
        /// Writes the start, stop and check-update batch files synchronously, on the caller's
        /// thread. Each step has its own try, so one failed write does not stop the others, and
        /// failures are only logged verbosely.
        /// </summary>
        [Stopwatch]
        private static void CreateBatchNew()
        {
            try
            {
                ServiceUtils.CreateStartServicesBatch();
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }
            try
            {
                ServiceUtils.CreateStopServicesBatch();
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }
            try
            {
                ServiceUtils.CreateCheckUpdateBatch();
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }
        }

        /// <summary>
        /// Loads the application settings once, then hands ForEachShop a callback that reads the
        /// version of each shop's Wawi. Whenever a version exceeds the stored HighestWawiVersion,
        /// the in-memory value is raised and saved at once, so later shops compare against the new
        /// value. Example: stored 1.2, shops report 1.1, 1.4 and 1.3. Only 1.4 causes a save, and
        /// 1.4 is left stored.
        /// </summary>
        [Stopwatch]
        private static void GetHighestWawiVersion(CoreService core)
        {
            Log.ReleaseVerbose("Get highest wawi version");
            try
            {
                Task.Run(() =>
                {
                    try
                    {
                        using (var unicornDb = new DatabaseConnector(new RegistryMasterLogin { Database = UnicornLogin.Database }))
                        {
                            var settings = SettingsConnector.LoadSettings(unicornDb);
                            // Holding LockerWawiVersion for the whole walk keeps two concurrent
                            // runs of this method from interleaving their updates to the settings.
                            lock (LockerWawiVersion)
                            {
                                core.ForEachShop("CheckWawiCredentials", (DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings) =>
                                {
                                    Version dbVersion = null;
                                    try
                                    {
                                        using (var wawi = new DatabaseConnector(shopSettings.JtlAccess))
                                        {
                                            dbVersion = TVersion.GetVersion(wawi);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning(e);
                                    }
                                    // A shop whose Wawi cannot be read, or that yields no version,
                                    // is skipped without touching the settings.
                                    if (dbVersion == null)
                                        return;
                                    if (dbVersion > settings.HighestWawiVersion)
                                    {
                                        settings.HighestWawiVersion = dbVersion;
                                        ApplicationSettings.Save(settings, CurrentServiceName);
                                    }
                                });
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                });
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// In a background task, runs the trShop script against the Wawi for each distinct JTL
        /// access known to Unicorn. A failure on one database is logged as a warning, and the
        /// remaining databases continue.
        /// </summary>
        [Stopwatch]
        private static void CreateWawiShopTrigger()
        {
            Log.ReleaseVerbose("CreateWawiShopTrigger");
            try
            {
                Task.Run(() =>
                {
                    try
                    {
                        using (var unicorn = new DatabaseConnector(UnicornLogin))
                        {
                            foreach (var access in UShop.GetDistinctJtlAccesses(unicorn))
                            {
                                try
                                {
                                    using (var wawi = new DatabaseConnector(access))
                                    {
                                        wawi.Execute(Draderel.Wawi.JTL.Trigger.Wawi.trShop);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                });
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Marks picture uploads as completed in each shop's Wawi, using the shop's
        /// ArticleDetailsFromShop id cast to int. Locker is held for the whole loop, unlike the
        /// per-shop locking in CheckUseShopInsteadOfTrigger, so other Locker users wait until every
        /// shop is done.
        /// </summary>
        [Stopwatch]
        private static void SetPictureUploadComplete()
        {
            Log.ReleaseVerbose("SetPictureUploadComplete");
            try
            {
                Task.Run(() =>
                {
                    try
                    {
                        lock (Locker)
                        {
                            using (var unicorn = new DatabaseConnector(new RegistryMasterLogin {Database = UnicornLogin.Database}))
                            {
                                foreach (var shopSettings in UShop.GetAllShopSettings(unicorn))
                                {
                                    // Each shop has its own try, so an unreachable Wawi is logged
                                    // and the remaining shops are still marked.
                                    try
                                    {
                                        using (var wawi = new DatabaseConnector(shopSettings.JtlAccess))
                                        {
                                            TArtikelbildPlattform.SetUploadCompleted(wawi, (int)shopSettings.ArticleDetailsFromShop);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning(e);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                });
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// A one-time rewrite of stored type names in the two Unicorn settings tables. It is
        /// guarded by the RelocatedInterface flag in the application settings and runs as a
        /// background task.
        /// </summary>
        [Stopwatch]
        private void RelocateInterface()
        {
            Log.ReleaseVerbose("Relocate Interface");
            try
            {
                Task.Run(() =>
                {
                    try
                    {
                        // The action works on the connection DoWith passes in for the Unicorn
                        // database named by UnicornLogin.
                        Action<DatabaseConnector> action = (draderel) =>
                        {
                            try
                            {
                                var appSettings = SettingsConnector.LoadSettings(draderel);
                                // Once the flag has been saved, every later start returns here
                                // without touching the tables.
                                if (appSettings.RelocatedInterface)
                                    return;

                                try
                                {
                                    // The assembly part (", Interface") and the namespace prefix
                                    // ("Draderel.Interface.") are replaced separately. For
                                    // example, "Draderel.Interface.X, Interface" becomes
                                    // "Draderel.Common.Interface.X, Common".
                                    draderel.Execute(@"UPDATE [dbo].[tEinstellungenShop] SET [dbo].[tEinstellungenShop].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungenShop].[cValue] AS VARCHAR(MAX)),', Interface',', Common') AS TEXT) WHERE [dbo].[tEinstellungenShop].[cValue] LIKE '%, Interface%';");
                                }
                                catch (Exception e)
                                {
                                    Log.Verbose(e);
                                }
                                try
                                {
                                    // The values are cast to VARCHAR(MAX) because SQL Server's
                                    // REPLACE does not accept the TEXT type, then cast back to
                                    // TEXT. The LIKE filter limits the update to rows that still
                                    // contain the old text, so a rerun changes nothing.
                                    draderel.Execute(@"UPDATE [dbo].[tEinstellungenShop] SET [dbo].[tEinstellungenShop].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungenShop].[cValue] as VARCHAR(MAX)), 'Draderel.Interface.', 'Draderel.Common.Interface.') AS TEXT) WHERE [dbo].[tEinstellungenShop].[cValue] LIKE '%Draderel.Interface.%';");
                                }
                                catch (Exception e)
                                {
                                    Log.Verbose(e);
                                }
                                try
                                {
                                    // The same two replacements are applied to tEinstellungen.
                                    // Each statement has its own try, so one failing statement
                                    // does not block the rest.
                                    draderel.Execute(@"UPDATE [dbo].[tEinstellungen] SET [dbo].[tEinstellungen].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungen].[cValue] AS VARCHAR(MAX)),', Interface',', Common') AS TEXT) WHERE [dbo].[tEinstellungen].[cValue] LIKE '%, Interface%';");
                                }
                                catch (Exception e)
                                {
                                    Log.Verbose(e);
                                }
                                try
                                {
                                    draderel.Execute(@"UPDATE [dbo].[tEinstellungen] SET [dbo].[tEinstellungen].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungen].[cValue] AS VARCHAR(MAX)), 'Draderel.Interface.', 'Draderel.Common.Interface.') AS TEXT) WHERE [dbo].[tEinstellungen].[cValue] LIKE '%Draderel.Interface.%';");
                                }
                                catch (Exception e)
                                {
                                    Log.Verbose(e);
                                }

                                // The flag is set after all four statements have been attempted,
                                // whether or not each succeeded, and it is saved under the Core
                                // key.
                                appSettings.RelocatedInterface = true;
                                SettingsConnector.SaveSettings(draderel, "Core", appSettings);
                            }
                            catch (Exception e)
                            {
                                Log.Verbose(e);
                            }
                        };
                        // Any exception that escapes DoWith itself is logged as a warning by the
                        // catch below.
                        DatabaseConnector.DoWith(action, new RegistryMasterLogin() { Database = UnicornLogin.Database });
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                });
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }
    }
}
