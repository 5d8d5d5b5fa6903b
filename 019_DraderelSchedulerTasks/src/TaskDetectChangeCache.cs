/*
 * Detects pending changes in the Wawi databases and turns them into per-shop upload actions stored
 * through the Unicorn connection, returning how many checks it made. DoWork first loads each
 * active, unsuppressed shop's settings and marketplace connector and caches its article limit and
 * current uploaded count in dictionaries keyed by shop id. If UseShopInsteadOfTrigger is set, it
 * then walks each shop's quick and full article queues and its category queue, marking handled
 * entries finished in batches of 100. Afterwards it groups shops by Wawi access and reads each
 * change view once per database for all shops in the group, deleting processed rows in batches.
 * Every pass shares the count dictionaries, so each Add moves that shop toward its limit for the
 * rest of the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Wawi.JTL.Views;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// A scheduler task whose work is done in DoWork; the two flags set in the constructor choose
    /// how much of the queues is scanned.
    /// </summary>
    public class TaskDetectChangeCache : Task
    {
        private const string CurrentTaskName = nameof(TaskDetectChangeCache);
        /// <summary>
        /// When true, only the quick queues are read: the reschedule of empty shops, the full
        /// article queues, both category passes and the customer-group pass are skipped.
        /// </summary>
        private readonly bool _onlyQuickChanges;
        /// <summary>
        /// Gates only the category pass of the shop-entry path; the category pass over VKategorie
        /// depends on _onlyQuickChanges alone.
        /// </summary>
        private readonly bool _kategorieChanges;

        /// <summary>
        /// TaskIdentifierName encodes both flags, so each flag combination gets its own identifier;
        /// for example (true, false) gives
        /// "TaskDetectChangeCache.OnlyQuickChanges=True.KategorieChanges=False".
        /// </summary>
        public TaskDetectChangeCache(bool onlyQuickChanges, bool kategorieChanges)
        {
            _onlyQuickChanges = onlyQuickChanges;
            _kategorieChanges = kategorieChanges;
            TaskIdentifierName
                = nameof(TaskDetectChangeCache) + ".OnlyQuickChanges=" + (_onlyQuickChanges ? "True" : "False") + ".KategorieChanges=" + (_kategorieChanges ? "True" : "False");
        }

        /// <summary>
        /// Returns the number of checks that finished without throwing: one per article and shop in
        /// the article passes, one per category and shop in the category passes, and one per
        /// customer group and shop whether or not that group matched. Exceptions in the
        /// shop-caching loop are not caught and end the whole run; later failures are logged and
        /// the run goes on.
        /// </summary>
        protected override int DoWork()
        {
            int count = 0;

            // The Unicorn connection stays open for the whole run and is disposed by the using
            // block; every pass below reads and writes through it.
            using (var unicorn = new DatabaseConnector(UnicornLogin))
            {
                // Load Settings
                var applicationSettings = ApplicationSettings.Load(unicorn);

                // Called once, before any shop is loaded, against the Unicorn database only.
                UArtikel.CheckSonderPreisDatum(unicorn);

                var shops = UShop.GetShops(unicorn);
                // The list is shuffled before the caching loop, and all later passes iterate this
                // same list.
                shops.Shuffle();

                //Cache all shops and max counts
                var maxCounts = new Dictionary<long, long>();
                // Both count dictionaries are keyed by shop id and filled in the same iteration as
                // the connector. The current count starts from the uploaded count read from
                // Unicorn and is then raised locally on each Add result, so the limit check sees
                // this run's additions without rereading the database.
                var currentCounts = new Dictionary<long, long>();

                // Only shops that passed the active and suppression checks get entries here and in
                // shopsConnectors, so later lookups in these dictionaries double as that filter.
                var shopsSettings = new Dictionary<long, ShopSettings>();
                var shopsConnectors = new Dictionary<long, MarketplaceConnector>();

                // This loop has no try block: a failure loading settings or creating a connector
                // for any shop ends DoWork with the exception.
                foreach (var shop in shops)
                {
                    var shopSettings = ShopSettings.Load(unicorn, shop);
                    if (!shopSettings.ShopAktiv) continue;
                    // A shop whose ShopSuppressUntil lies after the current local time is left out
                    // of the whole run; a value at or before now lets it through.
                    if (shopSettings.ShopSuppressUntil > DateTime.Now) continue;

                    long shopId = shop.Id;

                    // Load Marketplace
                    var connector = MarketplaceConnectors.Create(shop);
                    // The connector is set up with OnCreate and CheckUploadedArticleCount before
                    // MaxArticleOnMarketplace is read from it.
                    connector.OnCreate();

                    connector.CheckUploadedArticleCount();
                    shopsConnectors.Add(shopId, connector);

                    // The ContainsKey guards keep the first value seen for a shop id.
                    if (!maxCounts.ContainsKey(shopId)) maxCounts.Add(shopId, connector.MaxArticleOnMarketplace);

                    // Example: with a limit of 500 and 498 uploaded, two Add results bring the
                    // count to 500, after which maxReached is true for every further check of that
                    // shop in this run.
                    if (!currentCounts.ContainsKey(shopId)) currentCounts.Add(shopId, UArtikel.GetCountUploaded(shop));

                    shopsSettings.Add(shop.Id, shopSettings);
                }

                //Check shops for ShopInsteadOfTrigger
                if (applicationSettings.UseShopInsteadOfTrigger)
                {
                    foreach (var shop in shops)
                    {
                        var shopId = shop.Id;
                        // Shops left out of the caching loop have no connector and are passed over
                        // here.
                        var connector = shopsConnectors.Get(shopId);
                        if (connector == null) continue;

                        var settings = shopsSettings.Get(shopId);
                        // A shop needs both a connector and active settings to be processed.
                        if (settings == null || !settings.ShopAktiv) continue;

                        // Any exception not caught further in stops the remaining passes for this
                        // shop only; it is logged as a warning and the next shop is processed.
                        try
                        {
                            // Check actions
                            var wShop = new WawiShop(settings.ShopInsteadOfTrigger);

                            // A shop can emulate variants if its connector supports Vakos, or
                            // supports PseudoVariant while the shop settings force emulated Vakos;
                            // toEmulate below is true only for Vako articles in such shops.
                            bool shopSupportsVariantEmulationen = connector.Supports(Features.Vakos) || (connector.Supports(Features.PseudoVariant) && settings.ForceEmulatedVakos);
                            var supportedFeatures = connector.SupportedFeatures;

                            // The article passes run only for shops with SyncArtikel; the category
                            // pass below has its own condition.
                            if (settings.SyncArtikel)
                            {
                                // Each pass opens its own connection to the shop's Wawi database
                                // and closes it at the end of the using block.
                                using (var wawi = new DatabaseConnector(settings.JtlAccess))
                                {
                                    if (!_onlyQuickChanges)
                                    {
                                        // When the shop has no articles in Unicorn at all, every
                                        // article of the shop is rescheduled in the Wawi, tagged
                                        // with this method's name; quick-only runs never do this.
                                        if (UArtikel.GetCountAll(unicorn, shop) == 0)
                                        {
                                            TArtikelShop.ReSheduleShopAllArtikel(wawi, wShop.WawiId, $"{nameof(TaskDetectChangeCache)}.{nameof(DoWork)}()");
                                        }
                                    }

                                    // Failures here are logged as warnings and do not stop the
                                    // article passes.
                                    if (settings.RemoveShopFromFather)
                                    {
                                        try
                                        {
                                            Unicorn.RemoveShopFromFather(wawi, wShop.WawiId);
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Warning(e);
                                        }
                                    }

                                    bool onlyMissingUploadAndOut = false;
                                    // For shops on this marketplace the quick entries are not
                                    // checked, yet they are still collected below and marked
                                    // finished.
                                    if (shop.Marketplace == Marketplaces.Hitmeister) onlyMissingUploadAndOut = true;

                                    // Wawi ids of handled entries, passed to SetFinish in groups
                                    // of 100.
                                    var unsetables = new List<long>();

                                    // Each element pairs an article with the action recorded for
                                    // it in the quick queue of this Wawi shop.
                                    foreach (var actionElement in TArtikelShop.GetQuick(wawi, wShop.WawiId))
                                    {
                                        var artikel = actionElement.Key;
                                        var action = actionElement.Value;

                                        //MissingArtikel is much faster
                                        if (!onlyMissingUploadAndOut)
                                        {
                                            try
                                            {
                                                // Both dictionaries hold a key for every shop with a
                                                // connector, so these indexers find their entry.
                                                bool maxReached = currentCounts[shopId] >= maxCounts[shopId];
                                                bool toEmulate = artikel.IsVako && shopSupportsVariantEmulationen;
                                                // The quick and lazy calls differ only in the ninth
                                                // argument, true here, and in the log label.
                                                var result = UArtikel.CheckAction(unicorn, shop, artikel, maxReached, action, true, toEmulate, supportedFeatures, true, null, "TaskDetectChanges (at article changes (quick))");
                                                // Only an Add result counts against the limit; other
                                                // results leave currentCounts unchanged.
                                                if (result == ActionValue.Add)
                                                {
                                                    currentCounts[shopId]++;
                                                }

                                                // Counted only when CheckAction returned without
                                                // throwing.
                                                count++;
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Error("Could not check {0} for missing artikel", shop, artikel);
                                                Log.Error(e);
                                            }
                                        }

                                        // This block runs even when the check above failed, so an
                                        // entry whose check threw is still marked finished.
                                        try
                                        {
                                            // An id is only found here while its batch is unsent;
                                            // after a flush the same id can be collected again.
                                            if (!unsetables.Contains(artikel.WawiId))
                                            {
                                                unsetables.Add(artikel.WawiId);
                                                // Example: 250 distinct entries give flushes after
                                                // the 100th and 200th, and the remaining 50 are
                                                // finished after the loop.
                                                if (unsetables.Count >= 100)
                                                {
                                                    TArtikelShop.SetFinish(wawi, unsetables, wShop);
                                                    unsetables.Clear();
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Warning(e);
                                        }
                                    }

                                    // Sends the partial last batch; without this call after the
                                    // loop those entries would never reach SetFinish.
                                    TArtikelShop.SetFinish(wawi, unsetables, wShop);
                                    unsetables.Clear();

                                    if (!_onlyQuickChanges)
                                    {
                                        unsetables.Clear();
                                        // The full queue is read only in full runs, after the
                                        // quick queue has been finished.
                                        foreach (var actionElement in TArtikelShop.GetFull(wawi, wShop.WawiId))
                                        {
                                            var artikel = actionElement.Key;
                                            var action = actionElement.Value;
                                            try
                                            {
                                                bool maxReached = currentCounts[shopId] >= maxCounts[shopId];
                                                bool toEmulate = artikel.IsVako && shopSupportsVariantEmulationen;
                                                var result = UArtikel.CheckAction(unicorn, shop, artikel, maxReached, action, true, toEmulate, supportedFeatures, false, null, "TaskDetectChangeCache (at article changes (lazy))");
                                                if (result == ActionValue.Add)
                                                {
                                                    // Failures while building the variant are logged as
                                                    // warnings and do not undo the Add; the count below
                                                    // is still raised.
                                                    try
                                                    {
                                                        // When a Vako article with a parent is added to a
                                                        // shop that cannot emulate variants, a variant
                                                        // record is built from the pair, its properties are
                                                        // filled from the Wawi, it takes the Add action and
                                                        // is saved in Unicorn with status Scheduled.
                                                        if (artikel.IsVako && artikel.Parent != null
                                                                                   && !shopSupportsVariantEmulationen)
                                                        {
                                                            var variante = VakoArtikel.GetVakoFromArtikel(artikel, artikel.Parent);
                                                            if (variante != null)
                                                            {
                                                                JtlConnector.FillEigenschaften(wawi, unicorn, shop, settings, variante);
                                                                variante.Action      = result;
                                                                UVariant.SaveStatus(unicorn, shop, variante, StatusValue.Scheduled);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        Log.Warning(e);
                                                    }

                                                    currentCounts[shopId]++;
                                                }

                                                count++;
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Error("Could not check {0} for missing artikel", shop);
                                                Log.Error(e);
                                            }

                                            try
                                            {
                                                if (!unsetables.Contains(artikel.WawiId))
                                                {
                                                    unsetables.Add(artikel.WawiId);
                                                    if (unsetables.Count >= 100)
                                                    {
                                                        TArtikelShop.SetFinish(wawi, unsetables, wShop);
                                                        unsetables = new List<long>();
                                                    }
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Warning(e);
                                            }
                                        }

                                        // Sends the last partial batch of the full queue.
                                        TArtikelShop.SetFinish(wawi, unsetables, wShop);
                                        unsetables.Clear();
                                    }
                                }
                            }

                            // The category pass needs a full run, the category flag and
                            // SyncKategorien on the shop; it runs even when SyncArtikel is off.
                            if (!_onlyQuickChanges
                             && _kategorieChanges
                             && settings.SyncKategorien)
                            {
                                using (var wawi = new DatabaseConnector(settings.JtlAccess))
                                {
                                    var unsetables = new List<long>();

                                    // Each element pairs a category with its action from the full
                                    // category queue.
                                    foreach (var actionElement in TKategorieShop.GetFull(wawi, wShop.WawiId))
                                    {
                                        var kategorie = actionElement.Key;
                                        var action = actionElement.Value;
                                        try
                                        {
                                            // The category's action is applied to the articles of
                                            // every node in the tree returned for it, not only to
                                            // the category itself.
                                            TKategorie.GetChildrenTree(wawi, unicorn, shop, kategorie, settings).Visit(kat =>
                                            {
                                                foreach (var artikel in TKategorie.GetArtikel(wawi, unicorn, shop, kat))
                                                {
                                                    try
                                                    {
                                                        // Articles not yet in Unicorn for this shop are
                                                        // skipped, so a category change only updates
                                                        // articles already stored there.
                                                        if (UArtikel.GetFromWawiId(unicorn, shop, artikel) == null) continue;

                                                        bool maxReached = currentCounts[shopId] >= maxCounts[shopId];
                                                        bool toEmulate = artikel.IsVako && shopSupportsVariantEmulationen;
                                                        var result = UArtikel.CheckAction(unicorn, shop, artikel, maxReached, action, true, toEmulate, supportedFeatures, true, null, "TaskDetectChangeCache (at kategorie changes)");
                                                        if (result == ActionValue.Add)
                                                        {
                                                            currentCounts[shopId]++;
                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // A failing article is logged and the rest of the
                                                        // tree continues.
                                                        Log.Warning(e);
                                                    }
                                                }
                                            });

                                            // Counts once per category, however many articles the
                                            // tree held.
                                            count++;
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Error("Could not check {0} for missing artikel", shop);
                                            Log.Error(e);
                                        }

                                        try
                                        {
                                            // Category ids are batched the same way as article
                                            // ids, 100 per SetFinish call.
                                            if (!unsetables.Contains(kategorie.WawiId))
                                            {
                                                unsetables.Add(kategorie.WawiId);
                                                if (unsetables.Count >= 100)
                                                {
                                                    TKategorieShop.SetFinish(wawi, unsetables, wShop);
                                                    unsetables.Clear();
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Warning(e);
                                        }
                                    }

                                    // Sends the last partial batch of categories.
                                    TKategorieShop.SetFinish(wawi, unsetables, wShop);
                                    unsetables.Clear();
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                }

                //Get all connectable shops of each JtlServer
                var jtlConnectables = new Dictionary<JTLAccess, List<long>>();
                // Only active shops with SyncArtikel are grouped; grouping lets shops that share a
                // JTLAccess reuse one Wawi connection and one read of each view below.
                foreach (var pair in shopsSettings)
                {
                    long shopId = pair.Key;
                    var settings = pair.Value;
                    if (!settings.ShopAktiv) continue;
                    if (!settings.SyncArtikel) continue;

                    if (jtlConnectables.ContainsKey(settings.JtlAccess))
                    {
                        // Contains keeps a shop id from being listed twice for the same access.
                        if (!jtlConnectables[settings.JtlAccess].Contains(shopId))
                        {
                            jtlConnectables[settings.JtlAccess].Add(shopId);
                        }
                    }
                    else
                    {
                        // The first shop seen for an access creates the entry for that access.
                        jtlConnectables.Add(settings.JtlAccess, shopId);
                    }
                }

                //Check shops
                foreach (var shopConnectables in jtlConnectables)
                {
                    // An exception that escapes the inner blocks ends the work for this access
                    // group only and is logged with the access key.
                    try
                    {
                        using (var wawi = new DatabaseConnector(shopConnectables.Key))
                        {
                            // The change views are read only when UseShopInsteadOfTrigger is
                            // false; when it is set, the shop-entry passes above have done this
                            // work and only the customer-group pass runs for the group.
                            if (!applicationSettings.UseShopInsteadOfTrigger)
                            {
                                // Collects Wawi ids of processed rows, which VChangeCache.Delete
                                // removes in batches of 100.
                                var unsetables = new List<long>();

                                //Parse Articles
                                foreach (var actionElement in VArtikelQuick.GetAll(wawi))
                                {
                                    // Each change row is read once and checked for every shop of
                                    // the group, and the row is collected for deletion only after
                                    // all shops have seen it.
                                    var artikel = actionElement.Key;
                                    var action = actionElement.Value;

                                    foreach (long shopId in shopConnectables.Value)
                                    {
                                        //CacheFlush for article
                                        try
                                        {
                                            // Groups are built from shopsSettings, whose shops all
                                            // got a connector in the same iteration, so these
                                            // lookups find both entries; a miss would skip the
                                            // shop rather than throw.
                                            if (!shopsConnectors.TryGetValue(shopId, out var connector)) continue;
                                            if (!shopsSettings.TryGetValue(shopId, out var settings)) continue;

                                            // First finds the shop because every grouped id came
                                            // from a shop in this list.
                                            var shop = shops.First(x => x.Id == shopId);

                                            // The emulation rule matches the shop-entry path and
                                            // is evaluated per shop because shops in one group can
                                            // differ.
                                            bool shopSupportsVariantEmulationen = connector.Supports(Features.Vakos) || (connector.Supports(Features.PseudoVariant) && settings.ForceEmulatedVakos);
                                            var supportedFeatures = connector.SupportedFeatures;

                                            bool maxReached = currentCounts[shopId] >= maxCounts[shopId];
                                            bool toEmulate = artikel.IsVako && shopSupportsVariantEmulationen;
                                            // This path passes false as the sixth argument, where
                                            // the shop-entry path passes true.
                                            var result = UArtikel.CheckAction(unicorn, shop, artikel, maxReached, action, false, toEmulate, supportedFeatures, true, null, "TaskDetectChangeCache (at article changes (quick))");
                                            if (result == ActionValue.Add)
                                            {
                                                currentCounts[shopId] += 1;
                                            }

                                            count++;
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Error("Could not check {0} for missing artikel", shopId);
                                            Log.Error(e);
                                        }
                                    }

                                    // Runs once per row after all shops, even if their checks
                                    // failed, so the row is deleted either way.
                                    try
                                    {
                                        if (!unsetables.Contains(artikel.WawiId))
                                        {
                                            unsetables.Add(artikel.WawiId);
                                            if (unsetables.Count >= 100)
                                            {
                                                VChangeCache.Delete(wawi, unsetables);
                                                unsetables = new List<long>();
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning(e);
                                    }
                                }

                                // Deletes the last partial batch of quick rows before the full
                                // views are read.
                                VChangeCache.Delete(wawi, unsetables);


                                if (!_onlyQuickChanges)
                                {
                                    // A fresh list starts the full article pass.
                                    unsetables = new List<long>();
                                    // The full article view is handled like the quick one, with
                                    // false as the ninth argument and the lazy label.
                                    foreach (var actionElement in VArtikel.GetAll(wawi))
                                    {
                                        var artikel = actionElement.Key;
                                        var action = actionElement.Value;

                                        foreach (long shopId in shopConnectables.Value)
                                        {
                                            //CacheFlush for article
                                            try
                                            {
                                                if (!shopsConnectors.TryGetValue(shopId, out var connector)) continue;
                                                if (!shopsSettings.TryGetValue(shopId, out var settings)) continue;

                                                var shop = shops.First(x => x.Id == shopId);

                                                bool shopSupportsVariantEmulationen = connector.Supports(Features.Vakos) || (connector.Supports(Features.PseudoVariant) && settings.ForceEmulatedVakos);
                                                var supportedFeatures = connector.SupportedFeatures;

                                                bool maxReached = currentCounts[shopId] >= maxCounts[shopId];
                                                bool toEmulate = artikel.IsVako && shopSupportsVariantEmulationen;
                                                var result = UArtikel.CheckAction(unicorn, shop, artikel, maxReached, action, false, toEmulate, supportedFeatures, false, null, "TaskDetectChangeCache (at article changes (lazy))");
                                                if (result == ActionValue.Add)
                                                {
                                                    currentCounts[shopId] += 1;
                                                }

                                                count++;
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Error("Could not check {0} for missing artikel", shopId);
                                                Log.Error(e);
                                            }
                                        }

                                        try
                                        {
                                            if (!unsetables.Contains(artikel.WawiId))
                                            {
                                                unsetables.Add(artikel.WawiId);
                                                if (unsetables.Count >= 100)
                                                {
                                                    VChangeCache.Delete(wawi, unsetables);
                                                    unsetables = new List<long>();
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Warning(e);
                                        }
                                    }

                                    VChangeCache.Delete(wawi, unsetables);

                                    // Category rows from the Wawi are checked per shop against
                                    // every node of the category's tree, using the category's
                                    // action.
                                    foreach (var actionElement in VKategorie.GetAll(wawi))
                                    {
                                        var kategorie = actionElement.Key;
                                        var action = actionElement.Value;
                                        foreach (long shopId in shopConnectables.Value)
                                        {
                                            //CacheFlush for article
                                            try
                                            {
                                                if (!shopsConnectors.TryGetValue(shopId, out var connector)) continue;
                                                if (!shopsSettings.TryGetValue(shopId, out var settings)) continue;

                                                var shop = shops.First(x => x.Id == shopId);
                                                bool shopSupportsVariantEmulationen = connector.Supports(Features.Vakos) || (connector.Supports(Features.PseudoVariant) && settings.ForceEmulatedVakos);
                                                var supportedFeatures = connector.SupportedFeatures;

                                                // There is no try around single articles here, so
                                                // one failing article ends the tree for this shop
                                                // and is logged by the catch below; the other shops
                                                // still run.
                                                TKategorie.GetChildrenTree(wawi, unicorn, shop, kategorie, settings).Visit(kat =>
                                                {
                                                    foreach (var artikel in TKategorie.GetArtikel(wawi, unicorn, shop, kat))
                                                    {
                                                        bool maxReached = currentCounts[shopId] >= maxCounts[shopId];
                                                        bool toEmulate = artikel.IsVako && shopSupportsVariantEmulationen;
                                                        var result = UArtikel.CheckAction(unicorn, shop, artikel, maxReached, action, false, toEmulate, supportedFeatures, true, null, "TaskDetectChangeCache (at kategorie changes)");
                                                        if (result == ActionValue.Add)
                                                        {
                                                            currentCounts[shopId] += 1;
                                                        }
                                                    }
                                                });

                                                // Counts once per category and shop.
                                                count++;
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Error("Could not check {0} for missing artikel", shopId);
                                                Log.Error(e);
                                            }
                                        }

                                        try
                                        {
                                            // The row is keyed by the category's Wawi id.
                                            if (!unsetables.Contains(actionElement.Key.WawiId))
                                            {
                                                unsetables.Add(actionElement.Key.WawiId);
                                                if (unsetables.Count >= 100)
                                                {
                                                    VChangeCache.Delete(wawi, unsetables);
                                                    unsetables = new List<long>();
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Warning(e);
                                        }
                                    }

                                    // Deletes the last partial batch of the full article and
                                    // category rows.
                                    VChangeCache.Delete(wawi, unsetables);
                                }
                            }

                            // The customer-group pass sits outside the UseShopInsteadOfTrigger
                            // check, so it runs in both modes unless only quick changes are
                            // wanted.
                            var unsetablesKundengruppe = new List<long>();

                            if (!_onlyQuickChanges)
                            {
                                unsetablesKundengruppe = new List<long>();
                                foreach (var actionElement in VKundengruppe.GetAll(wawi))
                                {
                                    var kundengruppe = actionElement.Key;
                                    var action = actionElement.Value;

                                    foreach (long shopId in shopConnectables.Value)
                                    {
                                        //CacheFlush for article
                                        try
                                        {
                                            if (!shopsConnectors.TryGetValue(shopId, out var connector)) continue;
                                            if (!shopsSettings.TryGetValue(shopId, out var settings)) continue;

                                            var shop = shops.First(x => x.Id == shopId);
                                            bool shopSupportsVariantEmulationen = connector.Supports(Features.Vakos) || (connector.Supports(Features.PseudoVariant) && settings.ForceEmulatedVakos);
                                            var supportedFeatures = connector.SupportedFeatures;

                                            // Only shops whose price comes from this customer
                                            // group react: all their Unicorn articles are
                                            // rechecked with the group's action, while other shops
                                            // just add to the count.
                                            if (settings.PreisAusKundengruppe == kundengruppe.WawiId)
                                            {
                                                // The callback converts every article ForAll yields
                                                // with ToArtikel(null) and then applies the same
                                                // limit and emulation checks as the other passes.
                                                UArtikel.ForAll(unicorn, shop, uArtikel =>
                                                {
                                                    var artikel = uArtikel.ToArtikel(null);
                                                    bool maxReached = currentCounts[shopId] >= maxCounts[shopId];
                                                    bool toEmulate = artikel.IsVako && shopSupportsVariantEmulationen;
                                                    var result = UArtikel.CheckAction(unicorn, shop, artikel, maxReached, action, false, toEmulate, supportedFeatures, true, null, "TaskDetectChangeCache (at kundengruppenchanges)");
                                                    if (result == ActionValue.Add)
                                                    {
                                                        currentCounts[shopId]++;
                                                    }
                                                });
                                            }

                                            count++;
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Error("Could not check {0} for Kundengruppe", shopId);
                                            Log.Error(e);
                                        }
                                    }

                                    // The group's row is collected even if no shop matched or a
                                    // check failed.
                                    try
                                    {
                                        if (!unsetablesKundengruppe.Contains(kundengruppe.WawiId))
                                        {
                                            unsetablesKundengruppe.Add(kundengruppe.WawiId);
                                            if (unsetablesKundengruppe.Count >= 100)
                                            {
                                                VChangeCache.Delete(wawi, unsetablesKundengruppe);
                                                unsetablesKundengruppe = new List<long>();
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning(e);
                                    }
                                }

                                // Deletes the last partial batch of customer-group rows.
                                VChangeCache.Delete(wawi, unsetablesKundengruppe);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Logs the access key of the group that failed.
                        Log.Error("Could not check {0} for missing artikel", shopConnectables.Key);
                        Log.Error(e);
                    }
                }
            }

            // The count covers all passes and shops of this run.
            return count;
        }

        /// <summary>
        /// Only writes a verbose log entry.
        /// </summary>
        public override void OnCreate()
        {
            Log.Verbose("TaskDetectChangeCache.OnCreate()");
        }

        /// <summary>
        /// Only writes a verbose log entry.
        /// </summary>
        public override void OnDestroy()
        {
            Log.Verbose("TaskDetectChangeCache.OnDestroy()");
        }
    }
}
