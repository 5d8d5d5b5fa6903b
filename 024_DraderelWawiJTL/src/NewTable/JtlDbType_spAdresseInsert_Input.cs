/*
 * Builds the input row for an address insert. It holds an internal id supplied by the caller,
 * followed by the same 23 address values that JtlDbType_spAdresseBase holds, copied one to one
 * from a TAdresse. The SqlType attribute ties the class to the names TYPE_spAdresseInsert and
 * Adresse. Unlike the update and delete inputs, it reads no Id from tAdresse.
 */
using System;
using static Draderel.Common.Database.CustomTypeGeneration;

namespace Draderel.Wawi.JTL.NewTable
{
    [SqlType("TYPE_spAdresseInsert", "Adresse")]
    public class JtlDbType_spAdresseInsert_Input
    {
        /// <summary>
        /// internalId is stored as given, with no validation. Every other value is copied from
        /// tAdresse in the same order and pairing as in JtlDbType_spAdresseBase, so a field added
        /// to TAdresse must be mapped in both constructors.
        /// </summary>
        public JtlDbType_spAdresseInsert_Input(Int32 internalId, TAdresse tAdresse)
        {
            kInternalId = internalId;
            kInetAdresse = tAdresse.InetAdresse;
            kKunde = tAdresse.Kunde;
            cFirma = tAdresse.Firma;
            cAnrede = tAdresse.Anrede;
            cTitel = tAdresse.Titel;
            cVorname = tAdresse.Vorname;
            cName = tAdresse.Name;
            cStrasse = tAdresse.Strasse;
            cPLZ = tAdresse.PLZ;
            cOrt = tAdresse.Ort;
            cLand = tAdresse.Land;
            cTel = tAdresse.Tel;
            cZusatz = tAdresse.Zusatz;
            cAdressZusatz = tAdresse.AdressZusatz;
            cPostID = tAdresse.PostID;
            cMobil = tAdresse.Mobil;
            cMail = tAdresse.Mail;
            cFax = tAdresse.Fax;
            cBundesland = tAdresse.Bundesland;
            cISO = tAdresse.ISO;
            nStandard = tAdresse.Standard;
            nTyp = tAdresse.Typ;
            cUstId = tAdresse.UstId;
        }

        /// <summary>
        /// kInternalId is the only property here that is not read from tAdresse. It comes solely
        /// from the constructor's first argument.
        /// </summary>
        public Int32 kInternalId{ get; set; }
        public Int32 kInetAdresse{ get; set; }
        public Int32 kKunde{ get; set; }
        public String cFirma{ get; set; }
        public String cAnrede{ get; set; }
        public String cTitel{ get; set; }
        public String cVorname{ get; set; }
        public String cName{ get; set; }
        public String cStrasse{ get; set; }
        public String cPLZ{ get; set; }
        public String cOrt{ get; set; }
        public String cLand{ get; set; }
        public String cTel{ get; set; }
        public String cZusatz{ get; set; }
        public String cAdressZusatz{ get; set; }
        public String cPostID{ get; set; }
        public String cMobil{ get; set; }
        public String cMail{ get; set; }
        public String cFax{ get; set; }
        public String cBundesland{ get; set; }
        public String cISO{ get; set; }
        public Int32 nStandard{ get; set; }
        public Int32 nTyp{ get; set; }
        public String cUstId{ get; set; }
    }
}
