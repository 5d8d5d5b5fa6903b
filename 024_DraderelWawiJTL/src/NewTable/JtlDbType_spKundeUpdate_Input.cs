namespace Draderel.Wawi.JTL.NewTable
{
    using System;

    using Draderel.Common.Database;

    /// <summary>
    /// This struct is used for creating a table valued parameters with the exact same scheme as dbo.TYPE_spkundeUpdate
    /// </summary>
    [Draderel.Common.Database.CustomTypeGeneration.SqlType("TYPE_spkundeUpdate", "Daten")]
    public class JtlDbType_spKundeUpdate_Input
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JtlDbType_spKundeUpdate_Input"/> class.
        /// </summary>
        /// <param name="tKunde">The <see cref="TKunde"/>.</param>
        public JtlDbType_spKundeUpdate_Input(TKunde tKunde)
        {
            // Id and flags

            kKunde = (int)tKunde.Id;

            // Every column after kKunde is paired with an xFlag_ byte, and the constructor copies
            // all of them from the TKunde. The caller always gets a full-row image, never a
            // partial one.
            kInetKunde = tKunde.InetKunde;
            kKundenKategorie = tKunde.KundenKategorie;
            cKundenNr = tKunde.KundenNr;
            dErstellt = tKunde.Erstellt;
            fRabatt = tKunde.Rabatt;
            cNewsletter = tKunde.Newsletter;
            cEbayName = tKunde.EbayName;
            kBuyer = tKunde.Buyer;
            cGeburtstag = tKunde.Geburtstag;
            cWWW = tKunde.WWW;
            cSperre = tKunde.Sperre;
            kKundenGruppe = tKunde.KundenGruppe;
            nZahlungsziel = tKunde.Zahlungsziel;
            kSprache = tKunde.Sprache;
            cHerkunft = tKunde.Herkunft;
            cKassenKunde = tKunde.KassenKunde;
            cHRNr = tKunde.HRNr;
            kZahlungsart = tKunde.Zahlungsart;
            nDebitorennr = tKunde.Debitorennr;
            cSteuerNr = tKunde.SteuerNr;
            nKreditlimit = tKunde.Kreditlimit;
            kKundenDrucktext = tKunde.KundenDrucktext;
            nMahnstopp = tKunde.Mahnstopp;
            // The source property is spelled Mahnrhytmus while the target is nMahnrhythmus. Keep
            // that spelling when renaming either side.
            nMahnrhythmus = tKunde.Mahnrhytmus;
            // FirmaId feeds kFirma, so the name on the TKunde side does not match the column name
            // here.
            kFirma = tKunde.FirmaId;
            fProvision = tKunde.Provision;
            nVertreter = tKunde.Vertreter;
            fSkonto = tKunde.Skonto;
            nSkontoInTagen = tKunde.SkontoInTagen;

            // Each xFlag_ is set to 1 for its paired column. If a column is added to the type, it
            // needs both a value and a flag here, or it stays at 0 while its neighbours are
            // flagged.
            xFlag_kInetKunde = 1;
            xFlag_kKundenKategorie = 1;
            xFlag_cKundenNr = 1;
            xFlag_dErstellt = 1;
            xFlag_fRabatt = 1;
            xFlag_cNewsletter = 1;
            xFlag_cEbayName = 1;
            xFlag_kBuyer = 1;
            xFlag_cGeburtstag = 1;
            xFlag_cWWW = 1;
            xFlag_cSperre = 1;
            xFlag_kKundenGruppe = 1;
            xFlag_nZahlungsziel = 1;
            xFlag_kSprache = 1;
            xFlag_cHerkunft = 1;
            xFlag_cKassenKunde = 1;
            xFlag_cHRNr = 1;
            xFlag_kZahlungsart = 1;
            xFlag_nDebitorennr = 1;
            xFlag_cSteuerNr = 1;
            xFlag_nKreditlimit = 1;
            xFlag_kKundenDrucktext = 1;
            xFlag_nMahnstopp = 1;
            xFlag_nMahnrhythmus = 1;
            xFlag_kFirma = 1;
            xFlag_fProvision = 1;
            xFlag_nVertreter = 1;
            xFlag_fSkonto = 1;
            // kKunde has no flag of its own. It is the only column set without an xFlag_ partner.
            xFlag_nSkontoInTagen = 1;
        }

        /// <summary>
        /// Gets or sets KKunde.
        /// </summary>
        public int kKunde { get; set; }

        /// <summary>
        /// Gets or sets KInetKunde.
        /// </summary>
        public int kInetKunde { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_kInetKunde { get; set; }

        /// <summary>
        /// Gets or sets KKundenKategorie.
        /// </summary>
        public int kKundenKategorie { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_kKundenKategorie { get; set; }

        /// <summary>
        /// Gets or sets CKundenNr.
        /// </summary>
        public string cKundenNr { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_cKundenNr { get; set; }

        /// <summary>
        /// Gets or sets DErstellt.
        /// </summary>
        public DateTime? dErstellt { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_dErstellt { get; set; }

        /// <summary>
        /// Gets or sets FRabatt.
        /// </summary>
        public decimal fRabatt { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_fRabatt { get; set; }

        /// <summary>
        /// Gets or sets CNewsletter.
        /// </summary>
        public string cNewsletter { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_cNewsletter { get; set; }

        /// <summary>
        /// Gets or sets CEbayName.
        /// </summary>
        public string cEbayName { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_cEbayName { get; set; }

        /// <summary>
        /// Gets or sets KBuyer.
        /// </summary>
        public int kBuyer { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_kBuyer { get; set; }

        /// <summary>
        /// Gets or sets CGeburtstag.
        /// </summary>
        public string cGeburtstag { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_cGeburtstag { get; set; }

        /// <summary>
        /// Gets or sets CWWW.
        /// </summary>
        public string cWWW { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_cWWW { get; set; }

        /// <summary>
        /// Gets or sets CSperre.
        /// </summary>
        public string cSperre { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_cSperre { get; set; }

        /// <summary>
        /// Gets or sets KKundenGruppe.
        /// </summary>
        public int kKundenGruppe { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_kKundenGruppe { get; set; }

        /// <summary>
        /// Gets or sets NZahlungsziel.
        /// </summary>
        public int nZahlungsziel { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_nZahlungsziel { get; set; }

        /// <summary>
        /// Gets or sets KSprache.
        /// </summary>
        public int kSprache { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_kSprache { get; set; }

        /// <summary>
        /// Gets or sets CHerkunft.
        /// </summary>
        public string cHerkunft { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_cHerkunft { get; set; }

        /// <summary>
        /// Gets or sets CKassenKunde.
        /// </summary>
        public string cKassenKunde { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_cKassenKunde { get; set; }

        /// <summary>
        /// Gets or sets CHRNr.
        /// </summary>
        public string cHRNr { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_cHRNr { get; set; }

        /// <summary>
        /// Gets or sets KZahlungsart.
        /// </summary>
        public int kZahlungsart { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_kZahlungsart { get; set; }

        /// <summary>
        /// Gets or sets NDebitorennr.
        /// </summary>
        public int nDebitorennr { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_nDebitorennr { get; set; }

        /// <summary>
        /// Gets or sets CSteuerNr.
        /// </summary>
        public string cSteuerNr { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_cSteuerNr { get; set; }

        /// <summary>
        /// Gets or sets NKreditlimit.
        /// </summary>
        public int nKreditlimit { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_nKreditlimit { get; set; }

        /// <summary>
        /// Gets or sets KKundenDrucktext.
        /// </summary>
        public int kKundenDrucktext { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_kKundenDrucktext { get; set; }

        /// <summary>
        /// Gets or sets NMahnstopp.
        /// </summary>
        public int nMahnstopp { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_nMahnstopp { get; set; }

        /// <summary>
        /// Gets or sets NMahnrhythmus.
        /// </summary>
        public int nMahnrhythmus { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_nMahnrhythmus { get; set; }

        /// <summary>
        /// Gets or sets KFirma.
        /// </summary>
        public int kFirma { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_kFirma { get; set; }

        /// <summary>
        /// Gets or sets FProvision.
        /// </summary>
        public decimal fProvision { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_fProvision { get; set; }

        /// <summary>
        /// Gets or sets NVertreter.
        /// </summary>
        public int nVertreter { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_nVertreter { get; set; }

        /// <summary>
        /// Gets or sets FSkonto.
        /// </summary>
        public decimal fSkonto { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_fSkonto { get; set; }

        /// <summary>
        /// Gets or sets NSkontoInTagen.
        /// </summary>
        public int nSkontoInTagen { get; set; }

        /// <summary>
        /// Gets or sets Flag_x.
        /// </summary>
        public byte xFlag_nSkontoInTagen { get; set; }
    }
}
