/*
 * Builds and refreshes Artikel objects for a shop from the database row this TArtikel holds.
 * CreateArtikel and the public UpdateArtikel each start a fresh dictionary of known articles keyed
 * by Wawi id. That dictionary is passed down through the private UpdateArtikel, AddMinimumParent
 * and AddMinimumChildren, so an article reached again during recursion is reused instead of
 * rebuilt. The private UpdateArtikel loads shop settings and gathers properties, media,
 * categories, images, links, attributes, parent and children, then applies the shop's filters and
 * settings last. Children are first added in a minimum form, and LoadVakoDetails later fills in
 * their full details once per article, guarded by VakoDetailsLoaded.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.CYLATRO.NewTable;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        public Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, int maxPictures,
            Land steuerRelevantesLand)
        {
            // Each top-level call gets its own empty cache, so articles are not shared between
            // separate calls.
            return CreateArtikel(wawi, unicorn, shop, supportedLanguages, new Dictionary<long, Artikel>(),
                supportedFeatures, maxPictures, steuerRelevantesLand);
        }

        private Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            List<Sprache> supportedLanguages
            , Dictionary<long, Artikel> knownArtikel, HashSet<Features> supportedFeatures, int maxPictures,
            Land steuerRelevantesLand)
        {
            // A hit returns the instance already built in this call tree, which may still be
            // partly filled if the lookup came from inside its own update.
            if (knownArtikel.ContainsKey(Id))
            {
                Log.Verbose("Returning artikel for {0}", this);
                return knownArtikel[Id];
            }

            Log.Verbose("Creating artikel for {0}", this);

            var artikel = new Artikel();
            // Registered before UpdateArtikel runs, so a parent or child lookup that reaches this
            // Id again during the update finds this instance instead of starting another build.
            knownArtikel[Id] = artikel;

            UpdateArtikel(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures, maxPictures,
                steuerRelevantesLand, false, false);
            return artikel;
        }

        public void UpdateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            List<Sprache> supportedLanguages
            , Artikel artikel, HashSet<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand)
        {
            // Runs the full update as a non-vako, non-parent article. The refresh of variation
            // children below runs only when the Versandgewichtsvorsprung feature is supported and
            // the article already has variation children.
            UpdateArtikel(wawi, unicorn, shop, supportedLanguages, new Dictionary<long, Artikel>(), artikel,
                supportedFeatures, maxPictures, steuerRelevantesLand, false, false);
            if (supportedFeatures == null)
                return;
            if (!supportedFeatures.Contains(Features.Versandgewichtsvorsprung))
                return;
            if (artikel.VakoArtikel.Count == 0)
                return;

            // The children share one cache, separate from the one used by the update above.
            var knownArtikel = new Dictionary<long, Artikel>();
            // Fetches all variation-child rows in one query by their WawiId. Children with no
            // matching row are skipped in the loop.
            var vakoArtikelAux = GetByIds(wawi, artikel.VakoArtikel.Select(x => x.WawiId)).ToList();

            foreach (var vako in artikel.VakoArtikel)
            {
                var vakoTArtikel = vakoArtikelAux.FirstOrDefault(x => x.Id == vako.WawiId);
                if (vakoTArtikel == null)
                    continue;
                // Cleared first so UpdateVako starts from an empty Eigenschaften collection for
                // this child.
                vako.Eigenschaften.Clear();
                UpdateVako(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, vako, vakoTArtikel,
                    supportedFeatures, maxPictures, steuerRelevantesLand);
            }
        }

        /// <summary>
        /// isVako suppresses loading children. isParent suppresses images, cross-sellings, the
        /// parent lookup and the minimum-price adjustment, which stops a parent built by
        /// AddMinimumParent from recursing further upward.
        /// </summary>
        private void UpdateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            List<Sprache> supportedLanguages
            , Dictionary<long, Artikel> knownArtikel, Artikel artikel, HashSet<Features> supportedFeatures,
            int maxPictures, Land steuerRelevantesLand,
            bool isVako, bool isParent = false)
        {
            var conf = ShopSettings.Load(unicorn, shop);

            // A non-positive configured language id falls back to the wawi standard language, and
            // to 1 if none is found. For example, WawiId 0 with no standard gives 1, while WawiId
            // 3 gives 3.
            long lSpracheId = conf.Language.WawiId <= 0
                ? TSpracheUsed.GetIdStandard(wawi) ?? 1
                : conf.Language.WawiId;

            var spracheId = lSpracheId;
            var artikelDetailsFromShop = (int) conf.ArticleDetailsFromShop;

            // Filters are loaded once and used twice: a type 2 filter triggers the customer-group
            // load, and every filter is applied to the finished article at the end.
            var unicornFilters = UFilterArtikel.Get(unicorn, shop);

            AddBasicProperties(wawi, unicorn, shop, artikel, supportedLanguages, supportedFeatures, maxPictures,
                unicornFilters, steuerRelevantesLand, isVako);

            if (unicornFilters.Any(filter => filter.Type == 2))
            {
                //Lade Kundengruppen IDs aus der Wawi und mapped diese über Unicorn Id für den Artikel  
                TKundenGruppe.AddKundenGruppen(wawi, artikel);
            }

            //Für gleichnamigen Artikel aus Wawi beim Shop-System holen
            TMedienDatei.AddMedienDateien(wawi, unicorn, shop, artikel);

            //Für gleichnamigen Artikel aus Wawi beim Shop-System holen
            TKategorie.AddKategorien(wawi, unicorn, artikel, shop, conf);

            //Keine UVP!
            if (artikel.FunktionsAttribute.ContainsKey("keinuvp") &&
                artikel.FunktionsAttribute["keinuvp"].ToLower().Equals("ja"))
                artikel.PreisUvp = 0M;

            //Keine UVP??
            if (conf.NoUvp) artikel.PreisUvp = 0M;

            //Für gleichnamigen Artikel aus Wawi beim Shop-System hole
            if (!isParent)
                TArtikelbildPlattform.AddImages(unicorn, wawi, shop, artikel, artikelDetailsFromShop);

            //Für gleichnamigen Artikel aus Wawi beim Shop-System holen
            AddLinks(artikel, conf);

            //Bei exakt 1 Eigenschaft gibt es keinen Grund, doppelte Eigenschaften als Querverweise anzulegen.
            if (supportedFeatures.Contains(Features.Querverweise) && conf.LoadCrossSellings && !isParent)
                AddQuerverweise(wawi, artikel);


            TArtikelAttribut.AddAttribute(wawi, unicorn, artikel, supportedLanguages, conf);
            // Merkmale are loaded in the single language resolved above, not once per supported
            // language.
            if (conf.LoadMerkmale)
                TArtikelMerkmal.AddMerkmale(wawi, artikel, spracheId);

            // Skipped for a parent so recursion stops one level up. The parent comes from the
            // shared cache or is built with isParent true.
            if (!isParent)
                AddMinimumParent(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures,
                    maxPictures, steuerRelevantesLand);

            // Runs after the parent lookup so the parent's categories are added to this article
            // too. It also runs when a Parent was already set before this call.
            if (artikel.Parent != null)
                TKategorie.AddKategorien(wawi, unicorn, artikel, shop, artikel.Parent, conf);

            // Variation children do not load children of their own.
            if (!isVako)
                AddMinimumChildren(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures,
                    conf, steuerRelevantesLand);

            //Virtuellen Vater-Artikel-Preis anpassen. Tritt auf, wenn Einstellung preis von variationen kleienr null
            if (!isParent)
                UVariant.AssumeMinPriceFromVariant(artikel);

            artikel.ApplyArtikelBildAttributes();

            if (supportedFeatures.Contains(Features.ArtikelAnJTLShopSenden) && conf.SyncArtikel)
                TArtikelShop.FindAllJTLShopsForArticle(wawi, artikel, conf);

            // Filters run after all data is gathered so they see the complete article. Shop
            // settings are applied after them as the final step.
            foreach (var filter in unicornFilters)
                filter.Apply(artikel);

            SettingsConnector.LoadSettings(unicorn, shop, artikel).Apply(artikel);
        }

        /// <summary>
        /// Follows the same sequence as UpdateArtikel but never loads or applies unicorn filters,
        /// so no customer groups are added. It also calls AddBasicProperties_LassKrachen and
        /// AddLinks_LassKrachen in place of their counterparts.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void UpdateArtikel_LassKrachen(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel,
            HashSet<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand,
            bool isVako, bool isParent)
        {
            var conf = ShopSettings.Load(unicorn, shop);

            var spracheId = conf.Language.WawiId <= 0 
                ? TSpracheUsed.GetIdStandard(wawi) ?? 1 
                : conf.Language.WawiId;

            var artikelDetailsFromShop = (int) conf.ArticleDetailsFromShop;

            AddBasicProperties_LassKrachen(wawi, unicorn, shop, artikel, supportedLanguages, supportedFeatures,
                maxPictures, steuerRelevantesLand, isVako);

            //Für gleichnamigen Artikel aus Wawi beim Shop-System holen
            TMedienDatei.AddMedienDateien(wawi, unicorn, shop, artikel);

            //Für gleichnamigen Artikel aus Wawi beim Shop-System holen
            TKategorie.AddKategorien(wawi, unicorn, artikel, shop, conf);


            //Keine UVP??
            if (conf.NoUvp)
            {
                // NoUvp clears the recommended price without looking at the keinuvp attribute.
                artikel.PreisUvp = 0M;
            }
            else
            {
                // Get with a null check takes the place of the ContainsKey lookup, and the
                // comparison ignores case, so Ja or JA also clear the price.
                var keinUvp = artikel.FunktionsAttribute.Get("keinuvp");
                if (keinUvp != null && keinUvp.Equals("ja", StringComparison.OrdinalIgnoreCase))
                    artikel.PreisUvp = 0M;
            }


            //Für gleichnamigen Artikel aus Wawi beim Shop-System hole
            if (!isParent)
                TArtikelbildPlattform.AddImages(unicorn, wawi, shop, artikel, artikelDetailsFromShop);

            //Für gleichnamigen Artikel aus Wawi beim Shop-System holen
            AddLinks_LassKrachen(unicorn, artikel, conf);

            //Bei exakt 1 Eigenschaft gibt es keinen Grund, doppelte Eigenschaften als Querverweise anzulegen.
            if (supportedFeatures.Contains(Features.Querverweise) && conf.LoadCrossSellings && !isParent)
                AddQuerverweise(wawi, artikel);


            TArtikelAttribut.AddAttribute(wawi, unicorn, artikel, supportedLanguages, conf);
            if (conf.LoadMerkmale)
                TArtikelMerkmal.AddMerkmale(wawi, artikel, spracheId);

            if (!isParent)
                AddMinimumParent(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures,
                    maxPictures, steuerRelevantesLand);

            if (artikel.Parent != null)
                TKategorie.AddKategorien(wawi, unicorn, artikel, shop, artikel.Parent, conf);

            if (!isVako)
                AddMinimumChildren(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures,
                    conf, steuerRelevantesLand);

            //Virtuellen Vater-Artikel-Preis anpassen. Tritt auf, wenn Einstellung preis von variationen kleienr null
            if (!isParent)
                UVariant.AssumeMinPriceFromVariant(artikel);

            artikel.ApplyArtikelBildAttributes();

            if (supportedFeatures.Contains(Features.ArtikelAnJTLShopSenden) && conf.SyncArtikel)
                TArtikelShop.FindAllJTLShopsForArticle(wawi, artikel, conf);

            SettingsConnector.LoadSettings(unicorn, shop, artikel).Apply(artikel);
        }

        private void AddMinimumParent(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel,
            HashSet<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand)
        {
            // && binds tighter than ||. It returns when a parent with a positive WawiId is already
            // set, or when this row has no parent (VaterArtikel 0 or negative). A parent with
            // WawiId 0 is replaced.
            if (artikel.Parent != null && artikel.Parent.WawiId > 0 || VaterArtikel <= 0)
                return;

            // A parent already built in this call tree is reused without a database read.
            if (knownArtikel.ContainsKey(VaterArtikel))
            {
                artikel.Parent = knownArtikel[VaterArtikel];
                return;
            }

            try
            {
                var tVater = GetById(wawi, VaterArtikel, false);
                if (tVater == null)
                    return;

                var eVater = CreateArtikel(wawi, unicorn, shop, tVater, supportedLanguages, supportedFeatures,
                    maxPictures,
                    steuerRelevantesLand);
                // Updated with isParent true, so the parent skips its own parent lookup, images
                // and cross-sellings. It still loads its minimum children and shares the same
                // cache.
                tVater.UpdateArtikel(wawi, unicorn, shop, supportedLanguages, knownArtikel, eVater, supportedFeatures,
                    maxPictures, steuerRelevantesLand, false, true);
                artikel.Parent = eVater;

                // Cached by WawiId after the update. If the update already registered that id, the
                // existing entry is kept.
                if (!knownArtikel.ContainsKey(eVater.WawiId))
                    knownArtikel.Add(eVater.WawiId, eVater);
            }
            catch (Exception e)
            {
                // Any failure leaves the article without a parent and logs only the message, and
                // the surrounding update continues.
                Log.Warning(e.Message);
            }
        }

        private void AddMinimumChildren(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            List<Sprache> supportedLanguages,
            Dictionary<long, Artikel> knownArtikel, Artikel artikel, HashSet<Features> supportedFeatures,
            ShopSettings shopSettings, Land steuerRelevantesLand)
        {
            // Articles with Eigenschaften get either variation children, when rows name this
            // article as VaterArtikel, or only variation properties. Articles without
            // Eigenschaften are handled as Konfigartikel only in PERHAPS mode and before a fixed
            // cutoff time.
            if (TEigenschaft.ExistsAnyByArtikelId(wawi, artikel.WawiId))
            {
                if (ExistsAnyByVaterArtikelId(wawi, artikel.WawiId))
                    AddMinimumVakos(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures,
                        shopSettings, steuerRelevantesLand);
                else
                    AddMinimumVariationsEigenschaften(unicorn, wawi, shop, artikel);
            }
            else if (shopSettings.KonfigartikelMode == ShopSettings.KonfigartikelModeEnum.PERHAPS)
            {
                //Nur WENN bis 30.Juni 2020 ist die alte Konfigurationsartikelfunktion verfügbar!
                if (DateTime.Now < DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
                    AddMinimumKonfigartikel(wawi, unicorn, shop, artikel, supportedFeatures, shopSettings);
            }

            // Runs on every path, including when no children were added.
            InheritCategories(wawi, shop, artikel);

            // Marks that only the minimum child data exists, so a later LoadVakoDetails call loads
            // the full details.
            artikel.VakoDetailsLoaded = false;
        }

        /// <summary>
        /// Static counterpart of AddMinimumChildren that loads full variation children, variation
        /// properties or Konfigartikel, and passes maxPictures on to AddVakos.
        /// </summary>
        public static void LoadVakoDetails(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            List<Sprache> supportedLanguages,
            Dictionary<long, Artikel> knownArtikel, Artikel artikel, HashSet<Features> supportedFeatures,
            ShopSettings shopSettings, int maxPictures, Land steuerRelevantesLand)
        {
            //Bereits geholte Detail sollen nicht (wie Variationen) doppelt gehohlt / erstellt werden

            if (artikel.VakoDetailsLoaded) return;

            // The first else belongs to the inner if and the second to the outer one, giving the
            // same branches as AddMinimumChildren despite the missing braces.
            if (TEigenschaft.ExistsAnyByArtikelId(wawi, artikel.WawiId))
                if (ExistsAnyByVaterArtikelId(wawi, artikel.WawiId))
                    AddVakos(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures,
                        maxPictures, steuerRelevantesLand, shopSettings);
                else
                    AddVariationsEigenschaften(unicorn, wawi, shop, artikel, supportedFeatures);
            else if (shopSettings.KonfigartikelMode == ShopSettings.KonfigartikelModeEnum.PERHAPS)
                //Nur WENN bis 30.Juni 2020 ist die alte Konfigurationsartikelfunktion verfügbar!
                if (DateTime.Now < DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
                    AddKonfigartikel(wawi, unicorn, shop, artikel, supportedFeatures, shopSettings);
           
            // ArtikelSettings are loaded once for the parent article, and that one object's Apply
            // runs on each variation child. With no children, nothing is applied.
            artikel.VakoArtikel.ForEach(ArtikelSettings.Load(unicorn, shop, artikel).Apply);
            
            // Runs on every path, as in AddMinimumChildren.
            InheritCategories(wawi, shop, artikel);
            
            // Set last, so an exception above leaves the flag false and a later call tries again.
            artikel.VakoDetailsLoaded = true;
        }
    }
}
