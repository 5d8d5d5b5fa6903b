-- Stand-in for Microsoft SQL Server: the ERP database (JTL-Wawi, "eazybusiness") as far as the programs read it.
-- The stand-in runs this file into database eazybusiness when that database does not exist yet. One CREATE
-- statement per table (and view) that 024_DraderelWawiJTL's table classes name, with the columns they register;
-- types follow the classes' property types. Keys come from spGetAndUpdatePK and tPk, as in the ERP. The tables and
-- columns that the add-on's own views in the ERP (draderel_v*, made by 006's UpdateQueries) read are added to them.

CREATE SCHEMA Auslieferung;
CREATE SCHEMA RM;
CREATE SCHEMA Rechnung;
CREATE SCHEMA Verkauf;
CREATE SCHEMA Versand;

CREATE TABLE [dbo].[tArtikelAttribut] (
    [kArtikelAttribut] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [kArtikel] int NULL,
    [kAttribut] int NULL,
    [kShop] int NULL
);
CREATE TABLE [Verkauf].[tAuftragAttribut] (
    [kAuftragAttribut] int NOT NULL PRIMARY KEY,
    [kAuftrag] bigint NULL,
    [kAttribut] bigint NULL
);
CREATE TABLE [Verkauf].[tAuftragMerge_Log] (
    [kAuftrag] int NULL,
    [kAuftragAlt] int NULL,
    [dMerge] datetime NULL,
    [kBenutzer] int NULL
);
CREATE TABLE [Verkauf].[tAuftragPositionEigenschaft] (
    [kAuftragPositionEigenschaft] int NOT NULL PRIMARY KEY,
    [kEigenschaftWert] int NULL,
    [kAuftragPosition] int NULL,
    [kEigenschaft] int NULL,
    [fAufpreisNetto] decimal(25,13) NULL,
    [fZusatzgewicht] decimal(25,13) NULL,
    [cWert] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [Verkauf].[tAuftragStorno] (
    [kAuftrag] int NOT NULL PRIMARY KEY,
    [kBenutzer] int NULL,
    [kAuftragStornogrund] int NULL,
    [dStorniert] datetime NULL,
    [cKommentar] nvarchar(255) NULL
);
CREATE TABLE [Verkauf].[tAuftragStornogrund] (
    [kAuftragStornogrund] int NOT NULL PRIMARY KEY,
    [cStornogrund] nvarchar(255) NULL,
    [nAmazonMapping] int NULL,
    [cScxMapping] nvarchar(255) NULL
);
CREATE TABLE [Verkauf].[tAuftragText] (
    [kAuftrag] int NULL,
    [cAnmerkung] nvarchar(255) NULL,
    [cDrucktext] nvarchar(255) NULL,
    [cHinweis] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tBenutzerSuchfilter] (
    [kBenutzerSuchfilter] int NOT NULL PRIMARY KEY,
    [kBenutzer] int NULL,
    [nFilterTyp] int NULL,
    [nModus] int NULL,
    [cName] nvarchar(255) NULL,
    [cValue] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tZahlung] (
    [kZahlung] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [dDatum] datetime NULL,
    [fBetrag] decimal(25,13) NULL,
    [kBestellung] int NULL,
    [kBenutzer] int NULL,
    [nAnzahlung] tinyint NULL,
    [cHinweis] nvarchar(255) NULL,
    [kZahlungsart] int NULL,
    [nKeinExport] tinyint NULL,
    [cSKRManuell] nvarchar(255) NULL,
    [cExternalTransactionId] nvarchar(255) NULL,
    [kZahlungsabgleichUmsatz] int NULL,
    [nZuweisungstyp] int NULL,
    [nZahlungstyp] int NULL,
    [cZuweisungsinfo] nvarchar(255) NULL,
    [nZuweisungswertung] int NULL,
    [kGutschrift] int NULL,
    [kEingangsrechnung] int NULL,
    [kRechnung] int NULL
);
CREATE TABLE [dbo].[tZahlungsart] (
    [kZahlungsart] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cPrtString] nvarchar(255) NULL,
    [nLastschrift] tinyint NULL,
    [cPrtStringVor] nvarchar(255) NULL,
    [cPaymentOption] nvarchar(255) NULL,
    [cKonto] nvarchar(255) NULL,
    [nAusliefernVorZahlung] tinyint NULL,
    [nPrioritaet] tinyint NULL,
    [nMahnwesenAktiv] tinyint NULL,
    [fSkontoWert] decimal(25,13) NULL,
    [nSkontoZeitraum] int NULL,
    [nMatchingOptionen] int NULL,
    [nIstStandard] int NULL,
    [nAktiv] int NULL
);
CREATE TABLE [dbo].[tAttribut] (
    [kAttribut] int NOT NULL PRIMARY KEY,
    [nIstMehrsprachig] int NULL,
    [nIstFreifeld] int NULL,
    [nSortierung] int NULL,
    [cBeschreibung] nvarchar(255) NULL,
    [nBezugstyp] int NULL,
    [nAusgabeweg] int NULL,
    [nIstStandard] int NULL,
    [kFeldTyp] int NULL,
    [cRegEx] nvarchar(255) NULL,
    [cGruppeName] nvarchar(255) NULL,
    [nReadOnly] int NULL,
    [nAktivFuerArtikelOhneWarengruppe] int NULL,
    [nIstPflichtfeld] int NULL,
    [kBestellPos] int NULL,
    [kStueckliste] int NULL,
    [kArtikel] bigint NULL,
    [fAnzahl] decimal(25,13) NULL
);
CREATE TABLE [Rechnung].[tRechnung] (
    [kRechnung] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [kBenutzer] int NULL,
    [kKunde] int NULL,
    [cRechnungsnr] nvarchar(255) NULL,
    [dErstellt] datetime NULL,
    [dValutadatum] datetime NULL,
    [cKundennr] nvarchar(255) NULL,
    [cKundengruppe] nvarchar(255) NULL,
    [kKundengruppe] int NULL,
    [cFirma] nvarchar(255) NULL,
    [kFirmaHistory] int NULL,
    [nZahlungszielTage] int NULL,
    [fSkonto] decimal(25,13) NULL,
    [nSkontoInTage] int NULL,
    [nMahnstop] int NULL,
    [nStatus] int NULL,
    [cVersandlandISO] nvarchar(255) NULL,
    [cVersandlandBundeslandkuerzel] nvarchar(255) NULL,
    [cVersandlandWaehrung] nvarchar(255) NULL,
    [fVersandlandWaehrungsfaktor] decimal(25,13) NULL,
    [cWaehrung] nvarchar(255) NULL,
    [fWaehrungsfaktor] decimal(25,13) NULL,
    [kZahlungsart] int NULL,
    [cZahlungsart] nvarchar(255) NULL,
    [kSprache] int NULL,
    [kFarbe] int NULL,
    [nSteuereinstellung] int NULL,
    [cUstId] nvarchar(255) NULL,
    [nIstExterneRechnung] int NULL,
    [nExistierendeRechnungDrucken] tinyint NULL,
    [nArchiv] tinyint NULL,
    [cVersandart] nvarchar(255) NULL,
    [dLeistungsdatum] datetime NULL,
    [nRechnungStatus] int NULL,
    [kPlattform] int NULL,
    [cExterneAuftragsnummer] nvarchar(255) NULL,
    [kVersandArt] int NULL,
    [nIstProforma] tinyint NULL,
    [nStorno] tinyint NULL,
    [nIstEntwurf] tinyint NULL,
    [cKundeUstId] nvarchar(255) NULL,
    [nIstDropshipping] tinyint NULL,
    [kShop] int NULL,
    [cEbayUsername] nvarchar(255) NULL,
    [nDebitorennr] int NULL,
    [dErstelltWawi] datetime NULL
);
CREATE TABLE [dbo].[tArtikel] (
    [kArtikel] int NOT NULL PRIMARY KEY,
    [cArtNr] nvarchar(255) NULL,
    [fVKNetto] decimal(25,13) NULL,
    [fUVP] decimal(25,13) NULL,
    [cAnmerkung] nvarchar(255) NULL,
    [cPreisliste] nvarchar(255) NULL,
    [cAktiv] nvarchar(1) NULL,
    [nLagerbestand] int NULL,
    [nMindestbestellmaenge] decimal(25,13) NULL,
    [cBarcode] nvarchar(255) NULL,
    [cTopArtikel] nvarchar(1) NULL,
    [cInet] nvarchar(255) NULL,
    [cDelInet] nvarchar(255) NULL,
    [fGewicht] decimal(25,13) NULL,
    [cNeu] nvarchar(255) NULL,
    [cLagerArtikel] nvarchar(255) NULL,
    [cTeilbar] nvarchar(255) NULL,
    [cLagerAktiv] nvarchar(1) NULL,
    [cLagerKleinerNull] nvarchar(1) NULL,
    [nMidestbestand] int NULL,
    [fEKNetto] decimal(25,13) NULL,
    [fEbayPreis] decimal(25,13) NULL,
    [cLagerVariation] nvarchar(1) NULL,
    [nDelete] int NULL,
    [dMod] datetime NULL,
    [fPackeinheit] decimal(25,13) NULL,
    [nVPE] tinyint NULL,
    [fVPEWert] decimal(25,13) NULL,
    [cSuchbegriffe] nvarchar(255) NULL,
    [cTaric] nvarchar(255) NULL,
    [cHerkunftsland] nvarchar(255) NULL,
    [kSteuerklasse] int NULL,
    [dErstelldatum] datetime NULL,
    [dErscheinungsdatum] datetime NULL,
    [nSort] int NULL,
    [kVersandklasse] int NULL,
    [fArtGewicht] decimal(25,13) NULL,
    [cHAN] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [cISBN] nvarchar(255) NULL,
    [cUNNummer] nvarchar(255) NULL,
    [cGefahrnr] nvarchar(255) NULL,
    [cASIN] nvarchar(255) NULL,
    [kEigenschaftKombi] int NULL,
    [kVaterArtikel] int NULL,
    [nIstVater] int NULL,
    [nIstMindestbestand] int NULL,
    [fAbnahmeintervall] decimal(25,13) NULL,
    [kStueckliste] int NULL,
    [cUPC] nvarchar(255) NULL,
    [kWarengruppe] int NULL,
    [cEPID] nvarchar(255) NULL,
    [nMHD] int NULL,
    [nCharge] int NULL,
    [nNichtBestellbar] int NULL,
    [fAmazonVK] decimal(25,13) NULL,
    [nPufferTyp] int NULL,
    [nPuffer] int NULL,
    [nProzentualePreisStaffelAktiv] int NULL,
    [nSeriennummernVerfolgung] int NULL,
    [kHersteller] int NULL,
    [kLieferStatus] int NULL,
    [kMassEinheit] int NULL,
    [fMassMenge] decimal(25,13) NULL,
    [kGrundPreisEinheit] int NULL,
    [fGrundpreisMenge] decimal(25,13) NULL,
    [fBreite] decimal(25,13) NULL,
    [fHoehe] decimal(25,13) NULL,
    [fLaenge] decimal(25,13) NULL,
    [cVPEEinheit] nvarchar(255) NULL,
    [nLiefertageWennAusverkauft] int NULL,
    [kVerkaufsEinheit] int NULL,
    [nBearbeitungszeit] int NULL,
    [dZulaufVerfuegbarAm] datetime NULL,
    [nAutomatischeLiefertageberechnung] int NULL,
    [fLetzterEK] decimal(25,13) NULL,
    [dLetzterEK] datetime NULL,
    [kBenutzerLetzteAenderung] int NULL,
    [fZulaufVerfuegbarMenge] decimal(25,13) NULL,
    [nNeuImSortiment] int NULL,
    [nEbayAbgleich] int NULL,
    [cAmazonFNSKU] nvarchar(255) NULL,
    [kZustand] int NULL,
    [cJfsku] nvarchar(255) NULL,
    [nDefinition] int NULL,
    [nSondertyp] int NULL,
    [nNichtRabattfaehig] int NULL,
    [cLabelNamen] nvarchar(255) NULL,
    [nIstTeilmengenArtikel] int NULL
);
CREATE TABLE [dbo].[tArtikelAttributSprache] (
    [kArtikelAttribut] int NULL,
    [kSprache] int NULL,
    [cWertVarchar] nvarchar(255) NULL,
    [nWertInt] int NULL,
    [fWertDecimal] decimal(25,13) NULL,
    [dWertDateTime] datetime NULL
);
CREATE TABLE [dbo].[tArtikelBeschreibung] (
    [kArtikel] int NULL,
    [kSprache] int NULL,
    [kPlattform] int NULL,
    [kShop] int NULL,
    [cName] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL,
    [cKurzBeschreibung] nvarchar(255) NULL,
    [cUrlPfad] nvarchar(255) NULL,
    [cTitleTag] nvarchar(255) NULL,
    [cMetaDescription] nvarchar(255) NULL,
    [cMetaKeywords] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tArtikelbildPlattform] (
    [kArtikelbildPlattform] int NOT NULL PRIMARY KEY,
    [kBild] int NULL,
    [kArtikel] int NULL,
    [kPlattform] int NULL,
    [kShop] int NULL,
    [nNr] int NULL,
    [nInet] tinyint NULL,
    [kEbayUser] int NULL,
    [cBildname] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tArtikelMerkmal] (
    [kArtikel] int NULL,
    [kMerkmal] int NULL,
    [kMerkmalWert] int NULL
);
CREATE TABLE [dbo].[tArtikelSonderpreis] (
    [kArtikelSonderpreis] int NOT NULL PRIMARY KEY,
    [kArtikel] int NULL,
    [cAktiv] nvarchar(1) NULL,
    [dStart] datetime NULL,
    [nAnzahl] decimal(25,13) NULL,
    [nIstAnzahl] tinyint NULL,
    [nIstDatum] tinyint NULL,
    [dEnde] datetime NULL
);
CREATE TABLE [dbo].[tArtikelZustand] (
    [kArtikelZustand] int NOT NULL PRIMARY KEY,
    [kHauptartikel] int NULL,
    [kZustandArtikel] int NULL
);
CREATE TABLE [dbo].[tArtikelkonfiggruppe] (
    [kArtikel] int NULL,
    [kKonfiggruppe] int NULL,
    [nSort] int NULL
);
CREATE TABLE [dbo].[tAttributShop] (
    [kAttribut] int NULL,
    [kShop] int NULL
);
CREATE TABLE [dbo].[tAttributSprache] (
    [kAttribut] int NULL,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL,
    [cWertListe] nvarchar(255) NULL
);
CREATE TABLE [Verkauf].[tAuftrag] (
    [kAuftrag] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [kBenutzer] int NULL,
    [kKunde] int NULL,
    [cAuftragsNr] nvarchar(255) NULL,
    [nType] int NULL,
    [dErstellt] datetime NULL,
    [kShopauftrag] int NULL,
    [nBeschreibung] int NULL,
    [cInet] nvarchar(255) NULL,
    [cWaehrung] nvarchar(255) NULL,
    [fFaktor] decimal(25,13) NULL,
    [kShop] int NULL,
    [kFirmaHistory] int NULL,
    [kPlattform] int NULL,
    [kSprache] int NULL,
    [cExterneAuftragsnummer] nvarchar(255) NULL,
    [nSteuereinstellung] int NULL,
    [cEbayUsername] nvarchar(255) NULL,
    [cShopZahlungsmodul] nvarchar(255) NULL,
    [nHatUpload] int NULL,
    [fZusatzGewicht] decimal(25,13) NULL,
    [cVersandlandISO] nvarchar(255) NULL,
    [cVersandlandBundeslandKuerzel] nvarchar(255) NULL,
    [cVersandlandWaehrung] nvarchar(255) NULL,
    [fVersandlandWaehrungFaktor] decimal(25,13) NULL,
    [kVersandArt] int NULL,
    [nZahlungszielTage] int NULL,
    [dVoraussichtlichesLieferdatum] datetime NULL,
    [dAuslieferdatum] datetime NULL,
    [fSkonto] decimal(25,13) NULL,
    [nSkontoTage] int NULL,
    [kVorgangsstatus] int NULL,
    [nStorno] tinyint NULL,
    [nKomplettAusgeliefert] tinyint NULL,
    [nLieferPrioritaet] int NULL,
    [nPremiumVersand] tinyint NULL,
    [kRueckhaltegrund] int NULL,
    [kZahlungsart] int NULL,
    [kWarenlager] int NULL,
    [nIstExterneRechnung] tinyint NULL,
    [nIstReadOnly] tinyint NULL,
    [nMaxLiefertage] int NULL,
    [cOutboundId] nvarchar(255) NULL,
    [kFulfillmentLieferant] int NULL,
    [cUstId] nvarchar(255) NULL,
    [nArchiv] int NULL,
    [nReserviert] int NULL,
    [nDebitorennr] int NULL,
    [nAuftragStatus] int NULL,
    [cKundenAuftragsnummer] nvarchar(255) NULL,
    [cAmazonServiceLevel] nvarchar(255) NULL,
    [dExternesErstelldatum] datetime NULL,
    [kFarbe] int NULL,
    [fFinanzierungskosten] decimal(25,13) NULL,
    [kAuftragQuelle] int NULL,
    [nAuftragQuelleAktion] int NULL,
    [kArtikelKarton] int NULL,
    [kAmazonUser] int NULL,
    [cKundenNr] nvarchar(255) NULL,
    [kKundengruppe] int NULL,
    [dErstelltWawi] datetime NULL,
    [dAuslieferungAb] datetime NULL,
    [cKundeUstId] nvarchar(255) NULL,
    [nIstDropshipping] int NULL,
    [nPending] int NULL
);
CREATE TABLE [Verkauf].[tAuftragAdresse] (
    [kAuftrag] int NULL,
    [kKunde] int NULL,
    [cFirma] nvarchar(255) NULL,
    [cAnrede] nvarchar(255) NULL,
    [cTitel] nvarchar(255) NULL,
    [cVorname] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [cStrasse] nvarchar(255) NULL,
    [cPLZ] nvarchar(255) NULL,
    [cOrt] nvarchar(255) NULL,
    [cLand] nvarchar(255) NULL,
    [cTel] nvarchar(255) NULL,
    [cZusatz] nvarchar(255) NULL,
    [cAdressZusatz] nvarchar(255) NULL,
    [cPostID] nvarchar(255) NULL,
    [cMobil] nvarchar(255) NULL,
    [cMail] nvarchar(255) NULL,
    [cFax] nvarchar(255) NULL,
    [cBundesland] nvarchar(255) NULL,
    [cISO] nvarchar(255) NULL,
    [nTyp] int NULL,
    [nZolldokumenteErforderlich] int NULL
);
CREATE TABLE [Verkauf].[tAuftragEckdaten] (
    [kAuftrag] int NOT NULL PRIMARY KEY,
    [fWertBrutto] decimal(25,13) NULL,
    [fZahlung] decimal(25,13) NULL,
    [dBezahlt] datetime NULL
);
CREATE TABLE [Verkauf].[tAuftragPosition] (
    [kAuftragPosition] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [kArtikel] int NULL,
    [kAuftrag] int NULL,
    [cArtNr] nvarchar(255) NULL,
    [nReserviert] int NULL,
    [cName] nvarchar(255) NULL,
    [cHinweis] nvarchar(255) NULL,
    [fAnzahl] decimal(25,13) NULL,
    [fEkNetto] decimal(25,13) NULL,
    [fVKNetto] decimal(25,13) NULL,
    [fRabatt] decimal(25,13) NULL,
    [fMwSt] decimal(25,13) NULL,
    [nSort] int NULL,
    [cNameStandard] nvarchar(255) NULL,
    [kSteuerklasse] int NULL,
    [nType] int NULL,
    [cEinheit] nvarchar(255) NULL,
    [nHatUpload] int NULL,
    [kKonfigVater] int NULL,
    [kKonfigitem] int NULL,
    [kAmazonBestellungPos] int NULL,
    [kAuftragStueckliste] int NULL,
    [kEbayTransaction] nvarchar(255) NULL,
    [fFaktor] decimal(25,13) NULL,
    [kSteuerschluessel] int NULL,
    [fWertNettoGesamtFixiert] decimal(25,13) NULL,
    [fWertBruttoGesamtFixiert] decimal(25,13) NULL
);
CREATE TABLE [Verkauf].[tAuftragRechnung] (
    [kAuftrag] int NULL,
    [kRechnung] int NULL
);
CREATE TABLE [dbo].[tBestellHinweis] (
    [kBestellHinweis] int NOT NULL PRIMARY KEY,
    [cText] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tBestellungAlt] (
    [kBestellungAlt] int NULL,
    [kBestellungNeu] int NULL,
    [cBestellNr] nvarchar(255) NULL,
    [dErstellt] datetime NULL,
    [kInetBestellung] int NULL,
    [cVersandInfo] nvarchar(255) NULL,
    [dVersandt] datetime NULL,
    [cIdentCode] nvarchar(255) NULL,
    [dLieferDatum] datetime NULL,
    [kBestellHinweis] int NULL,
    [kShop] int NULL,
    [kLogistik] int NULL,
    [nPlatform] int NULL,
    [fGutschein] decimal(25,13) NULL,
    [cInetBestellung] nvarchar(255) NULL,
    [cStatus] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tBestellungDokument] (
    [kBestellungDokument] int NOT NULL PRIMARY KEY,
    [kBestellung] int NULL,
    [bDokument] tinyint NULL,
    [nDokumentTyp] int NULL,
    [nDateigroesse] int NULL,
    [cDateierweiterung] nvarchar(255) NULL,
    [dErstellt] datetime NULL,
    [dAenderung] datetime NULL
);
CREATE TABLE [dbo].[tBild] (
    [kBild] int NOT NULL PRIMARY KEY,
    [nDateigroesse] bigint NULL,
    [cHash] nvarchar(255) NULL,
    [nBreite] int NULL,
    [nHoehe] int NULL,
    [dAenderung] datetime NULL,
    [bBild] varbinary(max) NULL,
    [bVorschauBild] varbinary(max) NULL
);
CREATE TABLE [dbo].[tCustomerQuery] (
    [kCustomerQuery] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cQueryText] nvarchar(255) NULL,
    [kKontext] int NULL
);
CREATE TABLE [dbo].[tEigenschaft] (
    [kEigenschaft] int NOT NULL PRIMARY KEY,
    [kArtikel] int NULL,
    [cWaehlbar] nvarchar(255) NULL,
    [nSort] int NULL,
    [cTyp] nvarchar(255) NULL,
    [cAktiv] nvarchar(1) NULL
);
CREATE TABLE [dbo].[tEigenschaftKombiWert] (
    [kEigenschaftKombi] int NULL,
    [kEigenschaft] int NULL,
    [kEigenschaftWert] int NULL
);
CREATE TABLE [dbo].[tEigenschaftSprache] (
    [kEigenschaft] int NULL,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tEigenschaftWertSprache] (
    [kEigenschaftWert] int NULL,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tEigenschaftWert] (
    [kEigenschaftWert] int NOT NULL PRIMARY KEY,
    [kEigenschaft] int NULL,
    [fAufpreis] decimal(25,13) NULL,
    [cArtNr] nvarchar(255) NULL,
    [nSort] int NULL,
    [fLagerbestand] decimal(25,13) NULL,
    [cBarcode] nvarchar(255) NULL,
    [cAktiv] nvarchar(1) NULL
);
CREATE TABLE [dbo].[tEinheitSprache] (
    [kEinheit] int NOT NULL PRIMARY KEY,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[teinstellungen] (
    [kEinstellungen] int NOT NULL PRIMARY KEY,
    [cKopfPic] nvarchar(255) NULL,
    [cDrucker] nvarchar(255) NULL,
    [fMwSt] decimal(25,13) NULL,
    [nZahlungsziel] int NULL,
    [cFax] nvarchar(255) NULL,
    [cLagerbestand] nvarchar(1) NULL,
    [cLootSize] nvarchar(1) NULL,
    [cLagerKleinerNull] nvarchar(1) NULL,
    [cFaxParam] nvarchar(255) NULL,
    [cRechnung2x] nvarchar(1) NULL,
    [cRechnungsDrucker] nvarchar(255) NULL,
    [cUSt] nvarchar(255) NULL,
    [cEtikettDrucker] nvarchar(255) NULL,
    [nRunden] tinyint NULL,
    [nLog] int NULL,
    [cLogPfad] nvarchar(255) NULL,
    [cLieferschein2x] nvarchar(1) NULL,
    [nLagerAnzahl] int NULL,
    [cBeschreibung] nvarchar(1) NULL,
    [nAuftragAendern] int NULL,
    [nSNAbfragen] int NULL
);
CREATE TABLE [Verkauf].[tExterneRechnung] (
    [kExterneRechnung] int NOT NULL PRIMARY KEY,
    [kKunde] int NULL,
    [kBenutzer] int NULL,
    [kFirmaHistory] int NULL,
    [kPlattform] int NULL,
    [kAmazonUser] int NULL,
    [cExterneRechnungsnr] nvarchar(255) NULL,
    [dBelegzeitpunktUtc] datetime NULL,
    [cVerkaeuferUstId] nvarchar(255) NULL,
    [cVerkaeuferUstLandISO] nvarchar(255) NULL,
    [cKaeuferUstId] nvarchar(255) NULL,
    [cKaeuferUstLandISO] nvarchar(255) NULL,
    [nKaeuferUstIdArt] int NULL,
    [cSdIKontoNr] nvarchar(255) NULL,
    [nUstIdBerechnungsadresse] tinyint NULL,
    [cSteuerbehoerdeEbene] nvarchar(255) NULL,
    [cSteuerbehoerde] nvarchar(255) NULL,
    [cWaehrungISO] nvarchar(255) NULL,
    [fWaehrungsfaktor] decimal(25,13) NULL,
    [dWaehrungsfaktorZeitpunktUtc] datetime NULL,
    [fUmgerechneterGesamtUstBetrag] decimal(25,13) NULL,
    [cRechnungsadresseFirma] nvarchar(255) NULL,
    [cRechnungsadresseAnrede] nvarchar(255) NULL,
    [cRechnungsadresseTitel] nvarchar(255) NULL,
    [cRechnungsadresseVorname] nvarchar(255) NULL,
    [cRechnungsadresseName] nvarchar(255) NULL,
    [cRechnungsadresseStrasse] nvarchar(255) NULL,
    [cRechnungsadresseOrt] nvarchar(255) NULL,
    [cRechnungsadressePLZ] nvarchar(255) NULL,
    [cRechnungsadresseLand] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tFarbe] (
    [kFarbe] int NOT NULL PRIMARY KEY,
    [nFarbcode] bigint NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tfirma] (
    [kFirma] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cUnternehmer] nvarchar(255) NULL,
    [cStrasse] nvarchar(255) NULL,
    [cPLZ] nvarchar(255) NULL,
    [cOrt] nvarchar(255) NULL,
    [cLand] nvarchar(255) NULL,
    [cTel] nvarchar(255) NULL,
    [cFax] nvarchar(255) NULL,
    [cEMail] nvarchar(255) NULL,
    [cWWW] nvarchar(255) NULL,
    [cBLZ] nvarchar(255) NULL,
    [cKontoNr] nvarchar(255) NULL,
    [cBank] nvarchar(255) NULL,
    [cSteuerNr] nvarchar(255) NULL,
    [cInet] nvarchar(255) NULL,
    [cIntrashipKdNr] nvarchar(255) NULL,
    [cUPSKdNr] nvarchar(255) NULL,
    [cIBAN] nvarchar(255) NULL,
    [cBIC] nvarchar(255) NULL,
    [cKopfGrafik] nvarchar(255) NULL,
    [cFusszeile] nvarchar(255) NULL,
    [cKontoInhaber] nvarchar(255) NULL,
    [cAktiv] nvarchar(255) NULL,
    [cGlaeubigerID] nvarchar(255) NULL,
    [cLandISO] nvarchar(255) NULL,
    [cPayPalEMail] nvarchar(255) NULL,
    [nKleinunternehmer] int NULL,
    [cObfuskierung] nvarchar(255) NULL,
    [cUSTID] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tFirmaHistory] (
    [kFirmaHistory] int NOT NULL PRIMARY KEY,
    [kFirma] int NULL
);
CREATE TABLE [dbo].[tFirmaUStIdNr] (
    [kFirmaUStIdNr] int NOT NULL PRIMARY KEY,
    [kFirma] int NULL,
    [cLandISO] nvarchar(255) NULL,
    [cUStId] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tgutschrift] (
    [kGutschrift] int NOT NULL PRIMARY KEY,
    [kRechnung] int NULL,
    [cGutschriftNr] nvarchar(255) NULL,
    [dErstellt] datetime NULL
);
CREATE TABLE [dbo].[tHersteller] (
    [kHersteller] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cHomepage] nvarchar(255) NULL,
    [nSort] int NULL,
    [cMetaTitle] nvarchar(255) NULL,
    [cMetaKeywords] nvarchar(255) NULL,
    [cMetaDescription] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tHintergrundDienst] (
    [nSek] int NULL,
    [nKeinShop] tinyint NULL,
    [nKundenupdate] tinyint NULL,
    [nAktiv] tinyint NULL,
    [nReDrucken] tinyint NULL,
    [nWebshopAuftrag] tinyint NULL,
    [nKeinEbay] tinyint NULL,
    [nEbaySmall] tinyint NULL,
    [nEbayAuftrag] tinyint NULL,
    [nKeinAmazon] tinyint NULL,
    [nAmazonAuftrag] tinyint NULL,
    [nEbayBestand] tinyint NULL,
    [nWaehrung] tinyint NULL,
    [nRepricer] tinyint NULL,
    [nRetourenErstellen] tinyint NULL,
    [nUpdateBilderBeschreibung] tinyint NULL,
    [nKeinFulfillment] tinyint NULL,
    [nKeinZahlungsabgleich] tinyint NULL
);
CREATE TABLE [dbo].[tinetzahlungsinfo] (
    [kInetZahlungsInfo] int NOT NULL PRIMARY KEY,
    [kInetBestellung] int NULL,
    [cBankName] nvarchar(255) NULL,
    [cBLZ] nvarchar(255) NULL,
    [cKontoNr] nvarchar(255) NULL,
    [cKartenNr] nvarchar(255) NULL,
    [cGueltigkeit] nvarchar(255) NULL,
    [cCVV] nvarchar(255) NULL,
    [cKartenTyp] nvarchar(255) NULL,
    [cInhaber] nvarchar(255) NULL,
    [kBestellung] int NULL,
    [kShop] int NULL,
    [cIBAN] nvarchar(255) NULL,
    [cBIC] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tkategorie] (
    [kKategorie] int NOT NULL PRIMARY KEY,
    [kOberKategorie] int NULL,
    [nSort] int NULL,
    [cAktiv] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tKategorieAttribut] (
    [kKategorieAttribut] int NOT NULL PRIMARY KEY,
    [kKategorie] int NULL,
    [kAttribut] int NULL,
    [kShop] int NULL
);
CREATE TABLE [dbo].[tKategorieAttributSprache] (
    [kKategorieAttribut] int NULL,
    [kSprache] int NULL,
    [cWertVarchar] nvarchar(255) NULL,
    [nWertInt] int NULL,
    [fWertDecimal] decimal(25,13) NULL,
    [dWertDateTime] datetime NULL
);
CREATE TABLE [dbo].[tKategorieRabatt] (
    [kKategorie] int NULL,
    [kKundenGruppe] int NULL,
    [kShop] int NULL,
    [fRabatt] decimal(25,13) NULL
);
CREATE TABLE [dbo].[tKategorieShop] (
    [kKategorie] int NULL,
    [kShop] int NULL,
    [cInet] nvarchar(255) NULL,
    [cDelInet] nvarchar(255) NULL,
    [nInBearbeitung] bit NULL
);
CREATE TABLE [dbo].[tKategorieSprache] (
    [kKategorie] int NULL,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL,
    [kPlattform] int NULL,
    [kShop] int NULL,
    [cUrlPfad] nvarchar(255) NULL,
    [cTitleTag] nvarchar(255) NULL,
    [cMetaDescription] nvarchar(255) NULL,
    [cMetaKeywords] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tkategorieartikel] (
    [kKategorieArtikel] int NOT NULL PRIMARY KEY,
    [kArtikel] bigint NULL,
    [kKategorie] bigint NULL
);
CREATE TABLE [dbo].[tkonfigitem] (
    [kKonfigitem] int NOT NULL PRIMARY KEY,
    [kKonfiggruppe] int NULL,
    [kArtikel] int NULL,
    [nPosTyp] int NULL,
    [bSelektiert] tinyint NULL,
    [bEmpfohlen] tinyint NULL,
    [bName] tinyint NULL,
    [bPreis] tinyint NULL,
    [nSort] int NULL,
    [bRabatt] tinyint NULL,
    [bZuschlag] tinyint NULL,
    [fMin] decimal(25,13) NULL,
    [fMax] decimal(25,13) NULL,
    [fInitial] decimal(25,13) NULL,
    [fStandardpreis] decimal(25,13) NULL,
    [bIgnoreMultiplier] tinyint NULL
);
CREATE TABLE [dbo].[tkonfigitempreis] (
    [kKonfigitem] int NOT NULL PRIMARY KEY,
    [kKundengruppe] int NULL,
    [kSteuerklasse] int NULL,
    [fPreis] decimal(25,13) NULL,
    [kShop] int NULL,
    [nTyp] tinyint NULL
);
CREATE TABLE [dbo].[tkonfigitemsprache] (
    [kKonfigitem] nvarchar(255) NULL,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tkontodaten] (
    [kKontoDaten] int NOT NULL PRIMARY KEY,
    [kKunde] int NULL,
    [kLieferant] int NULL,
    [cBankName] nvarchar(255) NULL,
    [cBLZ] nvarchar(255) NULL,
    [cKontoNr] nvarchar(255) NULL,
    [cKartenNr] nvarchar(255) NULL,
    [cGueltigkeit] nvarchar(255) NULL,
    [cCVV] nvarchar(255) NULL,
    [cKartenTyp] nvarchar(255) NULL,
    [cInhaber] nvarchar(255) NULL,
    [cIBAN] nvarchar(255) NULL,
    [cBIC] nvarchar(255) NULL,
    [nStandard] int NULL
);
CREATE TABLE [dbo].[tkunde] (
    [kKunde] int NOT NULL PRIMARY KEY,
    [kInetKunde] int NULL,
    [kKundenKategorie] int NULL,
    [cKundenNr] nvarchar(255) NULL,
    [cFirma] nvarchar(255) NULL,
    [cAnrede] nvarchar(255) NULL,
    [cTitel] nvarchar(255) NULL,
    [cVorname] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [cStrasse] nvarchar(255) NULL,
    [cPLZ] nvarchar(255) NULL,
    [cOrt] nvarchar(255) NULL,
    [cLand] nvarchar(255) NULL,
    [cTel] nvarchar(255) NULL,
    [cFax] nvarchar(255) NULL,
    [cEMail] nvarchar(255) NULL,
    [dErstellt] datetime NULL,
    [cMobil] nvarchar(255) NULL,
    [cHaendler] nvarchar(255) NULL,
    [fRabatt] decimal(25,13) NULL,
    [cUSTID] nvarchar(255) NULL,
    [cNewsletter] nvarchar(255) NULL,
    [cZusatz] nvarchar(255) NULL,
    [cZHaenden] nvarchar(255) NULL,
    [cEbayName] nvarchar(255) NULL,
    [kBuyer] int NULL,
    [cAdressZusatz] nvarchar(255) NULL,
    [cGeburtstag] nvarchar(255) NULL,
    [cWWW] nvarchar(255) NULL,
    [cSperre] nvarchar(255) NULL,
    [cPostID] nvarchar(255) NULL,
    [kKundenGruppe] int NULL,
    [nZahlungsziel] int NULL,
    [kSprache] int NULL,
    [cISO] nvarchar(255) NULL,
    [cBundesland] nvarchar(255) NULL,
    [cHerkunft] nvarchar(255) NULL,
    [cKassenKunde] nvarchar(255) NULL,
    [cHRNr] nvarchar(255) NULL,
    [kZahlungsart] int NULL,
    [nDebitorennr] int NULL,
    [cSteuerNr] nvarchar(255) NULL,
    [nKreditlimit] int NULL,
    [kKundenDrucktext] int NULL,
    [nMahnstopp] tinyint NULL,
    [nMahnrhythmus] int NULL,
    [kFirma] int NULL,
    [fProvision] decimal(25,13) NULL,
    [nVertreter] int NULL,
    [fSkonto] decimal(25,13) NULL,
    [nSkontoInTagen] int NULL,
    [cAnmerkung] nvarchar(255) NULL,
    [cAktiv] nvarchar(255) NULL,
    [nDrittland] tinyint NULL,
    [cStatus] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tKundenGruppe] (
    [kKundenGruppe] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [nStandard] tinyint NULL,
    [nShopLogin] tinyint NULL,
    [nNettoPreise] tinyint NULL,
    [fRabatt] decimal(25,13) NULL,
    [kKundenDrucktext] int NULL
);
CREATE TABLE [dbo].[tLaufendeNummern] (
    [kLaufendeNummer] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [nNummer] int NULL,
    [cPrefix] nvarchar(255) NULL,
    [cSuffix] nvarchar(255) NULL,
    [kFirma] int NULL,
    [cTable] nvarchar(255) NULL,
    [cColumn] nvarchar(255) NULL,
    [cAnzeigename] nvarchar(255) NULL,
    [cTypeColumn] nvarchar(255) NULL,
    [cTypeValue] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tliefartikel] (
    [kLiefArtikel] int NOT NULL PRIMARY KEY,
    [tArtikel_kArtikel] int NULL,
    [tLieferant_kLieferant] int NULL,
    [fEKBrutto] decimal(25,13) NULL,
    [fEKNetto] decimal(25,13) NULL,
    [cLiefArtNr] nvarchar(255) NULL,
    [cWaehrung] nvarchar(255) NULL,
    [cLiefFrist] nvarchar(255) NULL,
    [nLieferbar] int NULL,
    [cSonstiges] nvarchar(255) NULL,
    [nStandard] tinyint NULL,
    [nMindestAbnahme] int NULL,
    [nAbnahmeIntervall] decimal(25,13) NULL,
    [fLagerbestand] decimal(25,13) NULL,
    [nLieferzeit] int NULL,
    [nDropShipping] tinyint NULL,
    [nDropShippingStandard] tinyint NULL,
    [cName] nvarchar(255) NULL,
    [fDurchschnittlicheLieferzeit] decimal(25,13) NULL,
    [nLagerBeachten] tinyint NULL,
    [dLBGeaendert] datetime NULL,
    [cVPEEinheit] nvarchar(255) NULL,
    [nVPEMenge] int NULL,
    [fMwSt] decimal(25,13) NULL,
    [nLieferzeitAusLieferant] tinyint NULL
);
CREATE TABLE [dbo].[tlieferadresse] (
    [kLieferAdresse] int NOT NULL PRIMARY KEY,
    [kKunde] int NULL,
    [cFirma] nvarchar(255) NULL,
    [cAnrede] nvarchar(255) NULL,
    [cTitel] nvarchar(255) NULL,
    [cVorname] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [cStrasse] nvarchar(255) NULL,
    [cPLZ] nvarchar(255) NULL,
    [cOrt] nvarchar(255) NULL,
    [cLand] nvarchar(255) NULL,
    [cTel] nvarchar(255) NULL,
    [cZusatz] nvarchar(255) NULL,
    [cAdressZusatz] nvarchar(255) NULL,
    [cPostID] nvarchar(255) NULL,
    [cMobil] nvarchar(255) NULL,
    [cMail] nvarchar(255) NULL,
    [cFax] nvarchar(255) NULL,
    [cBundesland] nvarchar(255) NULL,
    [cISO] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tLieferschein] (
    [kLieferschein] int NOT NULL PRIMARY KEY,
    [kBestellung] int NULL,
    [kBenutzer] int NULL,
    [cLieferscheinNr] nvarchar(255) NULL,
    [cHinweis] nvarchar(255) NULL,
    [dMailVersand] datetime NULL,
    [dErstellt] datetime NULL,
    [dGedruckt] datetime NULL,
    [nFulfillment] tinyint NULL,
    [kLieferantenBestellung] int NULL,
    [kSessionId] int NULL
);
CREATE TABLE [dbo].[tLieferscheinPos] (
    [kLieferscheinPos] int NOT NULL PRIMARY KEY,
    [kLieferschein] int NULL,
    [kBestellPos] int NULL,
    [fAnzahl] decimal(25,13) NULL,
    [cHinweis] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tLogistik] (
    [kLogistik] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cURL] nvarchar(255) NULL,
    [nStandard] tinyint NULL,
    [cAmazonCC] nvarchar(255) NULL,
    [cEbayCC] nvarchar(255) NULL,
    [kVersanddatenExportVorlage] int NULL,
    [kVersanddatenImportVorlage] int NULL,
    [nPaketeAutomatischErzeugen] tinyint NULL,
    [fMaxGewicht] decimal(25,13) NULL,
    [kExportVorlage] int NULL,
    [kSendungsdatenImportVorlage] int NULL
);
CREATE TABLE [dbo].[tMassEinheit] (
    [kMassEinheit] int NOT NULL PRIMARY KEY,
    [cCode] nvarchar(255) NULL,
    [cDisplayCode] nvarchar(255) NULL,
    [kBezugsMassEinheit] int NULL,
    [fBezugsMassEinheitFaktor] decimal(25,13) NULL
);
CREATE TABLE [dbo].[tMerkmal] (
    [kMerkmal] int NOT NULL PRIMARY KEY,
    [nSort] int NULL,
    [nGlobal] tinyint NULL,
    [cTyp] nvarchar(255) NULL,
    [nVerwendungszweck] tinyint NULL,
    [nMehrfachauswahl] tinyint NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tMerkmalSprache] (
    [kMerkmal] int NULL,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tMerkmalWertSprache] (
    [kMerkmalWert] int NULL,
    [kSprache] int NULL,
    [cWert] nvarchar(255) NULL,
    [cSeo] nvarchar(255) NULL,
    [cMetaTitle] nvarchar(255) NULL,
    [cMetaKeywords] nvarchar(255) NULL,
    [cMetaDescription] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tOptions] (
    [cKey] nvarchar(255) NOT NULL PRIMARY KEY,
    [cValue] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tPicklistePos] (
    [kPicklistePos] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [kPickliste] int NULL,
    [kWarenLager] int NULL,
    [kWarenLagerEingang] int NULL,
    [fAnzahl] decimal(25,13) NULL,
    [kBestellPos] int NULL,
    [kPicklistePosStatus] int NULL,
    [kArtikel] int NULL,
    [kWarenlagerPlatz] int NULL,
    [kPicklistePos_Ursprung] int NULL,
    [kLieferscheinPos] int NULL,
    [kBestellung] int NULL,
    [nPickPrio] int NULL,
    [nStatus] int NULL,
    [kAnsprechpartner] int NULL
);
CREATE TABLE [dbo].[tpk] (
    [cName] nvarchar(255) NULL,
    [nummer] int NULL,
    [dChanged] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tPlattform] (
    [nPlattform] int NOT NULL PRIMARY KEY,
    [cID] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [nInet] int NULL,
    [cWaehrung] nvarchar(255) NULL,
    [nTyp] int NULL
);
CREATE TABLE [dbo].[tPreisDetail] (
    [kPreis] int NULL,
    [nAnzahlAb] int NULL,
    [fNettoPreis] decimal(25,13) NULL
);
CREATE TABLE [dbo].[tPreis] (
    [kPreis] int NOT NULL PRIMARY KEY,
    [kArtikel] int NULL,
    [kKundenGruppe] int NULL,
    [kShop] int NULL,
    [kKunde] int NULL
);
CREATE TABLE [dbo].[tQueue] (
    [kShop] int NOT NULL PRIMARY KEY,
    [kPlattform] int NULL,
    [cName] nvarchar(255) NULL,
    [kWert] int NULL,
    [nAction] int NULL,
    [kOption1] int NULL,
    [kOption2] int NULL,
    [nInBearbeitung] tinyint NULL
);
CREATE TABLE [Rechnung].[tRechnungAdresse] (
    [kRechnung] int NULL,
    [kKunde] int NULL,
    [cFirma] nvarchar(255) NULL,
    [cAnrede] nvarchar(255) NULL,
    [cTitel] nvarchar(255) NULL,
    [cVorname] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [cStrasse] nvarchar(255) NULL,
    [cPLZ] nvarchar(255) NULL,
    [cOrt] nvarchar(255) NULL,
    [cLand] nvarchar(255) NULL,
    [cTel] nvarchar(255) NULL,
    [cZusatz] nvarchar(255) NULL,
    [cAdresszusatz] nvarchar(255) NULL,
    [cPostID] nvarchar(255) NULL,
    [cMobil] nvarchar(255) NULL,
    [cMail] nvarchar(255) NULL,
    [cFax] nvarchar(255) NULL,
    [cBundesland] nvarchar(255) NULL,
    [cISO] nvarchar(255) NULL,
    [nZolldokumenteErforderlich] tinyint NULL,
    [nTyp] int NULL
);
CREATE TABLE [Rechnung].[tRechnungPosition] (
    [kRechnungPosition] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [kRechnung] int NULL,
    [kAuftrag] int NULL,
    [kAuftragPosition] int NULL,
    [kArtikel] int NULL,
    [cArtNr] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [cEinheit] nvarchar(255) NULL,
    [fAnzahl] decimal(25,13) NULL,
    [fMwSt] decimal(25,13) NULL,
    [fVkNetto] decimal(25,13) NULL,
    [fRabatt] decimal(25,13) NULL,
    [nType] int NULL,
    [kKonfigVaterRechnungPos] int NULL,
    [kStuecklisteRechnungPos] int NULL,
    [fGewicht] decimal(25,13) NULL,
    [fVersandgewicht] decimal(25,13) NULL,
    [fEkNetto] decimal(25,13) NULL,
    [nSort] int NULL,
    [kSteuerschluessel] int NULL,
    [kSteuerklasse] int NULL,
    [fWertNettoGesamtFixiert] decimal(25,13) NULL,
    [fWertBruttoGesamtFixiert] decimal(25,13) NULL
);
CREATE TABLE [dbo].[trechnungsadresse] (
    [kRechnungsAdresse] int NOT NULL PRIMARY KEY,
    [kKunde] int NULL,
    [cFirma] nvarchar(255) NULL,
    [cAnrede] nvarchar(255) NULL,
    [cTitel] nvarchar(255) NULL,
    [cVorname] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [cStrasse] nvarchar(255) NULL,
    [cPLZ] nvarchar(255) NULL,
    [cOrt] nvarchar(255) NULL,
    [cLand] nvarchar(255) NULL,
    [cTel] nvarchar(255) NULL,
    [cZusatz] nvarchar(255) NULL,
    [cAdressZusatz] nvarchar(255) NULL,
    [cPostID] nvarchar(255) NULL,
    [cMobil] nvarchar(255) NULL,
    [cMail] nvarchar(255) NULL,
    [cFax] nvarchar(255) NULL,
    [cBundesland] nvarchar(255) NULL,
    [cISO] nvarchar(255) NULL,
    [cKundenNr] nvarchar(255) NULL,
    [cZHaenden] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tReserviert] (
    [kArtikel] int NULL,
    [fAnzahl] decimal(25,13) NULL,
    [kKey] int NULL,
    [kPlattform] int NULL,
    [kBestellung] int NULL,
    [fBestandReserviert] decimal(25,13) NULL,
    [fBestandReserviertEigen] decimal(25,13) NULL
);
CREATE TABLE [dbo].[tRueckhalteGrund] (
    [kRueckhalteGrund] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [nZusammenfassbar] tinyint NULL,
    [nEinkaufslisteGesperrt] tinyint NULL
);
CREATE TABLE [dbo].[tShippingServiceProvider] (
    [kShippingServiceProvider] int NOT NULL PRIMARY KEY,
    [nShippingServiceProviderType] int NULL,
    [nTrackingServiceProviderType] int NULL,
    [nOrderNo] int NULL,
    [nBeta] int NULL,
    [nVisible] int NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tShop] (
    [kShop] int NOT NULL PRIMARY KEY,
    [cAPIKey] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [cServerWeb] nvarchar(255) NULL,
    [cBenutzerWeb] nvarchar(255) NULL,
    [cPasswortWeb] nvarchar(255) NULL,
    [nHttpPut] tinyint NULL,
    [nShopAuftragsNr] tinyint NULL,
    [nGesperrt] tinyint NULL,
    [kFirma] int NULL,
    [nAngebot] tinyint NULL,
    [kKategorie] int NULL,
    [nTyp] tinyint NULL,
    [kAlterShop] int NULL,
    [kWarenlager] int NULL,
    [kWarenlagerPlatz] int NULL,
    [kWarenlagerRetoure] int NULL,
    [kWarenlagerRetourePlatz] int NULL,
    [nWarenlagerPlatztyp] int NULL,
    [nWarenlagerRetourePlatztyp] int NULL,
    [cBelegDrucker] nvarchar(255) NULL,
    [cGutscheinDrucker] nvarchar(255) NULL,
    [nAktiv] tinyint NULL
);
CREATE TABLE [dbo].[tShopKundenGruppe] (
    [kWebShop] int NOT NULL PRIMARY KEY,
    [kKundenGruppe] int NULL,
    [nStandard] tinyint NULL,
    [kShopKundengruppe] int NULL
);
CREATE TABLE [dbo].[tShopSprache] (
    [kWebShop] int NULL,
    [kSprache] int NULL,
    [nStandard] tinyint NULL
);
CREATE TABLE [dbo].[tShopUeberverkaeufeMoeglich] (
    [kPlattformUeberverkaeufeMoeglich] int NOT NULL PRIMARY KEY,
    [kArtikel] int NULL,
    [nPlattform] nvarchar(255) NULL,
    [kShop] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tShopWaehrung] (
    [kWebShop] int NULL,
    [kWaehrung] int NULL,
    [nStandard] tinyint NULL
);
CREATE TABLE [dbo].[tSpracheUsed] (
    [kSprache] int NOT NULL PRIMARY KEY,
    [cNameEng] nvarchar(255) NULL,
    [cNameDeu] nvarchar(255) NULL,
    [cISO] nvarchar(255) NULL,
    [nStandard] int NULL,
    [cKultur] nvarchar(255) NULL,
    [cISO2] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tSprachen] (
    [kSprache] int NOT NULL PRIMARY KEY,
    [cNameEng] nvarchar(255) NULL,
    [cNameDeu] nvarchar(255) NULL,
    [cISO] nvarchar(255) NULL,
    [cKultur] nvarchar(255) NULL,
    [cISO2] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tSteuerklasse] (
    [kSteuerklasse] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [nStandard] int NULL,
    [nTyp] int NULL
);
CREATE TABLE [dbo].[tSteuersatz] (
    [kSteuersatz] int NOT NULL PRIMARY KEY,
    [kSteuerzone] int NULL,
    [kSteuerklasse] int NULL,
    [fSteuersatz] decimal(25,13) NULL,
    [nPrio] tinyint NULL,
    [kStSchl] int NULL,
    [kStSchlIGL] int NULL,
    [kStSchlUStIGL] int NULL,
    [kStSchlReverse] int NULL,
    [kSteuerschluessel] int NULL
);
CREATE TABLE [dbo].[tSteuerzone] (
    [kSteuerzone] int NOT NULL PRIMARY KEY,
    [kFirma] int NULL,
    [cName] nvarchar(255) NULL,
    [cLandISO] nvarchar(255) NULL,
    [nUStIdAusFirmenland] int NULL,
    [nUstIdB2B] int NULL,
    [nUstIdB2C] int NULL
);
CREATE TABLE [dbo].[tSteuerzoneLand] (
    [kSteuerzone] int NOT NULL PRIMARY KEY,
    [cISO] nvarchar(255) NULL,
    [cKuerzelBundesland] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tVersand] (
    [kVersand] int NOT NULL PRIMARY KEY,
    [kLieferschein] int NULL,
    [kBenutzer] int NULL,
    [kLogistik] int NULL,
    [cIdentCode] nvarchar(255) NULL,
    [dErstellt] datetime NULL,
    [cHinweis] nvarchar(255) NULL,
    [fGewicht] decimal(25,13) NULL,
    [kVersandArt] int NULL,
    [cLogistiker] nvarchar(255) NULL,
    [cFulfillmentCenter] nvarchar(255) NULL,
    [dAnkunftszeit] datetime NULL,
    [nVerpackZeitSek] int NULL,
    [dVersendet] datetime NULL,
    [nStatus] int NULL,
    [cShipmentId] nvarchar(255) NULL,
    [cReference] nvarchar(255) NULL,
    [cShipmentOrderId] nvarchar(255) NULL,
    [cEnclosedReturnIdentCode] nvarchar(255) NULL,
    [nViaAmazonMWS] int NULL,
    [kKartonAuftragPos] int NULL,
    [kReturnVersandart] int NULL
);
CREATE TABLE [dbo].[tVersanddatenExportVorlage] (
    [kVersanddatenExportVorlage] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cContentXml] nvarchar(255) NULL,
    [cFilenameTemplate] nvarchar(255) NULL,
    [nExistingFileAction] int NULL,
    [kAdressExportVorlage] int NULL,
    [nExpertenmodus] int NULL,
    [cPathTemplate] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tVersandLabel] (
    [kVersandLabel] int NOT NULL PRIMARY KEY,
    [bLabel] varbinary(max) NULL,
    [cHash] nvarchar(255) NULL,
    [dZeitstempel] datetime NULL,
    [bExportDoc] varbinary(max) NULL,
    [bCodDoc] varbinary(max) NULL
);
CREATE TABLE [dbo].[tversandart] (
    [kVersandArt] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [fPrice] decimal(25,13) NULL,
    [cAktiv] nvarchar(1) NULL,
    [cInet] nvarchar(255) NULL,
    [cZahlungsInfo] nvarchar(255) NULL,
    [fMwSt] decimal(25,13) NULL,
    [cDruckText] nvarchar(255) NULL,
    [fVKFreiAB] decimal(25,13) NULL,
    [cAuftragsText] nvarchar(255) NULL,
    [fZusatzGewicht] decimal(25,13) NULL,
    [nEigeneVersandart] tinyint NULL,
    [kMainVersandart] int NULL,
    [nVerwiegePflicht] tinyint NULL,
    [nTrackingIDEingabePflicht] tinyint NULL,
    [nExpress] tinyint NULL,
    [cTrackingIDRegex] nvarchar(255) NULL,
    [nTrackingIDVon] tinyint NULL,
    [nTrackingIDBis] tinyint NULL,
    [nPrioritaet] int NULL,
    [nEtikettenDrucken] tinyint NULL,
    [nEtikettenStartRueckfrage] tinyint NULL,
    [kEtikettenFormular] int NULL,
    [nVersandMailSenden] tinyint NULL,
    [nVersandSchnittstelle] tinyint NULL,
    [cTrackingUrlTemplate] nvarchar(255) NULL,
    [cAmazonCarrierCode] nvarchar(255) NULL,
    [cEbayCarrierCode] nvarchar(255) NULL,
    [kVersanddatenExportVorlage] int NULL,
    [kVersanddatenImportVorlage] int NULL,
    [nAmazonPrime] tinyint NULL,
    [kShippingServiceProviderType] int NULL,
    [cMarktplatzLieferservice] nvarchar(255) NULL,
    [kSteuerklasse] int NULL,
    [fEKPreis] decimal(25,13) NULL,
    [kLogistik] int NULL,
    [kVersandVorlage] int NULL,
    [kAdressExportVorlage] int NULL,
    [nVersandMailNichtSenden] tinyint NULL
);
CREATE TABLE [Verkauf].[tVorgangsstatus] (
    [kVorgangsstatus] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [nAngebot] tinyint NULL,
    [nAuftrag] tinyint NULL,
    [nRechnung] tinyint NULL
);
CREATE TABLE [dbo].[tWaehrung] (
    [kWaehrung] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cNameHTML] nvarchar(255) NULL,
    [fFaktor] decimal(25,13) NULL,
    [cEAMapping] nvarchar(255) NULL,
    [nStandard] int NULL,
    [nVorBetrag] int NULL,
    [cTrennzeichenCent] nvarchar(255) NULL,
    [cTrennzeichenTausend] nvarchar(255) NULL,
    [dAktualisiert] datetime NULL
);
CREATE TABLE [dbo].[tWarenLager] (
    [kWarenLager] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cKuerzel] nvarchar(255) NULL,
    [cLagerTyp] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL,
    [cStrasse] nvarchar(255) NULL,
    [cPLZ] nvarchar(255) NULL,
    [cOrt] nvarchar(255) NULL,
    [cLand] nvarchar(255) NULL,
    [cAnsprechpartnerAnrede] nvarchar(255) NULL,
    [cAnsprechpartnerVorname] nvarchar(255) NULL,
    [cAnsprechpartnerName] nvarchar(255) NULL,
    [cAnsprechpartnerTel] nvarchar(255) NULL,
    [cAnsprechpartnerFax] nvarchar(255) NULL,
    [cAnsprechpartnerEMail] nvarchar(255) NULL,
    [cAnsprechpartnerAbteilung] nvarchar(255) NULL,
    [cBundesland] nvarchar(255) NULL,
    [kFirma] int NULL,
    [kUser] int NULL,
    [nFulfillment] int NULL,
    [nLagerplatzVerwaltung] int NULL,
    [nAuslieferungsPrio] int NULL,
    [nPackStationAktiv] int NULL,
    [cDimension1Name] nvarchar(255) NULL,
    [cDimension1Trennzeichen] nvarchar(255) NULL,
    [nDimension1Laenge] int NULL,
    [nDimension1Typ] int NULL,
    [cDimension2Name] nvarchar(255) NULL,
    [cDimension2Trennzeichen] nvarchar(255) NULL,
    [nDimension2Laenge] int NULL,
    [nDimension2Typ] int NULL,
    [cDimension3Name] nvarchar(255) NULL,
    [cDimension3Trennzeichen] nvarchar(255) NULL,
    [nDimension3Laenge] int NULL,
    [nDimension3Typ] int NULL,
    [cDimension4Name] nvarchar(255) NULL,
    [cDimension4Trennzeichen] nvarchar(255) NULL,
    [nDimension4Laenge] int NULL,
    [nDimension4Typ] int NULL,
    [cDimension5Name] nvarchar(255) NULL,
    [cDimension5Trennzeichen] nvarchar(255) NULL,
    [nDimension5Laenge] int NULL,
    [nDimension5Typ] int NULL,
    [cEmpfaengerFirma] nvarchar(255) NULL,
    [kQuellLager] int NULL,
    [kZielLager] int NULL,
    [nAktiv] int NULL,
    [cFfnWarehouseId] nvarchar(255) NULL,
    [cAdresszusatz] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tWarenLagerAusgang] (
    [kWarenLagerAusgang] int NOT NULL PRIMARY KEY,
    [kLieferscheinPos] int NULL,
    [fAnzahl] decimal(25,13) NULL,
    [kWarenLagerEingang] int NULL,
    [kWarenLagerPlatz] int NULL,
    [kArtikel] int NULL,
    [cKommentar] nvarchar(255) NULL,
    [dErstellt] datetime NULL,
    [kBenutzer] int NULL,
    [kBuchungsart] int NULL,
    [kSessionID] int NULL
);
CREATE TABLE [dbo].[tWarenLagerEingang] (
    [kWarenLagerEingang] int NOT NULL PRIMARY KEY,
    [kArtikel] int NULL,
    [kWarenLagerPlatz] int NULL,
    [kLieferantenBestellungPos] int NULL,
    [kBenutzer] int NULL,
    [fAnzahl] decimal(25,13) NULL,
    [fEKEinzel] decimal(25,13) NULL,
    [cLieferscheinNr] nvarchar(255) NULL,
    [cChargenNr] nvarchar(255) NULL,
    [dMHD] datetime NULL,
    [dErstellt] datetime NULL,
    [dGeliefertAM] datetime NULL,
    [cKommentar] nvarchar(255) NULL,
    [kGutschriftPos] int NULL,
    [kWarenLagerAusgang] int NULL,
    [kLHM] int NULL,
    [fAnzahlAktuell] decimal(25,13) NULL,
    [fAnzahlReserviertPickpos] decimal(25,13) NULL,
    [kSessionID] int NULL,
    [kWarenLagerEingang_Ursprung] int NULL,
    [kBuchungsart] int NULL,
    [kBestellPosUmlagerung] int NULL,
    [kRMRetourePos] int NULL,
    [nGLDBerechnungMitEingangsrechnung] int NULL,
    [dAusgebuchtAm] datetime NULL
);
CREATE TABLE [dbo].[tWarenLagerPlatz] (
    [kWarenLagerPlatz] int NOT NULL PRIMARY KEY,
    [kWarenLager] int NULL,
    [fGewichtMax] decimal(25,13) NULL,
    [cKommentar] nvarchar(255) NULL,
    [fLaenge] decimal(25,13) NULL,
    [fBreite] decimal(25,13) NULL,
    [fHoehe] decimal(25,13) NULL,
    [nSort] int NULL,
    [cName] nvarchar(255) NULL,
    [kWarenLagerPlatzTyp] int NULL,
    [nStatus] int NULL,
    [dWmsInventurDatum] datetime NULL,
    [kWmsInventur] int NULL,
    [nPreInvStatus] int NULL,
    [nInvGezaehlt] int NULL,
    [nGesperrt] int NULL,
    [nPrio] int NULL
);
CREATE TABLE [dbo].[tXSell] (
    [kXSell] int NOT NULL PRIMARY KEY,
    [kArtikel] int NULL,
    [kXSellArtikel] int NULL,
    [kXSellGruppe] int NULL,
    [nEigenesFeld] tinyint NULL
);
CREATE TABLE [dbo].[tZustand] (
    [kZustand] int NOT NULL PRIMARY KEY,
    [cSuffix] nvarchar(255) NULL,
    [nAktiv] int NULL,
    [cColor] nvarchar(255) NULL,
    [nTyp] int NULL,
    [nEinschraenkung] int NULL,
    [nCode] int NULL,
    [nEbayCode] int NULL,
    [nAmazonCode] int NULL,
    [nSort] int NULL,
    [nLieferantenEntfernen] int NULL,
    [nFFNCode] int NULL,
    [nDeletableByUser] int NULL,
    [kSCXCondition] int NULL
);
CREATE TABLE [dbo].[tZustandKategorie] (
    [kZustandKategorie] int NOT NULL PRIMARY KEY,
    [kZustand] int NULL,
    [kKategorie] int NULL,
    [nIstMarkiert] int NULL
);
CREATE TABLE [dbo].[tZustandSprache] (
    [kZustand] int NOT NULL PRIMARY KEY,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tZustandWarengruppe] (
    [kZustandWarengruppe] int NOT NULL PRIMARY KEY,
    [kZustand] int NULL,
    [kWarengruppe] int NULL
);
CREATE TABLE [dbo].[vArtikelAttributSprachePlattform] (
    [kAttribut] int NULL,
    [kArtikel] int NULL,
    [kShop] int NULL,
    [kArtikelAttribut] int NULL
);
CREATE TABLE [Versand].[vBestellPosLieferInfo] (
    [kBestellPos] int NOT NULL PRIMARY KEY,
    [kBestellung] int NULL,
    [kArtikel] int NULL,
    [fAnzahlOffen] decimal(25,13) NULL,
    [fAnzahlZuPicken] decimal(25,13) NULL,
    [fAnzahlReserviertEigen] decimal(25,13) NULL,
    [fAnzahlReserviert] decimal(25,13) NULL,
    [fAnzahlFehlbestandEigen] decimal(25,13) NULL,
    [dfAnzahlFehlbestand] decimal(25,13) NULL
);
CREATE TABLE [dbo].[vLagerbestandEx] (
    [kArtikel] int NOT NULL PRIMARY KEY,
    [fVerfuegbar] decimal(25,13) NULL,
    [fReserviert] decimal(25,13) NULL,
    [fEigenerBestand] decimal(25,13) NULL,
    [fLagerbestand] decimal(25,13) NULL,
    [fVerfuegbarGesperrt] decimal(25,13) NULL,
    [fZulauf] decimal(25,13) NULL,
    [fAufEinkaufsliste] decimal(25,13) NULL,
    [dLieferdatum] datetime NULL
);
CREATE TABLE [dbo].[vLagerbestandProLager] (
    [kArtikel] int NOT NULL PRIMARY KEY,
    [fBestand] decimal(25,13) NULL,
    [kWarenlager] int NULL
);
CREATE TABLE [Auslieferung].[vLieferscheinPosDetail] (
    [kLieferschein] int NOT NULL PRIMARY KEY,
    [kLieferscheinPos] int NULL,
    [fAnzahl] decimal(25,13) NULL,
    [kWarenlager] int NULL,
    [cWarenlagerName] nvarchar(255) NULL,
    [cWarenlagerplatzName] nvarchar(255) NULL,
    [cCharge] nvarchar(255) NULL,
    [dMHD] datetime NULL
);
CREATE TABLE [RM].[lvRetourePosition] (
    [cArtNr] nvarchar(255) NOT NULL PRIMARY KEY,
    [kVaterArtikel] bigint NULL,
    [cName] nvarchar(255) NULL,
    [cLieferscheinNr] nvarchar(255) NULL,
    [TageSeitVersand] bigint NULL,
    [fAnzahl] decimal(25,13) NULL,
    [dVersendet] datetime NULL,
    [kArtikel] bigint NULL,
    [kRMRetoure] bigint NULL,
    [kRMRetourePos] bigint NULL,
    [kLieferscheinPos] bigint NULL,
    [cGrundKommentar] nvarchar(255) NULL,
    [cZustandKommentar] nvarchar(255) NULL,
    [kZustand] bigint NULL,
    [nGutgeschrieben] tinyint NULL,
    [fAnzahlLieferschein] decimal(25,13) NULL,
    [ZustandString] nvarchar(255) NULL,
    [Grund] nvarchar(255) NULL,
    [Status] nvarchar(255) NULL,
    [cReturnItemId] nvarchar(255) NULL,
    [cLagerAktiv] nvarchar(255) NULL,
    [Ungebucht] tinyint NULL
);
CREATE TABLE [dbo].[vStandardArtikel] (
    [kArtikel] bigint NULL,
    [cArtNr] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [cBarcode] nvarchar(255) NULL,
    [cHAN] nvarchar(255) NULL,
    [cAktiv] nvarchar(1) NULL,
    [kVaterArtikel] bigint NULL,
    [dErscheinungsdatum] datetime NULL,
    [cHersteller] nvarchar(255) NULL,
    [cLagerAktiv] nvarchar(1) NULL
);
CREATE TABLE [dbo].[tAdressExportFelder] (
    [kAdressExportVorlage] bigint NULL,
    [nFeldNr] bigint NULL,
    [cPrefix] nvarchar(255) NULL,
    [cWert] nvarchar(255) NULL,
    [cSuffix] nvarchar(255) NULL,
    [cStandardWert] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [nMaxlen] bigint NULL,
    [cZusatzzeile] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tAdressExportVorlage] (
    [kAdressExportVorlage] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL,
    [nStandard] bigint NULL,
    [dErstellt] nvarchar(255) NULL,
    [cTrennzeichen] nvarchar(255) NULL,
    [cKomma] nvarchar(255) NULL,
    [nKopfzeile] bigint NULL,
    [cPfad] nvarchar(255) NULL,
    [nZusatzzeile] bigint NULL
);
CREATE TABLE [dbo].[tadresse] (
    [kAdresse] int NOT NULL PRIMARY KEY,
    [kInetAdresse] bigint NULL,
    [kKunde] bigint NULL,
    [cFirma] nvarchar(255) NULL,
    [cAnrede] nvarchar(255) NULL,
    [cTitel] nvarchar(255) NULL,
    [cVorname] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [cStrasse] nvarchar(255) NULL,
    [cPLZ] nvarchar(255) NULL,
    [cOrt] nvarchar(255) NULL,
    [cLand] nvarchar(255) NULL,
    [cTel] nvarchar(255) NULL,
    [cZusatz] nvarchar(255) NULL,
    [cAdressZusatz] nvarchar(255) NULL,
    [cPostID] nvarchar(255) NULL,
    [cMobil] nvarchar(255) NULL,
    [cMail] nvarchar(255) NULL,
    [cFax] nvarchar(255) NULL,
    [cBundesland] nvarchar(255) NULL,
    [cISO] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tArtikelBild] (
    [kArtikelBild] int NOT NULL PRIMARY KEY,
    [pict] varbinary(max) NULL,
    [kArtikel] int NULL,
    [cPath] nvarchar(255) NULL,
    [nSize] int NULL,
    [cDelInet] nvarchar(255) NULL,
    [cInet] nvarchar(255) NULL,
    [nNr] tinyint NULL,
    [cInetPict] nvarchar(255) NULL,
    [dMod] nvarchar(255) NULL,
    [kMainArtikelBild] int NULL
);
CREATE TABLE [dbo].[tArtikelShop] (
    [kArtikel] bigint NULL,
    [kShop] bigint NULL,
    [cInet] nvarchar(255) NULL,
    [cDelInet] nvarchar(255) NULL,
    [nAktion] tinyint NULL
);
CREATE TABLE [dbo].[tArtikelSichtbarkeit] (
    [kArtikel] int NULL,
    [kKundenGruppe] int NULL,
    [kShop] int NULL
);
CREATE TABLE [dbo].[tArtikelSprache] (
    [kArtikel] int NULL,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL,
    [cKurzBeschreibung] nvarchar(255) NULL,
    [cSeo] nvarchar(255) NULL,
    [kPlattform] int NULL
);
CREATE TABLE [dbo].[tbenutzer] (
    [kBenutzer] int NOT NULL PRIMARY KEY,
    [cLogin] nvarchar(255) NULL,
    [cPasswort] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [kFirma] int NULL,
    [cTel] nvarchar(255) NULL,
    [cEMail] nvarchar(255) NULL,
    [cAbteilung] nvarchar(255) NULL,
    [cFax] nvarchar(255) NULL,
    [cMobil] nvarchar(255) NULL,
    [cHinweis] nvarchar(255) NULL,
    [iSalt] uniqueidentifier NULL
);
CREATE TABLE [dbo].[tBenutzerFirma] (
    [kBenutzer] int NULL,
    [kFirma] int NULL,
    [kMandant] int NULL
);
CREATE TABLE [dbo].[tbenutzerrechte] (
    [kBenutzerRechte] int NOT NULL PRIMARY KEY,
    [kBenutzer] bigint NULL,
    [nRechte] bigint NULL
);
CREATE TABLE [dbo].[tbestelleigenschaft] (
    [kBestellEigenschaft] int NOT NULL PRIMARY KEY,
    [kEigenschaftWert] bigint NULL,
    [kBestellPos] bigint NULL,
    [kArtikel] bigint NULL,
    [fNettoPreis] real NULL,
    [cWert] nvarchar(255) NULL,
    [cName] nvarchar(255) NULL,
    [kEigenschaft] bigint NULL
);
CREATE TABLE [dbo].[tBestellung] (
    [kBestellung] int NOT NULL PRIMARY KEY,
    [kRechnung] int NULL,
    [kBenutzer] bigint NULL,
    [kAdresse] int NULL,
    [kText] bigint NULL,
    [kKunde] bigint NULL,
    [cBestellNr] nvarchar(255) NULL,
    [cType] nvarchar(255) NULL,
    [cAnmerkung] nvarchar(255) NULL,
    [dErstellt] datetime NULL,
    [nZahlungsziel] int NULL,
    [kVersandArt] bigint NULL,
    [fVersandBruttoPreis] real NULL,
    [fRabatt] decimal(25,13) NULL,
    [kInetBestellung] int NULL,
    [cVersandInfo] nvarchar(255) NULL,
    [dVersandt] datetime NULL,
    [cIdentCode] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL,
    [cInet] nvarchar(255) NULL,
    [dLieferdatum] datetime NULL,
    [kBestellHinweis] int NULL,
    [cErloeskonto] nvarchar(255) NULL,
    [cWaehrung] nvarchar(255) NULL,
    [fFaktor] decimal(25,13) NULL,
    [kShop] int NULL,
    [kFirma] int NULL,
    [kLogistik] int NULL,
    [nPlatform] int NULL,
    [kSprache] int NULL,
    [fGutschein] decimal(25,13) NULL,
    [dGedruckt] datetime NULL,
    [dMailVersandt] datetime NULL,
    [cInetBestellnr] nvarchar(255) NULL,
    [kZahlungsArt] int NULL,
    [kLieferAdresse] int NULL,
    [kRechnungsAdresse] int NULL,
    [nIGL] int NULL,
    [nUStFrei] int NULL,
    [cStatus] nvarchar(255) NULL,
    [dVersandMail] datetime NULL,
    [dZahlungsMail] datetime NULL,
    [cUserName] nvarchar(255) NULL,
    [cVerwendungszweck] nvarchar(255) NULL,
    [fSkonto] decimal(25,13) NULL,
    [kColor] int NULL,
    [nStorno] int NULL,
    [cModulID] nvarchar(255) NULL,
    [nZahlungsTyp] int NULL,
    [nHatUpload] int NULL,
    [fZusatzGewicht] decimal(25,13) NULL,
    [nKomplettAusgeliefert] tinyint NULL,
    [dBezahlt] datetime NULL,
    [kSplitBestellung] int NULL,
    [cPUIZahlungsdaten] nvarchar(255) NULL,
    [nPrio] int NULL,
    [cVersandlandISO] nvarchar(255) NULL,
    [cUstId] nvarchar(255) NULL,
    [nPremium] tinyint NULL,
    [kRueckhalteGrund] int NULL,
    [kFulfillmentLieferant] int NULL,
    [cKundenauftragsnummer] nvarchar(255) NULL,
    [cAmazonServiceLevel] nvarchar(255) NULL,
    [nIstReadOnly] tinyint NULL,
    [nIstExterneRechnung] tinyint NULL,
    [cKampagne] nvarchar(255) NULL,
    [cKampagneParam] nvarchar(255) NULL,
    [cKampagneName] nvarchar(255) NULL,
    [cUserAgent] nvarchar(255) NULL,
    [cReferrer] nvarchar(255) NULL,
    [nMaxLiefertage] int NULL
);
CREATE TABLE [dbo].[tBestellungAttribute] (
    [kBestellungAttribute] int NOT NULL PRIMARY KEY,
    [kBestellung] bigint NULL,
    [cName] nvarchar(255) NULL,
    [cValue] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tBestellungAttributeKey] (
    [kBestellungAttributeKey] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tBestellungColor] (
    [kColor] bigint NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tBestellungEckDaten] (
    [kBestellung] int NOT NULL PRIMARY KEY,
    [fWert] real NULL,
    [fZahlung] real NULL,
    [fGutschrift] real NULL,
    [fGutschein] real NULL,
    [fFaktor] real NULL,
    [cWaehrung] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tEMailEinstellung] (
    [kEMailEinstellungen] int NOT NULL PRIMARY KEY,
    [kFirma] int NULL,
    [cServerSMTP] nvarchar(255) NULL,
    [nPortSMTP] int NULL,
    [cNutzernameSMTP] nvarchar(255) NULL,
    [cPasswortSMTP] nvarchar(255) NULL,
    [cAbsender] nvarchar(255) NULL,
    [cBCC] nvarchar(255) NULL,
    [nSecurity] int NULL,
    [nSigPortalAktiv] int NULL,
    [cSigPortalKdNummer] nvarchar(255) NULL,
    [cSigPortalNutzername] nvarchar(255) NULL,
    [cSigPortalPasswort] nvarchar(255) NULL,
    [nSigPortalVerifizierung] int NULL,
    [cSigPortalPfad] nvarchar(255) NULL,
    [nSigBefehlAktiv] int NULL,
    [cSigBefehlDateiname] nvarchar(255) NULL,
    [cSigBefehlParameter] nvarchar(255) NULL,
    [nSMIMEAktiv] int NULL,
    [cSMIMEPasswort] nvarchar(255) NULL,
    [bSMIMEZertifikatData] varbinary(max) NULL
);
CREATE TABLE [dbo].[ebay_de_categories] (
    [CategoryId] nvarchar(255) NOT NULL PRIMARY KEY,
    [CategoryParentId] bigint NULL,
    [CategoryLevel] int NULL,
    [CategoryName] nvarchar(255) NULL,
    [B2BVATEnabled] tinyint NULL,
    [IntlAutosFixedCat] tinyint NULL,
    [LeafCategory] tinyint NULL,
    [ORPA] tinyint NULL,
    [ORRA] tinyint NULL,
    [LSD] tinyint NULL,
    [VariationsEnabled] tinyint NULL,
    [ConditionEnabled] tinyint NULL,
    [ConditionValues] nvarchar(255) NULL,
    [ItemSpecificsEnabled] tinyint NULL,
    [AttributeConversionEnabled] tinyint NULL
);
CREATE TABLE [dbo].[ebay_item] (
    [kItem] int NOT NULL PRIMARY KEY,
    [PrimaryCategoryId] bigint NULL,
    [kArtikel] bigint NULL,
    [SecondaryCategoryId] int NULL
);
CREATE TABLE [dbo].[tEigenschaftWertPict] (
    [kEigenschaftWertPict] int NOT NULL PRIMARY KEY,
    [kEigenschaftWert] int NULL,
    [cPath] nvarchar(255) NULL,
    [cType] nvarchar(255) NULL,
    [size] int NULL,
    [cDelInet] nvarchar(255) NULL,
    [cInet] nvarchar(255) NULL,
    [dMod] nvarchar(255) NULL,
    [pict] varbinary(max) NULL
);
CREATE TABLE [dbo].[tExportVorlage] (
    [kExportVorlage] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [nType] bigint NULL,
    [cName] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL,
    [cContentXml] nvarchar(255) NULL,
    [cFilenameTemplate] nvarchar(255) NULL,
    [nExistingFileAction] bigint NULL
);
CREATE TABLE [dbo].[tfloat] (
    [kFloat] int NOT NULL PRIMARY KEY,
    [fValue] decimal(25,13) NULL
);
CREATE TABLE [dbo].[tint] (
    [kInt] int NOT NULL PRIMARY KEY,
    [nValue] int NULL
);
CREATE TABLE [dbo].[tKundenAttribute] (
    [kKundenAttribute] int NOT NULL PRIMARY KEY,
    [kKunde] int NULL,
    [cName] nvarchar(255) NULL,
    [cValue] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tLieferStatus] (
    [kLieferStatus] int NOT NULL PRIMARY KEY,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tLog] (
    [dDatum] datetime NULL,
    [kBenutzer] int NULL,
    [cLog] nvarchar(255) NULL,
    [nTyp] int NULL,
    [nVorgang] int NULL
);
CREATE TABLE [dbo].[tmailversand] (
    [kMailVersand] int NOT NULL PRIMARY KEY,
    [cServerPOP3] nvarchar(255) NULL,
    [nPortNrPOP3] int NULL,
    [cBenutzerPOP3] nvarchar(255) NULL,
    [cPasswortPOP3] nvarchar(255) NULL,
    [cServerSMTP] nvarchar(255) NULL,
    [nPortNrSMTP] int NULL,
    [cMail] nvarchar(255) NULL,
    [cPOP3BSMTP] nvarchar(255) NULL,
    [cSMTPAuth] nvarchar(255) NULL,
    [cTLS] nvarchar(255) NULL,
    [nPDFMail] tinyint NULL,
    [cSigBefehl] nvarchar(255) NULL,
    [cPDFPfad] nvarchar(255) NULL,
    [cBCC] nvarchar(255) NULL,
    [nPDFDelete] tinyint NULL,
    [cMailSig] nvarchar(255) NULL,
    [nZip] tinyint NULL,
    [cMAPIProfil] nvarchar(255) NULL,
    [cMAPIPasswort] nvarchar(255) NULL,
    [nMAPIDialog] tinyint NULL
);
CREATE TABLE [dbo].[tMandant] (
    [kMandant] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cDB] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tMedienDatei] (
    [kMedienDatei] int NOT NULL PRIMARY KEY,
    [kArtikel] int NULL,
    [cPfad] nvarchar(255) NULL,
    [cURL] nvarchar(255) NULL,
    [cKategorie] nvarchar(255) NULL,
    [cTyp] nvarchar(255) NULL,
    [nSort] smallint NULL
);
CREATE TABLE [dbo].[tMedienDateiShop] (
    [kMedienDatei] int NULL,
    [kShop] int NULL,
    [cInet] nvarchar(255) NULL,
    [cDelInet] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tMedienDateiSprache] (
    [kMedienDatei] int NULL,
    [kSprache] int NULL,
    [cName] nvarchar(255) NULL,
    [cBeschreibung] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tPreise] (
    [kKundenGruppe] int NULL,
    [kArtikel] int NULL,
    [kShop] int NULL,
    [fNettoPreis] decimal(25,13) NULL,
    [nAnzahl1] int NULL,
    [nAnzahl2] int NULL,
    [nAnzahl3] int NULL,
    [nAnzahl4] int NULL,
    [nAnzahl5] int NULL,
    [fPreis1] decimal(25,13) NULL,
    [fPreis2] decimal(25,13) NULL,
    [fPreis3] decimal(25,13) NULL,
    [fPreis4] decimal(25,13) NULL,
    [fPreis5] decimal(25,13) NULL,
    [fProz] float NULL,
    [fPreis1Proz] float NULL,
    [fPreis2Proz] float NULL,
    [fPreis3Proz] float NULL,
    [fPreis4Proz] float NULL,
    [fPreis5Proz] float NULL
);
CREATE TABLE [dbo].[tSonderpreise] (
    [kArtikelSonderpreis] int NOT NULL PRIMARY KEY,
    [kKundenGruppe] int NULL,
    [kShop] int NULL,
    [fNettoPreis] decimal(25,13) NULL
);
CREATE TABLE [dbo].[tstring] (
    [kString] int NOT NULL PRIMARY KEY,
    [cValue] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tStringSprache] (
    [kString] int NULL,
    [kSprache] int NULL,
    [cValue] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tStueckliste] (
    [kStueckliste] int NULL,
    [kArtikel] int NULL,
    [fAnzahl] decimal(25,13) NULL,
    [kVaterArtikel] int NULL,
    [cKommentar] nvarchar(255) NULL,
    [nSort] int NULL
);
CREATE TABLE [dbo].[tText] (
    [kText] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL,
    [cText] nvarchar(255) NULL,
    [nFontSize] tinyint NULL,
    [cFontName] nvarchar(255) NULL,
    [cType] nvarchar(255) NULL,
    [cAktiv] nvarchar(255) NULL
);
CREATE TABLE [dbo].[ttextattr] (
    [kTextAttr] int NOT NULL PRIMARY KEY,
    [cValue] nvarchar(255) NULL
);
CREATE TABLE [dbo].[ttextattrSprache] (
    [kTextAttr] int NULL,
    [kSprache] int NULL,
    [cValue] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tVersandPos] (
    [kVersand] int NULL,
    [kLieferscheinPos] int NULL,
    [fAnzahl] decimal(25,13) NULL
);
CREATE TABLE [dbo].[tVersandklasse] (
    [kVersandklasse] int NOT NULL PRIMARY KEY,
    [cName] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tversion] (
    [cVersion] nvarchar(255) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[tWarenLagerPlatzArtikel] (
    [kWarenLagerPlatz] int NOT NULL PRIMARY KEY,
    [kArtikel] int NULL,
    [fAnzahl] decimal(25,13) NULL,
    [cKommentar_1] nvarchar(255) NULL,
    [cKommentar_2] nvarchar(255) NULL
);
CREATE TABLE [dbo].[tWorkerInfo] (
    [nEbayPID] int NULL,
    [dEbayStart] datetime NULL,
    [dEbayEnde] datetime NULL,
    [nEbayOption] int NULL,
    [nAmazonPID] int NULL,
    [dAmazonStart] datetime NULL,
    [dAmazonEnde] datetime NULL,
    [nAmazonOption] int NULL,
    [nShopPID] int NULL,
    [dShopStart] datetime NULL,
    [dShopEnde] datetime NULL,
    [nShopOption] int NULL
);
CREATE TABLE [dbo].[fCreateMinimumArtikel] (
    [artikel_WawiId] bigint NOT NULL PRIMARY KEY,
    [artikel_Artikelnummer] nvarchar(255) NULL,
    [artikel_Name] nvarchar(255) NULL,
    [artikel_Taric] nvarchar(255) NULL,
    [artikel_Herkunftsland] nvarchar(255) NULL,
    [artikel_ArtikelGewicht] bigint NULL,
    [artikel_StockPolicyWawi] nvarchar(1) NULL,
    [artikel_Ean] nvarchar(255) NULL,
    [artikel_Isbn] nvarchar(255) NULL,
    [artikel_Mpn] nvarchar(255) NULL,
    [artikel_Lieferstatus] nvarchar(255) NULL,
    [artikel_MwSt] decimal(25,13) NULL,
    [artikel_Preis] decimal(25,13) NULL,
    [artikel_EKNetto] decimal(25,13) NULL,
    [hersteller_WawiId] bigint NULL,
    [hersteller_Name] nvarchar(255) NULL,
    [hersteller_Beschreibung] nvarchar(255) NULL,
    [hersteller_Homepage] nvarchar(255) NULL,
    [artikel_lager] decimal(25,13) NULL,
    [eigenschaft_Anzahl] bigint NULL,
    [artikelbild_Anzahl] bigint NULL,
    [artikel_HatDropshippingLieferant] nvarchar(1) NULL
);
CREATE TABLE [dbo].[tRMRetoure] (
    [kRMRetoure] int NOT NULL PRIMARY KEY,
    [cRetoureNr] nvarchar(255) NULL,
    [dErstellt] datetime NULL,
    [kRMStatus] int NULL
);
CREATE TABLE [RM].[vRetoureBestellung] (
    [kRMRetoure] int NULL,
    [kBestellung] int NULL
);
CREATE TABLE [dbo].[tRMStatus] (
    [kRMStatus] int NOT NULL PRIMARY KEY,
    [nStatusTyp] tinyint NULL
);
CREATE TABLE [dbo].[vStandardKategorie] (
    [kKategorie] int NULL,
    [kOberKategorie] int NULL,
    [nSort] int NULL,
    [cName] nvarchar(255) NULL,
    [cAktiv] nvarchar(1) NULL
);
CREATE TABLE [dbo].[pf_amazon_Item] (
    [kItem] int NULL,
    [kArtikel] int NULL
);
CREATE TABLE [dbo].[pf_amazon_ItemMapping] (
    [kItem] int NULL,
    [cKey] nvarchar(255) NULL,
    [cValue] nvarchar(255) NULL
);

GO
-- The ERP's key procedure: reserves the next key of a table (tpk.nummer) and returns it.
CREATE PROCEDURE [dbo].[spGetAndUpdatePK] @cName VARCHAR(255), @kId INT OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    IF NOT EXISTS (SELECT 1 FROM tpk WHERE cName = @cName)
        INSERT INTO tpk (cName, nummer, dChanged) VALUES (@cName, 0, CONVERT(varchar(23), GETDATE(), 121));
    UPDATE tpk SET nummer = nummer + 1, dChanged = CONVERT(varchar(23), GETDATE(), 121) WHERE cName = @cName;
    SELECT @kId = nummer FROM tpk WHERE cName = @cName;
END
GO
