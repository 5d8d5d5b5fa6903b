/*
 * Maps the tinetzahlungsinfo table, which holds payment details for an online order, such as bank
 * account, card data, IBAN and BIC. Each row is linked to the online order, the order and the shop
 * through its key columns. The class carries only column mappings and typed properties, with no
 * queries of its own.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TInetzahlungsinfo : WawiTable
    {
        /// <summary>
        /// Unlike the other tables, this enum is public, so code outside the class can name these
        /// columns in queries; its member order must stay aligned with the slot indices below.
        /// </summary>
        public enum Columns
        {
            ID = 0,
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
            Shop,
            IBAN,
            BIC
        }

        public TInetzahlungsinfo() : base(typeof(Columns)) { }

        public override string TableName => "tinetzahlungsinfo";

        /// <summary>
        /// The key columns kInetBestellung, kBestellung and kShop are read through
        /// GetValue&lt;int&gt;, while every other field is cast as a string.
        /// </summary>
        public int InetBestellung { get => GetValue<int>(1); set => this[1] = value; }
        public string BankName { get => (string)this[2]; set => this[2] = value; }
        public string BLZ { get => (string)this[3]; set => this[3] = value; }
        public string KontoNr { get => (string)this[4]; set => this[4] = value; }
        public string KartenNr { get => (string)this[5]; set => this[5] = value; }
        public string Gueltigkeit { get => (string)this[6]; set => this[6] = value; }
        public string CVV { get => (string)this[7]; set => this[7] = value; }
        public string KartenTyp { get => (string)this[8]; set => this[8] = value; }
        public string Inhaber { get => (string)this[9]; set => this[9] = value; }
        public int Bestellung { get => GetValue<int>(10); set => this[10] = value; }
        public int Shop { get => GetValue<int>(11); set => this[11] = value; }
        public string IBAN { get => (string)this[12]; set => this[12] = value; }
        public string BIC { get => (string)this[13]; set => this[13] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kInetZahlungsInfo");
            RegisterColumn(1, "kInetBestellung");
            RegisterColumn(2, "cBankName");
            RegisterColumn(3, "cBLZ");
            RegisterColumn(4, "cKontoNr");
            RegisterColumn(5, "cKartenNr");
            RegisterColumn(6, "cGueltigkeit");
            RegisterColumn(7, "cCVV");
            RegisterColumn(8, "cKartenTyp");
            RegisterColumn(9, "cInhaber");
            RegisterColumn(10, "kBestellung");
            RegisterColumn(11, "kShop");
            RegisterColumn(12, "cIBAN");
            RegisterColumn(13, "cBIC");
        }
    }
}
