/*
 * Maps the tfirma table of company master data onto string properties and resolves the company
 * that a JTLAccess object points to. That data covers address, contact, bank and tax details, a
 * header graphic, a footer and an active flag. GetFromJtlAccess reads the Company value from the
 * access object, narrows it to int and passes it to the private GetById. GetById skips the
 * database for non-positive ids and otherwise returns the first matching row through
 * CachedExecuteFirst. Every column except the key is exposed as a string, including the active
 * flag.
 */
using System;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Settings.Access;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TFirma : WawiTable
    {
        public TFirma() : base(typeof(Columns)) { }

        /// <summary>
        /// The position of each member is its column index, and RegisterColumns must pair the same
        /// member with the matching tfirma column name. ID has no property of its own because the
        /// key is read through the base class.
        /// </summary>
        public enum Columns { ID, Name, Unternehmer, Strasse, PLZ, Ort, Land, Tel, Fax, EMail, WWW, BLZ, KontoNr, Bank, USTID, SteuerNr, Inet, IntrashipKdNr, UPSKdNr, IBAN, BIC, KopfGrafik, Fusszeile, KontoInhaber, Aktiv }

        public override string TableName { get => "tfirma"; }

        /// <summary>
        /// This property and the text properties below share one pattern: they cast the raw indexer
        /// value to string and write the given value back unchanged, with no trimming or
        /// validation.
        /// </summary>
        public string Name
        {
            get => (string) this[(int) Columns.Name];
            set => this[(int) Columns.Name] = value;
        }

        public string Unternehmer
        {
            get => (string) this[(int) Columns.Unternehmer];
            set => this[(int) Columns.Unternehmer] = value;
        }

        public string Strasse
        {
            get => (string) this[(int) Columns.Strasse];
            set => this[(int) Columns.Strasse] = value;
        }

        public string PLZ
        {
            get => (string) this[(int) Columns.PLZ];
            set => this[(int) Columns.PLZ] = value;
        }

        public string Ort
        {
            get => (string) this[(int) Columns.Ort];
            set => this[(int) Columns.Ort] = value;
        }

        public string Land
        {
            get => (string) this[(int) Columns.Land];
            set => this[(int) Columns.Land] = value;
        }

        public string Tel
        {
            get => (string) this[(int) Columns.Tel];
            set => this[(int) Columns.Tel] = value;
        }

        public string Fax
        {
            get => (string) this[(int) Columns.Fax];
            set => this[(int) Columns.Fax] = value;
        }

        public string EMail
        {
            get => (string) this[(int) Columns.EMail];
            set => this[(int) Columns.EMail] = value;
        }

        public string WWW
        {
            get => (string) this[(int) Columns.WWW];
            set => this[(int) Columns.WWW] = value;
        }

        public string BLZ
        {
            get => (string) this[(int) Columns.BLZ];
            set => this[(int) Columns.BLZ] = value;
        }

        public string KontoNr
        {
            get => (string) this[(int) Columns.KontoNr];
            set => this[(int) Columns.KontoNr] = value;
        }

        public string Bank
        {
            get => (string) this[(int) Columns.Bank];
            set => this[(int) Columns.Bank] = value;
        }

        public string USTID
        {
            get => (string) this[(int) Columns.USTID];
            set => this[(int) Columns.USTID] = value;
        }

        public string SteuerNr
        {
            get => (string) this[(int) Columns.SteuerNr];
            set => this[(int) Columns.SteuerNr] = value;
        }

        public string Inet
        {
            get => (string) this[(int) Columns.Inet];
            set => this[(int) Columns.Inet] = value;
        }

        public string IntrashipKdNr
        {
            get => (string) this[(int) Columns.IntrashipKdNr];
            set => this[(int) Columns.IntrashipKdNr] = value;
        }

        public string UPSKdNr
        {
            get => (string) this[(int) Columns.UPSKdNr];
            set => this[(int) Columns.UPSKdNr] = value;
        }

        public string IBAN
        {
            get => (string) this[(int) Columns.IBAN];
            set => this[(int) Columns.IBAN] = value;
        }

        public string BIC
        {
            get => (string) this[(int) Columns.BIC];
            set => this[(int) Columns.BIC] = value;
        }

        public string KopfGrafik
        {
            get => (string) this[(int) Columns.KopfGrafik];
            set => this[(int) Columns.KopfGrafik] = value;
        }

        public string Fusszeile
        {
            get => (string) this[(int) Columns.Fusszeile];
            set => this[(int) Columns.Fusszeile] = value;
        }

        public string KontoInhaber
        {
            get => (string) this[(int) Columns.KontoInhaber];
            set => this[(int) Columns.KontoInhaber] = value;
        }

        /// <summary>
        /// Aktiv is kept as text like the other columns, so callers compare its string value. No
        /// conversion is done here, unlike the DecodeIntBool flag in TLieferschein.
        /// </summary>
        public string Aktiv
        {
            get => (string) this[(int) Columns.Aktiv];
            set => this[(int) Columns.Aktiv] = value;
        }

        /// <summary>
        /// Registers all 25 enum members in enum order with their tfirma column names. Each
        /// property above depends on its member being registered here.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kFirma");
            RegisterColumn((int) Columns.Name, "cName");
            RegisterColumn((int) Columns.Unternehmer, "cUnternehmer");
            RegisterColumn((int) Columns.Strasse, "cStrasse");
            RegisterColumn((int) Columns.PLZ, "cPLZ");
            RegisterColumn((int) Columns.Ort, "cOrt");
            RegisterColumn((int) Columns.Land, "cLand");
            RegisterColumn((int) Columns.Tel, "cTel");
            RegisterColumn((int) Columns.Fax, "cFax");
            RegisterColumn((int) Columns.EMail, "cEMail");
            RegisterColumn((int) Columns.WWW, "cWWW");
            RegisterColumn((int) Columns.BLZ, "cBLZ");
            RegisterColumn((int) Columns.KontoNr, "cKontoNr");
            RegisterColumn((int) Columns.Bank, "cBank");
            RegisterColumn((int) Columns.USTID, "cUSTID");
            RegisterColumn((int) Columns.SteuerNr, "cSteuerNr");
            RegisterColumn((int) Columns.Inet, "cInet");
            RegisterColumn((int) Columns.IntrashipKdNr, "cIntrashipKdNr");
            RegisterColumn((int) Columns.UPSKdNr, "cUPSKdNr");
            RegisterColumn((int) Columns.IBAN, "cIBAN");
            RegisterColumn((int) Columns.BIC, "cBIC");
            RegisterColumn((int) Columns.KopfGrafik, "cKopfGrafik");
            RegisterColumn((int) Columns.Fusszeile, "cFusszeile");
            RegisterColumn((int) Columns.KontoInhaber, "cKontoInhaber");
            RegisterColumn((int) Columns.Aktiv, "cAktiv");
        }

        /// <summary>
        /// Returns null without a query when id is 0 or negative, so an access object without a
        /// company set yields null instead of a database round trip. Otherwise the kFirma filter
        /// goes through CachedExecuteFirst, which yields one row or null.
        /// </summary>
        private static TFirma GetById(DatabaseConnector wawi, int id)
        {
            if (id <= 0)
                return null;

            SelectAction<TFirma> request = wawi.Select<TFirma>()
                .Where(Columns.ID, id);

            return CachedExecuteFirst(wawi, request);
        }

        /// <summary>
        /// A null jtlAccess short-circuits to null. Company is cast explicitly to int before the
        /// lookup. For example, Company 3 loads the tfirma row with kFirma 3, while Company 0 makes
        /// GetById return null without touching the database.
        /// </summary>
        public static TFirma GetFromJtlAccess(DatabaseConnector wawi, JTLAccess jtlAccess)
        {
            if (jtlAccess == null)
                return null;
            return GetById(wawi, (int) jtlAccess.Company);
        }
    }
}
