using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.Table
{
    public sealed partial class TArtikelShop
    {
        /// <summary>
        ///     Bis <see cref="MaximumSelectSize" /> Artikel mit offener Änderung im Shop, in ihrer Reihenfolge:
        ///     zum Löschen markierte (cDelInet = 'Y') als Delete, sonst zu übertragende (cInet = 'Y') als Update.
        ///     Written for 019's TaskDetectChangeCache (quick pass), beside <see cref="GetFull" />.
        /// </summary>
        public static Dictionary<Artikel, ActionValue> GetQuick(DatabaseConnector wawi, long shopId)
        {
            var dict = new Dictionary<Artikel, ActionValue>();
            if (shopId < 0)
                return dict;

            var rows = wawi.Select<TArtikelShop>()
                .Top(MaximumSelectSize)
                .ExplicitColumns(Columns.Artikel, Columns.Inet, Columns.DelInet)
                .Where(Columns.Shop, shopId)
                .WhereRaw("AND (", Columns.DelInet, " = 'Y'")
                .WhereRaw("OR", Columns.Inet, " = 'Y')")
                .Execute();

            foreach (var row in rows)
                try
                {
                    dict.Add(new Artikel { WawiId = row.Artikel }, row.DelInet == "Y" ? ActionValue.Del : ActionValue.Mod);
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }

            return dict;
        }
    }
}
