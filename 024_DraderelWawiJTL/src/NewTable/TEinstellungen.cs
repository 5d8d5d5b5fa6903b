/*
 * Maps the single-purpose settings table teinstellungen onto typed properties. Each property reads
 * and writes a base-class slot whose index is a member of the private Columns enum, and
 * RegisterColumns binds every index to its database column name. The enum, the properties and the
 * registration therefore have to stay in step. Strings are cast straight from the indexer, numbers
 * go through GetValue<T>, and flags go through the Decode/Encode helpers of WawiTable.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TEinstellungen : WawiTable
    {
        /// <summary>
        /// Hands the Columns enum type to WawiTable. The enum's members are the slot indices that
        /// the properties and RegisterColumns refer to by casting to int.
        /// </summary>
        public TEinstellungen() : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get { return "teinstellungen"; }
        }

        /// <summary>
        /// Member order fixes each slot's integer index. ID comes first as index 0. It has no
        /// property and is only registered as the key column kEinstellungen.
        /// </summary>
        private enum Columns
        {
            ID,
            KopfPic,
            Drucker,
            MwSt,
            Zahlungsziel,
            Fax,
            Lagerbestand,
            LootSize,
            LagerKleinerNull,
            FaxParam,
            Rechnung2x,
            RechnungsDrucker,
            USt,
            EtikettDrucker,
            Runden,
            Log,
            LogPfad,
            Lieferschein2x,
            LagerAnzahl,
            Beschreibung,
            AuftragÄndern,
            SNAbfragen
        }

        public string KopfPic
        {
            get { return (string)this[(int)Columns.KopfPic]; }
            set { this[(int)Columns.KopfPic] = value; }
        }

        public string Drucker
        {
            get { return (string)this[(int)Columns.Drucker]; }
            set { this[(int)Columns.Drucker] = value; }
        }

        /// <summary>
        /// Numeric columns are read through GetValue&lt;T&gt; rather than a direct cast, so
        /// converting the stored value is left to the base helper. Writes store the value as given.
        /// </summary>
        public decimal MwSt
        {
            get { return GetValue<decimal>((int)Columns.MwSt); }
            set { this[(int)Columns.MwSt] = value; }
        }

        public int Zahlungsziel
        {
            get { return GetValue<int>((int)Columns.Zahlungsziel); }
            set { this[(int)Columns.Zahlungsziel] = value; }
        }

        public string Fax
        {
            get { return (string)this[(int)Columns.Fax]; }
            set { this[(int)Columns.Fax] = value; }
        }

        /// <summary>
        /// Reads with DecodeStringBool but writes with EncodeIntBool. LootSize, LagerKleinerNull,
        /// Rechnung2x, Lieferschein2x and Beschreibung use the same pairing, and all of them are
        /// bound to c-prefixed columns.
        /// </summary>
        public bool Lagerbestand
        {
            get { return DecodeStringBool((int)Columns.Lagerbestand); }
            set { EncodeIntBool((int)Columns.Lagerbestand, value); }
        }

        public bool LootSize
        {
            get { return DecodeStringBool((int)Columns.LootSize); }
            set { EncodeIntBool((int)Columns.LootSize, value); }
        }

        public bool LagerKleinerNull
        {
            get { return DecodeStringBool((int)Columns.LagerKleinerNull); }
            set { EncodeIntBool((int)Columns.LagerKleinerNull, value); }
        }

        public string FaxParam
        {
            get { return (string)this[(int)Columns.FaxParam]; }
            set { this[(int)Columns.FaxParam] = value; }
        }

        public bool Rechnung2x
        {
            get { return DecodeStringBool((int)Columns.Rechnung2x); }
            set { EncodeIntBool((int)Columns.Rechnung2x, value); }
        }

        public string RechnungsDrucker
        {
            get { return (string)this[(int)Columns.RechnungsDrucker]; }
            set { this[(int)Columns.RechnungsDrucker] = value; }
        }

        public string USt
        {
            get { return (string)this[(int)Columns.USt]; }
            set { this[(int)Columns.USt] = value; }
        }

        public string EtikettDrucker
        {
            get { return (string)this[(int)Columns.EtikettDrucker]; }
            set { this[(int)Columns.EtikettDrucker] = value; }
        }

        /// <summary>
        /// Unlike the other flags, Runden is read with DecodeIntBool, and it is bound to the
        /// n-prefixed column nRunden.
        /// </summary>
        public bool Runden
        {
            get { return DecodeIntBool((int)Columns.Runden); }
            set { EncodeIntBool((int)Columns.Runden, value); }
        }

        /// <summary>
        /// Log is exposed as an int, not a flag, so any stored number passes through unchanged.
        /// </summary>
        public int Log
        {
            get { return GetValue<int>((int)Columns.Log); }
            set { this[(int)Columns.Log] = value; }
        }

        public string LogPfad
        {
            get { return (string)this[(int)Columns.LogPfad]; }
            set { this[(int)Columns.LogPfad] = value; }
        }

        public bool Lieferschein2x
        {
            get { return DecodeStringBool((int)Columns.Lieferschein2x); }
            set { EncodeIntBool((int)Columns.Lieferschein2x, value); }
        }

        /// <summary>
        /// ZahlLagerAnzahlungsziel is bound to the LagerAnzahl slot, so it reads and writes column
        /// nLagerAnzahl.
        /// </summary>
        public int ZahlLagerAnzahlungsziel
        {
            get { return GetValue<int>((int)Columns.LagerAnzahl); }
            set { this[(int)Columns.LagerAnzahl] = value; }
        }

        public bool Beschreibung
        {
            get { return DecodeStringBool((int)Columns.Beschreibung); }
            set { EncodeIntBool((int)Columns.Beschreibung, value); }
        }

        /// <summary>
        /// The enum member keeps the umlaut, while RegisterColumns maps it to the column name
        /// nAuftragAendern.
        /// </summary>
        public int AuftragÄndern
        {
            get { return GetValue<int>((int)Columns.AuftragÄndern); }
            set { this[(int)Columns.AuftragÄndern] = value; }
        }

        public int SNAbfragen
        {
            get { return GetValue<int>((int)Columns.SNAbfragen); }
            set { this[(int)Columns.SNAbfragen] = value; }
        }

        /// <summary>
        /// Binds each Columns index to its database column name. A new field needs three things: an
        /// enum member, a property that uses that index, and a line here.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kEinstellungen");
            RegisterColumn((int)Columns.KopfPic, "cKopfPic");
            RegisterColumn((int)Columns.Drucker, "cDrucker");
            RegisterColumn((int)Columns.MwSt, "fMwSt");
            RegisterColumn((int)Columns.Zahlungsziel, "nZahlungsziel");
            RegisterColumn((int)Columns.Fax, "cFax");
            RegisterColumn((int)Columns.Lagerbestand, "cLagerbestand");
            RegisterColumn((int)Columns.LootSize, "cLootSize");
            RegisterColumn((int)Columns.LagerKleinerNull, "cLagerKleinerNull");
            RegisterColumn((int)Columns.FaxParam, "cFaxParam");
            RegisterColumn((int)Columns.Rechnung2x, "cRechnung2x");
            RegisterColumn((int)Columns.RechnungsDrucker, "cRechnungsDrucker");
            RegisterColumn((int)Columns.USt, "cUSt");
            RegisterColumn((int)Columns.EtikettDrucker, "cEtikettDrucker");
            RegisterColumn((int)Columns.Runden, "nRunden");
            RegisterColumn((int)Columns.Log, "nLog");
            RegisterColumn((int)Columns.LogPfad, "cLogPfad");
            RegisterColumn((int)Columns.Lieferschein2x, "cLieferschein2x");
            RegisterColumn((int)Columns.LagerAnzahl, "nLagerAnzahl");
            RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            RegisterColumn((int)Columns.AuftragÄndern, "nAuftragAendern");
            RegisterColumn((int)Columns.SNAbfragen, "nSNAbfragen");
        }
    }
}
