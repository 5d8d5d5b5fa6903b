/*
 * Finds queued article and category deletions in the Wawi database for each Unicorn shop and turns
 * them into delete or modify actions before clearing the queue entries. DoWork opens one Unicorn
 * connection, shares it across all shops and adds up the per-shop counts. DoWorkByShop skips a
 * shop and returns 0 if its settings fail to load, it is inactive, it syncs neither articles nor
 * categories, or its marketplace connector cannot be set up. Articles are handled before
 * categories, and each part opens its own Wawi connection. An error outside the per-item handlers
 * ends that shop early with the count reached so far, so an error in the article part also skips
 * the category part.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Scheduler.Tasks
{
    public class TaskDetectDeletions : Task
    {
        /// <summary>
        /// Used as this task's identifier and passed to CheckAction as the source label, with a
        /// suffix in the category part.
        /// </summary>
        private const string CurrentTaskName = "TaskDetectDeletions";

        public TaskDetectDeletions()
        {
            TaskIdentifierName = CurrentTaskName;
        }

        /// <summary>
        /// Returns the total number of queue entries cleared across all shops; the Unicorn
        /// connection is disposed only after every shop has been processed.
        /// </summary>
        protected override int DoWork()
        {
            int result = 0;
            using (DatabaseConnector unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                foreach (UShop shop in UShop.GetShops(unicorn))
                {
                    result += DoWorkByShop(unicorn, shop);
                }
            }

            return result;
        }
        public override void OnCreate()
        {
            Log.Verbose("TaskDetectDeletions.OnCreate()");
        }

        public override void OnDestroy()
        {
            Log.Verbose("TaskDetectDeletions.OnDestroy()");
        }

        /// <summary>
        /// Returns how many article and category queue entries were cleared for this shop; an entry
        /// whose handling hits a continue stays queued for a later run.
        /// </summary>
        private static int DoWorkByShop(DatabaseConnector unicorn, UShop uShop)
        {
            MarketplaceConnector marketplaceConnector;
            ShopSettings shopSettings;
            try
            {
                shopSettings = ShopSettings.Load(unicorn, uShop);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return 0;
            }

            if(!shopSettings.ShopAktiv)
                return 0;

            if (!shopSettings.SyncArtikel && !shopSettings.SyncKategorien)
                return 0;

            // This value is used three ways: it selects the article queue, it builds the WawiShop
            // whose WawiId selects the category queue and clears entries, and a value of 0 or
            // below sends every article down the simple path.
            long shopInsteadOfTrigger = shopSettings.ShopInsteadOfTrigger;
            WawiShop wawiShop; 
            try
            {
                // The connector is created, initialised and has its uploaded article count checked
                // before any queue is read, because the article-limit flag passed to CheckAction
                // is read from it per item.
                marketplaceConnector = MarketplaceConnectors.Create(uShop);
                marketplaceConnector.OnCreate();
                marketplaceConnector.CheckUploadedArticleCount();

                wawiShop = new WawiShop(shopInsteadOfTrigger);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return 0;
            }

            int result = 0;

            if (shopSettings.SyncArtikel)
            {
                // && binds tighter than ||, so this means trigger > 0 and (VariationsWithoutOwnUrl
                // or (ForceEmulatedVakos and the shop setting)) and not
                // ChildItemsInSeparateColors; for example trigger 5, ForceEmulatedVakos supported,
                // setting on and no separate-colour support gives true.
                bool isVakoForceMode = shopInsteadOfTrigger > 0 && 
                                       (marketplaceConnector.Supports(Features.VariationsWithoutOwnUrl) || 
                                        marketplaceConnector.Supports(Features.ForceEmulatedVakos) && 
                                        shopSettings.ForceEmulatedVakos) &&
                                       !marketplaceConnector.Supports(Features.ChildItemsInSeparateColors);

                try
                {
                    using (DatabaseConnector wawi = new DatabaseConnector(shopSettings.JtlAccess))
                    {
                        foreach (Artikel vakoArtikel in TQueue.GetArtikelDeletions(wawi, shopInsteadOfTrigger))
                        {
                            bool forceAsSimpleArtikel = vakoArtikel.IsVako && isVakoForceMode;
                            
                            // The simple path is taken when no shop id is set, the article has no
                            // parent, it is not a variation child, or force mode makes variation
                            // children count as plain articles; only otherwise is the variant and
                            // parent route used.
                            if (shopInsteadOfTrigger <= 0 || vakoArtikel.Parent == null || vakoArtikel.IsVako == false || forceAsSimpleArtikel)
                            {
                                UArtikel uArtikel = null;
                                try
                                {
                                    uArtikel = UArtikel.GetOrCreate(unicorn, uShop, vakoArtikel);
                                }
                                catch (Exception ex)
                                {
                                    Log.Error("Error on get or creating uArtikel, {0} for deleting artikel", uShop, vakoArtikel.WawiId);
                                    Log.Error(ex);
                                }
                                // If the lookup threw, the entry is left in the queue for a later
                                // run.
                                if (uArtikel == null)
                                    continue;

                                try
                                {
                                    // The fourth argument becomes true once the uploaded count
                                    // reaches the marketplace maximum, for example 1000 uploaded
                                    // with a maximum of 1000.
                                    UArtikel.CheckAction(unicorn, uShop, vakoArtikel, marketplaceConnector.UploadedArticleCount >= marketplaceConnector.MaxArticleOnMarketplace, ActionValue.Del, true, forceAsSimpleArtikel, marketplaceConnector.SupportedFeatures, true, uArtikel, CurrentTaskName);
                                }
                                catch (Exception ex)
                                {
                                    Log.Error("Error on check Action for uArtikel, {0} for deleting artikel", uShop, vakoArtikel.WawiId);
                                    Log.Error(ex);
                                    // Skipping here keeps the queue entry, so a failed delete
                                    // action is retried on the next run.
                                    continue;
                                }
                            }
                            else
                            {
                                VakoArtikel fakeVakoForDelete = null;
                                try
                                {
                                    fakeVakoForDelete = vakoArtikel.Parent != null ? new VakoArtikel(vakoArtikel.Parent, shopSettings.InheritAttributeToParent) : new VakoArtikel();
                                    fakeVakoForDelete.WawiId = vakoArtikel.WawiId;
                                }
                                catch (Exception ex)
                                {
                                    Log.Error("Error on creating vako Artikel for {0} deleting artikel", uShop, vakoArtikel.WawiId);
                                    Log.Error(ex);
                                }

                                if (fakeVakoForDelete == null)
                                    continue;

                                try
                                {
                                    // A failure here skips both the parent update and the queue
                                    // removal.
                                    UVariant.CheckAction(unicorn, uShop, fakeVakoForDelete, ActionValue.Del, false);
                                }
                                catch (Exception ex)
                                {
                                    Log.Error("Error on check Action for uVariant, {0} for deleting artikel", uShop, vakoArtikel.WawiId);
                                    Log.Error(ex);
                                    continue;
                                }

                                if (vakoArtikel.Parent == null)
                                    continue;

                                UArtikel uArtikelParent = null;
                                try
                                {
                                    uArtikelParent = UArtikel.GetOrCreate(unicorn, uShop, vakoArtikel.Parent);
                                }
                                catch (Exception ex)
                                {
                                    Log.Error("Error on get or creating uArtikel for parent, {0} for deleting artikel", uShop, vakoArtikel.Parent.WawiId);
                                    Log.Error(ex);
                                }
                                if (uArtikelParent == null)
                                    continue;

                                try
                                {
                                    // The parent gets a Mod action rather than a delete, since
                                    // only one of its children was removed; if this call fails,
                                    // the error is only logged and the entry is still cleared
                                    // below.
                                    UArtikel.CheckAction(unicorn, uShop, vakoArtikel.Parent,marketplaceConnector.UploadedArticleCount >= marketplaceConnector.MaxArticleOnMarketplace, ActionValue.Mod, true, forceAsSimpleArtikel, marketplaceConnector.SupportedFeatures, true, uArtikelParent, CurrentTaskName,false);
                                }
                                catch (Exception ex)
                                {
                                    Log.Error("Error on check Action for uArtikel for parent, {0} for deleting artikel", uShop, vakoArtikel.Parent.WawiId);
                                    Log.Error(ex);
                                } 
                            }

                            // Mark as deleted
                            TQueue.DeleteArtikel(wawi, wawiShop.WawiId, vakoArtikel.WawiId);

                            // This counts cleared queue entries, not successful marketplace
                            // actions.
                            result++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Returning here skips the category part for this shop.
                    Log.Warning(ex);
                    return result;
                }
            }

            if (shopSettings.SyncKategorien)
            {
                try
                {
                    using (DatabaseConnector wawi = new DatabaseConnector(shopSettings.JtlAccess))
                    {
                        // Category deletions are looked up by the WawiShop's id, whereas article
                        // deletions use the raw trigger value; a null result means there is
                        // nothing to process.
                        var kategorien = TQueue.GetKategorieDeletions(wawi, wawiShop.WawiId);
                        if (kategorien != null)
                        {
                            foreach (var kategorie in kategorien)
                            {
                                try
                                {
                                    // Affected articles are re-checked only when a shop id is set;
                                    // otherwise the category entry is simply cleared.
                                    if (shopInsteadOfTrigger > 0)
                                    {
                                        // Every category in the deleted category's subtree is
                                        // visited, and each article in it is re-checked.
                                        TKategorie.GetChildrenTree(wawi, unicorn, uShop, kategorie, shopSettings).Visit(kat =>
                                        {
                                            var artikels = TKategorie.GetArtikel(wawi, unicorn, uShop, kat);
                                            foreach (var artikel in artikels)
                                            {
                                                UArtikel uArtikel = null;
                                                // If the lookup throws inside DoCatched, uArtikel
                                                // stays null and the article is skipped.
                                                ExceptionUtils.DoCatched(() => { uArtikel = UArtikel.GetFromWawiId(unicorn, uShop, artikel); });
                                                if (uArtikel != null)
                                                {
                                                    // The limit flag is fixed to false here, and the
                                                    // force flag leaves out the trigger and
                                                    // ChildItemsInSeparateColors checks that
                                                    // isVakoForceMode applies.
                                                    UArtikel.CheckAction(unicorn, uShop, artikel, false, ActionValue.Mod, true,
                                                        artikel.IsVako && (marketplaceConnector.Supports(Features.VariationsWithoutOwnUrl) || marketplaceConnector.Supports(Features.ForceEmulatedVakos) && shopSettings.ForceEmulatedVakos),
                                                        marketplaceConnector.SupportedFeatures, true, null, CurrentTaskName + " (at kategorie changes)");
                                                }
                                            }
                                        });
                                    }

                                    TQueue.DeleteKategorie(wawi, wawiShop.WawiId, kategorie.WawiId);

                                    result++;
                                }
                                catch (Exception ex)
                                {
                                    // A failure for one category is logged, its queue entry stays,
                                    // and the loop goes on to the next category.
                                    Log.Error("Could not check {0} for deleting kategorie", uShop);
                                    Log.Error(ex);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                    return result;
                }
            }

            return result;
        }
    }
}
