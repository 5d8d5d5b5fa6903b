/*
 * Maps the payment details stored for an online order. The second constructor fills the bank and
 * card fields from a ZahlungDaten; the order and shop keys are left for the caller to set
 * afterwards. Each property reads and writes the base indexer slot numbered by its Columns member.
 */
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TInetzahlungsinfo : WawiTable {
        public TInetzahlungsinfo() : base(typeof(Columns)) { }
        /// <summary>
        /// Copies eight fields; InetBestellung, Bestellung and Shop stay unset. Unlike TKontodaten,
        /// this table has no column for the IBAN and BIC of ZahlungDaten.
        /// </summary>
        public TInetzahlungsinfo(ZahlungDaten daten) : base(typeof(Columns)) {
            BankName = daten.Bank;
            KontoNr = daten.KontoNummer;
            BLZ = daten.Blz;
            Inhaber = daten.Inhaber;
            KartenTyp = daten.KartenTyp;
            KartenNr = daten.Kartennummer;
            Gueltigkeit = daten.Gueltigkeit;
            CVV = daten.CVV;
        }
        public override string TableName => "tinetzahlungsinfo";
        /// <summary>
        /// InetBestellung is held as long, while Bestellung and Shop are int.
        /// </summary>
        public long InetBestellung { get => GetValue<long>((int)Columns.InetBestellung); set => this[(int)Columns.InetBestellung] = value; }
        public string BankName { get => (string)this[(int)Columns.BankName]; set => this[(int)Columns.BankName] = value; }
        public string BLZ { get => (string)this[(int)Columns.BLZ]; set => this[(int)Columns.BLZ] = value; }
        public string KontoNr { get => (string)this[(int)Columns.KontoNr]; set => this[(int)Columns.KontoNr] = value; }
        public string KartenNr { get => (string)this[(int)Columns.KartenNr]; set => this[(int)Columns.KartenNr] = value; }
        public string Gueltigkeit { get => (string)this[(int)Columns.Gueltigkeit]; set => this[(int)Columns.Gueltigkeit] = value; }
        public string CVV { get => (string)this[(int)Columns.CVV]; set => this[(int)Columns.CVV] = value; }
        public string KartenTyp { get => (string)this[(int)Columns.KartenTyp]; set => this[(int)Columns.KartenTyp] = value; }
        public string Inhaber { get => (string)this[(int)Columns.Inhaber]; set => this[(int)Columns.Inhaber] = value; }
        public int Bestellung { get => GetValue<int>((int)Columns.Bestellung); set => this[(int)Columns.Bestellung] = value; }
        public int Shop { get => GetValue<int>((int)Columns.Shop); set => this[(int)Columns.Shop] = value; }


        /// <summary>
        /// ID is registered as kInetZahlungsInfo but has no property here. The other members map
        /// one to one onto the properties above.
        /// </summary>
        protected override void RegisterColumns() {
            RegisterColumn((int)Columns.ID, "kInetZahlungsInfo");
            RegisterColumn((int)Columns.InetBestellung, "kInetBestellung");
            RegisterColumn((int)Columns.BankName, "cBankName");
            RegisterColumn((int)Columns.BLZ, "cBLZ");
            RegisterColumn((int)Columns.KontoNr, "cKontoNr");
            RegisterColumn((int)Columns.KartenNr, "cKartenNr");
            RegisterColumn((int)Columns.Gueltigkeit, "cGueltigkeit");
            RegisterColumn((int)Columns.CVV, "cCVV");
            RegisterColumn((int)Columns.KartenTyp, "cKartenTyp");
            RegisterColumn((int)Columns.Inhaber, "cInhaber");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
            RegisterColumn((int)Columns.Shop, "kShop");
        }

        /// <summary>
        /// Member order fixes the slot indices, which the properties and RegisterColumns use only
        /// through these names.
        /// </summary>
        public enum Columns {
            ID,
            InetBestellung,
            BankName,
            BLZ,
            KontoNr,
            KartenNr,
            Gueltigkeit,
            CVV,
            KartenTyp,
            Inhaber,
            Bestellung,
            Shop
        }
    }
}
