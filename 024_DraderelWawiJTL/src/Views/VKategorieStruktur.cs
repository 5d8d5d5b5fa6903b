/*
 * Read model for the category tree view draderel_vKategorieStruktur, with static queries that all
 * go through CachedExecute. The listing, counting and search queries see only rows whose cAktiv is
 * 'Y', while the lookups by Id don't filter on it. ToTKategorie copies a row into the NewTable
 * TKategorie type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VKategorieStruktur : WawiTable
    {
        public enum Columns
        {
            ID = 0,
            OberKategorie = 1,
            UnicornSort = 2,
            Name = 3,
            Ebene = 4,
            Aktiv = 5
        }

        public VKategorieStruktur() : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get { return "draderel_vKategorieStruktur"; }
        }

        public override TimeSpan CacheLifetime
        {
            get
            {
                // Lifetime for cached results of this view; every static query below goes through
                // CachedExecute.
                return TimeSpan.FromMinutes(5);
            }
        }

        public int OberKategorie
        {
            get { return GetValue<int>(Columns.OberKategorie); }
            set { base[(int)Columns.OberKategorie] = value; }
        }

        public int UnicornSort
        {
            get { return GetValue<int>(Columns.UnicornSort); }
            set { base[(int)Columns.UnicornSort] = value; }
        }

        public String Name
        {
            get { return (String)base[(int)Columns.Name]; }
            set { base[(int)Columns.Name] = value; }
        }

        public int Ebene
        {
            get { return GetValue<int>(Columns.Ebene); }
            set { base[(int)Columns.Ebene] = value; }
        }

        public String Aktiv
        {
            get { return (String)base[(int)Columns.Aktiv]; }
            set { base[(int)Columns.Aktiv] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kKategorie");
            RegisterColumn((int)Columns.OberKategorie, "kOberKategorie");
            RegisterColumn((int)Columns.UnicornSort, "kUnicornSort");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Ebene, "kEbene");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }

        public Draderel.Wawi.JTL.NewTable.TKategorie ToTKategorie()
        {
            // Only Id, Aktiv, OberKategorie, UnicornSort and TimeStamp are carried over; Name and
            // Ebene are left unset on the result.
            Draderel.Wawi.JTL.NewTable.TKategorie kategorieTable = new Draderel.Wawi.JTL.NewTable.TKategorie()
            {
                Id                      = Id,
                Aktiv                   = Aktiv,
                OberKategorie           = OberKategorie,
                UnicornSort             = UnicornSort,
                TimeStamp               = TimeStamp
            };

            return kategorieTable;
        }

        public static List<long> SearchKategorie(DatabaseConnector wawi, string needle)
        {
            List<long> result = new List<long>();

            // Stripping % and _ keeps the caller's text from acting as LIKE wildcards. needle must
            // not be null, because Replace runs before the empty check.
            needle = needle.Replace("%", "").Replace("_", "");

            // Input made only of wildcards, e.g. "%_%", becomes empty and returns an empty list
            // without a query.
            if (needle.IsNullOrEmpty()) return result;

            ExceptionUtils.DoCatched(() =>
            {
                // Selects just the ID column of active rows whose name contains the needle
                // anywhere.
                List<VKategorieStruktur> resultTable = CachedExecute<VKategorieStruktur>(wawi, wawi.Select<VKategorieStruktur>().ExplicitColumns(Columns.ID).Where(Columns.Aktiv, 'Y').Where(Columns.Name, "LIKE", "%" + needle + "%"));

                if (resultTable.Count > 0)
                {
                    // Distinct collapses repeated Ids. If the query throws, DoCatched logs at
                    // ReleaseVerbose and the empty list is returned.
                    result = resultTable.Select(x => x.Id).Distinct().ToList();
                }
            }, true, Log.LogLevel.ReleaseVerbose);

            return result;
        }

        public static long GetKategorieCount(DatabaseConnector wawi)
        {
            // Counts active categories across all levels.
            return CachedExecute<VKategorieStruktur>(wawi, wawi.AggregateFunction<VKategorieStruktur>().Count(Columns.ID).Where(Columns.Aktiv, 'Y'));
        }

        public static long GetChildrenCount(DatabaseConnector wawi, long parentKategorieWawiId)
        {
            // Counts only the active direct children of the given parent; deeper descendants are
            // not included.
            return CachedExecute<VKategorieStruktur>(wawi, wawi.AggregateFunction<VKategorieStruktur>().Count(Columns.ID).Where(Columns.Aktiv, 'Y').Where(Columns.OberKategorie, parentKategorieWawiId));
        }

        public static List<VKategorieStruktur> GetAll(DatabaseConnector wawi)
        {
            return CachedExecute<VKategorieStruktur>(wawi, wawi.Select<VKategorieStruktur>().Where(Columns.Aktiv, 'Y'));
        }

        public static List<VKategorieStruktur> GetChildren(DatabaseConnector wawi, long parentKategorieWawiId)
        {
            // Children come sorted by UnicornSort, unlike GetAll, which sets no order.
            return CachedExecute<VKategorieStruktur>(wawi, wawi.Select<VKategorieStruktur>().Where(Columns.Aktiv, 'Y').Where(Columns.OberKategorie, parentKategorieWawiId).OrderBy(Columns.UnicornSort));
        }

        public static List<VKategorieStruktur> GetMultipleKategorien(DatabaseConnector wawi, List<long> kategorieWawiIdList)
        {
            if (kategorieWawiIdList == null) throw new ArgumentNullException("kategorieWawiIdList");

            // An empty Id list returns a new empty list before any query is built.
            if (kategorieWawiIdList.Count == 0) return new List<VKategorieStruktur>();

            // There is no Aktiv filter here, so inactive categories are returned too.
            return CachedExecute<VKategorieStruktur>(wawi, wawi.Select<VKategorieStruktur>().WhereIn(Columns.ID, kategorieWawiIdList));
        }

        public static VKategorieStruktur GetKategorie(DatabaseConnector wawi, long kategorieWawiId)
        {
            // Returns the first row for the Id, whatever its Aktiv value.
            return CachedExecuteFirst<VKategorieStruktur>(wawi, wawi.Select<VKategorieStruktur>().Where(Columns.ID, kategorieWawiId));
        }
    }
}
