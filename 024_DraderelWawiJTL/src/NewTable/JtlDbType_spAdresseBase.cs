/*
 * Copies 23 address values from a TAdresse into a flat object that uses the same prefixed property
 * names as the Insert and Update input types beside it. Unlike those types, it has no SqlType
 * attribute, no row key and no flags. It is a plain holder: its values are set at construction and
 * can be changed later through its public setters.
 */
using System;

namespace Draderel.Wawi.JTL.NewTable
{
    public class JtlDbType_spAdresseBase
    {
        /// <summary>
        /// Reads each property of tAdresse once, in declaration order. Strings are copied as
        /// references, so a null text on the source stays null here. If tAdresse is null, the first
        /// read throws before any property is set.
        /// </summary>
        public JtlDbType_spAdresseBase(TAdresse tAdresse)
        {
            kInetAdresse = tAdresse.InetAdresse;
            kKunde = tAdresse.Kunde;
            cFirma = tAdresse.Firma;
            cAnrede = tAdresse.Anrede;
            cTitel = tAdresse.Titel;
            cVorname= tAdresse.Vorname;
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
        /// The Id of tAdresse is not copied, so this object on its own cannot identify which stored
        /// address it came from.
        /// </summary>
        public Int32 kInetAdresse { get; set; }
        public Int32 kKunde { get; set; }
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
        /// <summary>
        /// nStandard and nTyp are taken from Standard and Typ exactly as they are, with no range or
        /// value check.
        /// </summary>
        public Int32 nStandard{ get; set; }
        public Int32 nTyp{ get; set; }
        public String cUstId{ get; set; }
    }
}
