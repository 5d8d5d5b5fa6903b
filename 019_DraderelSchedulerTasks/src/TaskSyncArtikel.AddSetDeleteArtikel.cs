/*
 * Adds, fully or quickly updates and deletes an article on the connected marketplace, and records
 * each outcome in the Unicorn database through UArtikel, UVariant and URequestHash. Each
 * marketplace call reports back through a success callback and an error callback, and the
 * follow-up work runs inside them. A successful add or full update continues with CheckRest. A
 * quick update, and a failed add or update not rejected as inactive for the shop, continues with
 * CheckVakos. AddArtikel can first look the article up, or try an update by its SKU, and recurses
 * once with checkSKU false if that fails. Later calls see the add path's changes to
 * marketplace.UploadedArticleCount and ShopSettings.ShopSuppressUntil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Marketplace;
using Draderel.Utils;

#pragma warning disable CC0069
#pragma warning disable CC0021

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    ///     Task um Artikel zu synchronisieren
    /// </summary>
    public partial class TaskSyncArtikel : TaskArtikel
    {
        /// <summary>
        ///     Hinzufügen eines neuen Artikels
        /// </summary>
        /// <param name="artikel">
        ///     Artikel der hinzugefügt werden soll
        /// </param>
        /// <param name="action"> </param>
        /// <param name="checkSKU"></param>
        private void AddArtikel(Artikel artikel, ActionValue action, bool checkSKU = true)
        {
            // jobMessage is reused across the method and is reassigned again inside the success
            // callback of AdddArtikel.
            var jobMessage = $"{nameof(AddArtikel)}({artikel})";
            Draderel.Common.Logging.Log.Verbose(jobMessage);

            SetJob(jobMessage);

            jobMessage = $@"Adding: artikel {artikel}";
            Log.Transaction(jobMessage);

            // Strips the "Uni2Raw-" prefix that the error path further down puts on a failed add,
            // so a retry sends the plain id; for example "Uni2Raw-A17" becomes "A17".
            if (marketplace.Supports(Features.ReplaceShopIdOnRawAdd))
                artikel.ShopId = artikel.ShopId.Replace("Uni2Raw-", string.Empty);

            // The hash stays empty when the marketplace supports AddInfoForHashCalculation.
            // Otherwise it is taken from the article as it stands here, before the category,
            // image, SKU and stock-tier steps below run.
            var hashArtikel = string.Empty;

            if (!marketplace.Supports(Features.AddInfoForHashCalculation))
                hashArtikel = HashUtils.CalculateUnicornHash(artikel);

            // The marketplace is only asked for the article when the last purge is at least three
            // hours old. Example: LastPurged 10:00 and now 12:30 gives 10:00 <= 09:30, which is
            // false, so the lookup is skipped and the add proceeds.
            var shopArtikel = ShopSettings.LastPurged <= DateTime.Now.AddHours(-3)
                ? marketplace.GettArtikel(artikel, true, false)
                : null;

            // The article already exists and variations are not separate articles here, so nothing
            // is added. The marketplace ShopId is adopted, success is stored with the hash, and a
            // Variante action is rescheduled.
            if (shopArtikel != null && !marketplace.Supports(Features.VarianteIsArtikel))
            {
                artikel.ShopId = shopArtikel.ShopId;
                UArtikel.Success(Unicorn, Shop, artikel, hashArtikel, ActionValue.None,
                    source: "TaskSyncArtikel.AddArtikel().shopArtikel != null");
                UArtikel.ReSchedule(Unicorn, artikel, Shop, ActionValue.Variante,
                    "TaskSyncArtikel.AddArtikel().shopArtikel != null, er war also schon auf dem Marktplatz, daher brauchen wir nicht mehr hinzufügen, aber wir updaten sicherheitshalber 1x nun.");
                return;
            }

            UKategorie.UpdateFromWawiId(Unicorn, Shop, artikel);
            LoadArtikelBilder(artikel);
            // The SKU is read only when checkSKU is true, so the recursive fallback call below
            // skips this whole branch and cannot loop.
            var skuId = checkSKU ? artikel.FunktionsAttribute.Get("sku") : null;

            if (checkSKU && skuId.HasContent())
            {
                // Kept so the error callback can put the original id back before falling back to a
                // real add.
                var originalShopId = artikel.ShopId;
                artikel.ShopId = skuId;
                jobMessage = $@"Article {artikel.Name}({artikel.WawiId}) has SKU {artikel.ShopId}";
                Log.Info(jobMessage);

                // Stock tiers and the no-stock default are applied just before sending, the same
                // as on the plain add path further down.
                CalculateBestandsstaffelung(artikel);
                CheckNoStockPolicyDefaultStock(artikel);

                jobMessage =
                    $@"Try set article now {artikel.Name}({artikel.WawiId})";
                SetJob(jobMessage);

                marketplace.SettArtikel(artikel,
                    shopId =>
                    {
                        var reasonInfo = $@"Found article {artikel.Name}({artikel.WawiId}) by SKU {artikel.ShopId}, store shopId, no adding needed";
                        Log.Info(reasonInfo);

                        UArtikel.Success(Unicorn, Shop, artikel, hashArtikel, ActionValue.None,
                            source: "TaskSyncArtikel.AddArtikel().SettArtikel().OnSuccess()");
                        SetJob(reasonInfo);
                    },
                    errors =>
                    {
                        // An ArticleNotActiveForThisShop error ends the attempt. The article and
                        // its request hash are removed from the Unicorn database, with no retry.
                        if (errors.Exists(error => error.Code == ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.Code))
                        {
                            var reasonCrit =
                                $"Tried to add artikel {artikel}, but wawi doesnt allow this article on the shop {Shop}, so we delete it from the unicorn database";
                            Log.Warning(reasonCrit,Shop);

                            UArtikel.Delete(Unicorn, Shop, artikel);
                            URequestHash.DeleteArtikel(Unicorn, artikel, Shop);
                            return;
                        }

                        //  artikel could not be found by sku
                        //  => add artikel again with wawi id => this happens when an artikel was removed on the shop
                        var reasonInfo =
                            $@"Couldnt find article {artikel.Name}({artikel.WawiId}) by SKU {artikel.ShopId}, add it now";
                        Log.Warning(reasonInfo, Shop);

                        SetJob(reasonInfo);

                        // Restores the original id and adds again with checkSKU false, so the
                        // second pass goes straight to the upload-limit check and AdddArtikel.
                        artikel.ShopId = originalShopId;
                        AddArtikel(artikel, action, false);
                    }
                );
                // Returns whatever the outcome, because success or the fallback add is handled
                // entirely inside the callbacks.
                return;
            }

            // The upload limit applies only when MaxArticleOnMarketplace is positive. The cached
            // counter is checked first, and CheckUploadedArticleCount is called only when that
            // counter is below the limit. Example: limit 100 with counter 100 suppresses without
            // querying the marketplace.
            if (marketplace.MaxArticleOnMarketplace > 0)
            {
                if (marketplace.UploadedArticleCount >= marketplace.MaxArticleOnMarketplace ||
                    marketplace.CheckUploadedArticleCount() >= marketplace.MaxArticleOnMarketplace)
                {
                    jobMessage =
                        $@"Set Suppress By Upload Limit {artikel.Name}({artikel.WawiId})";
                    // The article is marked as suppressed by the upload limit and nothing is sent;
                    // jobMessage here is only set as the job, not logged.
                    UArtikel.SetSuppressedByUploadedLimit(Unicorn, Shop, artikel, "TaskSyncArtikel.AddArtikel", 1);
                    SetJob(jobMessage);
                    return;
                }
            }

            CalculateBestandsstaffelung(artikel);
            CheckNoStockPolicyDefaultStock(artikel);

            jobMessage =
            $@"Try add article now {artikel.Name}({artikel.WawiId})";
            SetJob(jobMessage);

            marketplace.AdddArtikel(artikel,
                shopId =>
                {
                    // Counting the new upload keeps the cheap cached check above accurate for
                    // later articles in the same run.
                    marketplace.UploadedArticleCount++;

                    #region Geaddet Log muss vor dem Success geschehen

                    jobMessage = $@"Added[{Shop.Marketplace}] {artikel}";
                    Log.Transaction(jobMessage);
                    SetJob(jobMessage);

                    jobMessage = $@"shopId => {shopId}";
                    Log.Verbose(jobMessage);

                    #endregion

                        //  be sure to store parent shopId
                        if (artikel is VakoArtikel vako)
                    {
                        // A variation child is saved through UVariant instead of UArtikel.Success.
                        // A null shopId keeps the ShopId it already had.
                        if (shopId != null)
                            vako.ShopId = shopId;

                        UVariant.Save(Unicorn, Shop, vako);
                    }
                    else
                    {
                        // A null shopId from the marketplace leaves the current ShopId in place
                        // when success is stored.
                        if (shopId != null)
                            artikel.ShopId = shopId;

                        UArtikel.Success(Unicorn, Shop, artikel, hashArtikel, ActionValue.None,
                            source: "TaskSyncArtikel.AddArtikel().AdddArtikel().OnSuccess()");
                    }

                    // When variations are articles of their own, each child in VakoArtikel is
                    // marked successful along with the parent.
                    if (marketplace.Supports(Features.VarianteIsArtikel))
                    {
                        foreach (var variante in artikel.VakoArtikel)
                        {
                            UVariant.Success(Unicorn, Shop, variante);
                        }
                    }

                    // EBay benötigt manchmal länger für ein successfull add, daher müssen wir checken ob die varianten evtl
                    // ein menge limit haben
                    CheckRest(artikel, action);
                },
                errors =>
                {
                    // Same inactive-for-shop handling as in the SKU path: delete locally and stop,
                    // without checking variations.
                    if (errors.Exists(error =>
                        error.Code == ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.Code))
                    {
                        var reasonCrit =
                            $"Tried to add artikel {artikel}, but wawi doesnt allow this article on the shop {Shop}, so we delete it from the unicorn database";
                        Log.Warning(reasonCrit, Shop);

                        UArtikel.Delete(Unicorn, Shop, artikel);
                        URequestHash.DeleteArtikel(Unicorn, artikel, Shop);
                        return;
                    }

                    // Before an error is recorded, the code checks whether the article landed
                    // anyway. The lookup runs only when the last purge is at least one hour old,
                    // and any exception from it is logged verbosely and treated as not found.
                    Artikel restoredArtikel;
                    try
                    {
                        restoredArtikel = ShopSettings.LastPurged <= DateTime.Now.AddHours(-1)
                            ? marketplace.GettArtikel(artikel, true, true)
                            : null;
                    }
                    catch (Exception ex)
                    {
                        restoredArtikel = null;
                        Log.Verbose(ex);
                    }

                    //  EBay has the weird behavior that categories that do not exist return as error invalid category. But the artikel is added anyway and can be found when getting the giving inventory item list.
                    if (restoredArtikel != null)
                    {
                        // Found after all: it counts as uploaded, takes the marketplace ShopId,
                        // and is stored and rescheduled just like the pre-check hit at the top.
                        marketplace.UploadedArticleCount++;
                        artikel.ShopId = restoredArtikel.ShopId;
                        UArtikel.Success(Unicorn, Shop, artikel, hashArtikel, ActionValue.None,
                            source: "TaskSyncArtikel.AddArtikel().AdddArtikel().OnError()");
                        UArtikel.ReSchedule(Unicorn, artikel, Shop, ActionValue.Variante,
                            "TaskSyncArtikel.AddArtikel().shopArtikel != null, er war also schon auf dem Marktplatz, daher brauchen wir nicht mehr hinzufügen, aber wir updaten sicherheitshalber 1x nun.");
                    }
                    else
                    {
                        // Duplicate errors are dropped before they are logged and stored.
                        var errorsSolid = ItemError.ClearDuplicates(errors);

                        // The Contains check adds the prefix only once, giving "Uni2Raw-A17" and
                        // never "Uni2Raw-Uni2Raw-A17". The next add strips it again at the top of
                        // this method.
                        if (marketplace.Supports(Features.ReplaceShopIdOnRawAdd) && !artikel.ShopId.Contains("Uni2Raw-"))
                            artikel.ShopId = $"Uni2Raw-{artikel.ShopId}";

                        jobMessage =
                            $@"Could not add[{Shop.Marketplace}] {artikel}: {errorsSolid.AsString()}";
                        Log.Warning(jobMessage,Shop);

                        SetJob(jobMessage);
                        jobMessage = $@"Error: artikel {artikel}";
                        Log.Transaction(jobMessage);

                        UArtikel.Error(Unicorn, Shop, artikel, errorsSolid);
                    }

                    // Variation children are checked whether the article was restored or stored as
                    // an error.
                    CheckVakos(artikel, action);

                    // set suppressed by api limit
                    try
                    {
                        // Each API-limit code is tested separately, and each match overwrites
                        // ShopSuppressUntil. If several codes are present, the last matching one
                        // wins; for example, quarter-hour plus weekly gives 1440 * 7 = 10080
                        // minutes.
                        var clearMethod = "TaskSyncArtikel.AddArtikel()";

                        if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.QuarterHourApiLimitReached.Code))
                        {
                            var sleepMin = 15;
                            UArtikel.SetSuppressedByApiLimit(Unicorn, Shop, artikel, clearMethod,
                                ItemError.Sonstiges.Kommunikation.QuarterHourApiLimitReached, sleepMin);
                            ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(sleepMin);
                            SettingsConnector.SaveSettings(Unicorn, clearMethod, Shop, ShopSettings);
                        }

                        if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.ApiLimitReached.Code))
                        {
                            var sleepMin = 1440;
                            UArtikel.SetSuppressedByApiLimit(Unicorn, Shop, artikel, clearMethod,
                                ItemError.Sonstiges.Kommunikation.ApiLimitReached, sleepMin);
                            ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(sleepMin);
                            SettingsConnector.SaveSettings(Unicorn, clearMethod, Shop, ShopSettings);
                        }

                        if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.DailyApiLimitReached.Code))
                        {
                            var sleepMin = 1440;
                            UArtikel.SetSuppressedByApiLimit(Unicorn, Shop, artikel, clearMethod,
                                ItemError.Sonstiges.Kommunikation.DailyApiLimitReached, sleepMin);
                            ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(sleepMin);
                            SettingsConnector.SaveSettings(Unicorn, clearMethod, Shop, ShopSettings);
                        }

                        if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.WeeklyApiLimitReached.Code))
                        {
                            var sleepMin = 1440 * 7;
                            UArtikel.SetSuppressedByApiLimit(Unicorn, Shop, artikel, clearMethod,
                                ItemError.Sonstiges.Kommunikation.WeeklyApiLimitReached, sleepMin);
                            ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(sleepMin);
                            SettingsConnector.SaveSettings(Unicorn, clearMethod, Shop, ShopSettings);
                        }

                        if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.MonthlyApiLimitReached.Code))
                        {
                            // 1440 * 31 = 44640 minutes, so a monthly limit suppresses the shop
                            // for 31 days.
                            var sleepMin = 1440 * 31;
                            UArtikel.SetSuppressedByApiLimit(Unicorn, Shop, artikel, clearMethod,
                                ItemError.Sonstiges.Kommunikation.MonthlyApiLimitReached, sleepMin);
                            ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(sleepMin);
                            SettingsConnector.SaveSettings(Unicorn, clearMethod, Shop, ShopSettings);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while suppressing or saving settings is only logged, so it
                        // does not escape the error callback.
                        Log.Warning(ex, Shop);
                    }
                }
            );
        }

        /// <summary>
        ///     Full update of an article already on the marketplace; the rest of it follows on success.
        /// </summary>
        private void SetArtikel(Artikel artikel, ActionValue action)
        {
            Update(artikel, action, false);
        }

        /// <summary>
        ///     Quick update (price and stock) of an article already on the marketplace.
        /// </summary>
        private void SetArtikelQuick(Artikel artikel, ActionValue action)
        {
            Update(artikel, action, true);
        }

        /// <summary>
        /// Shared body of the full and quick update. method names the entry point and is used in
        /// the log, the job text and the success source.
        /// </summary>
        private void Update(Artikel artikel, ActionValue action, bool quick)
        {
            var method = $"{(quick ? nameof(SetArtikelQuick) : nameof(SetArtikel))}({artikel})";
            Log.Verbose(method);
            SetJob(method);

            // Same hash rule as in AddArtikel: empty when AddInfoForHashCalculation is supported.
            var hashArtikel = marketplace.Supports(Features.AddInfoForHashCalculation) ? string.Empty : HashUtils.CalculateUnicornHash(artikel);

            // A quick update carries price and stock only: when, after the stock tiers, both equal
            // the stored ones, nothing is sent and the article counts as done.
            var uArtikel = quick ? UArtikel.GetFromWawiId(Unicorn, Shop, artikel) : null;
            // uArtikel is null for a full update, or when no stored record exists, and then the
            // stock tiers are calculated before sending. A quick update with a stored record asks
            // SuppressedByBestandsstaffelung instead.
            if (uArtikel == null)
                CalculateBestandsstaffelung(artikel);
            else if (SuppressedByBestandsstaffelung(artikel, uArtikel))
            {
                Log.Transaction($"Unchanged[{Shop.Marketplace}] {artikel}");
                // Unchanged price and stock are stored as success with ActionValue.None, and only
                // the variation children are checked.
                UArtikel.Success(Unicorn, Shop, artikel, hashArtikel, ActionValue.None, source: "TaskSyncArtikel." + method + ".SuppressedByBestandsstaffelung");
                CheckVakos(artikel, action);
                return;
            }
            CheckNoStockPolicyDefaultStock(artikel);

            // On success a full update goes on to CheckRest (categories, cross-selling,
            // attributes, images, variations), while a quick update only goes on to CheckVakos.
            Action<string> onSuccess = shopId =>
            {
                Log.Transaction($"Updated[{Shop.Marketplace}] {artikel}");
                if (shopId != null)
                    artikel.ShopId = shopId;
                UArtikel.Success(Unicorn, Shop, artikel, hashArtikel, ActionValue.None, source: "TaskSyncArtikel." + method);
                if (quick)
                    CheckVakos(artikel, action);
                else
                    CheckRest(artikel, action);
            };
            // The errors are stored without duplicates, and the variation children are still
            // checked, so a failing parent does not hold them back.
            Action<List<ItemError>> onError = errors =>
            {
                var errorsSolid = ItemError.ClearDuplicates(errors);
                Log.Warning($"Could not update[{Shop.Marketplace}] {artikel}: {errorsSolid.AsString()}", Shop);
                UArtikel.Error(Unicorn, Shop, artikel, errorsSolid);
                CheckVakos(artikel, action);
            };

            if (quick)
                marketplace.SettArtikelQuick(artikel, onSuccess, onError);
            else
                marketplace.SettArtikel(artikel, onSuccess, onError);
        }

        /// <summary>
        ///     Removes an article from the marketplace and from the unicorn database.
        /// </summary>
        private void Delete(Artikel artikel)
        {
            // The Unicorn record is removed only after the marketplace confirms the delete; on
            // errors CouldNotDelete handles the article instead.
            marketplace.DeleteeArtikel(artikel,
                _ =>
                {
                    UArtikel.Delete(Unicorn, Shop, artikel);
                    Log.Info("Successfully deleted Artikel {0}", artikel);
                    SetJob($"Successfully deleted Artikel {artikel}");
                },
                errors => CouldNotDelete(artikel, errors));
        }

        /// <summary>
        ///     Once an article stands on the marketplace: its category links, cross-sellings,
        ///     attributes, images and variation children.
        /// </summary>
        private void CheckRest(Artikel artikel, ActionValue action)
        {
            // Runs the checks one after another on the same article, with variation children last.
            CheckKategorieLink(artikel);
            CheckCrossselling(artikel);
            CheckAttribute(artikel);
            CheckArtikelBilder(artikel, 0);
            CheckVakos(artikel, action);
        }

        /// <summary>
        ///     Hands an active article to onActive, any other to onInactive.
        /// </summary>
        private void FilterInactive<T>(T artikel, Action<T> onActive, Action<T> onInactive) where T : Artikel
        {
            if (artikel.Aktiv)
                onActive(artikel);
            else
                onInactive(artikel);
        }
    }
}
