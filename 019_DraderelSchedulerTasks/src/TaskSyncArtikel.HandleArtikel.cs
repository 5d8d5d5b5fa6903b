/*
 * Handles one article during a marketplace sync: HandleArtikel routes it by sync type and by
 * whether FilterInactive reports it active or inactive. Active articles get variation details,
 * addons and modifiers, then are validated, and pass through Next to an add, update or
 * quick-update call. DeepL shops stop earlier at a success-and-delete step, and inactive articles
 * go to HandleInactiveArtikel. The shared fields _syncType, marketplace and ShopSettings steer
 * every branch, and category checks, where supported, run before Next or CheckRest through a
 * CountDownAction callback. The remaining helpers load and sort pictures once per article (guarded
 * by PicturesLoaded) and derive a stock value from default-stock and stock-step settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Marketplace;
using Draderel.Marketplace.DeepL;
using Draderel.Wawi.JTL.NewTable;
using TArtikelShop = Draderel.Wawi.JTL.Table.TArtikelShop;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Scheduler.Tasks
{
   public partial class TaskSyncArtikel : TaskArtikel
   {
      /// <summary>
      /// The action value is not used for routing; it is only forwarded to Next, CheckVakos and the
      /// job texts.
      /// </summary>
      private void HandleArtikel(Artikel artikel, ActionValue action)
      {
         if (artikel == null)
         {
            Log.Warning("Could not handle article, articleobject was null", Shop);
            return;
         }

         var jobMessage = string.Format("{0}({1})", "HandleArtikel", artikel);
         Log.Verbose(jobMessage);
         SetJob(jobMessage);
         // QuickDelete skips all loading, validation and activity checks, so the switch below
         // never sees this sync type on a normal path.
         if (_syncType == SyncType.QuickDelete)
         {
            jobMessage = string.Format("{0} QuickDelete ({1})", "HandleArtikel", artikel);
            Log.ReleaseVerbose(jobMessage);
            SetJob(jobMessage);

            Delete(artikel);
            return; //exit
         }

         // A variation child without its own categories borrows its parent's list, but only when
         // the parent has a positive WawiId. Otherwise the list stays empty and the category check
         // below is skipped.
         if (artikel.Kategorien.Count == 0)
         {
            if (artikel.Parent?.WawiId > 0)
               artikel.Kategorien = artikel.Parent.Kategorien;
         }

         // The first callback runs for active articles and HandleInactiveArtikel runs for inactive
         // ones.
         FilterInactive(artikel, activeArtikel =>
         {
            Log.Transaction("active => {0}", artikel);
            SetJob(string.Format("{0}: Load VakoDetails for {1} on {2}", Shop.Marketplace, activeArtikel, action));
            // A fresh empty dictionary is passed on each call, so nothing loaded here is shared
            // between articles.
            TArtikel.LoadVakoDetails(Wawi, Unicorn, Shop, marketplace.AllowedLanguages, new Dictionary<long, Artikel>(), activeArtikel, marketplace.SupportedFeatures, ShopSettings, marketplace.MaxPicturesOnMarketplace, marketplace.SteuerRelevantesLand);

            // Addon and modifier failures are logged and swallowed, so the article is still
            // validated and sent with whatever was applied before the exception.
            try
            {
               SetJob(string.Format("{0}: Apply Addons for {1} on {2}", Shop.Marketplace, activeArtikel, action));
               ApplyAddons(activeArtikel);
            }
            catch (Exception ex)
            {
               Log.Error(ex);
            }

            // For DeepL the article is not sent to a marketplace at all: the Wawi shop row is
            // removed, a success is recorded, the queued entry is deleted and only the variations
            // are checked further.
            if (marketplace is DeepLConnector) // DeepL only
            {
               try
               {
                  DatabaseConnector.DoWithWawi(Unicorn, Shop, wawi =>
                  {
                     // Failure to remove the Wawi shop link is only a warning, so the success and
                     // delete steps below still run.
                     TArtikelShop.DeleteArtikel(wawi, ShopSettings.ShopInsteadOfTrigger, activeArtikel.WawiId);
                  });
               }
               catch (Exception ex)
               {
                  Log.Warning(ex, Shop);
               }

               // The Wawi id doubles as the shop id, because no marketplace id exists for DeepL.
               activeArtikel.ShopId = activeArtikel.WawiId.ToString();
               // 24 * 60 gives 1440, which is set on both the marketplace's shop and the task's
               // shop object.
               marketplace.Shop.SuppressMinutes = 24 * 60;
               Shop.SuppressMinutes = 24 * 60;
               UArtikel.Success(Unicorn, Shop, activeArtikel, "not needet for DeepL", default(ActionValue), true, "TaskSyncArtikel.HandleArtikel() for DeepL");
               UArtikel.Delete(Unicorn, Shop, artikel);

               CheckVakos(artikel, action);
               // This return leaves only the lambda, so the finishing log and job text after
               // FilterInactive still run.
               return;
            }

            try
            {
               SetJob(string.Format("{0}: Load Modifier for {1} on {2}", Shop.Marketplace, activeArtikel, action));
               ApplyModifier(activeArtikel);
            }
            catch (Exception ex)
            {
               Log.Error(ex);
            }

            // Variation entries with WawiId -1 or 0 get no modifier; each remaining one is tried
            // separately so one failure does not stop the rest.
            foreach (var vako in activeArtikel.VakoArtikel.Where(a => a.WawiId != -1 && a.WawiId != 0))
            {
               try
               {
                  SetJob(string.Format("{0}: Load Modifier (VaKo) for {1} on {2}", Shop.Marketplace, vako, action));
                  ApplyModifier(vako);
               }
               catch (Exception ex)
               {
                  Log.Error(ex);
               }
            }

            // The original artikel, not activeArtikel, is passed to validation and to everything
            // after it.
            Assert(Unicorn, artikel, valid =>
            {
               Log.Transaction("valid => {0}", artikel);
               // If errors are not yet handled, the stored state is only rechecked and the article
               // is not sent on this run.
               if (!ErrorsHandled(Unicorn, Shop, artikel))
               {
                  Log.Transaction("{0} has unhandled errors", artikel);
                  UArtikel.CheckAndSetState(Unicorn, Shop, artikel);
                  return;
               }

               switch (_syncType)
               {
                  case SyncType.LazyAdd:
                  case SyncType.LazyRest:
                  case SyncType.QuickRest:
                  case SyncType.QuickRestPrio:
                     // Next is passed to CheckKategorien inside a CountDownAction instead of being
                     // called here, so CheckKategorien decides when it runs; without category
                     // support or categories, Next runs directly.
                     if (marketplace.Supports(Features.KategorienProArtikel) && artikel.Kategorien.Count > 0)
                        CheckKategorien(artikel, new CountDownAction(0, () => { Next(artikel, action); }, 0));
                     else
                        Next(artikel, action);
                     break;
                  // QuickDelete already returned at the top of the method, so reaching this case
                  // throws like any unknown sync type.
                  case SyncType.QuickDelete:
                  default:
                     throw new ArgumentOutOfRangeException();
               }
            });
         }, HandleInactiveArtikel);

         SetJob(string.Format("finished {0}({1})", "HandleArtikel", artikel));
         Log.Verbose(string.Format("~{0}({1})", "HandleArtikel", artikel));
      }

      /// <summary>
      /// Runs at most once per article: PicturesLoaded is set after loading. Pictures with WawiId
      /// of zero or less are dropped first unless they were added by an attribute.
      /// </summary>
      private void LoadArtikelBilder(Artikel artikel)
      {
         if (artikel.PicturesLoaded)
            return;

         SetJob(string.Format("clear invalid pictures for Artikel: {0}", artikel));
         artikel.ArtikelBilder.RemoveAll(b => b.WawiId <= 0 && !b.AddedByAttribute);
         foreach (var vako in artikel.VakoArtikel)
         {
            SetJob(string.Format("clear invalid pictures for Artikel: {0} - VakoArtikel {1}", artikel, vako));
            vako.ArtikelBilder.RemoveAll(b => b.WawiId <= 0 && !b.AddedByAttribute);
         }

         SetJob(string.Format("Load ArtikelBilder for Artikel: {0}", artikel));
         var hasMainpictures = marketplace.Supports(Features.MainPicture);
         var removeTransparency = ShopSettings.RemoveTransparency;
         foreach (var bild in artikel.ArtikelBilder)
         {
            SetJob(string.Format("Load ArtikelBild {0} for Artikel: {1}", bild.WawiId, artikel));
            TArtikelBildContent.LoadImageData(Wawi, Shop, bild, artikel.WawiId, hasMainpictures, removeTransparency);
         }

         // The parent is marked loaded before the variations are handled, so a later call returns
         // at once even if a variation load throws.
         artikel.PicturesLoaded = true;

         // With NurElternBilder set, variation pictures are neither loaded nor sorted, yet each
         // variation is still marked loaded, so LoadVakoBilder skips them later.
         var loadImagesForVakos = !ShopSettings.NurElternBilder;

         foreach (var vako in artikel.VakoArtikel)
         {
            if (loadImagesForVakos)
            {
               SetJob(string.Format("Load ArtikelBilder for Artikel: {0} - VakoArtikel", vako));
               foreach (var bild in vako.ArtikelBilder)
               {
                  SetJob(string.Format("Load ArtikelBild {0} for Artikel: {1} - VakoArtikel: {2}", bild.WawiId, artikel, vako));
                  TArtikelBildContent.LoadImageData(Wawi, Shop, bild, vako.WawiId, hasMainpictures, removeTransparency);
               }
            }

            vako.PicturesLoaded = true;
         }

         // A failed sort is logged at ReleaseVerbose level and ignored, leaving the unsorted list
         // in place.
         if (ApplicationSettings.SortImages)
         {
            SetJob(string.Format("Sort ArtikelBilder for Artikel: {0}", artikel));
            try { artikel.ArtikelBilder = TArtikelBildContent.SortImages(Wawi, Shop, ShopSettings, artikel.ArtikelBilder, artikel); }
            catch (Exception ex)
            {
               Log.ReleaseVerbose(ex);
               // ignored
            }

            if (loadImagesForVakos)
            {
               foreach (var vako in artikel.VakoArtikel)
               {
                  SetJob(string.Format("Sort ArtikelBilder for VakoArtikel: {0}", vako));
                  try { vako.ArtikelBilder = TArtikelBildContent.SortImages(Wawi, Shop, ShopSettings, vako.ArtikelBilder, vako); }
                  catch (Exception ex)
                  {
                     Log.ReleaseVerbose(ex);
                     // ignored
                  }
               }
            }
         }
      }

      /// <summary>
      /// Loads one variation's pictures on its own; unlike LoadArtikelBilder, this drops every
      /// picture with WawiId of zero or less, including attribute-added ones.
      /// </summary>
      private void LoadVakoBilder(VakoArtikel vako)
      {
         if (vako.PicturesLoaded)
            return;
         // This returns without setting PicturesLoaded, so every call repeats the check while
         // NurElternBilder is on.
         if (ShopSettings.NurElternBilder)
            return;

         SetJob(string.Format("clear invalid pictures for VakoArtikel: {0}", vako));
         vako.ArtikelBilder.RemoveAll(b => b.WawiId <= 0);

         SetJob(string.Format("Load VakoArtikelBilder for VakoArtikel: {0}", vako));
         var hasMainpictures = marketplace.Supports(Features.MainPicture);
         var removeTransparency = ShopSettings.RemoveTransparency;
         foreach (var bild in vako.ArtikelBilder)
         {
            SetJob(string.Format("Load VakoArtikelBilder {0} for VakoArtikel: {1}", bild.WawiId, vako));
            TArtikelBildContent.LoadImageData(Wawi, Shop, bild, vako.WawiId, hasMainpictures, removeTransparency);
         }

         if (ApplicationSettings.SortImages)
         {
            SetJob(string.Format("Sort VakoArtikelBilder for VakoArtikel: {0}", vako));
            try { vako.ArtikelBilder = TArtikelBildContent.SortImages(Wawi, Shop, ShopSettings, vako.ArtikelBilder, vako); }
            catch (Exception ex)
            {
               Log.ReleaseVerbose(ex);
               // ignored
            }
         }

         vako.PicturesLoaded = true;
      }

      /// <summary>
      /// Records the Inactive action for the article, and for variation parents on marketplaces
      /// that list them separately also records a success and continues with CheckRest.
      /// </summary>
      private void HandleInactiveArtikel(Artikel artikel)
      {
         var jobMessage = string.Format("inactive => {0}", artikel);
         Log.Transaction(jobMessage);
         SetJob(jobMessage);

         // Emulation applies only to a variation parent in a shop with ShopInsteadOfTrigger above
         // zero, on a marketplace that rejects variations in the basket or forces emulation, and
         // not on one with theme variation properties.
         var emulateShopArtikelWithoutVariations = artikel.IsVako && ShopSettings.ShopInsteadOfTrigger > 0 &&
                                                   (marketplace.Supports(Features.VarianteInBasketFehlermeldungUnzulaessig) ||
                                                    (marketplace.Supports(Features.ForceEmulatedVakos) && ShopSettings.ForceEmulatedVakos)) &&
                                                   !marketplace.Supports(Features.VariationsWithThemeVariationProperties);
         UArtikel.CheckAction(Unicorn, Shop, artikel, false, ActionValue.Inactive, ShopSettings.ShopInsteadOfTrigger > 0,
            emulateShopArtikelWithoutVariations, marketplace.SupportedFeatures, true, null, "TaskSyncArtikel.HandleInactiveArtikel");

         // Unlike the flag above, this also accepts VakoArtikelAktivierenUndPreisAbfragen and does
         // not require ShopInsteadOfTrigger.
         if (artikel.IsVako && (marketplace.Supports(Features.VakoArtikelAktivierenUndPreisAbfragen) ||
                                marketplace.Supports(Features.VarianteInBasketFehlermeldungUnzulaessig) ||
                                (marketplace.Supports(Features.ForceEmulatedVakos) && ShopSettings.ForceEmulatedVakos)) &&
             !marketplace.Supports(Features.VariationsWithThemeVariationProperties))
         {
            // Both branches do the same work; the first only defers it until CheckKategorien
            // invokes the CountDownAction.
            if (marketplace.Supports(Features.KategorienProArtikel) && artikel.Kategorien.Count > 0)
            {
               CheckKategorien(artikel, new CountDownAction(0, () =>
               {
                  jobMessage = string.Format("Parent vako: artikel {0}", artikel);
                  Log.Transaction(jobMessage);
                  SetJob(jobMessage);

                  UArtikel.Success(Unicorn, Shop, artikel, string.Empty, default(ActionValue), true, "TaskSyncArtikel.HandleInactiveArtikel().CheckKategorien()");
                  CheckRest(artikel, ActionValue.Inactive);
               }, 0));
            }
            else
            {
               jobMessage = string.Format("Parent vako: artikel {0}", artikel);
               Log.Transaction(jobMessage);
               SetJob(jobMessage);

               UArtikel.Success(Unicorn, Shop, artikel, string.Empty, default(ActionValue), true, "TaskSyncArtikel.HandleInactiveArtikel().CheckKategorien()");
               CheckRest(artikel, ActionValue.Inactive);
            }
         }

         SetJob(string.Format("finished handle inactive artikel ({0})", artikel));
      }

      /// <summary>
      /// The last step for an active, valid article: variation parents that are listed with their
      /// children are marked successful and handed to CheckRest; everything else goes to the add or
      /// update call chosen by _syncType.
      /// </summary>
      private void Next(Artikel artikel, ActionValue action)
      {
         var jobMessage = string.Format("Next({0}){1}", artikel, artikel.IsVako ? "IsVaKo" : string.Empty);
         Log.Verbose(jobMessage);
         SetJob(jobMessage);
         if (artikel.IsVako)
            Log.Verbose("IsVako: {0}", artikel);

         var novakochildlisting = false;
         // The novakochildlisting function attribute can disable child listing per article; it
         // stays false when the attribute is empty.
         var novakochildlistingstring = artikel.FunktionsAttribute.Get("novakochildlisting");
         if (novakochildlistingstring.HasContent())
            novakochildlisting = novakochildlistingstring.DecodeBool();

         // On marketplaces that emulate variations, anything that is itself a child or has a
         // parent is not treated as a listed parent below.
         var addAsChild = true;
         if (marketplace.Supports(Features.VarianteInBasketFehlermeldungUnzulaessig) ||
             (marketplace.Supports(Features.ForceEmulatedVakos) && ShopSettings.ForceEmulatedVakos))
            if (artikel.IsVakoChild || artikel.Parent != null)
               addAsChild = false;

         // Only variation parents reach the early return, and only when child listing is disabled
         // neither by the shop setting nor by the article attribute.
         if (addAsChild && artikel.IsVako)
            if ((marketplace.Supports(Features.VakoArtikelAktivierenUndPreisAbfragen) ||
                 ((marketplace.Supports(Features.VarianteInBasketFehlermeldungUnzulaessig) ||
                   marketplace.Supports(Features.ForceEmulatedVakos)) && !ShopSettings.ForceEmulatedVakos)) &&
                !marketplace.Supports(Features.VariationsWithThemeVariationProperties))
               if (!ShopSettings.NoVakoChildListing && !novakochildlisting)
               {
                  Log.Transaction("Parent vako: artikel {0}", artikel);
                  UArtikel.Success(Unicorn, Shop, artikel, string.Empty, default(ActionValue), true, "TaskSyncArtikel.Next()");
                  CheckRest(artikel, action);
                  return;
               }

         switch (_syncType)
         {
            case SyncType.LazyAdd:
               AddArtikel(artikel, action);
               jobMessage = string.Format("{0}: Added {1}", Shop.Marketplace, artikel);
               Log.Info(jobMessage);
               SetJob(jobMessage);
               break;
            case SyncType.LazyRest:
               SetArtikel(artikel, action);
               jobMessage = string.Format("{0}: Updated {1}", Shop.Marketplace, artikel);
               Log.Info(jobMessage);
               SetJob(jobMessage);
               break;
            case SyncType.QuickRest:
            case SyncType.QuickRestPrio:
               SetArtikelQuick(artikel, action);
               jobMessage = string.Format("{0}: Quick Updated {1}", Shop.Marketplace, artikel);
               Log.Info(jobMessage);
               SetJob(jobMessage);
               break;
            // QuickDelete does nothing here, since deletion is handled at the start of
            // HandleArtikel.
            case SyncType.QuickDelete:
               break;
            default:
               throw new ArgumentOutOfRangeException();
         }
      }

      /// <summary>
      /// Applies the shop's default stock to an article with no stock policy and zero stock, then
      /// repeats the rule for each variation, but only when variation details have been loaded.
      /// </summary>
      private void CheckNoStockPolicyDefaultStock(Artikel artikel)
      {
         // The cast to long truncates, so a stock of 0.6 counts as zero and receives the default.
         if (!artikel.StockPolicy && (long) artikel.Lagerbestand == 0)
            artikel.LagerbestandWawi = ShopSettings.NoStockPolicyDefaultStock;

         if (artikel.VakoDetailsLoaded && artikel.VakoArtikel.Count > 0)
            foreach (var v in artikel.VakoArtikel)
               CheckNoStockPolicyDefaultStock(v);
      }

      private void CheckNoStockPolicyDefaultStock(VakoArtikel vakoArtikel)
      {
         // This applies the same rule to a single variation child.
         if (!vakoArtikel.StockPolicy && (long) vakoArtikel.Lagerbestand == 0)
            vakoArtikel.LagerbestandWawi = ShopSettings.NoStockPolicyDefaultStock;
      }

      /// <summary>
      /// Returns true when a stock step matched, even if no value changed. Steps are ordered by
      /// UpTo and the first with UpTo at or above the stock wins; with steps UpTo 5→Stock 3 and
      /// UpTo 20→Stock 10, a stock of 12 selects the UpTo 20 step.
      /// </summary>
      private bool CalculateBestandsstaffelung(Artikel artikel)
      {
         if (!ApplicationSettings.BestandsstaffelungActive)
            return false;

         if (ApplicationSettings.BestandsstaffelungSteps.Count == 0)
            return false;

         // Zero or negative stock, after truncation to long, never uses a step.
         var lBestand = (long) artikel.Lagerbestand;
         if (lBestand <= 0)
            return false;

         // FirstOrDefault yields the default value when the stock is above every UpTo, which the
         // check below turns into false.
         var step = ApplicationSettings.BestandsstaffelungSteps.OrderBy(x => x.UpTo)
            .FirstOrDefault(x => lBestand <= x.UpTo);

         if (step == default(BestandsstaffelungStep))
         {
            Log.ReleaseVerbose($"No staffel found for lagerbestand: {lBestand}");
            return false;
         }

         // When the step's stock equals the current stock, nothing is written but the result is
         // still true.
         if (step.Stock != lBestand)
         {
            Log.ReleaseVerbose($"Successfully set Lagerbestand to staffel.stock: {step.Stock} (from original: {lBestand})");
            // Both buffers are added to the step's stock before it is stored, so with step stock
            // 10, GlobalPuffer 2 and ArtikelPuffer 1 the Wawi stock becomes 13.
            step.Stock += artikel.GlobalPuffer + artikel.ArtikelPuffer;
            artikel.LagerbestandWawi = step.Stock;
         }

         return true;
      }

      /// <summary>
      /// True means the article may be skipped: a stock step applied and the stored price and stock
      /// already match the article.
      /// </summary>
      private bool SuppressedByBestandsstaffelung(Artikel artikel, UArtikel uArtikel)
      {
         if (!CalculateBestandsstaffelung(artikel))
            return false;

         CheckNoStockPolicyDefaultStock(artikel);

         // Prices count as equal within 0.0001, and the stored stock is compared with the
         // article's stock converted to a long.
         if (uArtikel.FinalPreis.IsApproximatelyEqual(artikel.FinalPreis, 0.0001M) &&
             uArtikel.Bestand == Convert.ToInt64(artikel.Lagerbestand))
            return true;
         return false;
      }
   }
}
