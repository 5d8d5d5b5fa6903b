/*
 * Maps the tArtikelAttribut link table (article, attribute, shop, generated key) and gathers the
 * attribute logic that uses it. On the read side, the AddAttribute methods load an article's link
 * rows, attribute names and per-language values, then fill its ArtikelAttribute and EigeneFelder
 * lists and its FunktionsAttribute map. GetAttributes and GetAttributesByLanguage parse
 * pipe-separated attribute names into marketplace-specific key/value maps. On the write side,
 * every wawi.Insert and raw DELETE here is bracketed by disabling and then re-enabling four named
 * triggers through TryEnDisableTriggerIfExists. Most database failures are logged as warnings and
 * swallowed, so they surface as early returns or -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Views;

#pragma warning disable 649

namespace Draderel.Wawi.CYLATRO.NewTable
{
    /// <summary>
    /// Entity for one link between an article (kArtikel), an attribute (kAttribut) and a shop
    /// (kShop), plus static helpers that read attribute data for export and write attribute texts
    /// back. The row's key column is kArtikelAttribut, which the database generates.
    /// </summary>
    [Serializable]
    public sealed class TArtikelAttribut : WawiTable
    {
        /// <summary>
        /// The member order gives the indexes 0 to 3 that RegisterColumns casts to int and that the
        /// typed properties use as indexers. Reordering members without updating RegisterColumns
        /// would map properties to the wrong database columns.
        /// </summary>
        private enum Columns
        { Id, Artikel, Attribut, Shop }

        public TArtikelAttribut()
            : base(typeof(Columns))
        {
        }

        /// <summary>
        /// This table name matches the one used in the raw DELETE text and in the trigger calls
        /// (dbo.tArtikelAttribut), so a rename has to change all of them together.
        /// </summary>
        public override string TableName { get { return "tArtikelAttribut"; } }

        /// <summary>
        /// The key is generated on insert, so CreateErrorEntryIfNotExist finds the new id by
        /// querying again on (Artikel, Attribut, Shop) after Insert.
        /// </summary>
        public override bool AutoIncrement
        {
            get { return true; }
        }

        /// <summary>
        /// Stored as int although article ids elsewhere are long; writers convert with
        /// Convert.ToInt32, which throws OverflowException for ids above int.MaxValue.
        /// </summary>
        public int Artikel { get { return GetValue<int>(TArtikelAttribut.Columns.Artikel); } set { this[TArtikelAttribut.Columns.Artikel] = value; } }

        public int Attribut { get { return GetValue<int>(TArtikelAttribut.Columns.Attribut); } set { this[TArtikelAttribut.Columns.Attribut] = value; } }

        /// <summary>
        /// Shop 0 marks the shop-independent row: error entries, function attributes and the
        /// fallback rows in SetAttributInWawiArticle are all written with Shop = 0.
        /// </summary>
        public int Shop { get { return GetValue<int>(TArtikelAttribut.Columns.Shop); } set { this[TArtikelAttribut.Columns.Shop] = value; } }

        /// <summary>
        /// Binds each Columns index to its database column name; the indexes must match the enum
        /// ordinals used by the property accessors.
        /// </summary>
        protected override void RegisterColumns()
        {
            base.RegisterColumn((int)TArtikelAttribut.Columns.Id, "kArtikelAttribut");
            base.RegisterColumn((int)TArtikelAttribut.Columns.Artikel, "kArtikel");
            base.RegisterColumn((int)TArtikelAttribut.Columns.Attribut, "kAttribut");
            base.RegisterColumn((int)TArtikelAttribut.Columns.Shop, "kShop");
        }

        /// <summary>
        /// Loads every link row of one article, across all shops, through CachedExecute. This
        /// differs from the WithoutCache lookups in CreateErrorEntryIfNotExist, which must see a
        /// row inserted moments earlier.
        /// </summary>
        private static List<TArtikelAttribut> GetByArtikelId(DatabaseConnector wawi, long artikelId)
        {
            return wawi.Select<TArtikelAttribut>().Where(TArtikelAttribut.Columns.Artikel, artikelId).CachedExecute();
        }

        /// <summary>
        /// Return the Ids of the matching article attributes.
        /// </summary>
        public static List<long> GetIdsByAttributId(DatabaseConnector wawi, long attributId)
        {
            // Only the Id column is requested, so the entities built here carry no other values.
            // An attribute id with no links gives an empty list.
            return
                wawi.Select<TArtikelAttribut>()
                    .ExplicitColumns(TArtikelAttribut.Columns.Id)
                    .Where(TArtikelAttribut.Columns.Attribut, attributId)
                    .Execute()
                    .Select(x => x.Id)
                    .ToList();
        }

        /// <summary>
        /// Sends one batch that enables or disables a trigger only when sys.triggers has a trigger
        /// of that name, so a missing trigger is a no-op instead of an error. Names are joined into
        /// the text as given, and every caller here passes string literals. A failure is logged and
        /// reported as false, and every caller ignores the result.
        /// </summary>
        private static bool TryEnDisableTriggerIfExists(
            DatabaseConnector wawi,
            bool bEnable,
            string sTable,
            string sTrigger)
        {
            // Example: bEnable false, sTable dbo.tArtikelAttribut and trigger T give the batch IF
            // EXISTS (SELECT 1 FROM sys.triggers WHERE Name = 'T') BEGIN ALTER TABLE
            // dbo.tArtikelAttribut DISABLE TRIGGER T END.
            var sAction = bEnable ? "ENABLE" : "DISABLE";
            try
            {
                wawi.Execute("IF EXISTS (SELECT 1 FROM sys.triggers WHERE Name = '"
                    + sTrigger + "') BEGIN ALTER TABLE " + sTable + " " + sAction
                    + " TRIGGER " + sTrigger + " END");
                return true;
            }
            catch (Exception exc)
            {
                // Because the failure is swallowed, the insert or delete that follows still runs,
                // with the trigger left in whatever state it had.
                Log.Warning(exc);
                return false;
            }
        }

        /// <summary>
        /// Deletes the old error entries.
        /// </summary>
        public static void DeleteOldErrorEntries(DatabaseConnector wawi, int kAttribut, int wawiShopId)
        {
            // Removes the shop-independent (kShop = 0) link rows of one attribute whose article
            // has no tArtikelShop row for the given shop. Example: kAttribut 12 and wawiShopId 3
            // give DELETE FROM tArtikelAttribut WHERE kShop = 0 AND kAttribut = 12 AND kArtikel
            // NOT IN (SELECT tArtikelShop.kArtikel FROM tArtikelShop WHERE tArtikelShop.kShop =
            // 3);
            var sqlDelete =
                String.Format("DELETE FROM tArtikelAttribut WHERE kShop = 0 AND kAttribut = {0}", kAttribut)
                + String.Format(" AND kArtikel NOT IN (SELECT tArtikelShop.kArtikel FROM tArtikelShop WHERE tArtikelShop.kShop = {0});",
                    wawiShopId);

            #region Disabeling the Wawi delete triggers for the deletion
            // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_DELETE");
            // tgr_tArtikelAttribut_Connector_DEL => on DELETE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_DEL");
            // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_INSUP");
            // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_INSUPDEL");
            #endregion

            // The delete has its own try so that the re-enable calls after it still run when the
            // statement throws; the exception is only logged.
            try
            {
                wawi.Execute(sqlDelete);
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
            }

            #region Reenabeling the Wawi delete triggers for the deletion
            // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_DELETE");
            // tgr_tArtikelAttribut_Connector_DEL => on DELETE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_DEL");
            // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_INSUP");
            // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_INSUPDEL");
            #endregion

            // This second pass runs after the first delete so that language rows orphaned by it
            // are included. It removes every language-0 row whose kArtikelAttribut no longer
            // exists in tArtikelAttribut, for all attributes and not only kAttribut.
            var sqlDeleteSprache =
                "DELETE FROM tArtikelAttributSprache WHERE " +
                    "tArtikelAttributSprache.kSprache = 0 AND " +
                    "tArtikelAttributSprache.kArtikelAttribut NOT IN (" +
                        "SELECT tArtikelAttribut.kArtikelAttribut " +
                        "FROM tArtikelAttribut);";


            #region Disabeling the Wawi delete triggers for the deletion
            // tgr_tArtikelAttributSprache_Connector_DELETE => on DELETE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache",
                    "tgr_tArtikelAttributSprache_Connector_DELETE");
            // tgr_tArtikelAttributSprache_Connector_DEL => on DELETE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache",
                    "tgr_tArtikelAttributSprache_Connector_DEL");
            // tgr_tArtikelAttributSprache_Connector_INSUP => on INSERT, UPDATE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache",
                    "tgr_tArtikelAttributSprache_Connector_INSUP");
            // tgr_tArtikelAttributSprache_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache",
                    "tgr_tArtikelAttributSprache_Connector_INSUPDEL");
            #endregion

            // Same pattern as above: the failure is logged and the triggers of
            // tArtikelAttributSprache are re-enabled afterwards.
            try
            {
                wawi.Execute(sqlDeleteSprache);
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
            }

            #region Reenabeling the Wawi delete triggers for the deletion
            // tgr_tArtikelAttributSprache_Connector_DELETE => on DELETE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache",
                    "tgr_tArtikelAttributSprache_Connector_DELETE");
            // tgr_tArtikelAttributSprache_Connector_DEL => on DELETE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache",
                    "tgr_tArtikelAttributSprache_Connector_DEL");
            // tgr_tArtikelAttributSprache_Connector_INSUP => on INSERT, UPDATE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache",
                    "tgr_tArtikelAttributSprache_Connector_INSUP");
            // tgr_tArtikelAttributSprache_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache",
                    "tgr_tArtikelAttributSprache_Connector_INSUPDEL");
            #endregion
        }

        /// <summary>
        /// Generates if not exist novel trigger-error entry an shop and return the new id.
        /// </summary>
        public static int CreateErrorEntryIfNotExist(DatabaseConnector wawi, int kArtikel, int kAttribut)
        {
            // Returns the id of the (kArtikel, kAttribut, shop 0) row, creating it if absent. The
            // steps are an uncached lookup, then an insert with the triggers disabled, then the
            // same lookup again. The result is -1 when a lookup throws or the row is still missing
            // after the insert attempt. An insert failure is only logged, and the second lookup
            // decides the result.
            var newTArtikelAttribut = new TArtikelAttribut
            {
                Artikel = kArtikel,
                Attribut = kAttribut,
                Shop = 0
            };
            try
            {
                // An uncached query that reads only the Id column and matches all three key
                // columns, so an existing error entry is reused instead of duplicated.
                var tArtikelAttribut =
                    wawi.Select<TArtikelAttribut>()
                        .ExplicitColumns(TArtikelAttribut.Columns.Id)
                        .WithoutCache()
                        .Where(TArtikelAttribut.Columns.Artikel, newTArtikelAttribut.Artikel)
                        .Where(TArtikelAttribut.Columns.Attribut, newTArtikelAttribut.Attribut)
                        .Where(TArtikelAttribut.Columns.Shop, newTArtikelAttribut.Shop)
                        .ExecuteFirst();

                if (tArtikelAttribut != null)
                {
                    // Convert.ToInt32 runs inside the try, so an id above int.MaxValue raises
                    // OverflowException there and is turned into -1 by the catch.
                    return Convert.ToInt32(tArtikelAttribut.Id);
                }
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
                return -1;
            }

            #region Disabeling the Wawi delete triggers for the insert
            // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_DELETE");
            // tgr_tArtikelAttribut_Connector_DEL => on DELETE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_DEL");
            // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_INSUP");
            // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_INSUPDEL");
            #endregion

            // The insert sits between the disable and re-enable blocks; its failure is logged but
            // does not skip the re-enable calls.
            try
            {
                wawi.Insert(newTArtikelAttribut);
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
            }

            #region Reenabeling the Wawi delete triggers for the insert
            // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_DELETE");
            // tgr_tArtikelAttribut_Connector_DEL => on DELETE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_DEL");
            // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_INSUP");
            // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                    "tgr_tArtikelAttribut_Connector_INSUPDEL");
            #endregion

            // A fresh uncached lookup to learn the generated id, because the id is assigned by the
            // database.
            try
            {
                var tArtikelAttribut =
                    wawi.Select<TArtikelAttribut>()
                        .ExplicitColumns(TArtikelAttribut.Columns.Id)
                        .WithoutCache()
                        .Where(TArtikelAttribut.Columns.Artikel, newTArtikelAttribut.Artikel)
                        .Where(TArtikelAttribut.Columns.Attribut, newTArtikelAttribut.Attribut)
                        .Where(TArtikelAttribut.Columns.Shop, newTArtikelAttribut.Shop)
                        .ExecuteFirst();

                if (tArtikelAttribut != null)
                {
                    return Convert.ToInt32(tArtikelAttribut.Id);
                }
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
                return -1;
            }

            // Reached when the lookup after the insert finds no row.
            return -1;
        }

        /// <summary>
        /// Lower-cased, trimmed titles that are never exported as normal attributes.
        /// AddArtikelAttribut and the per-row variants store their value under
        /// FunktionsAttribute["zustand"] instead, so both entries end up under the same key.
        /// </summary>
        private static readonly List<string> DisallowedAttributes = new List<string> { "zustand", "condition" };

        public static void AddAttribute(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, List<Sprache> supportedLanguages, ShopSettings shopSettings)
        {
            // The public entry point forwards its arguments unchanged to AddAttributeNewNew; the
            // other AddAttribute methods run only when called by name.
            AddAttributeNewNew(wawi, unicorn, artikel, supportedLanguages, shopSettings);
        }

        public static void AddAttributeNewNew(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, List<Sprache> supportedLanguages, ShopSettings shopSettings)
        {

            // Builds the article's attributes from the VArtikelAttribut view in one query. Rows
            // are grouped by attribute, attribute shop, multilingual flag and free-field flag.
            // Shop-bound multilingual non-free attributes become language-aware ArtikelAttribute
            // entries, and free fields become EigeneFelder; every other combination is ignored. A
            // null article returns at once.
            if(artikel == null)
                return;

            // Both lists are created here so that AddArtikelAttribut and AddArtikelEigenesFeld can
            // call FindIndex on them without null checks.
            if(artikel.ArtikelAttribute == null)
                artikel.ArtikelAttribute = new List<ArtikelAttribut>();

            if(artikel.EigeneFelder == null)
                artikel.EigeneFelder = new List<ArtikelAttribut>();

            if(supportedLanguages == null)
                supportedLanguages = new List<Sprache>();


            // Forces the Standard flag on the object returned by GetStandard before that object
            // may become the only requested language below.
            Sprache sprachStandard = TSpracheUsed.GetStandard(wawi);
            if(!sprachStandard.Standard)
                sprachStandard.Standard = true;

            if(supportedLanguages.Count == 0)
                supportedLanguages.Add(sprachStandard);


            // Each requested language is resolved again through TSpracheUsed.GetByIso, and
            // unresolved ones are dropped. If none resolve, the list is empty and every
            // multilingual subgroup is skipped at the language check.
            supportedLanguages = supportedLanguages.Select(s => TSpracheUsed.GetByIso(wawi, s)).Where(s => s != null).ToList();

            // Each key combination becomes one group. Example: attribute 7 bound to shop 2 and
            // attribute 7 with no shop binding form two separate groups.
            var tupleGroupedTables =
                VArtikelAttribut
                    .GetByArtikel(wawi, artikel.WawiId)
                    .GroupBy(x => new
                    {
                        x.Attribut,
                        x.AttributShop,
                        x.IstMehrsprachig,
                        x.IstFreifeld
                    });

            // A value above 0 names the shop whose attribute texts take precedence; 0 or less
            // means only shop-independent texts (ArtikelAttributShop 0) are used.
            long lShopSettingsArticleDetailsFromShop = shopSettings.ArticleDetailsFromShop;

            // Names containing any entry are skipped. With ordinal (case-sensitive) comparison,
            // "tab1" also catches "tab10 name", while "Tab3 Inhalt" with a capital T passes.
            string[] strBlacklist = new[] { "ampel_text_", "meta_", "tab1", "tab2", "tab3", "tab4", "tab5", "tab6", "tab7", "tab8", "tab9" };

            foreach (var grp in tupleGroupedTables)
            {
                // With a detail shop set, groups bound to another shop are skipped and unbound
                // groups (null AttributShop) pass. Example: with setting 5, AttributShop 5 and
                // null are kept and 7 is skipped. With no detail shop every group passes.
                if (lShopSettingsArticleDetailsFromShop > 0 && grp.Key.AttributShop != null && grp.Key.AttributShop != lShopSettingsArticleDetailsFromShop)
                    continue;
                long kAttr = grp.Key.Attribut;

                if (grp.Key.IstFreifeld == 0)
                {
                    if (grp.Key.IstMehrsprachig != 0 && grp.Key.IstMehrsprachig == 1)
                    {
                        // Only shop-bound multilingual attributes are read in this variant;
                        // multilingual groups with a null AttributShop produce no entry.
                        if (grp.Key.AttributShop != null)
                        {
                            // Splits the group by (Name, AttributSprache), so each language's
                            // title yields its own ArtikelAttribut. They all share WawiId kAttr
                            // and are merged by AddArtikelAttribut.
                            var query =
                                from vgrp in grp
                                group vgrp by new { vgrp.Name, vgrp.AttributSprache } ;
                            foreach (var vgrpgrp in query)
                            {
                                var artikelAttribut = new ArtikelAttribut
                                {
                                    WawiId = kAttr,
                                    Titels = new Dictionary<Sprache, string>(),
                                    Werte = new Dictionary<Sprache, string>()
                                };

                                var allTitels = vgrpgrp.Key.Name;

                                if (allTitels.ContainsAny(strBlacklist, StringComparison.Ordinal))
                                    continue;

                                // Subgroups whose language is not among the resolved supported
                                // languages are dropped.
                                Sprache artASpra = supportedLanguages.FirstOrDefault(x => x.WawiId == vgrpgrp.Key.AttributSprache);
                                if (artASpra == null)
                                    continue;

                                VArtikelAttribut useArtAtr;
                                // Prefers the row written for the detail shop and falls back to
                                // the shop-independent row (ArtikelAttributShop 0).
                                // SingleOrDefault throws InvalidOperationException when more than
                                // one row matches, and nothing in this method catches it.
                                if(lShopSettingsArticleDetailsFromShop > 0)
                                {
                                    useArtAtr =
                                        vgrpgrp.SingleOrDefault(x =>
                                            x.ArtikelAttributShop == lShopSettingsArticleDetailsFromShop);
                                    if(useArtAtr == null)
                                    {
                                        useArtAtr =
                                            vgrpgrp.SingleOrDefault(x =>
                                                x.ArtikelAttributShop == 0);
                                    }
                                }
                                else
                                {
                                    useArtAtr =
                                        vgrpgrp.SingleOrDefault(x =>
                                            x.ArtikelAttributShop == 0);
                                }

                                // If no row fits, the entry keeps a null Titel, Wert and empty
                                // dictionaries. AddArtikelAttribut passes it to
                                // AddSpracheTitelWertArtikelAttribut, which returns on the empty
                                // dictionaries.
                                if(useArtAtr != null)
                                {
                                    string wert = GetWert(useArtAtr);

                                    // Only the standard language fills the flat Titel and Wert.
                                    // Entries for other languages carry only dictionary texts, so
                                    // AddArtikelAttribut treats them as language additions to an
                                    // existing entry with the same WawiId.
                                    if(artASpra.Standard)
                                    {
                                        artikelAttribut.Titel = allTitels;
                                        artikelAttribut.Wert = wert;
                                    }

                                    artikelAttribut.Titels.Add(artASpra, allTitels);
                                    artikelAttribut.Werte.Add(artASpra, wert);
                                }

                                // A non-standard language entry can merge only if an entry with
                                // the same WawiId was already added to ArtikelAttribute, earlier
                                // in this loop or before the call.
                                AddArtikelAttribut(artikel, artikelAttribut);
                            }
                        }
                    }
                }
                else if (grp.Key.IstFreifeld == 1)
                {
                    // Free fields are grouped by (Name, language) within the attribute group,
                    // regardless of shop, and each group yields one EigeneFelder candidate.
                    foreach (var grpGrp in grp.GroupBy(x => new { x.Name, x.AttributSprache}))
                    {
                        string allNames = grpGrp.Key.Name;
                        if (allNames.ContainsAny(strBlacklist, StringComparison.Ordinal))
                            continue;

                        var vCount = grpGrp.Count();
                        if (vCount <= 0)
                            continue;

                        // Takes the value from the first row of the subgroup, whatever its shop or
                        // language, and leaves the per-language dictionaries empty.
                        var artikelAttribut = new ArtikelAttribut
                        {
                            WawiId = kAttr,
                            Titel = allNames,
                            Wert = GetWert(grpGrp.First()),
                            Titels = new Dictionary<Sprache, string>(),
                            Werte = new Dictionary<Sprache, string>()
                        };

                        // AddArtikelEigenesFeld drops the entry if Titel or Wert is empty, and
                        // otherwise merges it by title.
                        AddArtikelEigenesFeld(artikel, artikelAttribut);
                    }
                }
            }
        }

        public static void AddAttributeNew(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, List<Sprache> supportedLanguages, ShopSettings shopSettings)
        {
            // Builds the same lists from the raw tables instead of the view. The article's link
            // rows, their attributes, attribute names and value rows are loaded in bulk lists
            // once, then each link row is resolved in memory. Unlike AddAttributeNewNew, it
            // handles multilingual attributes regardless of their shop binding, subject to the
            // shop filter below.
            if (artikel == null)
                return;

            if (artikel.ArtikelAttribute == null)
                artikel.ArtikelAttribute = new List<ArtikelAttribut>();

            if (artikel.EigeneFelder == null)
                artikel.EigeneFelder = new List<ArtikelAttribut>();

            if (supportedLanguages == null)
                supportedLanguages = new List<Sprache>();


            // Unlike AddAttributeNewNew, the Standard flag of the standard language is not forced
            // here.
            Sprache sprachStandard = TSpracheUsed.GetStandard(wawi);
            if (supportedLanguages.Count == 0)
                supportedLanguages.Add(sprachStandard);


            supportedLanguages = supportedLanguages.Select(s => TSpracheUsed.GetByIso(wawi, s)).Where(s => s != null).ToList();
            // Language ids kept for the Contains filters below; the ids and Sprache objects both
            // come from the resolved list, so the First lookups inside ToDictionary always find a
            // match.
            var supportedSpracheIds = supportedLanguages.Select(s => s.WawiId).ToList();
            var tArtikelAttribute = GetByArtikelId(wawi, artikel.WawiId);

            #region PreCache some data in lists

            // The bulk preload replaces per-row queries: attributes, their names and the article's
            // value rows are each fetched once for all link ids.
            List<TAttribut> lstTAttribute = TAttribut.GetFromIds(wawi, tArtikelAttribute.Select(x => x.Attribut));
            // Sorting by attribute and then language id makes every FirstOrDefault by attribute
            // below return the name of the lowest language id.
            List<TAttributSprache> lstTAttributSprache = TAttributSprache.GetByAttributIds(wawi, lstTAttribute.Select(x => x.Id)).OrderBy(x => x.Attribut).ThenBy(x => x.Sprache).ToList();
            List<TArtikelAttributSprache> lstTArtikelAttributSprache = TArtikelAttributSprache.GetByArtikelAttributIds(wawi, tArtikelAttribute.Select(x => x.Id));

            long lShopSettingsArticleDetailsFromShop = shopSettings.ArticleDetailsFromShop;
            Dictionary<long, bool> attrShopExists = new Dictionary<long, bool>();
            // Maps attribute id to whether it is assigned to the detail shop. Attributes without
            // any TAttributShop rows get no key and pass the filter below. The map stays empty
            // when no detail shop is set.
            if (lShopSettingsArticleDetailsFromShop > 0 )
            {
                attrShopExists = TAttributShop.GetByAttributIds(wawi, lstTAttribute.Select(x => x.Id))
                    .GroupBy(x => x.Attribut)
                    .ToDictionary(x => (long)x.Key, k => k.Any(x => x.Shop == lShopSettingsArticleDetailsFromShop));
            }
            #endregion


            foreach (var tArtikelAttribut in tArtikelAttribute)
            {
                // Link rows whose attribute was not loaded are skipped.
                TAttribut tAttribut = lstTAttribute.FirstOrDefault(x => x.Id == tArtikelAttribut.Attribut);
                if (tAttribut == null)
                    continue;
                // This first name (lowest language id) decides which branch applies through its
                // lower-cased text.
                TAttributSprache tAttributSprache = lstTAttributSprache.FirstOrDefault(x => x.Attribut == tAttribut.Id);



                #region Handle mutli language articles

                // HandleMultiLanguage
                if (tAttribut.IstFreifeld == 0 &&
                    tAttribut.IstMehrsprachig == 1 &&
                    (lShopSettingsArticleDetailsFromShop <= 0 || !attrShopExists.ContainsKey(tAttribut.Id) || attrShopExists[tAttribut.Id]))
                {
                    // pre check for HandleMultiLanguage skip to save perf
                    string sSearch = tAttributSprache?.Name?.ToLower();
                    // The enclosing filter admits a multilingual non-free attribute when no detail
                    // shop is set, when the attribute has no shop assignments, or when it is
                    // assigned to the detail shop. Example: detail shop 5 with assignments only to
                    // shop 7 skips the attribute.
                    if (!string.IsNullOrEmpty(sSearch))
                    {
                        // Tab content names (containing both "tab" and "inhalt") add nothing in
                        // this variant; the branch only decides whether to continue early.
                        if (sSearch.Contains("tab") && sSearch.Contains("inhalt"))
                        {
                            string searchName;
                            // RegexNumber takes the first run of digits. Example: "tab3 inhalt"
                            // gives 3, so searchName is "tab3 name". A number that does not fit a
                            // short, or lies outside 1 to 10, makes TryParse or the range check
                            // fail.
                            Match matchNumber = RegexNumber.Match(sSearch);
                            short numberResult;
                            if (matchNumber.Success && short.TryParse(matchNumber.Value, out numberResult) && numberResult > 0 && numberResult <= 10)
                            {
                                searchName = "tab" + numberResult + " name";
                                // The name must match exactly, case included, among the names of
                                // all of the article's attributes.
                                var tme = lstTAttributSprache.FirstOrDefault(x => x.Name == searchName);
                                if (tme != null)
                                    continue;
                            }

                        }
                        else if (!sSearch.Contains("tab") && !sSearch.Contains("ampel_text_") && !sSearch.Contains("meta_"))
                        {
                            // Builds the title per supported language, skipping blank names.
                            // ToDictionary needs at most one name row per attribute and language,
                            // otherwise it throws ArgumentException.
                            Dictionary<Sprache, string> sprachenTitels =
                                lstTAttributSprache
                                    .Where(x => x.Attribut == tAttribut.Id && !string.IsNullOrWhiteSpace(x.Name) && supportedSpracheIds.Contains(x.Sprache))
                                    .ToDictionary(k => supportedLanguages.First(s => s.WawiId == k.Sprache),
                                        v => v.Name);
                            // The standard-language title is used first. If it is missing, any
                            // non-blank name of the attribute in any language is used, and then
                            // tAttributSprache.Name.
                            string newName = sprachenTitels.ContainsKey(sprachStandard) ? sprachenTitels[sprachStandard] : string.Empty;
                            if (string.IsNullOrEmpty(newName))
                                newName = lstTAttributSprache.FirstOrDefault(x => x.Attribut == tAttribut.Id &&
                                    !string.IsNullOrWhiteSpace(x.Name))?.Name ?? tAttributSprache.Name;
                            // Values per supported language, formatted by GetValueWithFeldTyp
                            // according to the attribute's field type; as with titles, one value
                            // row per link and language is required.
                            Dictionary<Sprache, string> lstTArtiAttr =
                                lstTArtikelAttributSprache.Where(x => x.ArtikelAttribut == tArtikelAttribut.Id &&
                                                              supportedSpracheIds.Contains(x.Sprache))
                                    .ToDictionary(k => supportedLanguages.First(s => s.WawiId == k.Sprache),
                                        v => TArtikelAttributSprache.GetValueWithFeldTyp(tAttribut.FeldTyp, v));


                            // If the standard language has no value, the first value row of this
                            // link is used, in any language and even one not supported.
                            string sTypeValue = lstTArtiAttr.ContainsKey(sprachStandard) ? lstTArtiAttr[sprachStandard] : string.Empty;
                            if (string.IsNullOrEmpty(sTypeValue))
                            {
                                var tArtikelAttributSprache = lstTArtikelAttributSprache.FirstOrDefault(x =>
                                    x.ArtikelAttribut ==
                                    tArtikelAttribut.Id);
                                sTypeValue = TArtikelAttributSprache.GetValueWithFeldTyp(tAttribut.FeldTyp,
                                    tArtikelAttributSprache);
                            }


                            // The entry carries both the flat standard pair and the full
                            // dictionaries, so AddArtikelAttribut adds it or replaces an earlier
                            // one by title.
                            ArtikelAttribut artikelAttribut = new ArtikelAttribut
                            {
                                WawiId = tAttribut.Id,
                                Titel = newName,
                                Titels = sprachenTitels,
                                Wert = sTypeValue,
                                Werte = lstTArtiAttr,
                            };

                            AddArtikelAttribut(artikel, artikelAttribut);
                        }
                    }
                }
                else if (tAttribut.IstFreifeld == 1)
                {
                    // pre check for renaming skip to save perf
                    string sSearch = tAttributSprache?.Name?.ToLower();
                    // Free fields also exclude names containing "name", so tab name rows never
                    // become own fields.
                    if (!string.IsNullOrEmpty(sSearch))
                        if (!sSearch.Contains("tab") && !sSearch.Contains("name") && !sSearch.Contains("ampel_text_") && !sSearch.Contains("meta_"))
                        {
                            // Same title and fallback rules as for multilingual attributes above,
                            // applied to free-field attributes.
                            Dictionary<Sprache, string> sprachenTitels =
                                lstTAttributSprache.Where(x => x.Attribut == tAttribut.Id && !string.IsNullOrWhiteSpace(x.Name) && supportedSpracheIds.Contains(x.Sprache))
                                    .ToDictionary(k => supportedLanguages.First(s => s.WawiId == k.Sprache), v => v.Name);
                            string newName = sprachenTitels.ContainsKey(sprachStandard) ? sprachenTitels[sprachStandard] : string.Empty;
                            if (string.IsNullOrEmpty(newName))
                                newName = lstTAttributSprache.FirstOrDefault(x => x.Attribut == tAttribut.Id &&
                                                                                  !string.IsNullOrWhiteSpace(x.Name))?.Name ?? tAttributSprache.Name;
                            // Per-language values of this free field, again formatted by field
                            // type and limited to supported languages.
                            Dictionary<Sprache, string> lstTArtiAttr =
                                lstTArtikelAttributSprache.Where(x => x.ArtikelAttribut == tArtikelAttribut.Id &&
                                                                      supportedSpracheIds.Contains(x.Sprache))
                                    .ToDictionary(k => supportedLanguages.First(s => s.WawiId == k.Sprache),
                                        v => TArtikelAttributSprache.GetValueWithFeldTyp(tAttribut.FeldTyp, v));


                            // Falls back to the first value row of the link when the standard
                            // language has none.
                            string sTypeValue = lstTArtiAttr.ContainsKey(sprachStandard) ? lstTArtiAttr[sprachStandard] : string.Empty;
                            if (string.IsNullOrEmpty(sTypeValue))
                            {
                                var tArtikelAttributSprache = lstTArtikelAttributSprache.FirstOrDefault(x =>
                                    x.ArtikelAttribut ==
                                    tArtikelAttribut.Id);
                                sTypeValue = TArtikelAttributSprache.GetValueWithFeldTyp(tAttribut.FeldTyp,
                                    tArtikelAttributSprache);
                            }


                            ArtikelAttribut artikelAttribut = new ArtikelAttribut
                                                              {
                                WawiId = tAttribut.Id,
                                Titel = newName,
                                Titels = sprachenTitels,
                                Wert = sTypeValue,
                                Werte = lstTArtiAttr,
                            };
                            // Unlike the ArtikelAttribute path, a free field without a title or
                            // value is dropped and never merged per language.
                            AddArtikelEigenesFeld(artikel, artikelAttribut);
                        }
                }
                #endregion
            }
        }

        private static void AddArtikelAttribut(Artikel artikel, ArtikelAttribut newArtikelAttribut)
        {
            // Merge rules for article attributes. An entry missing a flat Titel or Wert, or with a
            // negative Tab, only adds language texts to an existing entry. Titles from
            // DisallowedAttributes go to FunktionsAttribute. Any other entry is keyed by Titel: it
            // is appended when new, replaces the existing entry when Wert differs, and is ignored
            // when Wert is equal.
            if (newArtikelAttribut.Titel.IsNullOrEmpty() || newArtikelAttribut.Wert.IsNullOrEmpty() || newArtikelAttribut.Tab < 0)
            {
                AddSpracheTitelWertArtikelAttribut(artikel, newArtikelAttribut);
                return;
            }

            // Compares the lower-cased, trimmed title, so " Zustand " matches. FunktionsAttribute
            // must already exist on the article, because this path does not create it.
            if (DisallowedAttributes.Contains(newArtikelAttribut.Titel.ToLower().Trim()))
            {
                artikel.FunktionsAttribute["zustand"] = newArtikelAttribut.Wert;
                return;
            }

            // The title match is exact and case-sensitive, so "Farbe" and "farbe" are kept as two
            // entries.
            int newIndex = artikel.ArtikelAttribute.FindIndex(x => x.Titel == newArtikelAttribut.Titel);
            if (newIndex < 0)
            {
                artikel.ArtikelAttribute.Add(newArtikelAttribut);
                return;
            }

            // Beide describen das selbe Attribut
            // Updaten von Werten, Ländern wenn abweichend
            if (artikel.ArtikelAttribute[newIndex].Wert != newArtikelAttribut.Wert)
                artikel.ArtikelAttribute[newIndex] = newArtikelAttribut;
        }

        private static void AddSpracheTitelWertArtikelAttribut(Artikel artikel, ArtikelAttribut newArtikelAttribut)
        {
            // Fills gaps in the entry that already has this WawiId: each non-empty title or value
            // is stored when its language is missing or its current text is empty, and non-empty
            // texts are never overwritten. Entries with a negative WawiId, an empty dictionary or
            // no earlier match are ignored. Errors are logged per language and the loop continues.
            try
            {
                if (newArtikelAttribut.WawiId < 0)
                    return;

                if (newArtikelAttribut.Titels.Count == 0 || newArtikelAttribut.Werte.Count == 0)
                    return;

                // Matches by WawiId alone, so the first entry added for an attribute collects the
                // texts of all later languages.
                var artikelAttribut = artikel.ArtikelAttribute.FirstOrDefault(atr => atr.WawiId == newArtikelAttribut.WawiId);
                if (artikelAttribut == null)
                    return;

                foreach (KeyValuePair<Sprache, string> KVPTitel in newArtikelAttribut.Titels)
                {
                    try
                    {
                        Sprache sprache = KVPTitel.Key;
                        string titel = KVPTitel.Value;
                        if (titel.IsNullOrEmpty())
                            continue;

                        // Example: the existing Titels holds {de: ""} and the new one holds {de:
                        // "Farbe", en: "Colour"}; de becomes "Farbe" and en is added.
                        if (!artikelAttribut.Titels.ContainsKey(sprache))
                        {
                            artikelAttribut.Titels.Add(sprache, titel);
                        }
                        else if (artikelAttribut.Titels[sprache].IsNullOrEmpty())
                        {
                            artikelAttribut.Titels[sprache] = titel;
                        }
                    }
                    catch (Exception exc)
                    {
                        Log.Warning(exc);
                    }
                }

                foreach (KeyValuePair<Sprache, string> KVPWert in newArtikelAttribut.Werte)
                {
                    try
                    {
                        Sprache sprache = KVPWert.Key;
                        string wert = KVPWert.Value;
                        if (wert.IsNullOrEmpty())
                            continue;

                        if (!artikelAttribut.Werte.ContainsKey(sprache))
                        {
                            artikelAttribut.Werte.Add(sprache, wert);
                        }
                        else if (artikelAttribut.Werte[sprache].IsNullOrEmpty())
                        {
                            artikelAttribut.Werte[sprache] = wert;
                        }
                    }
                    catch (Exception exc)
                    {
                        Log.Warning(exc);
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Warning(exc);
            }
        }

        private static void AddArtikelEigenesFeld(Artikel artikel, ArtikelAttribut newArtikelAttribut)
        {
            // Uses the same title-keyed merge as AddArtikelAttribut, for EigeneFelder. Entries
            // without Titel or Wert are dropped outright, with no language merge and no condition
            // handling.
            if (newArtikelAttribut.Titel.IsNullOrEmpty() || newArtikelAttribut.Wert.IsNullOrEmpty())
                return;

            int newIndex = artikel.EigeneFelder.FindIndex(x => x.Titel == newArtikelAttribut.Titel);
            if (newIndex < 0)
            {
                artikel.EigeneFelder.Add(newArtikelAttribut);
                return;
            }
            // Beide describen das selbe Attribut
            // Updaten von Werten, Ländern wenn abweichend
            if (artikel.EigeneFelder[newIndex].Wert != newArtikelAttribut.Wert)
                artikel.EigeneFelder[newIndex] = newArtikelAttribut;
        }

        public static void AddAttributeOld(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, List<Sprache> supportedLanguages, ShopSettings shopSettings)
        {

            // A per-row variant that queries the database for each link row (attribute, shop
            // assignment, first name, value rows) instead of preloading. The whole loop sits in
            // one try, so an exception that no inner block catches ends processing of the
            // remaining rows.
            if(artikel == null)
                return;

            if(supportedLanguages == null)
                supportedLanguages = new List<Sprache>();

            // With no requested languages, the standard language is used; the languages are
            // resolved through GetByIso only where values are built.
            if(supportedLanguages.Count == 0)
                supportedLanguages.Add(TSpracheUsed.GetStandard(wawi));


            try
            {
                var tArtikelAttribute = GetByArtikelId(wawi, artikel.WawiId);

                foreach(TArtikelAttribut tArtikelAttribut in tArtikelAttribute)
                {
                    TAttribut tAttribut = TAttribut.GetById(wawi, tArtikelAttribut.Attribut);
                    if(tAttribut == null)
                        continue;

                    #region Handle mutli language articles

                    if(tAttribut.IstFreifeld == 0 && tAttribut.IstMehrsprachig == 1)
                    {
                        // Requires an assignment to the detail shop. Unlike the preloaded variant,
                        // an attribute with no shop assignments at all is also skipped here.
                        long lShopSettingsArticleDetailsFromShop = shopSettings.ArticleDetailsFromShop;
                        if(lShopSettingsArticleDetailsFromShop > 0
                            && !TAttributShop.Exists(wawi, tAttribut.Id, lShopSettingsArticleDetailsFromShop))
                        {
                            continue;
                        }

                        TAttributSprache tAttributSprache = null;
                        try
                        {
                            // The attribute's first name row decides the branch; a failure is
                            // logged and the row is skipped through the null check.
                            tAttributSprache = TAttributSprache.GetFirstByAttributId(wawi, tAttribut.Id);
                        }
                        catch(Exception exc)
                        {
                            Log.Warning("TArtikelAttribut::AddAttribut step a");
                            Log.Warning(exc);
                        }
                        if(tAttributSprache == null || tAttributSprache.Name == null)
                            continue;

                        string sSearch = tAttributSprache.Name.ToLower();
                        // A tab content attribute becomes an entry whose title is the text stored
                        // on the article's matching "tabN name" link row, whose value is its own
                        // text, and whose Tab is N.
                        if(sSearch.Contains("tab") && sSearch.Contains("inhalt"))
                        {
                            ArtikelAttribut artikelAttribut;
                            string searchName;
                            // Example: "tab3 inhalt" gives "3" and searchName "tab3 name". A name
                            // without digits gives an empty string, so Convert.ToInt16 fails
                            // later, the step f handler logs it, and the empty entry is then
                            // rejected.
                            var argument = Regex.Match(sSearch, "\\d+").Value;
                            searchName = "tab" + argument + " name";
                            // Starts as a fresh row rather than null, so the null check below
                            // passes even when no name row is found; the value lookup by its Id
                            // then decides whether the entry is built.
                            var tAttributSpracheTemp = new TArtikelAttribut();

                            #region Get all existing articleattributes
                            if(tArtikelAttribute != null)
                            {
                                try
                                {
                                    // Queries the article's link rows again and loads the first
                                    // name of each, stopping at the first whose name equals
                                    // searchName exactly. Any error in this search is swallowed
                                    // without logging.
                                    foreach(TArtikelAttribut tArtAttr in wawi.Select<TArtikelAttribut>()
                                        .Where(TArtikelAttribut.Columns.Artikel, artikel.WawiId)
                                        .Execute())
                                    {
                                        TAttributSprache tAttrSpracheSec = TAttributSprache.GetFirstByAttributId(wawi, tArtAttr.Attribut);
                                        if(tAttrSpracheSec != null && tAttrSpracheSec.Name.Equals(searchName))
                                        {
                                            tAttributSpracheTemp = tArtAttr;
                                            break;
                                        }
                                    }
                                }
                                catch { }
                            }
                            #endregion

                            if(tAttributSpracheTemp != null)
                            {
                                artikelAttribut = new ArtikelAttribut();
                                try
                                {
                                    #region Get corresponding article-attribute
                                    TArtikelAttributSprache tArtikelAttributSprache = new TArtikelAttributSprache();
                                    try
                                    {
                                        // The value row of the tab content link supplies Wert, and
                                        // the value row of the tab name link supplies the title.
                                        tArtikelAttributSprache = TArtikelAttributSprache.GetFirstByArtikelAttributId(wawi, tArtikelAttribut.Id);
                                    }
                                    catch(Exception exc)
                                    {
                                        Log.Warning("TArtikelAttribut::AddAttribute step c");
                                        Log.Warning(exc);
                                    }
                                    TArtikelAttributSprache tArtikelAttributSpracheOld = new TArtikelAttributSprache();
                                    try
                                    {
                                        tArtikelAttributSpracheOld = TArtikelAttributSprache.GetFirstByArtikelAttributId(wawi, tAttributSpracheTemp.Id);
                                    }
                                    catch(Exception exc)
                                    {
                                        Log.Warning("TArtikelAttribut::AddAttribute step d");
                                        Log.Warning(exc);
                                    }
                                    // Either missing row skips this link; continue inside the try
                                    // moves straight to the next link row.
                                    if(tArtikelAttributSprache == null || tArtikelAttributSpracheOld == null)
                                        continue;
                                    #endregion

                                    Dictionary<Sprache, string> sprachenWerte = new Dictionary<Sprache, string>();
                                    try
                                    {
                                        // Every supported language gets the text of the same first
                                        // value row of this link. A trailing suffix returned by
                                        // Constants.Deprecated for that language is cut off; for
                                        // example, with suffix "X", "RotX" becomes "Rot".
                                        sprachenWerte =
                                            supportedLanguages
                                                .Select(s => TSpracheUsed.GetByIso(wawi, s))
                                                .Where(s => s != null)
                                                .Select(s => new Tuple<Sprache, TArtikelAttributSprache>(s,
                                                    TArtikelAttributSprache.GetFirstByArtikelAttributId(wawi,
                                                        tArtikelAttribut.Id)))
                                                .ToDictionary(t => t.Item1, t =>
                                                {
                                                    string name = Constants.Deprecated(t.Item1);
                                                    return t.Item2.WertVarchar != null && t.Item2.WertVarchar.EndsWith(name)
                                                        ? t.Item2.WertVarchar.Substring(0,
                                                            t.Item2.WertVarchar.Length - name.Length)
                                                        : t.Item2.WertVarchar;
                                                });
                                    }
                                    catch(Exception exc)
                                    {
                                        Log.Warning("TArtikelAttribut::AddAttribute step e");
                                        Log.Warning(exc);
                                    }

                                    if(sprachenWerte == null)
                                        continue;

                                    try
                                    {
                                        artikelAttribut = new ArtikelAttribut
                                                          {
                                            WawiId = tAttribut.Id,
                                            Titel = tArtikelAttributSpracheOld.WertVarchar,
                                            Wert = tAttribut.FeldTyp == 4 ? (tArtikelAttributSprache.WertInt == 1).ToString() : tArtikelAttributSprache.WertVarchar,
                                            Werte = sprachenWerte,
                                            Tab = Convert.ToInt16(argument),
                                            Gruppe = tAttribut.GruppeName,
                                            Beschreibung = tAttribut.Beschreibung
                                        };
                                    }
                                    catch(Exception exc)
                                    {
                                        Log.Warning("TArtikelAttribut::AddAttribute step f");
                                        Log.Warning(exc);
                                    }

                                    // A tab entry is kept only with a title, a value and a
                                    // positive tab number.
                                    if(TextUtils.HasContent(artikelAttribut.Titel) &&
                                        TextUtils.HasContent(artikelAttribut.Wert) &&
                                        artikelAttribut.Tab > 0)
                                    {

                                        if(!DisallowedAttributes.Any(disallowedAttribut => disallowedAttribut.Equals(artikelAttribut.Titel.ToLower().Trim())))
                                        {
                                            if(artikel.ArtikelAttribute == null)
                                                artikel.ArtikelAttribute = new List<ArtikelAttribut>();

                                            // Here an entry is a duplicate only when both title
                                            // and value match an existing one, unlike the
                                            // title-only key of AddArtikelAttribut.
                                            if(artikel.ArtikelAttribute.All(attribut => !attribut.Titel.Equals(artikelAttribut.Titel) || !attribut.Wert.Equals(artikelAttribut.Wert)))
                                            {
                                                artikel.ArtikelAttribute.Add(artikelAttribut);
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                if(artikelAttribut.Titel.ToLower().Trim().Equals("zustand")
                                                        || artikelAttribut.Titel.ToLower().Trim().Equals("condition"))
                                                {
                                                    if(artikel.FunktionsAttribute == null)
                                                        artikel.FunktionsAttribute = new Dictionary<string, string>();

                                                    artikel.FunktionsAttribute["zustand"] = artikelAttribut.Wert;
                                                }
                                            }
                                            catch(Exception exc)
                                            {
                                                Log.Warning(exc);
                                            }
                                        }
                                    }
                                }
                                catch(Exception exc)
                                {
                                    Log.Warning("TArtikelAttribut::AddAttribute step g");
                                    Log.Warning(exc);
                                }
                            }
                        }
                        else if(!sSearch.Contains("tab") && !sSearch.Contains("ampel_text_") && !sSearch.Contains("meta_"))
                        {
                            // Regular multilingual attributes: the flat value comes from the
                            // link's first value row, the per-language values from the value row
                            // of each language, and the titles from each language's name row.
                            TArtikelAttributSprache tArtikelAttributSprache = new TArtikelAttributSprache();
                            try
                            {
                                tArtikelAttributSprache = TArtikelAttributSprache.GetFirstByArtikelAttributId(wawi, tArtikelAttribut.Id);
                            }
                            catch(Exception exc)
                            {
                                Log.Warning("TArtikelAttribut::AddAttribute step h");
                                Log.Warning(exc);
                            }
                            if(tArtikelAttributSprache != null)
                            {
                                try
                                {
                                    Dictionary<Sprache, string> sprachenWerte = new Dictionary<Sprache, string>();
                                    try
                                    {
                                        sprachenWerte =
                                            supportedLanguages
                                                .Select(s => TSpracheUsed.GetByIso(wawi, s))
                                                .Where(s => s != null)
                                                .Select(s => new Tuple<Sprache, TArtikelAttributSprache>(s,
                                                    TArtikelAttributSprache.GetFirstByArtikelAttributIdAndSprache(
                                                        wawi, tArtikelAttribut.Id, s.WawiId)))
                                                .ToDictionary(t => t.Item1, t =>
                                                {
                                                    string name = Constants.Deprecated(t.Item1);
                                                    // A language without a value row gets an empty
                                                    // string; a matching Deprecated suffix is cut off
                                                    // only when that suffix has content.
                                                    return t.Item2 != null && t.Item2.WertVarchar != null && t.Item2.WertVarchar.EndsWith(name)
                                                        ? t.Item2.WertVarchar.Substring(0,
                                                            t.Item2.WertVarchar.Length - (name.HasContent() ? name.Length : 0))
                                                        : t.Item2?.WertVarchar ?? string.Empty;
                                                });
                                    }
                                    catch(Exception exc)
                                    {
                                        Log.Warning("TArtikelAttribut::AddAttribute step i");
                                        Log.Warning(exc);
                                    }

                                    Dictionary<Sprache, string> sprachenTitels = new Dictionary<Sprache, string>();
                                    try
                                    {
                                        // Languages without a name row are left out of the title
                                        // dictionary instead of getting an empty entry.
                                        sprachenTitels =
                                            supportedLanguages
                                                .Select(s => TSpracheUsed.GetByIso(wawi, s))
                                                .Where(s => s != null)
                                                .Select(s => new Tuple<Sprache, TAttributSprache>(s, TAttributSprache.GetFirstByAttributIdAndSprache(wawi, tAttribut.Id, s.WawiId)))
                                                .Where(t => t.Item2 != null)
                                                .ToDictionary(t => t.Item1, t => t.Item2.Name);
                                    }
                                    catch(Exception exc)
                                    {
                                        Log.Warning("TArtikelAttribut::AddAttribute step e #2");
                                        Log.Warning(exc);
                                    }

                                    ArtikelAttribut artikelAttribut = new ArtikelAttribut();
                                    try
                                    {
                                        artikelAttribut = new ArtikelAttribut
                                                          {
                                            WawiId = tAttribut.Id,
                                            Titel = tAttributSprache.Name,
                                            Wert = tAttribut.FeldTyp == 4 ? (tArtikelAttributSprache.WertInt == 1).ToString() : tArtikelAttributSprache.WertVarchar,
                                            Werte = sprachenWerte,
                                            Titels = sprachenTitels,
                                            Gruppe = tAttribut.GruppeName,
                                            Beschreibung = tAttribut.Beschreibung
                                        };
                                    }
                                    catch(Exception exc)
                                    {
                                        Log.Warning("TArtikelAttribut::AddAttribute step j");
                                        Log.Warning(exc);
                                    }

                                    if(TextUtils.HasContent(artikelAttribut.Titel) && TextUtils.HasContent(artikelAttribut.Wert))
                                    {
                                        if(!DisallowedAttributes.Any(disallowedAttribut => disallowedAttribut.Equals(artikelAttribut.Titel.ToLower().Trim())))
                                        {
                                            if(artikel.ArtikelAttribute == null)
                                                artikel.ArtikelAttribute = new List<ArtikelAttribut>();
                                            if(artikel.ArtikelAttribute.All(attribut => !attribut.Titel.Equals(artikelAttribut.Titel) || !attribut.Wert.Equals(artikelAttribut.Wert)))
                                            {
                                                artikel.ArtikelAttribute.Add(artikelAttribut);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            if(artikelAttribut.Titel.ToLower().Trim().Equals("zustand")
                                                    || artikelAttribut.Titel.ToLower().Trim().Equals("condition"))
                                            {
                                                if(artikel.FunktionsAttribute == null)
                                                    artikel.FunktionsAttribute = new Dictionary<string, string>();

                                                artikel.FunktionsAttribute["zustand"] = artikelAttribut.Wert;
                                            }
                                        }
                                        catch(Exception exc)
                                        {
                                            Log.Warning(exc);
                                        }
                                    }
                                }
                                catch(Exception exc)
                                {
                                    Log.Warning(exc);
                                }
                            }
                        }
                    }
                    #endregion
                    #region Handle mutli language articles
                    else if(tAttribut.IstFreifeld == 1)
                    {
                        TAttributSprache tAttributSprache = null;
                        try
                        {
                            // Free fields in the per-row variant use the first name row and the
                            // same name exclusions as the preloaded variant.
                            tAttributSprache = TAttributSprache.GetFirstByAttributId(wawi, tAttribut.Id);
                        }
                        catch(Exception exc)
                        {
                            Log.Warning("TArtikelAttribut::AddAttribut step a");
                            Log.Warning(exc);
                        }
                        if(tAttributSprache?.Name == null)
                            continue;

                        string tSearch = tAttributSprache.Name.ToLower();
                        if(!tSearch.Contains("tab") && !tSearch.Contains("name") && !tSearch.Contains("ampel_text_") && !tSearch.Contains("meta_"))
                        {
                            TArtikelAttributSprache tArtikelAttributSprache = new TArtikelAttributSprache();
                            try
                            {
                                // A value row whose WertVarchar holds a value is preferred; any
                                // value row of the link is the fallback.
                                tArtikelAttributSprache = TArtikelAttributSprache.GetFirstByArtikelAttributIdAndWertVarCharHasValue(wawi, tArtikelAttribut.Id);
                            }
                            catch(Exception exc)
                            {
                                Log.Warning("TArtikelAttribut::AddAttribute step h");
                                Log.Warning(exc);
                            }
                            if(tArtikelAttributSprache == null)
                            {
                                try
                                {
                                    tArtikelAttributSprache = TArtikelAttributSprache.GetFirstByArtikelAttributId(wawi, tArtikelAttribut.Id);
                                }
                                catch(Exception exc)
                                {
                                    Log.Warning("TArtikelAttribut::AddAttribute step h");
                                    Log.Warning(exc);
                                }
                            }
                            if(tArtikelAttributSprache != null)
                            {
                                // The suffix for a null language is cut off the fetched row object
                                // itself before the value is formatted by field type.
                                string name = Constants.Deprecated(null);
                                if(tArtikelAttributSprache.WertVarchar.HasContent() && tArtikelAttributSprache.WertVarchar.EndsWith(name))
                                    tArtikelAttributSprache.WertVarchar = tArtikelAttributSprache.WertVarchar.Substring(0, tArtikelAttributSprache.WertVarchar.Length - name.Length);

                                try
                                {
                                    ArtikelAttribut artikelAttribut = new ArtikelAttribut();
                                    try
                                    {
                                        artikelAttribut = new ArtikelAttribut
                                        {
                                            WawiId = tAttribut.Id,
                                            Titel = tAttributSprache.Name,
                                            Wert = TArtikelAttributSprache.GetValueWithFeldTyp(tAttribut.FeldTyp, tArtikelAttributSprache),
                                            Werte = new Dictionary<Sprache, string>()
                                        };
                                    }
                                    catch(Exception exc)
                                    {
                                        Log.Warning("TArtikelAttribut::AddAttribute step j");
                                        Log.Warning(exc);
                                    }

                                    if(TextUtils.HasContent(artikelAttribut.Titel) && TextUtils.HasContent(artikelAttribut.Wert))
                                    {
                                        if(artikel.EigeneFelder == null)
                                            artikel.EigeneFelder = new List<ArtikelAttribut>();
                                        // As in the multilingual branch, a field is a duplicate
                                        // only when both title and value already exist.
                                        if(artikel.EigeneFelder.All(attribut => !attribut.Titel.Equals(artikelAttribut.Titel) || !attribut.Wert.Equals(artikelAttribut.Wert)))
                                        {
                                            artikel.EigeneFelder.Add(artikelAttribut);
                                        }
                                    }
                                }
                                catch(Exception exc)
                                {
                                    Log.Warning(exc);
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
            }
        }

        public static void AddAttributeOldWitchCache(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, List<Sprache> supportedLanguages, ShopSettings shopSettings)
        {

            // A per-row variant built on the GetSprachenWerte and GetSprachenTitels helpers. A tab
            // content attribute needs a name that starts with "tab", ends with "inhalt" and has a
            // number from 1 to 10. Its title comes from any of the article's link rows whose
            // attribute is named "tabN name".
            if(artikel == null)
                return;

            try
            {
                if(supportedLanguages == null)
                    supportedLanguages = new List<Sprache>();

                Sprache sprachStandard = TSpracheUsed.GetStandard(wawi);
                if(supportedLanguages.Count == 0)
                    supportedLanguages.Add(sprachStandard);

                supportedLanguages = supportedLanguages.Select(s => TSpracheUsed.GetByIso(wawi, s)).Where(s => s != null).ToList();

                // Here "tab" alone is blacklisted, so any name containing it is excluded from both
                // regular and free-field handling.
                string[] strBlacklist = new[] { "tab", "ampel_text_", "meta_" };
                List<TArtikelAttribut> lstTArtikelAttribute = GetByArtikelId(wawi, artikel.WawiId);
                foreach(TArtikelAttribut tArtikelAttribut in lstTArtikelAttribute)
                {
                    var tAttribut = TAttribut.GetById(wawi, tArtikelAttribut.Attribut);
                    if(tAttribut == null)
                        continue;

                    // HandleMultiLanguage
                    if(tAttribut.IstFreifeld == 0 && tAttribut.IstMehrsprachig == 1)
                    {
                        long lShopSettingsArticleDetailsFromShop = shopSettings.ArticleDetailsFromShop;
                        // As in AddAttributeOld, an attribute without an assignment to the detail
                        // shop is skipped whenever a detail shop is set.
                        if(lShopSettingsArticleDetailsFromShop > 0
                            && !TAttributShop.Exists(wawi, tAttribut.Id, lShopSettingsArticleDetailsFromShop))
                        {
                            continue;
                        }

                        TAttributSprache tAttributSpracheTitel = TAttributSprache.GetFirstByAttributId(wawi, tAttribut.Id);
                        if(tAttributSpracheTitel?.Name != null)
                        {
                            string tSearch = tAttributSpracheTitel.Name.ToLower();
                            // Example: "tab2 inhalt" passes StartsWith and EndsWith, while "inhalt
                            // tab2" does not and then falls through to the blacklist check, which
                            // rejects it.
                            if(tSearch.StartsWith("tab") && tSearch.EndsWith("inhalt"))
                            {
                                var arg = RegexNumber.Match(tSearch);
                                short tNo;
                                if(arg.Success && short.TryParse(arg.Value, out tNo) && tNo > 0 && tNo <= 10)
                                {
                                    string searchName = "tab" + tNo + " name";
                                    // Searches the name rows of all the article's attributes at
                                    // once for "tabN name", and then finds the link row of the
                                    // attribute that matched.
                                    var tAttributSpracheTemp = TAttributSprache.GetFirstByLstAttributIdsAndName(
                                        wawi,
                                        lstTArtikelAttribute.Select(x => x.Attribut),
                                        searchName);
                                    if(tAttributSpracheTemp != null)
                                    {
                                        TArtikelAttribut tArtAttrTemp =
                                            lstTArtikelAttribute.FirstOrDefault(x =>
                                                x.Attribut == tAttributSpracheTemp.Attribut);
                                        if(tArtAttrTemp != null)
                                        {
                                            Dictionary<Sprache, string> sprachenWerte = TArtikelAttributSprache
                                                .GetSprachenWerte(wawi, supportedLanguages, tArtikelAttribut.Id, tAttribut.FeldTyp);
                                            // Uses the standard language's value; the fallback is
                                            // the first dictionary value, or "" for an empty
                                            // dictionary, because FirstOrDefault then returns a
                                            // default pair with a null Value.
                                            string defaultSprachWert = sprachenWerte.Get(sprachStandard,
                                                sprachenWerte.FirstOrDefault().Value ?? "");
                                            // A tab entry with no value in any language is
                                            // skipped.
                                            if(!string.IsNullOrEmpty(defaultSprachWert))
                                            {
                                                // Get id
                                                var tArtikelAttributSprache =
                                                    TArtikelAttributSprache.GetFirstByArtikelAttributId(wawi,
                                                        tArtAttrTemp.Id);
                                                if(tArtikelAttributSprache != null)
                                                {
                                                    // The text stored on the tab name link row becomes
                                                    // the tab entry's title; an empty text skips it.
                                                    string sTitel = tArtikelAttributSprache.WertVarchar;
                                                    if(!string.IsNullOrEmpty(sTitel))
                                                    {
                                                        ArtikelAttribut att = new ArtikelAttribut()
                                                                              {
                                                            WawiId = tAttribut.Id,
                                                            Titel = sTitel,
                                                            Wert = defaultSprachWert,
                                                            Werte = sprachenWerte,
                                                            Tab = tNo
                                                        };
                                                        AddArtikelAttribut(artikel, att);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if(!tSearch.ContainsAny(strBlacklist, StringComparison.Ordinal))
                            {
                                Dictionary<Sprache, string> sprachenWerte = TArtikelAttributSprache
                                    .GetSprachenWerte(wawi, supportedLanguages, tArtikelAttribut.Id, tAttribut.FeldTyp);
                                var defaultSprachWert = sprachenWerte.Get(sprachStandard,
                                    sprachenWerte.FirstOrDefault().Value ?? "");

                                // Titles per supported language; the standard-language title falls
                                // back to the first name row's Name.
                                Dictionary<Sprache, string> sprachenTitels =
                                    TAttributSprache.GetSprachenTitels(wawi, supportedLanguages, tAttribut.Id);

                                // Umwandeln TArtikelAttributSprache + TAttributSprache to ArtikelAttribut
                                var defaultTitle = sprachenTitels.Get(sprachStandard, tAttributSpracheTitel.Name);

                                ArtikelAttribut artikelAttribut = new ArtikelAttribut
                                {
                                    WawiId = tAttribut.Id,
                                    Titel = defaultTitle,
                                    Wert = defaultSprachWert,
                                    Titels = sprachenTitels,
                                    Werte = sprachenWerte
                                };
                                // Hinzufügen ArtikelAttribute
                                AddArtikelAttribut(artikel, artikelAttribut);
                                // Weiter zum nächten Artikelattribut
                                continue;
                            }
                        }
                    }
                    #region Handle mutli language articles
                    else if(tAttribut.IstFreifeld == 1)
                    {
                        TAttributSprache tAttributSpracheTitel = TAttributSprache.GetFirstByAttributId(wawi, tAttribut.Id);
                        if(tAttributSpracheTitel?.Name != null)
                        {
                            string name = tAttributSpracheTitel.Name;
                            if(!name.ToLower().ContainsAny(strBlacklist, StringComparison.Ordinal))
                            {

                                TArtikelAttributSprache tArtikelAttributSprache = TArtikelAttributSprache.GetFirstByArtikelAttributId(wawi, tArtikelAttribut.Id);
                                if(tArtikelAttributSprache != null)
                                {
                                    // Free fields take the raw WertVarchar of the first value row,
                                    // with no field-type formatting and no suffix removal.
                                    string wert = tArtikelAttributSprache.WertVarchar;

                                    ArtikelAttribut att = new ArtikelAttribut()
                                    {
                                        WawiId = tAttribut.Id,
                                        Titel = name,
                                        Wert = wert,
                                        Titels = new Dictionary<Sprache, string>(),
                                        Werte = new Dictionary<Sprache, string>()
                                    };
                                    AddArtikelEigenesFeld(artikel, att);
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
            }
        }

        /// <summary>
        /// Gibt die Funktionsattribute des Artikels ('unicorn|', 'Bildname' & Co) als (Name, Wert) - Dictionary zurück.
        /// </summary>
        public static Dictionary<string, string> GetAttributes(DatabaseConnector wawi, Marketplaces marketplace, long artikelId)
        {
            // Three enum values each combine attributes stored under several marketplace names,
            // with the first name's keys winning. Any other value uses marketplace.ToString() as
            // the stored name. In every case only keys accepted by Funktionsattribute.IsValid are
            // returned.
            var returnValue = new Dictionary<string, string>();

            if(marketplace == Marketplaces.MeinPaket)
            {
                // A key from the secondary name is added only when the primary result lacks it.
                var meinpaketValue = GetAttributes(wawi, "MeinPaket", artikelId);
                var allyouneedValue = GetAttributes(wawi, "AllYouNeed", artikelId);
                foreach(var kvp in allyouneedValue)
                {
                    if(!meinpaketValue.ContainsKey(kvp.Key))
                        meinpaketValue.Add(kvp.Key, kvp.Value);
                }
                foreach(var kvp in meinpaketValue)
                {
                    // The validity filter runs after the merge, so an invalid primary key cannot
                    // block a valid secondary one; it was already dropped in favour of nothing.
                    if(Funktionsattribute.IsValid(kvp.Key))
                        returnValue.Add(kvp.Key, kvp.Value);
                }
                return returnValue;
            }

            if(marketplace == Marketplaces.Rakuten)
            {
                var rakutenValue = GetAttributes(wawi, "Rakuten", artikelId);
                var tradoriaValue = GetAttributes(wawi, "Tradoria", artikelId);
                foreach(var kvp in tradoriaValue)
                {
                    if(!rakutenValue.ContainsKey(kvp.Key))
                        rakutenValue.Add(kvp.Key, kvp.Value);
                }
                foreach(var kvp in rakutenValue)
                {
                    if(Funktionsattribute.IsValid(kvp.Key))
                        returnValue.Add(kvp.Key, kvp.Value);
                }
                return returnValue;
            }

            if(marketplace == Marketplaces.Hitmeister)
            {
                // Four stored names are merged in order. Example: key "ean" present under the
                // second and third names keeps the second one's value.
                var hitmeisterValue = GetAttributes(wawi, "Hitmeister", artikelId);
                var realValue = GetAttributes(wawi, "Real", artikelId);
                var kauflandValue = GetAttributes(wawi, "Kaufland", artikelId);
                var kauflandDeValue = GetAttributes(wawi, "Kaufland.de", artikelId);
                foreach(var kvp in realValue)
                {
                    if(!hitmeisterValue.ContainsKey(kvp.Key))
                        hitmeisterValue.Add(kvp.Key, kvp.Value);
                }
                foreach(var kvp in kauflandValue)
                {
                    if(!hitmeisterValue.ContainsKey(kvp.Key))
                        hitmeisterValue.Add(kvp.Key, kvp.Value);
                }
                foreach(var kvp in kauflandDeValue)
                {
                    if(!hitmeisterValue.ContainsKey(kvp.Key))
                        hitmeisterValue.Add(kvp.Key, kvp.Value);
                }
                foreach(var kvp in hitmeisterValue)
                {
                    if(Funktionsattribute.IsValid(kvp.Key))
                        returnValue.Add(kvp.Key, kvp.Value);
                }
                return returnValue;
            }

            // Uses the enum member's name as the stored marketplace name, which the string
            // overload compares in lower case.
            var nonStandardValue = GetAttributes(wawi, marketplace.ToString(), artikelId);
            foreach(var kvp in nonStandardValue)
            {
                if(Funktionsattribute.IsValid(kvp.Key))
                    returnValue.Add(kvp.Key, kvp.Value);
            }
            return returnValue;
        }

        public static Dictionary<Sprache, Dictionary<string, string>> GetAttributesByLanguage(DatabaseConnector wawi, Marketplaces marketplace, long artikelId)
        {
            // The same precedence scheme applied per language. Keys merged in from the secondary
            // names pass Funktionsattribute.IsValid, while keys of the primary name are returned
            // as found. The default path filters every key into a new map.
            var returnValue = new Dictionary<Sprache, Dictionary<string, string>>();

            if(marketplace == Marketplaces.MeinPaket)
            {
                var meinpaketValue = GetAttributesByLanguage(wawi, "MeinPaket", artikelId);
                var allyouneedValue = GetAttributesByLanguage(wawi, "AllYouNeed", artikelId);
                foreach(var kvp in allyouneedValue)
                {
                    var sprache = kvp.Key;
                    if(!meinpaketValue.ContainsKey(sprache))
                        meinpaketValue.Add(sprache, new Dictionary<string, string>());
                    foreach(var x in kvp.Value)
                    {
                        if(!meinpaketValue[sprache].ContainsKey(x.Key) && Funktionsattribute.IsValid(x.Key))
                            meinpaketValue[sprache].Add(x.Key, x.Value);
                    }
                }
                return meinpaketValue;
            }

            if(marketplace == Marketplaces.Rakuten)
            {
                var rakutenValue = GetAttributesByLanguage(wawi, "Rakuten", artikelId);
                var tradoriaValue = GetAttributesByLanguage(wawi, "Tradoria", artikelId);
                foreach(var kvp in tradoriaValue)
                {
                    var sprache = kvp.Key;
                    if(!rakutenValue.ContainsKey(sprache))
                        rakutenValue.Add(sprache, new Dictionary<string, string>());
                    foreach(var x in kvp.Value)
                    {
                        if(!rakutenValue[sprache].ContainsKey(x.Key) && Funktionsattribute.IsValid(x.Key))
                            rakutenValue[sprache].Add(x.Key, x.Value);
                    }
                }
                return rakutenValue;
            }

            if(marketplace == Marketplaces.Hitmeister)
            {
                var hitmeisterValue = GetAttributesByLanguage(wawi, "Hitmeister", artikelId);
                var realValue = GetAttributesByLanguage(wawi, "Real", artikelId);
                var kauflandValue = GetAttributesByLanguage(wawi, "Kaufland", artikelId);
                var kauflandDeValue = GetAttributesByLanguage(wawi, "Kaufland.de", artikelId);
                // A language missing from the primary result is first taken over whole, as the
                // same dictionary object. The per-key loop over the same source then finds every
                // key present, so it only adds keys to languages the primary already had.
                foreach(var kvp in realValue)
                {
                    if(!hitmeisterValue.ContainsKey(kvp.Key))
                        hitmeisterValue.Add(kvp.Key, kvp.Value);
                }
                foreach(var kvp in realValue)
                {
                    var sprache = kvp.Key;
                    if(!hitmeisterValue.ContainsKey(sprache))
                        hitmeisterValue.Add(sprache, new Dictionary<string, string>());
                    foreach(var x in kvp.Value)
                    {
                        if(!hitmeisterValue[sprache].ContainsKey(x.Key) && Funktionsattribute.IsValid(x.Key))
                            hitmeisterValue[sprache].Add(x.Key, x.Value);
                    }
                }
                foreach(var kvp in kauflandValue)
                {
                    if(!hitmeisterValue.ContainsKey(kvp.Key))
                        hitmeisterValue.Add(kvp.Key, kvp.Value);
                }
                foreach(var kvp in kauflandValue)
                {
                    var sprache = kvp.Key;
                    if(!hitmeisterValue.ContainsKey(sprache))
                        hitmeisterValue.Add(sprache, new Dictionary<string, string>());
                    foreach(var x in kvp.Value)
                    {
                        if(!hitmeisterValue[sprache].ContainsKey(x.Key) && Funktionsattribute.IsValid(x.Key))
                            hitmeisterValue[sprache].Add(x.Key, x.Value);
                    }
                }
                foreach(var kvp in kauflandDeValue)
                {
                    if(!hitmeisterValue.ContainsKey(kvp.Key))
                        hitmeisterValue.Add(kvp.Key, kvp.Value);
                }
                foreach(var kvp in kauflandDeValue)
                {
                    var sprache = kvp.Key;
                    if(!hitmeisterValue.ContainsKey(sprache))
                        hitmeisterValue.Add(sprache, new Dictionary<string, string>());
                    foreach(var x in kvp.Value)
                    {
                        if(!hitmeisterValue[sprache].ContainsKey(x.Key) && Funktionsattribute.IsValid(x.Key))
                            hitmeisterValue[sprache].Add(x.Key, x.Value);
                    }
                }
                return hitmeisterValue;
            }

            // For other marketplaces each language's map is rebuilt with only valid keys.
            var nonStandardValue = GetAttributesByLanguage(wawi, marketplace.ToString(), artikelId);
            foreach(var kvp in nonStandardValue)
            {
                var sprache = kvp.Key;
                if(!returnValue.ContainsKey(sprache))
                    returnValue.Add(sprache, new Dictionary<string, string>());
                foreach(var x in kvp.Value)
                {
                    if(!returnValue[sprache].ContainsKey(x.Key) && Funktionsattribute.IsValid(x.Key))
                        returnValue[sprache].Add(x.Key, x.Value);
                }
            }
            return returnValue;
        }

        public static void SetFunktionsAttributInWawiArticle(DatabaseConnector wawi, WawiShop wawiShop, Artikel artikel, string marketplaceName, string attributName, string beschreibung, string wert, string gruppe = "unicorn 2")
        {
            // Stores one function attribute for an article. It builds the name
            // "unicorn|<marketplace>|<attribute>" with spaces removed, makes sure the attribute
            // exists in the group, and makes sure a shop-0 link row exists. It then writes the
            // text with language 0. Example: "My Shop" and "Bild Name" give
            // "unicorn|MyShop|BildName", which GetAttributes reads back as key "bildname" for
            // marketplace "myshop". Any failing step is logged and ends the method.
            string sHaendlerKey = marketplaceName.Replace(" ", string.Empty);
            string sAttributKey = attributName.Replace(" ", string.Empty);
            string sAttributName = "unicorn" + "|" + sHaendlerKey + "|" + sAttributKey;

            try
            {
                // An exception here ends the method. The attribute is then fetched by group and
                // name, so both calls have to use the same gruppe.
                TAttribut.CreateNewWawiFunktionsAttribute(wawi, wawiShop, sAttributName, beschreibung, new List<string>(), gruppe);
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
                return;
            }

            TAttribut tAttribut;
            try
            {
                tAttribut = TAttribut.GetAttribut(wawi, gruppe, sAttributName);
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
                return;
            }
            if(tAttribut == null)
                return;


            TArtikelAttribut tArtikelAttribut;
            try
            {
                // Looks only at the shop-independent row (Shop 0) of this article and attribute.
                tArtikelAttribut =
                    wawi.Select<TArtikelAttribut>()
                        .Where(TArtikelAttribut.Columns.Artikel, artikel.WawiId)
                        .Where(TArtikelAttribut.Columns.Attribut, tAttribut.Id)
                        .Where(TArtikelAttribut.Columns.Shop, 0)
                        .ExecuteFirst();
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
                return;
            }

            if(tArtikelAttribut == null)
            {
                tArtikelAttribut = new TArtikelAttribut
                {
                    Artikel = Convert.ToInt32(artikel.WawiId),
                    Attribut = Convert.ToInt32(tAttribut.Id),
                    Shop = 0
                };

                #region Disabeling the Wawi delete triggers for the insert
                // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
                TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                        "tgr_tArtikelAttribut_Connector_DELETE");
                // tgr_tArtikelAttribut_Connector_DEL => on DELETE
                TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                        "tgr_tArtikelAttribut_Connector_DEL");
                // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
                TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                        "tgr_tArtikelAttribut_Connector_INSUP");
                // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
                TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                        "tgr_tArtikelAttribut_Connector_INSUPDEL");
                #endregion

                // Records an insert failure so the method can stop after the triggers have been
                // re-enabled rather than before.
                bool fetch = false;
                try
                {
                    wawi.Insert(tArtikelAttribut);
                }
                catch(Exception exc)
                {
                    Log.Warning(exc);
                    fetch = true;
                }

                #region Reenabeling the Wawi delete triggers for the insert
                // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
                TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                        "tgr_tArtikelAttribut_Connector_DELETE");
                // tgr_tArtikelAttribut_Connector_DEL => on DELETE
                TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                        "tgr_tArtikelAttribut_Connector_DEL");
                // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
                TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                        "tgr_tArtikelAttribut_Connector_INSUP");
                // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
                TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                        "tgr_tArtikelAttribut_Connector_INSUPDEL");
                #endregion


                if(fetch)
                    return;
            }

            try
            {
                // Writes the text with language id 0, the same language-0 rows that
                // DeleteOldErrorEntries cleans up when their link row is gone.
                TArtikelAttributSprache.InsertOrUpdateArtikelAttributText(wawi, tArtikelAttribut, 0, wert, true);
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
            }
        }

        public static void SetAttributInWawiArticle(DatabaseConnector wawi, WawiShop wawiShop, Artikel artikel, ArtikelAttribut artikelAttribut, string text, Sprache sprache, WawiShop wawiShopTarget = null, bool allowUpdate = false, ArtikelAttributType artikelAttributTye = ArtikelAttributType.Wert)
        {
            // Writes one text for an article attribute. An attribute without an id is first looked
            // up by title in the group "unicorn 2: <MarketplaceName>". ArtikelAttributType.Wert
            // writes the text through TAttributSprache.InsertOrUpdate. Any other type writes it as
            // the article's value: without a target shop into the wawiShop row, or else the shop-0
            // row. With a target shop it is written into the wawiShop row and the target shop row,
            // and missing rows are created.
            try
            {
                if(artikelAttribut.WawiId <= 0
                    && wawiShop.MarketplaceName.HasContent()
                    && artikelAttribut.Titel.HasContent())
                {
                    // Example: MarketplaceName "Shop A" gives the group "unicorn 2: Shop A".
                    string grpName = $"unicorn 2: {wawiShop.MarketplaceName}";
                    var ids = TAttribut.GetIdsByGruppenName(wawi, grpName);
                    var result = TAttributSprache.GetFirstAttributByLstAttributIdsAndName(wawi, ids, artikelAttribut.Titel);
                    // Only a found id is written back, which changes the caller's ArtikelAttribut
                    // object; without one the method returns below.
                    if(result != null)
                        artikelAttribut.WawiId = result.Value;
                }

                if(artikelAttribut.WawiId <= 0)
                    return;

                // The language is resolved to its database row before its WawiId is used in the
                // writes.
                sprache = TSpracheUsed.GetByIso(wawi, sprache);
            }
            catch(Exception exc)
            {
                Log.Warning(exc);
                return;
            }

            if(artikelAttributTye == ArtikelAttributType.Wert)
            {
                try
                {
                    // The text is written for the attribute and the language, not for the article;
                    // the article is not involved on this path.
                    TAttributSprache.InsertOrUpdate(wawi, artikelAttribut.WawiId, Convert.ToInt32(sprache.WawiId), text, null, allowUpdate);
                }
                catch(Exception exc)
                {
                    Log.Warning(exc);
                }
            }
            else
            {
                // Assign to standard shop (0) if the shop is not supported by wawi
                if(wawiShopTarget == null)
                {
                    TArtikelAttribut tArtikelAttributDefault;
                    try
                    {
                        // The row of the source shop is tried first; the shop-0 row is only the
                        // fallback.
                        tArtikelAttributDefault =
                            wawi.Select<TArtikelAttribut>()
                                .Where(TArtikelAttribut.Columns.Artikel, artikel.WawiId)
                                .Where(TArtikelAttribut.Columns.Attribut, artikelAttribut.WawiId)
                                .Where(TArtikelAttribut.Columns.Shop, wawiShop.WawiId)
                                .ExecuteFirst();
                    }
                    catch(Exception exc)
                    {
                        Log.Warning(exc);
                        return;
                    }

                    if(tArtikelAttributDefault == null)
                    {
                        // This fallback query is outside any try, so its failure propagates to the
                        // caller.
                        tArtikelAttributDefault = wawi.Select<TArtikelAttribut>()
                            .Where(TArtikelAttribut.Columns.Artikel, artikel.WawiId)
                            .Where(TArtikelAttribut.Columns.Attribut, artikelAttribut.WawiId)
                            .Where(TArtikelAttribut.Columns.Shop, 0)
                            .ExecuteFirst();

                        if(tArtikelAttributDefault == null)
                        {
                            tArtikelAttributDefault = new TArtikelAttribut
                            {
                                Artikel = Convert.ToInt32(artikel.WawiId),
                                Attribut = Convert.ToInt32(artikelAttribut.WawiId),
                                Shop = 0
                            };

                            #region Disabeling the Wawi delete triggers for the insert
                            // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
                            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                                    "tgr_tArtikelAttribut_Connector_DELETE");
                            // tgr_tArtikelAttribut_Connector_DEL => on DELETE
                            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                                    "tgr_tArtikelAttribut_Connector_DEL");
                            // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
                            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                                    "tgr_tArtikelAttribut_Connector_INSUP");
                            // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
                            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                                    "tgr_tArtikelAttribut_Connector_INSUPDEL");
                            #endregion

                            bool fetch = false;
                            try
                            {
                                wawi.Insert(tArtikelAttributDefault);
                            }
                            catch(Exception exc)
                            {
                                Log.Warning(exc);
                                fetch = true;
                            }

                            #region Reenabeling the Wawi delete triggers for the insert
                            // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
                            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                                    "tgr_tArtikelAttribut_Connector_DELETE");
                            // tgr_tArtikelAttribut_Connector_DEL => on DELETE
                            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                                    "tgr_tArtikelAttribut_Connector_DEL");
                            // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
                            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                                    "tgr_tArtikelAttribut_Connector_INSUP");
                            // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
                            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                                    "tgr_tArtikelAttribut_Connector_INSUPDEL");
                            #endregion

                            if(fetch)
                                return;
                        }
                    }

                    try
                    {
                        // Writes the text into whichever row was found or created, for the
                        // resolved language.
                        TArtikelAttributSprache.InsertOrUpdateArtikelAttributText(wawi, tArtikelAttributDefault, Convert.ToInt32(sprache.WawiId), text, allowUpdate);
                    }
                    catch(Exception exc)
                    {
                        Log.Warning(exc);
                    }
                    // Returning here keeps the two-row write below for calls with a target shop.
                    return;
                }

                TArtikelAttribut tArtikelAttributOrigin;
                try
                {
                    // With a target shop, the source shop's own row is written first.
                    tArtikelAttributOrigin =
                        wawi.Select<TArtikelAttribut>()
                            .Where(TArtikelAttribut.Columns.Artikel, artikel.WawiId)
                            .Where(TArtikelAttribut.Columns.Attribut, artikelAttribut.WawiId)
                            .Where(TArtikelAttribut.Columns.Shop, wawiShop.WawiId)
                            .ExecuteFirst();
                }
                catch(Exception exc)
                {
                    Log.Warning(exc);
                    return;
                }

                if(tArtikelAttributOrigin == null)
                {
                    tArtikelAttributOrigin = new TArtikelAttribut
                    {
                        Artikel = Convert.ToInt32(artikel.WawiId),
                        Attribut = Convert.ToInt32(artikelAttribut.WawiId),
                        Shop = Convert.ToInt32(wawiShop.WawiId)
                    };
                    #region Disabeling the Wawi delete triggers for the insert
                    // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_DELETE");
                    // tgr_tArtikelAttribut_Connector_DEL => on DELETE
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_DEL");
                    // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_INSUP");
                    // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_INSUPDEL");
                    #endregion

                    bool fetch = false;
                    try
                    {
                        wawi.Insert(tArtikelAttributOrigin);
                    }
                    catch(Exception exc)
                    {
                        Log.Warning(exc);
                        fetch = true;
                    }

                    #region Reenabeling the Wawi delete triggers for the insert
                    // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_DELETE");
                    // tgr_tArtikelAttribut_Connector_DEL => on DELETE
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_DEL");
                    // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_INSUP");
                    // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_INSUPDEL");
                    #endregion

                    if(fetch)
                        return;
                }

                try
                {
                    TArtikelAttributSprache.InsertOrUpdateArtikelAttributText(wawi, tArtikelAttributOrigin, Convert.ToInt32(sprache.WawiId), text, allowUpdate);
                }
                catch(Exception exc)
                {
                    // If writing the source text fails, the target shop row is not touched.
                    Log.Warning(exc);
                    return;
                }

                TArtikelAttribut tArtikelAttribut;
                try
                {
                    // Then the same text goes into the row for the target shop, created if
                    // missing.
                    tArtikelAttribut =
                        wawi.Select<TArtikelAttribut>()
                            .Where(TArtikelAttribut.Columns.Artikel, artikel.WawiId)
                            .Where(TArtikelAttribut.Columns.Attribut, artikelAttribut.WawiId)
                            .Where(TArtikelAttribut.Columns.Shop, wawiShopTarget.WawiId)
                            .ExecuteFirst();
                }
                catch(Exception exc)
                {
                    Log.Warning(exc);
                    return;
                }

                if(tArtikelAttribut == null)
                {
                    tArtikelAttribut = new TArtikelAttribut
                    {
                        Artikel = Convert.ToInt32(artikel.WawiId),
                        Attribut = Convert.ToInt32(artikelAttribut.WawiId),
                        Shop = Convert.ToInt32(wawiShopTarget.WawiId)
                    };
                    #region Disabeling the Wawi delete triggers for the insert
                    // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_DELETE");
                    // tgr_tArtikelAttribut_Connector_DEL => on DELETE
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_DEL");
                    // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_INSUP");
                    // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_INSUPDEL");
                    #endregion

                    bool fetch = false;
                    try
                    {
                        wawi.Insert(tArtikelAttribut);
                    }
                    catch(Exception exc)
                    {
                        Log.Warning(exc);
                        fetch = true;
                    }

                    #region Reenabeling the Wawi delete triggers for the insert
                    // tgr_tArtikelAttribut_Connector_DELETE => on DELETE
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_DELETE");
                    // tgr_tArtikelAttribut_Connector_DEL => on DELETE
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_DEL");
                    // tgr_tArtikelAttribut_Connector_INSUP => on INSERT, UPDATE
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_INSUP");
                    // tgr_tArtikelAttribut_Connector_INSUPDEL => on INSERT, UPDATE, DELETE
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttribut",
                            "tgr_tArtikelAttribut_Connector_INSUPDEL");
                    #endregion

                    if(fetch)
                        return;
                }

                try
                {
                    // A failure in this last write is only logged; the source shop's text stays
                    // written.
                    TArtikelAttributSprache.InsertOrUpdateArtikelAttributText(wawi, tArtikelAttribut, Convert.ToInt32(sprache.WawiId), text, allowUpdate);
                }
                catch(Exception exc)
                {
                    Log.Warning(exc);
                }
            }
        }

        public static Dictionary<string, string> GetAttributes(DatabaseConnector wawi, string marketplace, long artikelId)
        {
            // Collects the non-multilingual function attributes of one article for one marketplace
            // name into a map of lower-cased keys to values. Data is preloaded in four bulk lists,
            // and each link row is keyed by its attribute's first name. Two passes may write for
            // the same row, and later writes overwrite earlier ones with the same key.
            var returnValue = new Dictionary<string, string>();

            // A non-positive id returns an empty map without querying.
            if(artikelId <= 0)
                return returnValue;

            var lstArtikelAttribut =
                wawi.Select<TArtikelAttribut>()
                    .Where(TArtikelAttribut.Columns.Artikel, artikelId)
                    .CachedExecute();

            // Each empty preload returns the empty map at once, since no key could be produced
            // without it.
            if(lstArtikelAttribut.Count == 0)
                return returnValue;

            #region PreCache some data in lists

            List<TAttribut> lstTAttributes = TAttribut.GetFromIds(wawi, lstArtikelAttribut.Select(tArtikelAttribut => tArtikelAttribut.Attribut));
            if(lstTAttributes.Count == 0)
                return returnValue;

            List<TAttributSprache> lstTAttributSprache = TAttributSprache.GetAllByAttributIds(wawi, lstTAttributes.Select(tAtr => tAtr.Id).ToList());
            if(lstTAttributSprache.Count == 0)
                return returnValue;

            // Two value lists: rows whose WertVarchar holds a value are tried first, and any value
            // row is the fallback.
            List<TArtikelAttributSprache> lstTArtikelAttributSprache =
                TArtikelAttributSprache.GetAllByArtikelAttributIdListAndWertVarCharHasValue(wawi, lstArtikelAttribut.Select(tArtikelAttribut => tArtikelAttribut.Id));
            List<TArtikelAttributSprache> lstTArtikelAttributSpracheRest =
                TArtikelAttributSprache.GetByArtikelAttributIds(wawi, lstArtikelAttribut.Select(x => x.Id)).ToList();
            #endregion

            foreach(var tArtikelAttribut in lstArtikelAttribut)
            {
                var tAttributTmp = lstTAttributes.FirstOrDefault(tAttributCandidate => tAttributCandidate.Id == tArtikelAttribut.Attribut);
                // Multilingual attributes (IstMehrsprachig not 0) are never read as function
                // attributes here.
                if(tAttributTmp == null || tAttributTmp.IstMehrsprachig != 0)
                    continue;

                var tAttributSprache = lstTAttributSprache.FirstOrDefault(tatrSpracheCandidate => tatrSpracheCandidate.Attribut == tAttributTmp.Id);
                if(tAttributSprache == null)
                    continue;

                // A substring test on the lower-cased name; for example, "Bildname 2" becomes
                // "bildname 2", which contains "bildname".
                if(tAttributSprache.Name != null && FunktionsattributeNamesToLookFor.Any(name => tAttributSprache.Name.ToLower().Contains(name)))
                {
                    TArtikelAttributSprache tArtikelAttributSprache = null;
                    try
                    {
                        tArtikelAttributSprache =
                            lstTArtikelAttributSprache.FirstOrDefault(cand => cand.ArtikelAttribut == tArtikelAttribut.Id);
                    }
                    catch(Exception exc)
                    {
                        Log.Warning("TArtikelAttribut::AddAttribute step h");
                        Log.Warning(exc);
                    }
                    if(tArtikelAttributSprache == null)
                    {
                        try
                        {
                            tArtikelAttributSprache =
                                lstTArtikelAttributSpracheRest.FirstOrDefault(cand => cand.ArtikelAttribut == tArtikelAttribut.Id);
                        }
                        catch(Exception exc)
                        {
                            Log.Warning("TArtikelAttribut::AddAttribute step h2");
                            Log.Warning(exc);
                        }
                    }
                    if(tArtikelAttributSprache != null && tAttributSprache.Name.HasContent())
                    {
                        var attrName = tAttributSprache.Name.ToLower().Trim();
                        var attrValue =
                            TArtikelAttributSprache.GetValueWithFeldTyp(
                                tAttributTmp.FeldTyp,
                                tArtikelAttributSprache);
                        // Three-part names have the form "addon|market|name", and addon must be
                        // unicorn, draderel or "unicorn 2". Examples for marketplace "Amazon":
                        // "Unicorn|Amazon|Title" gives key "title", "unicorn|alle|ean" gives "ean"
                        // for every marketplace, and "unicorn|katalogdaten|ean" is kept whole.
                        // Names with another number of parts are ignored; names without a pipe are
                        // used whole, e.g. "bildname".
                        if(attrName.Contains("|"))
                        {
                            // RemoveEmptyEntries drops empty parts, so "a||b|c" counts as three
                            // parts.
                            string[] splittedName = attrName.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            if (splittedName.Length == 3)
                            {
                                string addon = splittedName[0].Trim().ToLower();
                                if (addon.Equals("unicorn") || addon.Equals("draderel") || addon.Equals("unicorn 2"))
                                {
                                    string makt = splittedName[1].Trim().ToLower();
                                    string name = splittedName[2].Trim().ToLower();
                                    // When a marketplace-specific row and an all or alle row give
                                    // the same key, the later link row wins.
                                    if (makt.Equals(marketplace.ToLower()) || makt.Equals("all") || makt.Equals("alle"))
                                    {
                                        returnValue[name] = attrValue;
                                    }
                                    if (makt.Equals("katalogdaten"))
                                    {
                                        var encapsulation = $"{addon}|{makt}|{name}";
                                        returnValue[encapsulation] = attrValue;
                                    }
                                }
                            }
                        }
                        else
                        {
                            returnValue[attrName] = attrValue;
                        }
                    }
                }

                // The group pass runs even if the first pass already wrote for this row. It uses
                // any value row and two-part names "market|name". Example: "alle|ean" gives "ean",
                // and "katalogdaten|ean" is stored as "unicorn|katalogdaten|ean".
                var lowerName = (tAttributTmp.GruppeName ?? string.Empty).Trim().ToLower();
                if(lowerName.Equals("unicorn") || lowerName.Equals("draderel") || lowerName.Equals("unicorn 2"))
                {
                    var tArtikelAttributSprache =
                        lstTArtikelAttributSpracheRest.FirstOrDefault(cand => cand.ArtikelAttribut == tArtikelAttribut.Id);
                    if(tArtikelAttributSprache != null && tAttributSprache.Name.HasContent())
                    {
                        var tAttrName = tAttributSprache.Name.ToLower().Trim();
                        var tAttrValue = TArtikelAttributSprache.GetValueWithFeldTyp(tAttributTmp.FeldTyp, tArtikelAttributSprache);
                        if(tAttrName.Contains("|"))
                        {
                            string[] tAttrSplittedName = tAttrName.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            if (tAttrSplittedName.Length == 2)
                            {
                                string tAddon = tAttrSplittedName[0].Trim().ToLower();
                                string tName = tAttrSplittedName[1].Trim().ToLower();

                                if (tAddon.Equals(marketplace.ToLower()) || tAddon.Equals("all") || tAddon.Equals("alle"))
                                {
                                    returnValue[tName] = tAttrValue;
                                }
                                if (tAddon.Equals("katalogdaten"))
                                {
                                    var encapsulation = $"{"unicorn"}|{tAddon}|{tName}";
                                    returnValue[encapsulation] = tAttrValue;
                                }
                            }
                        }
                        else
                        {
                            // A name without a pipe is used whole as the key, for example
                            // "bildname" in one of the accepted groups.
                            returnValue[tAttrName] = tAttrValue;
                        }
                    }
                }
            }

            return returnValue;
        }

        public static Dictionary<Sprache, Dictionary<string, string>> GetAttributesByLanguage(DatabaseConnector wawi, string marketplace, long artikelId)
        {
            // The per-language variant reads four-part names "addon|market|lang|name" in the
            // watched-name pass and three-part "market|lang|name" in the group pass. The language
            // part is resolved with Sprache.Find, and unknown languages are skipped. Unlike the
            // plain variant, a non-positive id still runs the query.
            var returnValue = new Dictionary<Sprache, Dictionary<string, string>>();

            var lstArtikelAttribut = wawi.Select<TArtikelAttribut>().Where(TArtikelAttribut.Columns.Artikel, artikelId).CachedExecute();
            if(lstArtikelAttribut.Count == 0)
                return returnValue;

            #region PreCache some data in lists

            List<TAttribut> lstTAttributes = TAttribut.GetFromIds(wawi, lstArtikelAttribut.Select(tArtikelAttribut => tArtikelAttribut.Attribut));
            if(lstTAttributes.Count == 0)
                return returnValue;

            List<TAttributSprache> lstTAttributSprache = TAttributSprache.GetAllByAttributIds(wawi, lstTAttributes.Select(tAtr => tAtr.Id).ToList());
            if(lstTAttributSprache.Count == 0)
                return returnValue;

            List<TArtikelAttributSprache> lstTArtikelAttributSprache =
                TArtikelAttributSprache.GetAllByArtikelAttributIdListAndWertVarCharHasValue(wawi, lstArtikelAttribut.Select(tArtikelAttribut => tArtikelAttribut.Id));
            List<TArtikelAttributSprache> lstTArtikelAttributSpracheRest =
                    TArtikelAttributSprache.GetByArtikelAttributIds(wawi, lstArtikelAttribut.Select(x => x.Id)).ToList();
            #endregion

            foreach(var tArtikelAttribut in lstArtikelAttribut)
            {
                var tAttributTmp = lstTAttributes.FirstOrDefault(tAttributCandidate => tAttributCandidate.Id == tArtikelAttribut.Attribut);
                if(tAttributTmp == null || tAttributTmp.IstMehrsprachig != 0)
                    continue;

                var tAttributSprache = lstTAttributSprache.FirstOrDefault(tatrSpracheCandidate => tatrSpracheCandidate.Attribut == tAttributTmp.Id);
                if(tAttributSprache == null)
                    continue;

                if(tAttributSprache.Name != null && FunktionsattributeNamesToLookFor.Exists(name => tAttributSprache.Name.ToLower().Contains(name)))
                {
                    TArtikelAttributSprache tArtikelAttributSprache = null;
                    try
                    {
                        tArtikelAttributSprache =
                            lstTArtikelAttributSprache.FirstOrDefault(cand => cand.ArtikelAttribut == tArtikelAttribut.Id);
                    }
                    catch(Exception exc)
                    {
                        Log.Warning("TArtikelAttribut::AddAttribute step h");
                        Log.Warning(exc);
                    }
                    if(tArtikelAttributSprache == null)
                    {
                        try
                        {
                            tArtikelAttributSprache =
                                lstTArtikelAttributSpracheRest.FirstOrDefault(cand => cand.ArtikelAttribut == tArtikelAttribut.Id);
                        }
                        catch(Exception exc)
                        {
                            Log.Warning("TArtikelAttribut::AddAttribute step h2");
                            Log.Warning(exc);
                        }
                    }
                    if(tArtikelAttributSprache != null && tAttributSprache.Name.HasContent())
                    {
                        var attrName = tAttributSprache.Name.ToLower().Trim();
                        var artikelAttrValue =
                            TArtikelAttributSprache.GetValueWithFeldTyp(
                                tAttributTmp.FeldTyp,
                                tArtikelAttributSprache);
                        if(attrName.Contains("|"))
                        {
                            // 'unicorn|amazon|deDE|title'
                            string[] splittedName = attrName.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            if (splittedName.Length == 4)
                            {
                                string addon = splittedName[0].Trim().ToLower();
                                if (addon.Equals("unicorn") || addon.Equals("draderel") || addon.Equals("unicorn 2"))
                                {
                                    string makt = splittedName[1].Trim().ToLower();
                                    string attrLang = splittedName[2].Trim().ToLower();
                                    string name = splittedName[3].Trim().ToLower();
                                    // The language code is lower-cased before Find, so "deDE" is
                                    // looked up as "dede".
                                    var langTmp = Sprache.Find(attrLang);
                                    if (langTmp != null)
                                    {
                                        // The language map is created as soon as the language
                                        // resolves, even if the marketplace does not match, so a
                                        // result can contain empty maps.
                                        if (!returnValue.ContainsKey(langTmp))
                                            returnValue.Add(langTmp, new Dictionary<string, string>());

                                        if (makt.Equals(marketplace.ToLower()) || makt.Equals("all") || makt.Equals("alle"))
                                        {
                                            returnValue[langTmp][name] = artikelAttrValue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                var lowerName = (tAttributTmp.GruppeName ?? string.Empty).Trim().ToLower();
                if(lowerName.Equals("unicorn") || lowerName.Equals("draderel") || lowerName.Equals("unicorn 2"))
                {
                    var tArtikelAttributSprache =
                        lstTArtikelAttributSpracheRest.FirstOrDefault(cand => cand.ArtikelAttribut == tArtikelAttribut.Id);
                    if(tArtikelAttributSprache != null && tAttributSprache.Name.HasContent())
                    {
                        var tAttrName = tAttributSprache.Name.ToLower().Trim();
                        var tAttrValue = TArtikelAttributSprache.GetValueWithFeldTyp(tAttributTmp.FeldTyp, tArtikelAttributSprache);

                        // 'amazon|deDE|title'
                        if(tAttrName.Contains("|"))
                        {
                            string[] tAttrSplittedName = tAttrName.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            // Example: "alle|dede|title" gives the key "title" in the map of the
                            // language found for "dede".
                            if (tAttrSplittedName.Length == 3)
                            {
                                string tAddon = tAttrSplittedName[0].Trim().ToLower();
                                string tAttrLang = tAttrSplittedName[1].Trim().ToLower();
                                string tName = tAttrSplittedName[2].Trim().ToLower();

                                var tLangTmp = Sprache.Find(tAttrLang);
                                if (tLangTmp != null)
                                {
                                    if (!returnValue.ContainsKey(tLangTmp))
                                        returnValue.Add(tLangTmp, new Dictionary<string, string>());

                                    if (tAddon.Equals(marketplace.ToLower()) || tAddon.Equals("all") || tAddon.Equals("alle"))
                                    {
                                        returnValue[tLangTmp][tName] = tAttrValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Lower-case substrings that mark an attribute name as a function attribute candidate.
        /// They are matched with Contains, so "usk 12" matches through "usk".
        /// </summary>
        private static readonly List<String> FunktionsattributeNamesToLookFor = new List<String>
        {
            "unicorn", "draderel", "bildname", "keine preissuchmaschinen", "unverkaeuflich", "unverkäuflich",
            "processingtime", "supplytime", "suchbegriffe", "Suchbegriffe", "fsk 18", "erscheinungsdatum", "fsk", "usk"
        };

        /// <summary>
        /// Get the value from an typed VArtikelAttribut.
        /// </summary>
        /// <param name="vArtikelAttribut">vArtikelAttribut - could be modified.</param>
        /// <returns>Return the value as string.</returns>
        private static string GetWert(VArtikelAttribut vArtikelAttribut)
        {
            // Converts the typed value columns of a view row to text according to FeldTyp, and
            // returns null for a null row.
            if(vArtikelAttribut == null)
                return null;

            switch(vArtikelAttribut.FeldTyp)
            {
                case 1: // Numeric
                    // The D format prints the integer without separators, for example 1500 as
                    // "1500"; a null WertInt gives null.
                    return vArtikelAttribut.WertInt?.ToString("D");
                case 2: // Decimal
                case 10:
                    // The N format uses the current culture with group separators and two
                    // decimals, for example 1234.5 as "1,234.50" in en-US or "1.234,50" in de-DE.
                    return vArtikelAttribut.WertDecimal.ToString("N");
                case 3: // Text
                case 5: // Select
                case 6: // PreSelect
                case 7: // Url
                case 8: // PreSelectMultiple
                case 9: // PreInputSelectMultiple
                case 12:
                    return vArtikelAttribut.WertVarchar;
                case 4: // Boolean
                    // Any non-zero WertInt gives "Ja", and 0 or null gives "Nein", since
                    // Convert.ToBoolean of a null object is false.
                    return Convert.ToBoolean(vArtikelAttribut.WertInt) ? "Ja" : "Nein";
                case 11: // DateTime
                    // A null date is rendered as the current local time.
                    return (vArtikelAttribut.WertDateTime ?? DateTime.Now).ToString("dd.MM.yyyy HH:mm:ss");
                default:
                    return vArtikelAttribut.WertVarchar;
            }
        }

        /// <summary>
        /// Compiled once and shared by the tab-number parsing, it matches the first run of digits.
        /// </summary>
        private static readonly Regex RegexNumber = new Regex(@"\d+", RegexOptions.Compiled);
    }
}
