/*
 * Maps tWarenLagerPlatzArtikel rows, which tie an article id to a quantity and two comment fields,
 * and offers one lookup from article id to row ids. The Columns enum is private, so filters on
 * these columns can only be built inside this class, and the properties, the enum and
 * RegisterColumns must keep the same slot numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TWarenLagerPlatzArtikel : WawiTable
    {
        private enum Columns
        {
            /// <summary>
            /// Slot 0 is registered as kWarenLagerPlatz; GetIdsByArtikelId loads only this column
            /// and reads it back through Id.
            /// </summary>
            ID = 0,
            Artikel = 1,
            Anzahl = 2,
            Kommentar_1 = 3,
            Kommentar_2 = 4
        }

        #region Properties

        public override string TableName
        {
            get { return "tWarenLagerPlatzArtikel"; }
        }

        #endregion

        #region Properties

        public int Artikel
        {
            get { return GetValue<int>((int)Columns.Artikel); }
            set { this[(int)Columns.Artikel] = value; }
        }

        public decimal Anzahl
        {
            get { return GetValue<decimal>((int)Columns.Anzahl); }
            set { this[(int)Columns.Anzahl] = value; }
        }

        public string Kommentar_1
        {
            get { return this[(int)Columns.Kommentar_1] as string; }
            set { this[(int)Columns.Kommentar_1] = value; }
        }

        public string Kommentar_2
        {
            get { return this[(int)Columns.Kommentar_2] as string; }
            set { this[(int)Columns.Kommentar_2] = value; }
        }

        #endregion

        public TWarenLagerPlatzArtikel()
            : base(typeof(Columns))
        {
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kWarenLagerPlatz");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Anzahl, "fAnzahl");
            RegisterColumn((int)Columns.Kommentar_1, "cKommentar_1");
            RegisterColumn((int)Columns.Kommentar_2, "cKommentar_2");
        }

        public static List<long> GetIdsByArtikelId(DatabaseConnector wawi, long artikelId)
        {
            // Loads just the ID column for the article's rows and returns the values as a list in
            // the order the query yields them; duplicates are kept, since nothing here removes
            // them.
            return wawi.Select<TWarenLagerPlatzArtikel>().ExplicitColumns(Columns.ID).Where(Columns.Artikel, artikelId).Execute().Select(x => x.Id).ToList();
        }
    }
}
