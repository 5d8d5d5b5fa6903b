/*
 * Maps tLieferStatus, where a delivery status id can have one name row per language. It offers
 * lookups for all names in a language, for one status row, and for a status name with a fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public class TLieferStatus : WawiTable
    {
        public override string TableName { get => "tLieferStatus"; }
        public TLieferStatus() : base(typeof(Columns)) { }

        /// <summary>
        /// The enum is private, so other classes can't filter this table by column; only the static
        /// helpers here build its queries.
        /// </summary>
        private enum Columns { ID, Sprache, Name }

        public int Sprache
        {
            get => GetValue<int>((int) Columns.Sprache);
            set => this[(int) Columns.Sprache] = value;
        }

        public string Name
        {
            get => (string) this[(int) Columns.Name];
            set => this[(int) Columns.Name] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kLieferStatus");
            RegisterColumn((int) Columns.Sprache, "kSprache");
            RegisterColumn((int) Columns.Name, "cName");
        }

        /// <summary>
        /// A non-positive language id returns a new empty list, not null, and skips the query.
        /// Otherwise every row for that language goes through CachedExecute, and only the Name
        /// values are kept, in the order the query returns them.
        /// </summary>
        public static List<string> GetNamenBySprache(DatabaseConnector wawi, long spracheId)
        {
            if (spracheId <= 0)
                return new List<string>();

            SelectAction<TLieferStatus> request = wawi.Select<TLieferStatus>()
                .Where(Columns.Sprache, spracheId);
            return CachedExecute(wawi, request)
                .Select(x => x.Name).ToList();
        }

        /// <summary>
        /// The language filter is added only when spracheId has a value. The result of the second
        /// Where is not kept, so the filter depends on Where adding it to request itself. This
        /// lookup calls ExecuteFirst directly rather than a cached helper.
        /// </summary>
        public static Table.TLieferStatus Get(DatabaseConnector wawi, long idLieferStatus, long? spracheId = null)
        {
            SelectAction<TLieferStatus> request = wawi.Select<TLieferStatus>().Where(Columns.ID, idLieferStatus);
            if (spracheId.HasValue)
                request.Where(Columns.Sprache, spracheId.Value);
            return request.ExecuteFirst();
        }

        /// <summary>
        /// Calls Get without a language, so the first row for the id in any language supplies the
        /// name. A missing row and a null Name both yield fallback; for example, an unknown id with
        /// fallback "-" returns "-".
        /// </summary>
        public static string GetName(DatabaseConnector wawi, int idLieferStatus, string fallback = "")
        {
            Table.TLieferStatus result = Get(wawi, idLieferStatus);
            return result?.Name ?? fallback;
        }
    }
}
