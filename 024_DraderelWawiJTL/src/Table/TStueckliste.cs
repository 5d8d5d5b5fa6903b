/*
 * Maps bill-of-materials rows of tStueckliste, each linking a component article to a parent
 * article with a quantity, a comment and a sort number. It also loads all rows that share one
 * kStueckliste. HasId is false even though an ID column is registered, and GetByStuecklisteId
 * returns a list, so one key can stand for many rows.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TStueckliste : WawiTable
    {
        public override string TableName { get { return "tStueckliste"; } }

        public override bool HasId { get { return false; } }

        /// <summary>
        /// Private enum; each index must match its RegisterColumns entry, for example Anzahl = 2
        /// pairs with fAnzahl.
        /// </summary>
        private enum Columns : int
        {
            ID = 0,
            Artikel = 1,
            Anzahl = 2,
            VaterArtikel = 3,
            Kommentar = 4,
            Sort = 5
        }

        public TStueckliste() : base(typeof(Columns)) { }

        public int Artikel
        {
            get { return (int)GetValue<int>((int)Columns.Artikel); }
            set { this[(int)Columns.Artikel] = value; }
        }

        /// <summary>
        /// Decimal, so fractional component quantities such as 0.5 are kept.
        /// </summary>
        public decimal Anzahl
        {
            get { return (decimal)GetValue<decimal>((int)Columns.Anzahl); }
            set { this[(int)Columns.Anzahl] = value; }
        }

        public int VaterArtikel
        {
            get { return (int)GetValue<int>((int)Columns.VaterArtikel); }
            set { this[(int)Columns.VaterArtikel] = value; }
        }

        public string Kommentar
        {
            get { return (string)this[(int)Columns.Kommentar]; }
            set { this[(int)Columns.Kommentar] = value; }
        }

        public int Sort
        {
            get { return (int)GetValue<int>((int)Columns.Sort); }
            set { this[(int)Columns.Sort] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kStueckliste");
            this.RegisterColumn((int)Columns.Artikel, "kArtikel");
            this.RegisterColumn((int)Columns.Anzahl, "fAnzahl");
            this.RegisterColumn((int)Columns.VaterArtikel, "kVaterArtikel");
            this.RegisterColumn((int)Columns.Kommentar, "cKommentar");
            this.RegisterColumn((int)Columns.Sort, "nSort");
        }

        /// <summary>
        /// For stuecklisteId &lt;= 0 it returns an empty list, not null, without querying.
        /// Otherwise it returns every row with that kStueckliste, in the order the query delivers
        /// them, since no ordering by nSort is applied here.
        /// </summary>
        public static List<TStueckliste> GetByStuecklisteId( DatabaseConnector wawi, long stuecklisteId )
        {
            if ( stuecklisteId <= 0 )
            {
                return new List<TStueckliste>();
            }

            return wawi.Select<TStueckliste>().Where( Columns.ID, stuecklisteId, false ).Execute();
        }
    }
}
