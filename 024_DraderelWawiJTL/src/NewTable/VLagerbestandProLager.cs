/*
 * Reads the stock of one article in one warehouse from the vLagerbestandProLager view. The private
 * properties are reached only through GetLagerbestand.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public class VLagerbestandProLager : WawiTable
    {
        public enum Columns
        {
            Artikel,
            Bestand,
            Warenlager
        }

        public VLagerbestandProLager() : base(typeof(Columns))
        {
        }

        public override string TableName => "vLagerbestandProLager";

        private long Artikel { get { return GetValue<long>((int)Columns.Artikel); } set { this[(int)Columns.Artikel] = value; } }
        private decimal Bestand { get { return GetValue<decimal>((int)Columns.Bestand); } set { this[(int)Columns.Bestand] = value; } }
        private long Warenlager { get { return GetValue<long>((int)Columns.Warenlager); } set { this[(int)Columns.Warenlager] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Bestand, "fBestand");
            RegisterColumn((int)Columns.Warenlager, "kWarenlager");
        }

        /// <summary>
        /// Filters on both the article's WawiId and the warehouse id and selects only fBestand. If
        /// the article has no row for that warehouse the result is zero, and if several rows match
        /// only the first counts.
        /// </summary>
        public static decimal GetLagerbestand(DatabaseConnector wawi, Draderel.Common.Artikel artikel, long warenlager)
        {
            var lagerbestand = wawi.Select<VLagerbestandProLager>()
                .ExplicitColumns(Columns.Bestand)
                .Where(Columns.Artikel, artikel.WawiId)
                .Where(Columns.Warenlager, warenlager)
                .ExecuteFirst();
            return lagerbestand?.Bestand ?? decimal.Zero;
        }
    }
}
