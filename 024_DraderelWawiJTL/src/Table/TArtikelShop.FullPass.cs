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
        ///     Random bis <see cref="MaximumSelectSize" /> Artikel
        /// </summary>
        public static Dictionary<Artikel, ActionValue> GetFull(DatabaseConnector wawi, long shopId)
        {
            var dict = new Dictionary<Artikel, ActionValue>();
            // A negative shop id returns an empty dictionary without a query; zero is still
            // queried.
            if (shopId < 0)
                return dict;

            // Only rows marked "Y" count. The random order means each call may sample a different
            // subset when more than MaximumSelectSize rows match.
            var rows = wawi.Select<TArtikelShop>()
                .Top(MaximumSelectSize)
                .ExplicitColumns(Columns.Artikel)
                .Where(Columns.Shop, shopId)
                .Where(Columns.Inet, "Y")
                .Random()
                .Execute();

            foreach (var row in rows)
                try
                {
                    // A row that fails here, such as a second row whose article key the dictionary
                    // already holds, is logged verbosely and skipped, so the remaining rows still
                    // load.
                    dict.Add(new Artikel { WawiId = row.Artikel }, ActionValue.Mod);
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }

            return dict;
        }
    }
}
