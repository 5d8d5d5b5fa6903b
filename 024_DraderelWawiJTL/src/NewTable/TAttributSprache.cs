/*
 * Maps rows of the tAttributSprache table, which pair an attribute id and a language id with a
 * name and a value list, onto typed properties, and offers static queries and writes for that
 * table. Reads use the connector's fluent select builder, most of them through TableObject's
 * cached execution, while a few call WithoutCache so rows written moments earlier are found. Each
 * write path disables four named connector triggers on dbo.tAttributSprache, runs its statement,
 * then re-enables them, logging a failed statement instead of throwing. Writes for a language id
 * above zero first look up TAttribut and skip attributes that are missing, not multilingual or in
 * the group "Kundenattribute".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Class for TAttributSprache
    /// </summary>
    [Serializable]
    public sealed class TAttributSprache : WawiTable
    {
        /// <summary>
        /// Physical table name that the base class uses for generated statements; the hand-built
        /// SQL further down repeats the same name literally as dbo.tAttributSprache and
        /// tAttributSprache.
        /// </summary>
        public override string TableName { get { return "tAttributSprache"; } }
        /// <summary>
        /// Reports to the base class that rows carry no single id column of their own, so rows are
        /// found through the attribute, language and name filters used below.
        /// </summary>
        public override bool HasId { get { return false; } }

        /// <summary>
        /// The Columns enum type handed to the base is the same one whose values index every
        /// property and every RegisterColumn call.
        /// </summary>
        public TAttributSprache() : base(typeof(Columns)) { }
        #region Columns
        /// <summary>
        /// Ordinal indexes into the row's value slots; each value is paired with a database column
        /// name in RegisterColumns, so adding a member needs a matching RegisterColumn call.
        /// </summary>
        private enum Columns { Attribut, Sprache, Name, WertListe }
        #endregion Columns
        #region Properties

        /// <summary>
        /// Attribute id stored in kAttribut, read through GetValue&lt;int&gt; rather than a direct
        /// cast from the indexer.
        /// </summary>
        public int Attribut
        {
            get => GetValue<int>((int)Columns.Attribut);
            set => this[(int)Columns.Attribut] = value;
        }

        /// <summary>
        /// Language id stored in kSprache; CreateEigenesFeldIfNotExist writes 0 here, and the write
        /// paths skip the TAttribut checks for any value of 0 or below.
        /// </summary>
        public int Sprache
        {
            get => GetValue<int>((int)Columns.Sprache);
            set => this[(int)Columns.Sprache] = value;
        }

        /// <summary>
        /// Name stored in cName, cast straight from the indexer, so a null value comes back as
        /// null.
        /// </summary>
        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        /// <summary>
        /// Value list stored in cWertListe; Build and CreateEigenesFeldIfNotExist set it to an
        /// empty string, while InsertOrUpdate may store null.
        /// </summary>
        public string WertListe
        {
            get => (string)this[(int)Columns.WertListe];
            set => this[(int)Columns.WertListe] = value;
        }

        #endregion Properties
        #region Register

        /// <summary>
        /// Pairs each Columns index with its database column; the enum value and the name string
        /// must stay in step, or a property would read or write the wrong column.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Attribut, "kAttribut");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.WertListe, "cWertListe");
        }

        #endregion Register
        #region Build

        /// <summary>
        /// Creates an unsaved row with an empty value list; nothing is written until Insert is
        /// called with the result.
        /// </summary>
        public static TAttributSprache Build(
            int iAttribut,
            int iSprache,
            string sName)
        {
            // WertListe is set to string.Empty instead of being left unset, so later equality
            // filters on WertListe, like the ones in CreateEigenesFeldIfNotExist, compare against
            // an empty string.
            return new TAttributSprache
            {
                Attribut = iAttribut,
                Sprache = iSprache,
                Name = sName,
                WertListe = string.Empty
            };
        }

        #endregion Build

        #region Functions

        /// <summary>
        /// Loads only the cName column for every row whose kAttribut is in attributIds, uncached,
        /// and returns the names in the order the query yields them, keeping duplicates; there is
        /// no null or empty guard here, unlike GetAllByAttributIds.
        /// </summary>
        public static List<string> GetNamesByAttributIds(DatabaseConnector wawi, IEnumerable<long> attributIds)
        {
            return (
                from x in wawi.Select<TAttributSprache>()
                    .ExplicitColumns(Columns.Name)
                    .WhereIn(Columns.Attribut, attributIds)
                    .Execute()
                select x.Name
            ).ToList();
        }

        /// <summary>
        /// Looks up one attribute id by exact language and name through the cached path; only
        /// kAttribut is fetched, and null comes back when no row matches.
        /// </summary>
        public static int? GetFirstAttributIdBySpracheAndName(DatabaseConnector wawi, long spracheId, string sName)
        {
            SelectAction<TAttributSprache> iSeletc = wawi.Select<TAttributSprache>()
                .ExplicitColumns(Columns.Attribut)
                .Where(Columns.Sprache, spracheId).Where(Columns.Name, sName);

            return TableObject.CachedExecuteFirst(wawi, iSeletc)?.Attribut;
        }

        /// <summary>
        /// DO NOT USE THIS TABLE AS CACHED! Otherwise you will not find new attribut
        /// </summary>
        public static int? GetFirstAttributIdByName(DatabaseConnector wawi, string sName, bool withoutCache = false)
        {
            // A null or empty name returns null before any query is built.
            if (sName.IsNullOrEmpty())
                return null;

            // Filters on name alone, so a name used under several languages or attributes yields
            // whichever matching row the query returns first.
            SelectAction<TAttributSprache> iSeletc = wawi.Select<TAttributSprache>()
                .ExplicitColumns(Columns.Attribut).Where(Columns.Name, sName);

            // With withoutCache set, the query goes to the database directly, so a row inserted
            // earlier in the same run is seen; the cached branch may return an earlier result.
            if (withoutCache)
            {
                iSeletc.WithoutCache();
                var execu = iSeletc.ExecuteFirst();

                return execu?.Attribut;
            }
            else return TableObject.CachedExecuteFirst(wawi, iSeletc)?.Attribut;
        }

        /// <summary>
        /// Returns every attribute id whose name matches exactly, including repeats when several
        /// languages share the name; a null or empty name returns null rather than an empty list.
        /// </summary>
        public static List<int> GetAllAttributIdByName(DatabaseConnector wawi, string sName, bool withoutCache = false)
        {
            if (sName.IsNullOrEmpty())
                return null;

            SelectAction<TAttributSprache> iSeletc = wawi.Select<TAttributSprache>()
                .ExplicitColumns(Columns.Attribut).Where(Columns.Name, sName);

            // Same choice as GetFirstAttributIdByName: the uncached branch sees fresh rows, the
            // cached branch goes through TableObject.CachedExecute.
            if (withoutCache)
            {
                iSeletc.WithoutCache();
                var execu = iSeletc.Execute();

                return execu.Select(a => a.Attribut).ToList();
            }
            else
            {
                var execu = TableObject.CachedExecute(wawi, iSeletc);
                return execu.Select(a => a.Attribut).ToList();
            }
        }

        /// <summary>
        /// Matches a full row by attribute, language and name at once and returns it from the
        /// cached path, or null when none matches.
        /// </summary>
        public static TAttributSprache GetByIds(DatabaseConnector wawi, long attributId, long spracheId, string sName)
        {
            var selector = wawi.Select<TAttributSprache>()
            .Where(Columns.Attribut, attributId).Where(Columns.Sprache, spracheId).Where(Columns.Name, sName);

            return TableObject.CachedExecuteFirst(wawi, selector);
        }

        /// <summary>
        /// Returns all columns for the given attribute ids through the cached path; a null or empty
        /// input returns a new empty list without touching the database.
        /// </summary>
        public static List<TAttributSprache> GetAllByAttributIds(DatabaseConnector wawi, IEnumerable<long> attributIdList)
        {
            if (attributIdList == null)
                return new List<TAttributSprache>();

            // Materialises the sequence once so the emptiness check and the WhereIn filter
            // enumerate the same values.
            List<long> attributIds = attributIdList.ToList();

            if (!attributIds.Any())
                return new List<TAttributSprache>();

            var selector = wawi.Select<TAttributSprache>()
                .WhereIn(Columns.Attribut, attributIds);

            return TableObject.CachedExecute(wawi, selector);
        }

        /// <summary>
        /// Returns the first cached row for the attribute in any language; which language wins
        /// depends on the query's row order.
        /// </summary>
        public static TAttributSprache GetFirstByAttributId(DatabaseConnector wawi, long attributId)
        {
            var selector = wawi.Select<TAttributSprache>()
            .Where(Columns.Attribut, attributId);

            return TableObject.CachedExecuteFirst(wawi, selector);
        }

        /// <summary>
        /// First cached row with this attribute id and exact name, in any language.
        /// </summary>
        public static TAttributSprache GetFirstByAttributIdAndName(DatabaseConnector wawi, long attributId, string name)
        {
            var selector = wawi.Select<TAttributSprache>()
            .Where(Columns.Attribut, attributId)
            .Where(Columns.Name, name);

            return TableObject.CachedExecuteFirst(wawi, selector);
        }

        /// <summary>
        /// First cached row for one attribute in one language; InsertOrUpdate runs the same filter
        /// uncached before deciding between update and insert.
        /// </summary>
        public static TAttributSprache GetFirstByAttributIdAndSprache(DatabaseConnector wawi, long attributId, long spracheId)
        {
            var selector = wawi.Select<TAttributSprache>()
            .Where(Columns.Attribut, attributId)
            .Where(Columns.Sprache, spracheId);

            return TableObject.CachedExecuteFirst(wawi, selector);
        }

        /// <summary>
        /// Searches the given attribute ids for a row with an exact name and returns the whole row;
        /// null or empty id lists return null without a query.
        /// </summary>
        public static TAttributSprache GetFirstByLstAttributIdsAndName(DatabaseConnector wawi, IEnumerable<int> lstAttributIds, string name)
        {
            if (lstAttributIds == null)
                return null;

            var lstIds = lstAttributIds.ToList();

            if (!lstIds.Any())
                return null;

            var selector = wawi.Select<TAttributSprache>()
            .WhereIn(Columns.Attribut, lstIds)
            .Where(Columns.Name, name);

            return TableObject.CachedExecuteFirst(wawi, selector);
        }

        /// <summary>
        /// Same search as GetFirstByLstAttributIdsAndName but for long ids, fetching only kAttribut
        /// and returning just that id, or null.
        /// </summary>
        public static int? GetFirstAttributByLstAttributIdsAndName(DatabaseConnector wawi, IEnumerable<long> lstAttributIds, string name)
        {
            if (lstAttributIds == null)
                return null;

            var lstIds = lstAttributIds.ToList();

            if (!lstIds.Any())
                return null;

            var selector = wawi.Select<TAttributSprache>()
            .ExplicitColumns(Columns.Attribut)
            .WhereIn(Columns.Attribut, lstIds)
            .Where(Columns.Name, name);

            return TableObject.CachedExecuteFirst(wawi, selector)?.Attribut;
        }

        /// <summary>
        /// All cached rows for one attribute, one per stored language.
        /// </summary>
        public static List<TAttributSprache> GetByAttributId(DatabaseConnector wawi, long attributId)
        {
            var selector = wawi.Select<TAttributSprache>()
            .Where(Columns.Attribut, attributId);

            return TableObject.CachedExecute(wawi, selector);
        }

        /// <summary>
        /// Same guard and query as GetAllByAttributIds: null or empty input gives a new empty list,
        /// otherwise all cached rows whose attribute is in the list.
        /// </summary>
        public static List<TAttributSprache> GetByAttributIds(DatabaseConnector wawi, IEnumerable<long> lstAttributIds)
        {
            if (lstAttributIds == null)
                return new List<TAttributSprache>();

            var lstIds = lstAttributIds.ToList();

            if (!lstIds.Any())
                return new List<TAttributSprache>();

            var selector = wawi.Select<TAttributSprache>()
            .WhereIn(Columns.Attribut, lstIds);

            return TableObject.CachedExecute(wawi, selector);
        }

        /// <summary>
        /// Writes the given row; a language id above zero first requires an existing, multilingual
        /// attribute outside the group checked here, and any failed check returns silently.
        /// </summary>
        public static void Insert(DatabaseConnector wawi, TAttributSprache tAttributSprache)
        {
            // Rows with language 0 or below skip the attribute checks and are always attempted.
            if (tAttributSprache.Sprache > 0)
            {
                // This lookup is outside any try block, so an exception from TAttribut.GetById
                // reaches the caller.
                TAttribut tAttribut = TAttribut.GetById(wawi, tAttributSprache.Attribut);

                if (tAttribut == null)
                    return;

                if (tAttribut.IstMehrsprachig == 0)
                    return;

                if (tAttribut.GruppeName == "Kundenattribute")
                    return;
            }

            // The four connector triggers are switched off before the write; each call checks for
            // the trigger first, so a database missing any of them is not an error.
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DELETE");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DEL");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUP");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUPDEL");

            try
            {
                // A failed insert is only logged, so the method returns normally and the caller
                // cannot tell whether the row was written.
                wawi.Insert(tAttributSprache);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            // Re-enabling runs after the insert whether it succeeded or failed, because the
            // insert's exception is caught above.
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DELETE");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DEL");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUP");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUPDEL");
        }

        /// <summary>
        /// Convenience overload that passes the attribute's Id on to the id-based InsertOrUpdate.
        /// </summary>
        public static void InsertOrUpdate(DatabaseConnector wawi, TAttribut tAttribut, int spracheUsedId, string text, string werteliste = null, bool allowUpdate = false)
        {
            InsertOrUpdate(wawi, tAttribut.Id, spracheUsedId, text, werteliste, allowUpdate);
        }

        /// <summary>
        /// Creates the row for attribute and language, or updates name and value list when it
        /// exists and allowUpdate is true; every exception, including the attribute checks, is
        /// logged and swallowed.
        /// </summary>
        public static void InsertOrUpdate(DatabaseConnector wawi, long tAttributId, int spracheUsedId, string text, string werteliste = null, bool allowUpdate = false)
        {
            try
            {
                if (spracheUsedId > 0)
                {
                    TAttribut tAttribut = TAttribut.GetById(wawi, tAttributId);

                    if (tAttribut == null)
                        return;

                    if (tAttribut.IstMehrsprachig == 0)
                        return;

                    if (tAttribut.GruppeName == "Kundenattribute")
                        return;
                }

                // Read uncached so a row written earlier in the run decides between update and
                // insert.
                TAttributSprache tAttributSprache = wawi.Select<TAttributSprache>()
                                .WithoutCache()
                                .Where(Columns.Attribut, tAttributId)
                                .Where(Columns.Sprache, spracheUsedId)
                                .ExecuteFirst();

                if (tAttributSprache != null)
                {
                    bool updateItem = false;

                    // Plain string comparison, so a change in case or whitespace also counts as a
                    // change.
                    if (tAttributSprache.Name != text)
                    {
                        tAttributSprache.Name = text;
                        updateItem = true;
                    }

                    // With the default null werteliste and a stored empty string, the values
                    // differ, so updateItem becomes true and the UPDATE below writes '' back.
                    if (tAttributSprache.WertListe != werteliste)
                    {
                        tAttributSprache.WertListe = werteliste;
                        updateItem = true;
                    }

                    // Without allowUpdate the changed values stay only on this local object and
                    // nothing is written.
                    if (updateItem && allowUpdate)
                    {
                        // Values are put into the SQL text after removing every single quote and
                        // trimming; for example a name " O'Brien " is stored as "OBrien", and null
                        // becomes an empty string. Both WHERE values are quoted numbers.
                        string sSql =
                            "UPDATE " + tAttributSprache.TableName
                            + " SET " + tAttributSprache.GetColumnName(Columns.Name) + " = '" + (tAttributSprache.Name ?? string.Empty).Replace("'", "").Trim()
                            + "', " + tAttributSprache.GetColumnName(Columns.WertListe) + " = '" + (tAttributSprache.WertListe ?? string.Empty).Replace("'", "").Trim() + "'"
                            + string.Format(" WHERE {0} = '{1}'", tAttributSprache.GetColumnName(Columns.Attribut), tAttributId)
                            + string.Format(" AND {0} = '{1}'", tAttributSprache.GetColumnName(Columns.Sprache), spracheUsedId);

                        // Same disable, write, re-enable order as Insert, with the UPDATE's
                        // failure only logged.
                        TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DELETE");
                        TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DEL");
                        TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUP");
                        TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUPDEL");

                        try
                        {
                            wawi.Execute(sSql);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }

                        TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DELETE");
                        TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DEL");
                        TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUP");
                        TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUPDEL");
                    }
                }
                else
                {
                    // Convert.ToInt32 throws an OverflowException for ids above int.MaxValue; the
                    // outer catch logs it and nothing is inserted.
                    tAttributSprache = new TAttributSprache
                    {
                        Attribut = Convert.ToInt32(tAttributId),
                        Sprache = spracheUsedId,
                        Name = text,
                        WertListe = werteliste
                    };

                    // The triggers are switched off only around the insert itself, not around the
                    // earlier lookups.
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DELETE");
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DEL");
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUP");
                    TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUPDEL");

                    try
                    {
                        // Here WertListe may be null, unlike rows made by Build, because
                        // werteliste is copied unchanged.
                        wawi.Insert(tAttributSprache);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }

                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DELETE");
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DEL");
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUP");
                    TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUPDEL");
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Enables or disables a trigger on sTable only when sys.triggers holds a trigger with that
        /// name; true means the statement ran without an exception, including when no such trigger
        /// exists, and false means an exception was logged.
        /// </summary>
        private static bool TryEnDisableTriggerIfExists(DatabaseConnector wawi, bool bEnable, string sTable, string sTrigger)
        {
            // The keyword is put straight into ALTER TABLE ... ENABLE TRIGGER or ... DISABLE
            // TRIGGER.
            string enable = bEnable ? "ENABLE" : "DISABLE";

            try
            {
                // The existence check matches sys.triggers by name only, while the ALTER TABLE
                // names both the table and the trigger.
                wawi.Execute(string.Concat(
                "IF EXISTS (SELECT 1 FROM sys.triggers WHERE Name = '", sTrigger, "') ",
                "BEGIN ",
                    "ALTER TABLE " + sTable + " " + enable + " TRIGGER " + sTrigger + " ",
                "END"
                ));

                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes language-specific rows (kSprache &gt; 0) whose attribute is both not
        /// multilingual and in the group "Kundenattribute", with the triggers switched off around
        /// the DELETE.
        /// </summary>
        public static void ClearInvalidAttributSprache(DatabaseConnector wawi)
        {
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DELETE");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DEL");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUP");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUPDEL");

            try
            {
                string sSql =
                    "DELETE FROM tAttributSprache " +
                    "WHERE kSprache > 0 " +
                    "AND kAttribut IN " +
                        "(" +
                            "SELECT kAttribut FROM tAttribut " +
                            "WHERE nIstMehrsprachig = 0 " +
                            "AND cGruppeName = 'Kundenattribute'" +
                        ")";

                // A failed DELETE is logged, and the triggers are still re-enabled below.
                wawi.Execute(sSql);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DELETE");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DEL");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUP");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUPDEL");
        }

        /// <summary>
        /// try create a new group "unicorn 2 eigenes Feld" if not exist
        /// </summary>
        public static int CreateEigenesFeldIfNotExist(DatabaseConnector wawi, string marketplaceName, string shopName)
        {
            //Define Feldname
            string sFeldname = "unicorn 2: " + marketplaceName + " (Shop: " + shopName + ")";//Artikelfeld

            //Build TAttributSprache
            TAttributSprache tAttributSprache = new TAttributSprache
            {
                Sprache = 0,
                Name = sFeldname,
                WertListe = string.Empty
            };

            //Check if already exist
            try
            {
                // First check: an existing row with language 0, this exact name and an empty value
                // list, under any attribute id, is reused and its attribute id returned.
                var check2 = wawi.Select<TAttributSprache>()
                    .WithoutCache()
                    .ExplicitColumns(TAttributSprache.Columns.Attribut)
                    .Where(TAttributSprache.Columns.Sprache, tAttributSprache.Sprache)
                    .Where(TAttributSprache.Columns.Name, tAttributSprache.Name)
                    .Where(TAttributSprache.Columns.WertListe, tAttributSprache.WertListe)
                    .ExecuteFirst();

                // An existing row ends the method here, so repeated calls with the same
                // marketplace and shop return the same id without creating a group.
                if (check2 != null) //exist?
                    return check2.Attribut;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return -1;
            }

            //No verify group -> Create Group
            int iNewGroupId;

            try
            {
                // A new attribute group is created only once the first check found nothing; an
                // exception here turns into the return value -2.
                iNewGroupId = TAttribut.CreateNewEigenesFeldGruppe(wawi);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                iNewGroupId = -2;
            }

            // Zero or negative ids are returned unchanged, so callers get -2 for an exception here
            // or whatever non-positive value TAttribut.CreateNewEigenesFeldGruppe itself returned.
            if (iNewGroupId <= 0)
                return iNewGroupId;

            //Set new GroupId
            tAttributSprache.Attribut = iNewGroupId;

            //Check if already exist
            try
            {
                // Second check, now restricted to the new group's id, before inserting its name
                // row.
                var check2 = wawi.Select<TAttributSprache>()
                    .WithoutCache()
                    .ExplicitColumns(TAttributSprache.Columns.Attribut)
                    .Where(TAttributSprache.Columns.Attribut, iNewGroupId)
                    .Where(TAttributSprache.Columns.Sprache, tAttributSprache.Sprache)
                    .Where(TAttributSprache.Columns.Name, tAttributSprache.Name)
                    .Where(TAttributSprache.Columns.WertListe, tAttributSprache.WertListe)
                    .ExecuteFirst();

                if (check2 != null) //exist?
                    return check2.Attribut;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return -1;
            }

            // The triggers are switched off only around the insert of the name row.
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DELETE");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DEL");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUP");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUPDEL");

            // Remembers an insert failure so the triggers are re-enabled before -1 is returned.
            bool error = false;

            try
            {
                wawi.Insert(tAttributSprache);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                error = true;
            }

            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DELETE");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_DEL");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUP");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttributSprache", "tgr_tAttributSprache_Connector_INSUPDEL");

            // Returns -1 when the name row could not be inserted; the group created above is not
            // removed.
            if (error)
                return -1;

            // On success the new group id is returned, which equals the Attribut stored in the
            // inserted row.
            return iNewGroupId;
        }

        public static Dictionary<Sprache, string> GetSprachenTitels(DatabaseConnector wawi,
            List<Sprache> sprachen, long attributId)
        {
            // Builds a language-to-name map for one attribute, ignoring rows whose name is null or
            // empty; a null or empty language list returns an empty map without a query.
            if (sprachen == null || sprachen.Count == 0)
                return new Dictionary<Sprache, string>();

            // The query runs uncached, and ToDictionary throws if two rows map to the same
            // language; each key is the first entry of sprachen whose WawiId matches the row's
            // language.
            return wawi.Select<TAttributSprache>()
                .Where(Columns.Attribut, attributId)
                .WhereIn(Columns.Sprache, sprachen.Select(s => s.WawiId))
                .WhereRaw(Columns.Name, "is not null")
                .WhereRaw(Columns.Name, "!= ''")
                .Execute().ToDictionary(k => sprachen.First(s => s.WawiId == k.Sprache), v => v.Name);
        }

        /// <summary>
        /// Retrieves a dictionary of all available languages and their titles from the TAttributSprache table.
        /// </summary>
        /// <param name="wawi">The DatabaseConnector object used to connect to the database.</param>
        /// <param name="sprachen">The list of available languages.</param>
        /// <returns>A dictionary of all available languages and their titles.</returns>
        public static Dictionary<Sprache, List<string>> GetSprachenTitels(DatabaseConnector wawi, List<Sprache> sprachen)
        {
            // Unlike the overload above, this one reads every attribute and gathers all non-empty
            // names per language into a list.
            Dictionary<Sprache, List<string>> sprachenTitels = new Dictionary<Sprache, List<string>>();

            // A null or empty language list returns the empty map before any query.
            if (sprachen == null || sprachen.Count == 0)
                return sprachenTitels;

            try
            {
                // Uncached select covering all attributes, filtered below to the requested
                // languages and non-empty names.
                SelectAction<TAttributSprache> selAttributSprache = wawi.Select<TAttributSprache>();

                //WHERE:
                selAttributSprache
                    .WhereIn(Columns.Sprache, sprachen.Select(s => s.WawiId))
                    .WhereRaw(Columns.Name, "is not null")
                    .WhereRaw(Columns.Name, "!= ''");

                //get DB data
                foreach (var attributSprache in selAttributSprache.Execute())
                {
                    // Rows whose language has no matching entry in sprachen are skipped; when
                    // several entries share a WawiId, the first one is the key.
                    var sprache = sprachen.FirstOrDefault(s => s.WawiId == attributSprache.Sprache);

                    if (sprache != null)
                    {
                        // The list for a language is created on its first row, so languages with
                        // no stored names are absent from the result rather than mapped to an
                        // empty list.
                        if (!sprachenTitels.ContainsKey(sprache))
                            sprachenTitels.Add(sprache, new List<string>());

                        sprachenTitels[sprache].Add(attributSprache.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure during the query or the loop is logged and the map built so far is
                // returned, so the result can be partial.
                Log.Warning(ex);
            }

            return sprachenTitels;
        }

        #endregion Functions
    }
}
