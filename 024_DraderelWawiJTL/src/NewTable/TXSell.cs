/*
 * Maps rows of the tXSell table, which pairs an article with its cross-selling articles, onto
 * typed properties, and offers one query that lists the cross-selling article ids for a given
 * article. The Columns ordinals act as slot indices: the constructor hands the enum to the base
 * class, RegisterColumns binds each slot to a column name, and each property reads or writes its
 * own slot.
 */
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [System.Serializable]
    public sealed class TXSell : WawiTable
    {
        /// <summary>
        /// The ordinals are the slot numbers shared by the properties and RegisterColumns, so a
        /// member added here needs a matching RegisterColumn call.
        /// </summary>
        private enum Columns
        {
            ID,
            Artikel,
            XSellArtikel,
            XSellGruppe,
            EigenesFeld,
        }

        public override string TableName => "tXSell";

        public TXSell() : base(typeof (Columns))
        {
        }

        public int Artikel { get { return GetValue<int>((int) Columns.Artikel); } set { this[(int) Columns.Artikel] = value; } }
        public int XSellArtikel { get { return GetValue<int>((int) Columns.XSellArtikel); } set { this[(int) Columns.XSellArtikel] = value; } }
        public int XSellGruppe { get { return GetValue<int>((int) Columns.XSellGruppe); } set { this[(int) Columns.XSellGruppe] = value; } }
        public byte EigenesFeld { get { return GetValue<byte>((int) Columns.EigenesFeld); } set { this[(int) Columns.EigenesFeld] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kXSell");
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.XSellArtikel, "kXSellArtikel");
            RegisterColumn((int) Columns.XSellGruppe, "kXSellGruppe");
            RegisterColumn((int) Columns.EigenesFeld, "nEigenesFeld");
        }

        /// <summary>
        /// A zero or negative id returns a new empty list without querying. Otherwise only
        /// kXSellArtikel is selected, for rows whose kArtikel equals the id, and the query runs
        /// through the base class's CachedExecute before the ids are projected.
        /// </summary>
        public static List<int> GetXSellArtikelFromArtikelId(DatabaseConnector wawi, long artikelId)
        {
            if (artikelId <= 0)
                return new List<int>();
            var select = wawi.Select<TXSell>()
                .ExplicitColumns(Columns.XSellArtikel)
                .Where(Columns.Artikel, artikelId);

            return CachedExecute<TXSell>(wawi, select)
                .Select(x => x.XSellArtikel)
                .ToList();
        }
    }
}
