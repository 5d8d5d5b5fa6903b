/*
 * Maps tXSell rows that link an article to another article and a group through the kArtikel,
 * kXSellArtikel and kXSellGruppe columns, all read as int through GetValue. The class defines no
 * queries; callers build selects with its public Columns enum.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TXSell : WawiTable
    {
        /// <summary>
        /// Public, so code outside this class can filter tXSell by these slots; the numbers must
        /// match RegisterColumns.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            Artikel = 1,
            XSellArtikel = 2,
            XSellGruppe = 3
        }

        #region Properties

        public override string TableName
        {
            get { return "tXSell"; }
        }

        public int Artikel
        {
            get { return GetValue<int>((int)Columns.Artikel); }
            set { this[(int)Columns.Artikel] = value; }
        }

        public int XSellArtikel
        {
            get { return GetValue<int>((int)Columns.XSellArtikel); }
            set { this[(int)Columns.XSellArtikel] = value; }
        }

        public int XSellGruppe
        {
            get { return GetValue<int>((int)Columns.XSellGruppe); }
            set { this[(int)Columns.XSellGruppe] = value; }
        }

        #endregion

        public TXSell()
            : base(typeof(Columns))
        {
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kXSell");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.XSellArtikel, "kXSellArtikel");
            RegisterColumn((int)Columns.XSellGruppe, "kXSellGruppe");
        }
    }
}
