/*
 * Maps stored bank and card details of a customer or a supplier. The second constructor copies
 * them from a ZahlungDaten and leaves the owner keys Kunde and Lieferant for the caller. Each
 * property reads and writes the base indexer slot numbered by its Columns member, which is
 * registered under the column names in RegisterColumns.
 */
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TKontodaten : WawiTable {
        public TKontodaten() : base(typeof(Columns)) { }
        /// <summary>
        /// Copies ten fields: the eight that TInetzahlungsinfo takes plus IBAN and BIC. Bank goes
        /// to BankName, KontoNummer to KontoNr and Kartennummer to KartenNr.
        /// </summary>
        public TKontodaten(ZahlungDaten daten) : base(typeof(Columns)) {
            BankName = daten.Bank;
            KontoNr = daten.KontoNummer;
            BLZ = daten.Blz;
            IBAN = daten.IBAN;
            BIC = daten.BIC;
            Inhaber = daten.Inhaber;
            KartenTyp = daten.KartenTyp;
            KartenNr = daten.Kartennummer;
            Gueltigkeit = daten.Gueltigkeit;
            CVV = daten.CVV;
        }

        public override string TableName => "tkontodaten";
        /// <summary>
        /// Kunde and Lieferant are both long keys in the same row. The constructor sets neither, so
        /// the caller decides which owner the row belongs to.
        /// </summary>
        public long Kunde { get => GetValue<long>((int)Columns.Kunde); set => this[(int)Columns.Kunde] = value; }
        public long Lieferant { get => GetValue<long>((int)Columns.Lieferant); set => this[(int)Columns.Lieferant] = value; }
        public string BankName { get => (string)this[(int)Columns.BankName]; set => this[(int)Columns.BankName] = value; }
        public string BLZ { get => (string)this[(int)Columns.BLZ]; set => this[(int)Columns.BLZ] = value; }
        public string KontoNr { get => (string)this[(int)Columns.KontoNr]; set => this[(int)Columns.KontoNr] = value; }
        public string KartenNr { get => (string)this[(int)Columns.KartenNr]; set => this[(int)Columns.KartenNr] = value; }
        public string Gueltigkeit { get => (string)this[(int)Columns.Gueltigkeit]; set => this[(int)Columns.Gueltigkeit] = value; }
        public string CVV { get => (string)this[(int)Columns.CVV]; set => this[(int)Columns.CVV] = value; }
        public string KartenTyp { get => (string)this[(int)Columns.KartenTyp]; set => this[(int)Columns.KartenTyp] = value; }
        public string Inhaber { get => (string)this[(int)Columns.Inhaber]; set => this[(int)Columns.Inhaber] = value; }
        public string IBAN { get => (string)this[(int)Columns.IBAN]; set => this[(int)Columns.IBAN] = value; }
        public string BIC { get => (string)this[(int)Columns.BIC]; set => this[(int)Columns.BIC] = value; }


        protected override void RegisterColumns() {
            // ID maps to kKontoDaten and has no property here.
            RegisterColumn((int)Columns.ID, "kKontoDaten");
            RegisterColumn((int)Columns.Kunde, "kKunde");
            RegisterColumn((int)Columns.Lieferant, "kLieferant");
            RegisterColumn((int)Columns.BankName, "cBankName");
            RegisterColumn((int)Columns.BLZ, "cBLZ");
            RegisterColumn((int)Columns.KontoNr, "cKontoNr");
            RegisterColumn((int)Columns.KartenNr, "cKartenNr");
            RegisterColumn((int)Columns.Gueltigkeit, "cGueltigkeit");
            RegisterColumn((int)Columns.CVV, "cCVV");
            RegisterColumn((int)Columns.KartenTyp, "cKartenTyp");
            RegisterColumn((int)Columns.Inhaber, "cInhaber");
            RegisterColumn((int)Columns.IBAN, "cIBAN");
            RegisterColumn((int)Columns.BIC, "cBIC");
        }

        /// <summary>
        /// Member order fixes the slot indices that the properties and RegisterColumns refer to by
        /// name.
        /// </summary>
        public enum Columns {
            ID,
            Kunde,
            Lieferant,
            BankName,
            BLZ,
            KontoNr,
            KartenNr,
            Gueltigkeit,
            CVV,
            KartenTyp,
            Inhaber,
            IBAN,
            BIC
        }
    }
}
