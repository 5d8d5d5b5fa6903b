/*
 * Maps the tfirma table, one row per company with address, contact, bank and tax fields, onto
 * numbered column slots, and adds static lookups keyed by the company id. GetById loads a full
 * row, while the two private readers fetch a single column each. GetPayPal and GetLandIso wrap
 * those readers so that failures and missing rows become an empty string or a fallback country
 * code instead of an exception. GetFromJtlAccess goes from a JTLAccess settings object to the
 * company row through its Company value.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TFirma : WawiTable
    {
        /// <summary>
        /// Member order equals the slot index used by every property and by RegisterColumns; ID is
        /// slot 0, which has no typed property here.
        /// </summary>
        private enum Columns
        {
            ID = 0,
            Name,
            Unternehmer,
            Strasse,
            PLZ,
            Ort,
            Land,
            Tel,
            Fax,
            EMail,
            WWW,
            BLZ,
            KontoNr,
            Bank,
            SteuerNr,
            Inet,
            IntrashipKdNr,
            UPSKdNr,
            IBAN,
            BIC,
            KopfGrafik,
            Fusszeile,
            KontoInhaber,
            Aktiv,
            GlaeubigerID,
            LandISO,
            PayPalEMail,
            Kleinunternehmer,
            Obfuskierung
        }
    
        public TFirma() : base(typeof(Columns)) { }
    
        public override string TableName => "tfirma";

        /// <summary>
        /// Every string property casts its slot directly, so a slot holding a non-string value
        /// throws InvalidCastException on read, while a null slot reads as null.
        /// </summary>
        public string Name { get => (string)this[1]; set => this[1] = value; }
        public string Unternehmer { get => (string)this[2]; set => this[2] = value; }
        public string Strasse { get => (string)this[3]; set => this[3] = value; }
        public string PLZ { get => (string)this[4]; set => this[4] = value; }
        public string Ort { get => (string)this[5]; set => this[5] = value; }
        public string Land { get => (string)this[6]; set => this[6] = value; }
        public string Tel { get => (string)this[7]; set => this[7] = value; }
        public string Fax { get => (string)this[8]; set => this[8] = value; }
        public string EMail { get => (string)this[9]; set => this[9] = value; }
        public string WWW { get => (string)this[10]; set => this[10] = value; }
        public string BLZ { get => (string)this[11]; set => this[11] = value; }
        public string KontoNr { get => (string)this[12]; set => this[12] = value; }
        public string Bank { get => (string)this[13]; set => this[13] = value; }
        public string SteuerNr { get => (string)this[14]; set => this[14] = value; }
        public string Inet { get => (string)this[15]; set => this[15] = value; }
        public string IntrashipKdNr { get => (string)this[16]; set => this[16] = value; }
        public string UPSKdNr { get => (string)this[17]; set => this[17] = value; }
        public string IBAN { get => (string)this[18]; set => this[18] = value; }
        public string BIC { get => (string)this[19]; set => this[19] = value; }
        public string KopfGrafik { get => (string)this[20]; set => this[20] = value; }
        public string Fusszeile { get => (string)this[21]; set => this[21] = value; }
        public string KontoInhaber { get => (string)this[22]; set => this[22] = value; }
        /// <summary>
        /// Aktiv is read and written as text through the cAktiv column, unlike Kleinunternehmer
        /// below.
        /// </summary>
        public string Aktiv { get => (string)this[23]; set => this[23] = value; }
        public string GlaeubigerID { get => (string)this[24]; set => this[24] = value; }
        public string LandISO { get => (string)this[25]; set => this[25] = value; }
        public string PayPalEMail { get => (string)this[26]; set => this[26] = value; }
        /// <summary>
        /// The nKleinunternehmer column holds an integer that the base helpers turn into a bool and
        /// back.
        /// </summary>
        public bool Kleinunternehmer { get => DecodeIntBool(27); set => EncodeIntBool(27, value); }
        public string Obfuskierung { get => (string)this[28]; set => this[28] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kFirma");
            RegisterColumn(1, "cName");
            RegisterColumn(2, "cUnternehmer");
            RegisterColumn(3, "cStrasse");
            RegisterColumn(4, "cPLZ");
            RegisterColumn(5, "cOrt");
            RegisterColumn(6, "cLand");
            RegisterColumn(7, "cTel");
            RegisterColumn(8, "cFax");
            RegisterColumn(9, "cEMail");
            RegisterColumn(10, "cWWW");
            RegisterColumn(11, "cBLZ");
            RegisterColumn(12, "cKontoNr");
            RegisterColumn(13, "cBank");
            RegisterColumn(14, "cSteuerNr");
            RegisterColumn(15, "cInet");
            RegisterColumn(16, "cIntrashipKdNr");
            RegisterColumn(17, "cUPSKdNr");
            RegisterColumn(18, "cIBAN");
            RegisterColumn(19, "cBIC");
            RegisterColumn(20, "cKopfGrafik");
            RegisterColumn(21, "cFusszeile");
            RegisterColumn(22, "cKontoInhaber");
            RegisterColumn(23, "cAktiv");
            RegisterColumn(24, "cGlaeubigerID");
            RegisterColumn(25, "cLandISO");
            RegisterColumn(26, "cPayPalEMail");
            RegisterColumn(27, "nKleinunternehmer");
            RegisterColumn(28, "cObfuskierung");
        }
        /// <summary>
        /// Ids of zero or below return null at once, so no query is sent for an unset company id.
        /// </summary>
        public static TFirma GetById(DatabaseConnector wawi, int id)
        {
            if (id <= 0) return null;
        
            var action = wawi
                .Select<TFirma>()
                .Where(Columns.ID, id);
        
            return CachedExecuteFirst(wawi, action);
        }
        private static string GetPayPalEMailById(DatabaseConnector wawi, int id)
        {
            if (id <= 0) return null;
        
            // Only cPayPalEMail is requested, and the caller reads nothing else from the row.
            var action = wawi
                .Select<TFirma>()
                .ExplicitColumns(Columns.PayPalEMail)
                .Where(Columns.ID, id);
        
            return CachedExecuteFirst(wawi, action)?.PayPalEMail;
        }
        private static string GetLandIsoById(DatabaseConnector wawi, int id)
        {
            if (id <= 0) return null;

            var action = wawi
                .Select<TFirma>()
                .ExplicitColumns(Columns.LandISO)
                .Where(Columns.ID, id);

            return CachedExecuteFirst(wawi, action)?.LandISO;
        }

        public static string GetPayPal(DatabaseConnector wawi, int firmaId)
        {
            try
            {
                // Example: a firmaId of 0 gives null from the reader and therefore an empty
                // string; a database error is logged and also ends in an empty string.
                return GetPayPalEMailById(wawi, firmaId) ?? string.Empty;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            return string.Empty;
        }
        /// <summary>
        /// Callers that pass no fallback get "DE" when the company is unknown, when its cLandISO is
        /// null, or when the query throws.
        /// </summary>
        public static string GetLandIso(DatabaseConnector wawi, int firmaId, string fallback = "DE")
        {
            try
            {
                // Example: GetLandIso(wawi, -1) returns the fallback at once, because
                // GetLandIsoById rejects the id before querying.
                return GetLandIsoById(wawi, firmaId) ?? fallback;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            return fallback;
        }
        public static TFirma GetFromJtlAccess(DatabaseConnector wawi, JTLAccess jtlAccess)
        {
            if (jtlAccess == null) return null;
            // Company is cast to int before the lookup; a value of zero or below yields null
            // through GetById.
            return GetById(wawi, (int)jtlAccess.Company);
        }
    }
}
