/*
 * Maps rows of tSonderpreise, each a net price tied to a special-price id, a customer group and a
 * shop, and reads that price for one such combination.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TSonderpreise : WawiTable
    {
        public override string TableName { get { return "tSonderpreise"; } }

        public enum Columns : int
        {
            ID = 0,
            KundenGruppe = 1,
            Shop = 2,
            NettoPreis = 3
        }

        public TSonderpreise() : base(typeof(Columns)) { }

        public int KundenGruppe
        {
            get { return (int)GetValue<int>((int)Columns.KundenGruppe); }
            set { this[(int)Columns.KundenGruppe] = value; }
        }

        public int Shop
        {
            get { return (int)GetValue<int>((int)Columns.Shop); }
            set { this[(int)Columns.Shop] = value; }
        }

        public decimal NettoPreis
        {
            get { return (decimal)GetValue<decimal>((int)Columns.NettoPreis); }
            set { this[(int)Columns.NettoPreis] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kArtikelSonderpreis");
            this.RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
            this.RegisterColumn((int)Columns.Shop, "kShop");
            this.RegisterColumn((int)Columns.NettoPreis, "fNettoPreis");
        }

        /// <summary>
        /// All three filters must match together, and only fNettoPreis is loaded. For example, (5,
        /// 1, 2) returns fNettoPreis of the row with kArtikelSonderpreis 5, kShop 1 and
        /// kKundenGruppe 2. The result is null when no row matches, which lets callers tell "no
        /// special price" apart from a price of 0.
        /// </summary>
        public static decimal? GetNetttoPreis( DatabaseConnector wawi, long artikelSonderpreisId, long shopId, long kundenGruppeId )
        {
            return wawi.Select<TSonderpreise>().ExplicitColumns( Columns.NettoPreis ).Where( Columns.ID, artikelSonderpreisId, false ).Where( Columns.Shop, shopId, false ).Where( Columns.KundenGruppe, kundenGruppeId, false ).ExecuteFirst()?.NettoPreis;
        }

    }

}
