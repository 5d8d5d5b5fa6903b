/*
 * Maps rows of the view Versand.vBestellPosLieferInfo, one per order position with its open,
 * to-pick, reserved and shortfall quantities. It also answers whether an order has nothing left
 * open: IsCompleteVersendet loads every position of the order and decides from the summed open
 * quantities.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public class VBestellPosLieferInfo : WawiTable
    {
        /// <summary>
        /// The enum is private, so these column ids can be used in filters only inside this class.
        /// </summary>
        private enum Columns
        {
            BestellPos,
            Bestellung,
            Artikel,
            AnzahlOffen,
            AnzahlZuPicken,
            AnzahlReserviertEigen,
            AnzahlReserviert,
            AnzahlFehlbestandEigen,
            AnzahlFehlbestand
        }

        public VBestellPosLieferInfo() : base(typeof(Columns))
        {
        }

        public override string TableName => "Versand.vBestellPosLieferInfo";

        public Int64 BestellPos { get { return GetValue<Int64>((int)Columns.BestellPos); } set { this[(int)Columns.BestellPos] = value; } }
        public Int64 Bestellung { get { return GetValue<Int64>((int)Columns.Bestellung); } set { this[(int)Columns.Bestellung] = value; } }
        public Int64 Artikel { get { return GetValue<Int64>((int)Columns.Artikel); } set { this[(int)Columns.Artikel] = value; } }
        /// <summary>
        /// Quantities are decimal, so fractional amounts are kept exactly.
        /// </summary>
        public decimal AnzahlOffen { get { return GetValue<decimal>((int)Columns.AnzahlOffen); } set { this[(int)Columns.AnzahlOffen] = value; } }
        public decimal AnzahlZuPicken { get { return GetValue<decimal>((int)Columns.AnzahlZuPicken); } set { this[(int)Columns.AnzahlZuPicken] = value; } }
        public decimal AnzahlReserviertEigen { get { return GetValue<decimal>((int)Columns.AnzahlReserviertEigen); } set { this[(int)Columns.AnzahlReserviertEigen] = value; } }
        public decimal AnzahlReserviert { get { return GetValue<decimal>((int)Columns.AnzahlReserviert); } set { this[(int)Columns.AnzahlReserviert] = value; } }
        public decimal AnzahlFehlbestandEigen { get { return GetValue<decimal>((int)Columns.AnzahlFehlbestandEigen); } set { this[(int)Columns.AnzahlFehlbestandEigen] = value; } }
        public decimal AnzahlFehlbestand { get { return GetValue<decimal>((int)Columns.AnzahlFehlbestand); } set { this[(int)Columns.AnzahlFehlbestand] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.BestellPos, "kBestellPos");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.AnzahlOffen, "fAnzahlOffen");
            RegisterColumn((int)Columns.AnzahlZuPicken, "fAnzahlZuPicken");
            RegisterColumn((int)Columns.AnzahlReserviertEigen, "fAnzahlReserviertEigen");
            RegisterColumn((int)Columns.AnzahlReserviert, "fAnzahlReserviert");
            RegisterColumn((int)Columns.AnzahlFehlbestandEigen, "fAnzahlFehlbestandEigen");
            RegisterColumn((int)Columns.AnzahlFehlbestand, "dfAnzahlFehlbestand");
        }

        /// <summary>
        /// Sums fAnzahlOffen over all positions of the order and reports the order as complete when
        /// the total stays below 0.001, which tolerates tiny decimal remainders. Example: positions
        /// with 0.5 and 0 open give 0.5, so the result is false. An order with no rows sums to 0
        /// and counts as complete.
        /// </summary>
        public static bool IsCompleteVersendet(DatabaseConnector wawi, Int64 kBestellung)
        {
            var all = wawi.Select<VBestellPosLieferInfo>().Where(Columns.Bestellung, kBestellung).Execute();
            decimal offen = 0;
            foreach (var vBestellPosLieferInfo in all)
            {
                offen += vBestellPosLieferInfo.AnzahlOffen;
            }
            // The check applies to the total, not to each position, so a negative open quantity on
            // one position offsets a positive one on another.
            return offen < 0.001M;
        }
    }
}
