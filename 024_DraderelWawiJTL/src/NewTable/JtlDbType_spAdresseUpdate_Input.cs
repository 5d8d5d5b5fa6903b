/*
 * Builds the input row for an address update. It holds the stored key taken from tAdresse.Id, then
 * each of the 23 address values paired with a Byte flag. The constructor copies the values the
 * same way the base and insert types do, then sets every flag to 1, so a newly built instance
 * marks all fields alike. The SqlType attribute pairs TYPE_spAdresseUpdate with DatenAdresse,
 * where the delete and insert types use Adresse.
 */
using System;
using static Draderel.Common.Database.CustomTypeGeneration;

namespace Draderel.Wawi.JTL.NewTable
{
    [SqlType("TYPE_spAdresseUpdate", "DatenAdresse")]
    public class JtlDbType_spAdresseUpdate_Input
    {
        public JtlDbType_spAdresseUpdate_Input(TAdresse tAdresse)
        {
            // Id is cast explicitly to Int32, as in the delete input, so a key outside the Int32
            // range cannot pass through unchanged. Both types rely on keys fitting in Int32.
            kAdresse = (Int32)tAdresse.Id;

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

            // Every flag is set to 1 unconditionally, including for null strings and zero numbers
            // copied above, so no field is marked differently based on its value. To treat a field
            // differently, a caller must change its xFlag_ property after construction.
            xFlag_kInetAdresse = 1;
            xFlag_kKunde = 1;
            xFlag_cFirma = 1;
            xFlag_cAnrede = 1;
            xFlag_cTitel = 1;
            xFlag_cVorname = 1;
            xFlag_cName = 1;
            xFlag_cStrasse = 1;
            xFlag_cPLZ = 1;
            xFlag_cOrt = 1;
            xFlag_cLand = 1;
            xFlag_cTel = 1;
            xFlag_cZusatz = 1;
            xFlag_cAdressZusatz = 1;
            xFlag_cPostID = 1;
            xFlag_cMobil = 1;
            xFlag_cMail = 1;
            xFlag_cFax = 1;
            xFlag_cBundesland = 1;
            xFlag_cISO = 1;
            xFlag_nStandard = 1;
            xFlag_nTyp = 1;
            xFlag_cUstId = 1;
        }

        /// <summary>
        /// kAdresse is the only property here without a paired flag.
        /// </summary>
        public Int32 kAdresse { get; set; }
        public Int32 kInetAdresse { get; set; }
        /// <summary>
        /// Each flag is declared directly after its value and takes the value's name with an xFlag_
        /// prefix. Keep this pairing when adding a field, and add the matching assignment in both
        /// constructor blocks.
        /// </summary>
        public Byte xFlag_kInetAdresse { get; set; }
        public Int32 kKunde { get; set; }
        public Byte xFlag_kKunde { get; set; }
        public String cFirma{ get; set; }
        public Byte xFlag_cFirma{ get; set; }
        public String cAnrede{ get; set; }
        public Byte xFlag_cAnrede{ get; set; }
        public String cTitel{ get; set; }
        public Byte xFlag_cTitel{ get; set; }
        public String cVorname{ get; set; }
        public Byte xFlag_cVorname{ get; set; }
        public String cName{ get; set; }
        public Byte xFlag_cName{ get; set; }
        public String cStrasse{ get; set; }
        public Byte xFlag_cStrasse{ get; set; }
        public String cPLZ{ get; set; }
        public Byte xFlag_cPLZ{ get; set; }
        public String cOrt{ get; set; }
        public Byte xFlag_cOrt{ get; set; }
        public String cLand{ get; set; }
        public Byte xFlag_cLand{ get; set; }
        public String cTel{ get; set; }
        public Byte xFlag_cTel{ get; set; }
        public String cZusatz{ get; set; }
        public Byte xFlag_cZusatz{ get; set; }
        public String cAdressZusatz{ get; set; }
        public Byte xFlag_cAdressZusatz{ get; set; }
        public String cPostID{ get; set; }
        public Byte xFlag_cPostID{ get; set; }
        public String cMobil{ get; set; }
        public Byte xFlag_cMobil{ get; set; }
        public String cMail{ get; set; }
        public Byte xFlag_cMail{ get; set; }
        public String cFax{ get; set; }
        public Byte xFlag_cFax{ get; set; }
        public String cBundesland{ get; set; }
        public Byte xFlag_cBundesland{ get; set; }
        public String cISO{ get; set; }
        public Byte xFlag_cISO{ get; set; }
        public Int32 nStandard{ get; set; }
        public Byte xFlag_nStandard{ get; set; }
        public Int32 nTyp{ get; set; }
        public Byte xFlag_nTyp{ get; set; }
        public String cUstId{ get; set; }
        public Byte xFlag_cUstId{ get; set; }
    }
}
