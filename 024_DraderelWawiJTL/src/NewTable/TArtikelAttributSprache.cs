/*
 * Maps rows of the tArtikelAttributSprache table, each holding one value for a kArtikelAttribut
 * and kSprache pair in up to four typed value columns, and offers static reads and writes for
 * them. The private Get, Gets and Gets2 build SelectAction queries with shared cache handling; the
 * public Get-functions narrow ids and guard empty inputs before calling them. The two writers
 * first read the current row without cache, then choose between doing nothing, delete plus insert,
 * or an in-place update. Every write is wrapped in disabling and later re-enabling four connector
 * triggers. GetSprachenWerte and GetValueWithFeldTyp turn stored values into display strings per
 * language and field type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Log = Draderel.Common.Logging.Log;
using Draderel.Wawi.CYLATRO.NewTable;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TArtikelAttributSprache : WawiTable, IEquatable<TArtikelAttributSprache>
    {
        /// <inheritdoc />
        public override string TableName => "tArtikelAttributSprache";

        /// <inheritdoc />
        public override bool HasId => false;

        /// <summary>
        /// The member order gives each column's index, which the base constructor, the property
        /// accessors and RegisterColumns all share, so reordering members shifts every mapping at
        /// once.
        /// </summary>
        enum Columns { ArtikelAttribut, Sprache, WertVarchar, WertInt, WertDecimal, WertDateTime }

        /// <summary>
        /// Passes the Columns enum to the base class so it can size and index the column slots that
        /// the properties below read and write.
        /// </summary>
        public TArtikelAttributSprache() : base(typeof(Columns)) { }

        /// <summary>
        /// Value-type columns are read through GetValue&lt;T&gt;, while the string and DateTime?
        /// columns below are cast straight from the indexer.
        /// </summary>
        public int ArtikelAttribut { get => GetValue<int>((int)Columns.ArtikelAttribut); set => this[(int)Columns.ArtikelAttribut] = value; }
        public int Sprache { get => GetValue<int>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public string WertVarchar { get => (string)this[(int)Columns.WertVarchar]; set => this[(int)Columns.WertVarchar] = value; }
        public int WertInt { get => GetValue<int>((int)Columns.WertInt); set => this[(int)Columns.WertInt] = value; }
        public decimal WertDecimal { get => GetValue<decimal>((int)Columns.WertDecimal); set => this[(int)Columns.WertDecimal] = value; }
        public DateTime? WertDateTime { get => (DateTime?)this[(int)Columns.WertDateTime]; set => this[(int)Columns.WertDateTime] = value; }

        protected override void RegisterColumns()
        {
            // Each registration binds an enum index to the database column name used in generated
            // SQL; the raw SQL in this class names the same kArtikelAttribut and kSprache columns
            // directly.
            RegisterColumn((int)Columns.ArtikelAttribut, "kArtikelAttribut");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.WertVarchar, "cWertVarchar");
            RegisterColumn((int)Columns.WertInt, "nWertInt");
            RegisterColumn((int)Columns.WertDecimal, "fWertDecimal");
            RegisterColumn((int)Columns.WertDateTime, "dWertDateTime");
        }

        public bool Equals(TArtikelAttributSprache other)
        {
            if (other is null)
            {
                return false;
            }

            // Because && binds tighter than ||, this is "same reference, or all six fields equal";
            // the strings compare ordinally and the nullable dates compare as equal when both are
            // null.
            return ReferenceEquals(this, other)
                   || this.ArtikelAttribut.Equals(other.ArtikelAttribut)
                   && this.Sprache.Equals(other.Sprache)
                   && string.Equals(this.WertVarchar, other.WertVarchar)
                   && this.WertInt.Equals(other.WertInt)
                   && this.WertDecimal.Equals(other.WertDecimal)
                   && this.WertDateTime.Equals(other.WertDateTime);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            // The exact type check keeps equality symmetric; the class is sealed, so in practice
            // this only rejects objects of other types.
            return ReferenceEquals(this, obj)
                   || obj.GetType() == this.GetType()
                   && this.Equals((TArtikelAttributSprache)obj);
        }

        public override int GetHashCode()
        {
            // Combines the same six fields that Equals compares, so equal instances hash alike;
            // the result is returned as an int through the HashCode type's conversion.
            HashCode hashCode = HashCode.Of(this.ArtikelAttribut).And(this.Sprache).And(this.WertVarchar).And(this.WertInt)
               .And(this.WertDecimal).And(this.WertDateTime);
            return hashCode;
        }

        /// <summary>
        /// Two nulls compare equal through ReferenceEquals, and exactly one null gives false before
        /// Equals is reached.
        /// </summary>
        public static bool operator ==(TArtikelAttributSprache lhs, TArtikelAttributSprache rhs) =>
            ReferenceEquals(lhs, rhs) || !(lhs is null) && !(rhs is null) && lhs.Equals(rhs);

        public static bool operator !=(TArtikelAttributSprache lhs, TArtikelAttributSprache rhs) => !(lhs == rhs);

        private static TArtikelAttributSprache Get(DatabaseConnector wawi, int iArtikelAttribut, int? iSprache = null, bool? bUseCache = null)
        {
            // A non-positive id returns null without querying the database.
            if (iArtikelAttribut <= 0)
            {
                return null;
            }

            SelectAction<TArtikelAttributSprache> select = wawi.Select<TArtikelAttributSprache>();
            // A null bUseCache keeps the select's default caching. True changes nothing and only
            // logs when the select is uncached. False forces WithoutCache so the caller sees the
            // current database state.
            if (bUseCache != null)
            {
                if (bUseCache.Value)
                {
                    if (!select.WithCache)
                    {
                        Log.Warning("TArtikelAttributSprache.Get bUseCache = true, but action.WithCache = false");
                    }
                }
                else
                {
                    select.WithoutCache();
                }
            }
            // Without iSprache the query filters only by kArtikelAttribut, so ExecuteFirst returns
            // one row of whichever language comes first.
            if (iSprache != null)
            {
                select.Where(Columns.Sprache, iSprache.Value);
            }
            select.Where(Columns.ArtikelAttribut, iArtikelAttribut);
            return select.ExecuteFirst();
        }

        private static List<TArtikelAttributSprache> Gets(DatabaseConnector wawi, int iArtikelAttribut, int? iSprache = null, bool? bUseCache = null)
        {
            // Mirrors Get's guard but returns an empty list, so callers can iterate without a null
            // check.
            if (iArtikelAttribut <= 0)
            {
                return new List<TArtikelAttributSprache>();
            }

            SelectAction<TArtikelAttributSprache> select = wawi.Select<TArtikelAttributSprache>();
            bool bCached;
            // Null and true both route through CachedExecute. Only false switches the select to
            // WithoutCache and runs Execute directly.
            if (bUseCache != null)
            {
                if (bUseCache.Value)
                {
                    bCached = true;
                }
                else
                {
                    select.WithoutCache();
                    bCached = false;
                }
            }
            else
            {
                bCached = true;
            }
            if (iSprache != null)
            {
                select.Where(Columns.Sprache, iSprache.Value);
            }
            select.Where(Columns.ArtikelAttribut, iArtikelAttribut);
            return bCached ? CachedExecute(wawi, select) : select.Execute();
        }
        /// <summary>
        /// Has no id guard of its own; its one caller strips non-positive ids and handles an empty
        /// list before calling it.
        /// </summary>
        private static List<TArtikelAttributSprache> Gets2(DatabaseConnector wawi, List<int> lstArtikelAttribute, int? iSprache = null, bool? bUseCache = null)
        {
            SelectAction<TArtikelAttributSprache> select = wawi.Select<TArtikelAttributSprache>();
            bool bCached;
            if (bUseCache != null)
            {
                if (bUseCache.Value)
                {
                    bCached = true;
                }
                else
                {
                    select.WithoutCache();
                    bCached = false;
                }
            }
            else
            {
                bCached = true;
            }
            if (iSprache != null)
            {
                select.Where(Columns.Sprache, iSprache.Value);
            }
            select.WhereIn(Columns.ArtikelAttribut, lstArtikelAttribute);
            return bCached ? CachedExecute(wawi, select) : select.Execute();
        }

        #region   Get-Functions

        public static List<TArtikelAttributSprache> GetByArtikelAttributId(DatabaseConnector wawi, long artikelAttributId)
        {
            // The long id is narrowed to int for the shared query helpers, and caching is
            // requested explicitly.
            return Gets(wawi, (int) artikelAttributId, null, true);
        }

        public static List<TArtikelAttributSprache> GetByArtikelAttributIds(DatabaseConnector wawi, IEnumerable<long> artikelAttributIds)
        {
            // Non-positive ids are dropped before the IN filter is built; for example, {5, 0, -2,
            // 7} becomes [5, 7], and {0, -1} returns an empty list without a query.
            List<int> lstArtikelAttributIds = artikelAttributIds.Where(x => x > 0).Select(x => (int)x).ToList();
            if (!lstArtikelAttributIds.Any())
            {
                return new List<TArtikelAttributSprache>();
            }
            return Gets2(wawi, lstArtikelAttributIds, null, true);
        }

        public static TArtikelAttributSprache GetFirstByArtikelAttributId(DatabaseConnector wawi, long artikelAttributId)
        {
            // Without a language filter this returns the first row found for the attribute in any
            // language.
            return Get(wawi, (int)artikelAttributId, null, true);
        }

        public static TArtikelAttributSprache GetFirstByArtikelAttributIdAndSprache(DatabaseConnector wawi, long artikelAttributId, long spracheId)
        {
            return Get(wawi, (int)artikelAttributId, (int)spracheId, true);
        }

        /// <summary>
        /// Unlike GetByArtikelAttributIds, the ids here are passed to the IN filter unfiltered and
        /// as longs; only an empty sequence short-circuits.
        /// </summary>
        public static List<TArtikelAttributSprache> GetAllByArtikelAttributIdListAndWertVarCharHasValue(DatabaseConnector wawi, IEnumerable<long> artikelAttributIdList)
        {
            var attributIdList = artikelAttributIdList.ToList();
            
            if (!attributIdList.Any())
                return new List<TArtikelAttributSprache>();

            // The two raw conditions together keep only rows whose cWertVarchar is neither NULL
            // nor an empty string.
            return CachedExecute(wawi, wawi
                .Select<TArtikelAttributSprache>()
                .WhereIn(Columns.ArtikelAttribut, attributIdList)
                .WhereRaw(Columns.WertVarchar, "is not null")
                .WhereRaw(Columns.WertVarchar, "!= ''"));
        }

        public static TArtikelAttributSprache GetFirstByArtikelAttributIdAndWertVarCharHasValue(DatabaseConnector wawi, long artikelAttributId)
        {
            // No id guard applies here, so a zero or negative id still produces a query.
            return CachedExecuteFirst(wawi, wawi
                .Select<TArtikelAttributSprache>()
                .Where(Columns.ArtikelAttribut, artikelAttributId)
                .WhereRaw(Columns.WertVarchar, "is not null")
                .WhereRaw(Columns.WertVarchar, "!= ''"));
        }

        public static IEnumerable<TArtikelAttributSprache> GetByArtikelAttributIdAndLstWertVar(DatabaseConnector wawi, long artikelAttributId, IEnumerable<string> wertVarvhars)
        {
            var wertVarvharList = wertVarvhars.ToList();

            // An empty value list returns early, so no IN filter is built from an empty set.
            if (!wertVarvharList.Any())
                return new List<TArtikelAttributSprache>();

            return CachedExecute(wawi, wawi
                .Select<TArtikelAttributSprache>()
                .Where(Columns.ArtikelAttribut, artikelAttributId)
                .WhereIn(Columns.WertVarchar, wertVarvharList));
        }

        #endregion

        #region Workarounds

        private static bool TryEnDisableTriggerIfExists(DatabaseConnector wawi, bool bEnable, string sTable, string sTrigger)
        {
            // The statement runs ALTER TABLE only when sys.triggers lists the name. For bEnable
            // false, table dbo.t and trigger X, it reads: IF EXISTS (SELECT 1 FROM sys.triggers
            // WHERE Name = 'X') BEGIN ALTER TABLE dbo.t DISABLE TRIGGER X END.
            string action = bEnable ? "ENABLE" : "DISABLE";
            try
            {
                // Single quotes are doubled only in the name literal inside the EXISTS check; the
                // table and trigger names are inserted into the ALTER as given.
                wawi.Execute(string.Format("IF EXISTS (SELECT 1 FROM sys.triggers WHERE Name = '{0}') BEGIN ALTER TABLE {1} {2} TRIGGER {3} END",
                                           sTrigger.Replace("'", "''"), sTable, action, sTrigger));
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as false, and the callers in this class ignore
                // that result, so a missing permission does not stop their writes.
                Log.Warning(ex);
                return false;
            }
        }

        /// <summary>
        /// Keeps a single kSprache 0 row for the attribute whose cWertVarchar holds the message. An
        /// existing identical message is left untouched, a different one is deleted and
        /// re-inserted, and a missing row is inserted.
        /// </summary>
        public static void CreateErrorEntryIfNotExist(DatabaseConnector wawi, int kArtikelAttribut, string message)
        {
            TArtikelAttributSprache tArtikelAttributSprache;
            try
            {
                // The uncached read reflects the current table state; if it fails, the method
                // returns before any trigger is touched.
                tArtikelAttributSprache = Get(wawi, kArtikelAttribut, 0, false);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return;
            }

            bool isNew;
            bool shouldDelete;
            if (tArtikelAttributSprache != null)
            {
                // Only cWertVarchar is compared; the other value columns of an existing row are
                // not considered.
                if (tArtikelAttributSprache.WertVarchar == message)
                {
                    isNew = false;
                    shouldDelete = false;
                }
                else
                {
                    isNew = true;
                    shouldDelete = true;
                }
            }
            else
            {
                isNew = true;
                shouldDelete = false;
            }

            if (!isNew && !shouldDelete)
            {
                return; // nothing to do
            }
            
            // All four connector triggers are disabled before the delete and insert so these rows
            // do not fire them; a trigger that does not exist is skipped by the EXISTS check.
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_DELETE");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_DEL");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_INSUP");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_INSUPDEL");
            
            if (shouldDelete)
            {
                // Deletes every kSprache 0 row for the attribute, not only the one Get returned,
                // so the following insert leaves exactly one.
                var cmdStatement = string.Format("DELETE FROM tArtikelAttributSprache WHERE kArtikelAttribut = {0} AND kSprache = 0", kArtikelAttribut);
                try
                {
                    wawi.Execute(cmdStatement);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }

            if (isNew)
            {
                // Only the key pair and message are set; the numeric and date columns keep
                // whatever the new instance holds by default.
                tArtikelAttributSprache = new TArtikelAttributSprache
                {
                    ArtikelAttribut = kArtikelAttribut,
                    Sprache         = 0,
                    WertVarchar     = message
                };

                try
                {
                    // Insert and delete failures are caught and logged, so control always reaches
                    // the re-enabling block below.
                    wawi.Insert(tArtikelAttributSprache);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }
            
            // Re-enables in the same order as the disable step, leaving the triggers active again
            // once the write attempt is over.
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_DELETE");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_DEL");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_INSUP");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_INSUPDEL");
        }

        /// <summary>
        /// Stores text as the value for the attribute and language, with the other value columns
        /// zeroed or null. With allowUpdate an existing mismatching row is overwritten in place;
        /// otherwise it is deleted and a new row is inserted.
        /// </summary>
        public static void InsertOrUpdateArtikelAttributText(DatabaseConnector wawi, TArtikelAttribut tArtikelAttribut, int spracheUsedId, string text, bool allowUpdate = false)
        {
            TArtikelAttributSprache tArtikelAttributSprache;
            try
            {
                // The uncached lookup filters by both attribute id and language, so it targets
                // exactly the row this method may replace.
                tArtikelAttributSprache = Get(wawi, (int) tArtikelAttribut.Id, spracheUsedId, false);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return;
            }

            bool isNew;
            bool shouldDelete;
            bool shouldUpdate;
            if (tArtikelAttributSprache != null)
            {
                // A row counts as already correct only when the text matches and WertInt is 0,
                // WertDecimal is 0 and WertDateTime is null. For example, matching text with
                // WertInt 3 still triggers a rewrite.
                if (tArtikelAttributSprache.WertVarchar == text
                && tArtikelAttributSprache.WertInt == 0
                && tArtikelAttributSprache.WertDecimal == 0
                && tArtikelAttributSprache.WertDateTime == null)
                {
                    isNew = false;
                    shouldDelete = false;
                }
                else
                {
                    isNew = true;
                    shouldDelete = true;
                }
                // shouldUpdate matters only for a mismatching existing row, because a matching row
                // returns early below and a missing row always takes the insert path.
                shouldUpdate = allowUpdate;
            }
            else
            {
                isNew = true;
                shouldDelete = false;
                shouldUpdate = false;
            }

            if (!isNew && !shouldDelete)
            {
                return; // nothing to do
            }

            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_DELETE");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_DEL");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_INSUP");
            TryEnDisableTriggerIfExists(wawi, false, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_INSUPDEL");
            
            // The update branch replaces the delete-and-insert path entirely, so the row's key is
            // kept and no new row is created.
            if (shouldUpdate)
            {
                // All four value columns are reset so the row satisfies the same match test on the
                // next call.
                tArtikelAttributSprache.WertVarchar = text;
                tArtikelAttributSprache.WertInt     = 0;
                tArtikelAttributSprache.WertDecimal = decimal.Zero;
                tArtikelAttributSprache.WertDateTime = null;
                try
                {
                    // The update is filtered by both key columns, because the table has no single
                    // id column to address the row.
                    wawi.Update(tArtikelAttributSprache).Where(Columns.ArtikelAttribut, tArtikelAttributSprache.ArtikelAttribut).Where(Columns.Sprache, tArtikelAttributSprache.Sprache).Execute();
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }
            else
            {
                if (shouldDelete)
                {
                    // Removes every row for this attribute and language pair, for example
                    // kArtikelAttribut 12 and kSprache 2 gives DELETE FROM tArtikelAttributSprache
                    // WHERE kArtikelAttribut = 12 AND kSprache = 2.
                    var cmdStatement = string.Concat("DELETE FROM tArtikelAttributSprache"
                                                     ,string.Format(" WHERE kArtikelAttribut = {0}", (int) tArtikelAttribut.Id)
                                                     ,string.Format(" AND kSprache = {0}", spracheUsedId));
                    try
                    {
                        wawi.Execute(cmdStatement);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
                if (isNew)
                {
                    // WertInt and WertDecimal are set to zero to match the test above;
                    // WertDateTime is not assigned here.
                    tArtikelAttributSprache = new TArtikelAttributSprache()
                    {
                        ArtikelAttribut = Convert.ToInt32(tArtikelAttribut.Id),
                        Sprache         = spracheUsedId,
                        WertVarchar     = text,
                        WertInt         = 0,
                        WertDecimal     = decimal.Zero
                    };
                    try
                    {
                        wawi.Insert(tArtikelAttributSprache);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }
                
            // Runs after every path that passed the early return, including caught write failures,
            // so the triggers are switched back on.
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_DELETE");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_DEL");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_INSUP");
            TryEnDisableTriggerIfExists(wawi, true, "dbo.tArtikelAttributSprache", "tgr_tArtikelAttributSprache_Connector_INSUPDEL");
        }
        #endregion

        #region Übersetzungen

        /// <summary>
        /// Returns one display string per requested language that has a stored row; languages
        /// without a row are simply absent from the dictionary.
        /// </summary>
        public static Dictionary<Common.Interface.Sprache, string> GetSprachenWerte(DatabaseConnector wawi,
            List<Common.Interface.Sprache> sprachen, long artikelAttributId, int feldTyp)
        {
            Dictionary<Common.Interface.Sprache, string> result = new Dictionary<Common.Interface.Sprache, string>();

            // A null or empty language list returns an empty dictionary without querying, which
            // also avoids an empty IN filter.
            if (sprachen is null || sprachen.Count == 0)
                return result;
            
            // This query runs through Execute without the cache helpers used elsewhere in this
            // class.
            foreach (var attrSprache in wawi
                .Select<TArtikelAttributSprache>()
                .Where(Columns.ArtikelAttribut, artikelAttributId)
                .WhereIn(Columns.Sprache, sprachen.Select(s => s.WawiId))
                .Execute())
            {
                // The IN filter on WawiId guarantees that First finds a language; if the list
                // holds two entries with the same WawiId, the first one is used.
                Common.Interface.Sprache sprache = sprachen.First(x => x.WawiId == attrSprache.Sprache);
                string value = GetValueWithFeldTyp(feldTyp, attrSprache);

                // If the value ends with the marker that Deprecated returns for this language,
                // that marker is cut off the end, for example "Rot" followed by the marker becomes
                // "Rot".
                var deprecatedPrefix = Common.Interface.Constants.Deprecated(sprache);
                if (value != null && value.EndsWith(deprecatedPrefix))
                {
                    value = value.Substring(0, value.Length - deprecatedPrefix.Length);
                }
                
                // Add accepts each language only once, so two rows with the same kSprache for this
                // attribute would throw an ArgumentException.
                result.Add(sprache, value);
            }
            
            return result;
        }

        public static string GetValueWithFeldTyp(int feldTyp, TArtikelAttributSprache aas)
        {
            // A null row yields null rather than an empty string, so callers can tell "no row"
            // from "empty value".
            if (aas is null)
                return null;
            // Each field type reads the one column that holds its value; any type not listed falls
            // back to cWertVarchar.
            switch (feldTyp)
            {
                case 3: //Combobox
                case 5: //Multiselectionbox
                case 6: //Freifeld (einzeilig)
                case 7: //Freifeld (einzeilig, mit Zahlenprüfung)
                case 8: //Freifeld (einzeilig, mit Datumsprüfung)
                case 9: //Freifeld (einzeilig, max. 255Z)
                case 12: //HTML Editor
                    return aas.WertVarchar;
                case 1: //Zahl (Integer)
                    // The "D" format writes the plain integer, for example 42 becomes "42" and -7
                    // becomes "-7".
                    return aas.WertInt.ToString("D").ToString();
                case 4: //Crossselling
                    // Any nonzero WertInt reads as "Ja" and zero reads as "Nein".
                    return Convert.ToBoolean(aas.WertInt) ? "Ja" : "Nein";
                case 2: //Zahl (Dezimal)
                case 10: //Fließkommazahl (mit Zahlenprüfung)
                    // The "N" format uses the current culture's group and decimal separators with
                    // two decimals, for example 1234.5 becomes "1,234.50" in the invariant culture
                    // and "1.234,50" in German.
                    return aas.WertDecimal.ToString("N").ToString();
                case 11: //Datum
                    // A missing date is shown as the current local time rather than as an empty
                    // value.
                    return (aas.WertDateTime ?? DateTime.Now).ToString("dd.MM.yyyy HH:mm:ss");
                default:
                    return aas.WertVarchar;
            }
        }
        #endregion
    }
}
