/*
 * Copies one TKunde row into a flat object whose properties carry the database column names
 * (kInetKunde, cFirma, fRabatt and so on), so the values can be passed on under those names. All
 * the logic is in the constructor: it reads each typed TKunde property once and assigns it to the
 * matching column-named property. The only conversion is widening Mahnstopp from byte to int.
 * kKunde and nDrittland are declared but not filled, and the TKunde values Haendler and ZHaenden
 * have no property here.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Draderel.Wawi.JTL.NewTable
{
    public class JtlDbType_spKundeBase
    {
#pragma warning disable CS8618
        /// <summary>
        /// The constructor dereferences tKunde on every line, so it must not be null. String
        /// properties take whatever the TKunde getters return, null included; the CS8618
        /// suppression above silences the non-nullable warnings for them.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
        public JtlDbType_spKundeBase(TKunde tKunde)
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
            // dErstellt is copied as it is, null included. Unlike the TKunde convert methods for
            // insert and update, nothing here fills in a creation date.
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
            // Mahnstopp is a byte on TKunde and widens to int here, so 1 stays 1.
            nMahnstopp = tKunde.Mahnstopp;
            // TKunde spells this property Mahnrhytmus while the column-named property is
            // nMahnrhythmus; both spellings are used as they stand.
            nMahnrhythmus = tKunde.Mahnrhytmus;
            // FirmaId on TKunde feeds kFirma, the same column name that TKunde.RegisterColumns
            // assigns to FirmaId.
            kFirma = tKunde.FirmaId;
            fProvision = tKunde.Provision;
            nVertreter = tKunde.Vertreter;
            fSkonto = tKunde.Skonto;
            nSkontoInTagen = tKunde.SkontoInTagen;
        }
        
        /// <summary>
        /// kKunde is not set by the constructor, so it is 0 unless a caller assigns it afterwards.
        /// </summary>
        public int kKunde { get; set; }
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
        /// <summary>
        /// nDrittland has no TKunde counterpart and is never assigned in this class, so it keeps
        /// its default of 0.
        /// </summary>
        public int nDrittland { get; set; }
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
}
