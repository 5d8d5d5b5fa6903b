/*
 * Maps tLieferschein delivery notes and turns one row into a LieferscheinVersandInfo. Each note is
 * tied to an order and a user and carries a number, a note text, mail, creation and print
 * timestamps, a fulfillment flag and a supplier order. The static helpers load a note by id, with
 * an option to turn off the cache, read only the order id of a note, or list all notes of an
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TLieferschein : WawiTable
    {
        public TLieferschein() : base(typeof(Columns)) { }

        private enum Columns { ID, Bestellung, Benutzer, LieferscheinNr, Hinweis, MailVersand, Erstellt, Gedruckt, Fulfillment, LieferantenBestellung }

        public override string TableName { get => "tLieferschein"; }

        public int Bestellung
        {
            get => GetValue<int>((int) Columns.Bestellung);
            set => this[(int) Columns.Bestellung] = value;
        }

        public int Benutzer
        {
            get => GetValue<int>((int) Columns.Benutzer);
            set => this[(int) Columns.Benutzer] = value;
        }

        public string LieferscheinNr
        {
            get => (string) this[(int) Columns.LieferscheinNr];
            set => this[(int) Columns.LieferscheinNr] = value;
        }

        public string Hinweis
        {
            get => (string) this[(int) Columns.Hinweis];
            set => this[(int) Columns.Hinweis] = value;
        }

        /// <summary>
        /// The date columns are cast to DateTime?, so a row without a date reads as null instead of
        /// a default date.
        /// </summary>
        public DateTime? MailVersand
        {
            get => (DateTime?) this[(int) Columns.MailVersand];
            set => this[(int) Columns.MailVersand] = value;
        }

        public DateTime? Erstellt
        {
            get => (DateTime?) this[(int) Columns.Erstellt];
            set => this[(int) Columns.Erstellt] = value;
        }

        public DateTime? Gedruckt
        {
            get => (DateTime?) this[(int) Columns.Gedruckt];
            set => this[(int) Columns.Gedruckt] = value;
        }

        /// <summary>
        /// The getter decodes the stored integer through DecodeIntBool, while the setter writes the
        /// bool into the indexer as it is.
        /// </summary>
        public bool Fulfillment
        {
            get => DecodeIntBool((int) Columns.Fulfillment);
            set => this[(int) Columns.Fulfillment] = value;
        }

        public int LieferantenBestellung
        {
            get => GetValue<int>((int) Columns.LieferantenBestellung);
            set => this[(int) Columns.LieferantenBestellung] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kLieferschein");
            RegisterColumn((int) Columns.Bestellung, "kBestellung");
            RegisterColumn((int) Columns.Benutzer, "kBenutzer");
            RegisterColumn((int) Columns.LieferscheinNr, "cLieferscheinNr");
            RegisterColumn((int) Columns.Hinweis, "cHinweis");
            RegisterColumn((int) Columns.MailVersand, "dMailVersand");
            RegisterColumn((int) Columns.Erstellt, "dErstellt");
            RegisterColumn((int) Columns.Gedruckt, "dGedruckt");
            RegisterColumn((int) Columns.Fulfillment, "nFulfillment");
            RegisterColumn((int) Columns.LieferantenBestellung, "kLieferantenBestellung");
        }

        /// <summary>
        /// Non-positive ids return null without a query. When bWithoutCache is true, WithoutCache
        /// is applied to the request before the single ExecuteFirst call at the end.
        /// </summary>
        public static TLieferschein GetById(DatabaseConnector wawi, int id, bool bWithoutCache = false)
        {
            if (id <= 0)
                return null;

            SelectAction<TLieferschein> request = wawi.Select<TLieferschein>()
                .Where(Columns.ID, id);

            if (bWithoutCache)
            {
                request.WithoutCache();
            }

            return request.ExecuteFirst();
        }

        /// <summary>
        /// Requests only kBestellung through ExplicitColumns and reads Bestellung from the first
        /// row. The ?. operator turns a missing note into null. Unlike GetById, there is no guard
        /// against non-positive ids.
        /// </summary>
        public static int? GetBestellungIdIdById(DatabaseConnector wawi, int id)
        {
            return wawi.Select<TLieferschein>()
                .ExplicitColumns(
                    Columns.Bestellung
                )
            .Where(Columns.ID, id)
            .ExecuteFirst()?
            .Bestellung;
        }

        /// <summary>
        /// Returns every note whose kBestellung matches, through a plain Execute call with no id
        /// guard and no cached helper.
        /// </summary>
        public static IEnumerable<TLieferschein> GetByBestellungId(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TLieferschein>()
                .Where(Columns.Bestellung, id)
                .Execute();
        }

        /// <summary>
        /// Copies the id, note text, the three timestamps, the fulfillment flag, the supplier order
        /// and the note number into a new LieferscheinVersandInfo. Bestellung and Benutzer are not
        /// carried over.
        /// </summary>
        public LieferscheinVersandInfo ToLieferscheinVersandInfo()
        {
            return new LieferscheinVersandInfo()
            {
                WawiId = this.Id,
                Hinweis = this.Hinweis,
                MailVersand = this.MailVersand,
                Erstellt = this.Erstellt,
                Gedruckt = this.Gedruckt,
                IstFulfillment = this.Fulfillment,
                LieferantenBestellung = this.LieferantenBestellung,
                LieferscheinNr = this.LieferscheinNr
            };
        }
    }
}
