/*
 * Maps tReserviert rows, which tie an article quantity to an order position (kKey) and an order,
 * and inserts or refreshes such a row for a given order position. The table has no id column, so
 * rows are found and updated by article and kKey together.
 */
using System;
using System.Data;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TReserviert : WawiTable
    {
        public TReserviert() : base(typeof(Columns))
        {
        }

        public enum Columns
        {
            Artikel,
            Anzahl,
            Key,
            Plattform,
            Bestellung,
            BestandReserviert,
            BestandReserviertEigen
        }

        public override string TableName => "tReserviert";

        /// <summary>
        /// Without an id, an update cannot target a row by key, which is why AddReserviert adds
        /// explicit Where filters to its Update.
        /// </summary>
        public override bool HasId => false;

        public int Artikel
        {
            get => GetValue<int>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }

        public decimal Anzahl
        {
            get => GetValue<decimal>((int)Columns.Anzahl);
            set => this[(int)Columns.Anzahl] = value;
        }

        public int Key
        {
            get => GetValue<int>((int)Columns.Key);
            set => this[(int)Columns.Key] = value;
        }

        public int Plattform
        {
            get => GetValue<int>((int)Columns.Plattform);
            set => this[(int)Columns.Plattform] = value;
        }

        public int Bestellung
        {
            get => GetValue<int>((int)Columns.Bestellung);
            set => this[(int)Columns.Bestellung] = value;
        }

        public decimal BestandReserviert
        {
            get => GetValue<decimal>((int)Columns.BestandReserviert);
            set => this[(int)Columns.BestandReserviert] = value;
        }

        public decimal BestandReserviertEigen
        {
            get => GetValue<decimal>((int)Columns.BestandReserviertEigen);
            set => this[(int)Columns.BestandReserviertEigen] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Anzahl, "fAnzahl");
            RegisterColumn((int)Columns.Key, "kKey");
            RegisterColumn((int)Columns.Plattform, "kPlattform");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
            RegisterColumn((int)Columns.BestandReserviert, "fBestandReserviert");
            RegisterColumn((int)Columns.BestandReserviertEigen, "fBestandReserviertEigen");
        }

        /// <summary>
        /// Creates new instance of TReserviert and adds it to DB, or updates the quantity of an existing one
        /// </summary>
        public static void AddReserviert(DatabaseConnector wawi, Artikel artikel, TBestellpos tBestellpos, int kBestellung)
        {
            // Articles with a negative Wawi id, or missing from the article table, are skipped
            // without any change.
            if (artikel.WawiId < 0)
            {
                return;
            }

            if (!TArtikel.Exists(wawi, artikel.WawiId, false))
            {
                return;
            }

            // The order position id serves as kKey; together with the article it identifies the
            // row.
            TReserviert tres = wawi.Select<TReserviert>()
                .Where(Columns.Artikel, artikel.WawiId)
                .Where(Columns.Key, (int)tBestellpos.Id)
                .ExecuteFirst();

            if (tres == null)
            {
                // A new row starts with Anzahl and both reserved-stock fields equal to the
                // article's Menge, and with Plattform 1.
                tres = new TReserviert
                {
                    Bestellung = kBestellung,
                    Artikel = (int)artikel.WawiId,
                    Key = (int)tBestellpos.Id,
                    Anzahl = artikel.Menge,
                    BestandReserviert = artikel.Menge,
                    BestandReserviertEigen = artikel.Menge,
                    Plattform = 1
                };

                wawi.Insert(tres);
            }
            else
            {
                // Only Anzahl follows the new Menge; BestandReserviert and BestandReserviertEigen
                // keep their earlier values.
                tres.Anzahl = artikel.Menge;
                wawi.Update(tres)
                    .Where(Columns.Artikel, artikel.WawiId)
                    .Where(Columns.Key, (int)tBestellpos.Id)
                    .Execute();
            }
        }
    }
}
