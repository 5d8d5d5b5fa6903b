/*
 * Resolves a tax zone id from a country's ISO code through the tSteuerzoneLand table, optionally
 * limited to a list of allowed zones. The result is -1 when nothing matches. The overloads that
 * take a UShop first ask TVersion.IsOld and, when it reports true, hand the lookup to
 * TSteuerzoneLand2 instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TSteuerzoneLand : WawiTable
    {
        /// <summary>
        /// A row holds only a zone id, a country ISO code and a state abbreviation, so one ISO code
        /// can appear under several zones.
        /// </summary>
        private enum Columns
        {
            Steuerzone = 0, Iso, KürzelBundesland
        }

        public TSteuerzoneLand() : base(typeof(Columns)) { }
        public override string TableName { get { return "tSteuerzoneLand"; } }

        public int    Steuerzone       { get { return GetValue<int>( Columns.Steuerzone);} set { this[Columns.Steuerzone] = value; } }
        public string Iso              { get { return (string)this[  Columns.Iso];}        set { this[Columns.Iso] = value; } }
        public string KürzelBundesland { get { return (string)this[  Columns.KürzelBundesland];}   set { this[Columns.KürzelBundesland] = value; } }


        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Steuerzone,       "kSteuerzone");
            RegisterColumn((int)Columns.Iso,              "cISO");
            RegisterColumn((int)Columns.KürzelBundesland, "cKuerzelBundesland");
        }


        /// <summary>
        /// Returns null when no row has this ISO code, otherwise the Id of the first cached match.
        /// </summary>
        private static long? GetFirstIdByIso(DatabaseConnector wawi, string sIso2)
        {
            var ret = wawi.Select<TSteuerzoneLand>()
                .Where(Columns.Iso, sIso2);

            return TableObject.CachedExecuteFirst(wawi, ret)?.Id;
        }

        /// <summary>
        /// A null or empty list leaves the zone unrestricted. For "DE" with the list [3, 5], only
        /// rows in zone 3 or 5 are considered. The result is -1 when no row remains.
        /// </summary>
        public static long GetSteuerzone(DatabaseConnector wawi, string landIso2, List<long> erlaubteSteuerzonen)
        {
            var ret = wawi.Select<TSteuerzoneLand>()
                .Where(Columns.Iso, landIso2);
            if (erlaubteSteuerzonen != null && erlaubteSteuerzonen.Count > 0)
                ret.WhereIn(Columns.Steuerzone, erlaubteSteuerzonen);

            var orderby = TableObject.CachedExecuteFirst(wawi, ret);
            return orderby == null ? -1 : orderby.Id;
        }

        public static long? GetSteuerzone(DatabaseConnector wawi, UShop shop, Land land)
        {
            // On the old-version path the result comes from TSteuerzoneLand2 and the ISO query
            // below is skipped.
            if(TVersion.IsOld(wawi, shop?.Id))
                return TSteuerzoneLand2.GetSteuerzone(wawi, land);

            long? temp = GetFirstIdByIso(wawi, land.Iso2);
            // A missing row becomes -1 rather than null.
            return temp == null ? -1 : temp.GetValueOrDefault();
        }

        public static long GetSteuerzone(DatabaseConnector wawi, UShop shop, Land land, List<long> erlaubteSteuerzonen)
        {
            // A null country returns -1 before any query or version check.
            if (land == null)
                return -1;

            // On the old-version path the allowed zone list is not passed on, so it has no effect
            // there.
            if (TVersion.IsOld(wawi, shop?.Id))
                return TSteuerzoneLand2.GetSteuerzone(wawi, land);

            var ret = wawi.Select<TSteuerzoneLand>()
                .Where(Columns.Iso, (land.Iso2));
            if (erlaubteSteuerzonen != null && erlaubteSteuerzonen.Count > 0)
                ret.WhereOr(Columns.Steuerzone, erlaubteSteuerzonen.ToArray());
            TSteuerzoneLand steuerzone = TableObject.CachedExecuteFirst(wawi, ret);
            if (steuerzone == null)
            {
                // When nothing matches, a new object with Id -1 is built, so the method returns
                // -1.
                steuerzone = new TSteuerzoneLand();
                steuerzone.Id = -1;
            }
            return steuerzone.Id;
        }
    }
}
