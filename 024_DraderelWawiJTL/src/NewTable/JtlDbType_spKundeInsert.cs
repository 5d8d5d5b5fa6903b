/*
 * Builds rows of TYPE_spkundeInsert in schema Daten from TKunde objects, and describes the
 * TYPE_spkundeInsertOutput rows that come back. The base class copies every insert field from a
 * TKunde in its constructor. Two subclasses add a caller-chosen InternalId: one declares it as a
 * plain property, the other marks it with IdentityColumn, and both run the base constructor before
 * setting it. The shown callers are the TKunde convert methods, which set Erstellt to the current
 * time when it is null and then construct one of the two subclasses. They pass either the
 * dictionary key or the default 1 as InternalId. The output type reports one kKunde per row and
 * derives success from it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using static Draderel.Common.Database.CustomTypeGeneration;

#pragma warning disable CS8618

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// https://wiki.jtl-software.de/interne_api/daten/spkundeinsert
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    [SqlType("TYPE_spkundeInsert", "Daten")]
    public class JtlDbType_spKundeInsert_Input_Base
    {
        /// <summary>
        /// Reads every property from tKunde, so tKunde must not be null. The key kKunde is not
        /// among the fields, and neither Haendler nor ZHaenden from TKunde is copied.
        /// </summary>
        public JtlDbType_spKundeInsert_Input_Base(TKunde tKunde)
        {
            kInetKunde = tKunde.InetKunde;
            kKundenKategorie = tKunde.KundenKategorie;
            cKundenNr = tKunde.KundenNr;
            cFirma = tKunde.Firma;
            cAnrede = tKunde.Anrede;
            cTitel = tKunde.Titel;
            cVorname = tKunde.Vorname;
            cName = tKunde.Name;
            cStrasse = tKunde.Strasse;
            cPLZ = tKunde.PLZ;
            cOrt = tKunde.Ort;
            cLand = tKunde.Land;
            cTel = tKunde.Tel;
            cFax = tKunde.Fax;
            cEMail = tKunde.EMail;
            // When the object comes from ConvertToSpKundeInsert_Input or its Identity variant, a
            // null Erstellt has already been replaced by DateTime.Now, so dErstellt is then never
            // null.
            dErstellt = tKunde.Erstellt;
            cMobil = tKunde.Mobil;
            fRabatt = tKunde.Rabatt;
            cUSTID = tKunde.USTID;
            cNewsletter = tKunde.Newsletter;
            cZusatz = tKunde.Zusatz;
            cEbayName = tKunde.EbayName;
            kBuyer = tKunde.Buyer;
            cAdressZusatz = tKunde.AdressZusatz;
            cGeburtstag = tKunde.Geburtstag;
            cWWW = tKunde.WWW;
            cSperre = tKunde.Sperre;
            cPostID = tKunde.PostID;
            kKundenGruppe = tKunde.KundenGruppe;
            nZahlungsziel = tKunde.Zahlungsziel;
            kSprache = tKunde.Sprache;
            cISO = tKunde.ISO;
            cBundesland = tKunde.Bundesland;
            cHerkunft = tKunde.Herkunft;
            cKassenKunde = tKunde.KassenKunde;
            cHRNr = tKunde.HRNr;
            kZahlungsart = tKunde.Zahlungsart;
            nDebitorennr = tKunde.Debitorennr;
            cSteuerNr = tKunde.SteuerNr;
            nKreditlimit = tKunde.Kreditlimit;
            kKundenDrucktext = tKunde.KundenDrucktext;
            nMahnstopp = tKunde.Mahnstopp;
            // The TKunde property is spelled Mahnrhytmus, while this column property is
            // nMahnrhythmus.
            nMahnrhythmus = tKunde.Mahnrhytmus;
            kFirma = tKunde.FirmaId;
            fProvision = tKunde.Provision;
            nVertreter = tKunde.Vertreter;
            fSkonto = tKunde.Skonto;
            nSkontoInTagen = tKunde.SkontoInTagen;
        }
        
        public int kInetKunde { get; set; }
        public int kKundenKategorie { get; set; }
        public string cKundenNr { get; set; }
        public string cFirma { get; set; }
        public string cAnrede { get; set; }
        public string cTitel { get; set; }
        public string cVorname { get; set; }
        public string cName { get; set; }
        public string cStrasse { get; set; }
        public string cPLZ { get; set; }
        public string cOrt { get; set; }
        public string cLand { get; set; }
        public string cTel { get; set; }
        public string cFax { get; set; }
        public string cEMail { get; set; }
        public DateTime? dErstellt { get; set; }
        public string cMobil { get; set; }
        public decimal fRabatt { get; set; }
        public string cUSTID { get; set; }
        public string cNewsletter { get; set; }
        public string cZusatz { get; set; }
        public string cEbayName { get; set; }
        public int kBuyer { get; set; }
        public string cAdressZusatz { get; set; }
        public string cGeburtstag { get; set; }
        public string cWWW { get; set; }
        public string cSperre { get; set; }
        public string cPostID { get; set; }
        public int kKundenGruppe { get; set; }
        public int nZahlungsziel { get; set; }
        public int kSprache { get; set; }
        public string cISO { get; set; }
        public string cBundesland { get; set; }
        public string cHerkunft { get; set; }
        public string cKassenKunde { get; set; }
        public string cHRNr { get; set; }
        public int kZahlungsart { get; set; }
        public int nDebitorennr { get; set; }
        public string cSteuerNr { get; set; }
        public int nKreditlimit { get; set; }
        public int kKundenDrucktext { get; set; }
        public int nMahnstopp { get; set; }
        public int nMahnrhythmus { get; set; }
        public int kFirma { get; set; }
        public decimal fProvision { get; set; }
        public int nVertreter { get; set; }
        public decimal fSkonto { get; set; }
        public int nSkontoInTagen { get; set; }
    }
    /// <summary>
    /// Carries the same SqlType name and schema as the base and the Identity variant; the three
    /// differ only in whether and how InternalId is declared.
    /// </summary>
    [SqlType("TYPE_spkundeInsert", "Daten")]
    public class JtlDbType_spKundeInsert_Input : JtlDbType_spKundeInsert_Input_Base
    {
        /// <summary>
        /// base(tKunde) runs first and copies the customer fields; only after that is InternalId
        /// assigned.
        /// </summary>
        public JtlDbType_spKundeInsert_Input(int internalId, TKunde tKunde) : base(tKunde)
        {
            InternalId = internalId;
        }

        public int InternalId { get; set; }
    }

    [SqlType("TYPE_spkundeInsert", "Daten")]
    public class JtlDbType_spKundeInsert_Input_Identity : JtlDbType_spKundeInsert_Input_Base
    {
        public JtlDbType_spKundeInsert_Input_Identity(int internalId, TKunde tKunde) : base(tKunde)
        {
            InternalId = internalId;
        }

        /// <summary>
        /// This is the only difference from the plain subclass: InternalId carries IdentityColumn,
        /// yet the constructor still assigns the value passed in.
        /// </summary>
        [IdentityColumn]
        public int InternalId { get; set; }
    }

    [SqlType("TYPE_spkundeInsertOutput", "Daten")]
    public class JtlDbType_spKundeInsert_Output
    {
        public int kInternalId { get; set; }
        public int kKunde { get; set; }
        
        /// <summary>
        /// Success is computed from kKunde alone. A kKunde of 0 or below gives false and 42 gives
        /// true; kErrorCode and cErrorMessage are not consulted.
        /// </summary>
        public bool bSuccess => kKunde > 0;
        public int? kErrorCode { get; set; }
        public string cErrorMessage { get; set; }
    }
}
