/*
 * Maps rows of tZahlung, the payment records, onto typed properties and has no queries of its own.
 * The public Columns enum lets other code name columns in filters. Its ordinals are the slot
 * indices passed to the base constructor, RegisterColumns binds each slot to its database column,
 * and every property reads and writes through that slot.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TZahlung : WawiTable
    {
        /// <summary>
        /// Declaration order fixes each member's ordinal, so reordering or inserting members shifts
        /// the slot used by every property and RegisterColumn call. ID has no property and is
        /// reached only through the enum.
        /// </summary>
        public enum Columns
        {
            ID, Name, Datum, Betrag, Bestellung, Benutzer, Anzahlung, Hinweis, Zahlungsart, KeinExport,
            SKRManuell, ExternalTransactionId, ZahlungsabgleichUmsatz, Zuweisungstyp, Zahlungstyp,
            Zuweisungsinfo, Zuweisungswertung, Gutschrift, Eingangsrechnung, Rechnung
        }

        public TZahlung() : base(typeof(Columns))
        {
        }

        public override string TableName { get { return "tZahlung"; } }
        /// <summary>
        /// String and DateTime? properties cast the indexer's value directly instead of going
        /// through GetValue. The stored object must therefore be of exactly that type, or null, for
        /// the cast to succeed.
        /// </summary>
        public string Name { get { return (string)this[(int)Columns.Name]; } set { this[(int)Columns.Name] = value; } }
        /// <summary>
        /// Because the cast targets DateTime?, a null stored value comes back as null rather than
        /// as a default DateTime.
        /// </summary>
        public DateTime? Datum { get { return (DateTime?)this[(int)Columns.Datum]; } set { this[(int)Columns.Datum] = value; } }
        /// <summary>
        /// Numeric columns are read through GetValue with their target type; nAnzahlung and
        /// nKeinExport come back as byte, not as bool.
        /// </summary>
        public decimal Betrag { get { return GetValue<decimal>((int)Columns.Betrag); } set { this[(int)Columns.Betrag] = value; } }
        public int Bestellung { get { return GetValue<int>((int)Columns.Bestellung); } set { this[(int)Columns.Bestellung] = value; } }
        public int Benutzer { get { return GetValue<int>((int)Columns.Benutzer); } set { this[(int)Columns.Benutzer] = value; } }
        public byte Anzahlung { get { return GetValue<byte>((int)Columns.Anzahlung); } set { this[(int)Columns.Anzahlung] = value; } }
        public string Hinweis { get { return (string)this[(int)Columns.Hinweis]; } set { this[(int)Columns.Hinweis] = value; } }
        public int Zahlungsart { get { return GetValue<int>((int)Columns.Zahlungsart); } set { this[(int)Columns.Zahlungsart] = value; } }
        public byte KeinExport { get { return GetValue<byte>((int)Columns.KeinExport); } set { this[(int)Columns.KeinExport] = value; } }
        public string SKRManuell { get { return (string)this[(int)Columns.SKRManuell]; } set { this[(int)Columns.SKRManuell] = value; } }
        public string ExternalTransactionId { get { return (string)this[(int)Columns.ExternalTransactionId]; } set { this[(int)Columns.ExternalTransactionId] = value; } }
        public int ZahlungsabgleichUmsatz { get { return GetValue<int>((int)Columns.ZahlungsabgleichUmsatz); } set { this[(int)Columns.ZahlungsabgleichUmsatz] = value; } }
        public int Zuweisungstyp { get { return GetValue<int>((int)Columns.Zuweisungstyp); } set { this[(int)Columns.Zuweisungstyp] = value; } }
        public int Zahlungstyp { get { return GetValue<int>((int)Columns.Zahlungstyp); } set { this[(int)Columns.Zahlungstyp] = value; } }
        public string Zuweisungsinfo { get { return (string)this[(int)Columns.Zuweisungsinfo]; } set { this[(int)Columns.Zuweisungsinfo] = value; } }
        public int Zuweisungswertung { get { return GetValue<int>((int)Columns.Zuweisungswertung); } set { this[(int)Columns.Zuweisungswertung] = value; } }
        public int Gutschrift { get { return GetValue<int>((int)Columns.Gutschrift); } set { this[(int)Columns.Gutschrift] = value; } }
        public int Eingangsrechnung { get { return GetValue<int>((int)Columns.Eingangsrechnung); } set { this[(int)Columns.Eingangsrechnung] = value; } }
        public int Rechnung { get { return GetValue<int>((int)Columns.Rechnung); } set { this[(int)Columns.Rechnung] = value; } }

        /// <summary>
        /// Every enum member is registered exactly once here, in the same order as the enum,
        /// pairing its ordinal with the tZahlung column name.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kZahlung");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Datum, "dDatum");
            RegisterColumn((int)Columns.Betrag, "fBetrag");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
            RegisterColumn((int)Columns.Anzahlung, "nAnzahlung");
            RegisterColumn((int)Columns.Hinweis, "cHinweis");
            RegisterColumn((int)Columns.Zahlungsart, "kZahlungsart");
            RegisterColumn((int)Columns.KeinExport, "nKeinExport");
            RegisterColumn((int)Columns.SKRManuell, "cSKRManuell");
            RegisterColumn((int)Columns.ExternalTransactionId, "cExternalTransactionId");
            RegisterColumn((int)Columns.ZahlungsabgleichUmsatz, "kZahlungsabgleichUmsatz");
            RegisterColumn((int)Columns.Zuweisungstyp, "nZuweisungstyp");
            RegisterColumn((int)Columns.Zahlungstyp, "nZahlungstyp");
            RegisterColumn((int)Columns.Zuweisungsinfo, "cZuweisungsinfo");
            RegisterColumn((int)Columns.Zuweisungswertung, "nZuweisungswertung");
            RegisterColumn((int)Columns.Gutschrift, "kGutschrift");
            RegisterColumn((int)Columns.Eingangsrechnung, "kEingangsrechnung");
            RegisterColumn((int)Columns.Rechnung, "kRechnung");
        }
    }
}
