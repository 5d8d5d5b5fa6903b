namespace Draderel.Installer.Properties
{
    /// <summary>
    /// The set-up scripts of the two databases, in the form both wizards read them: one
    /// CREATE TABLE block a table, ending at the line with ");" (the configuration wizard 002 cuts
    /// them there). The unicorn script creates the tables of the unicorn database as its table
    /// classes (Draderel.Common.Database.Unicorn) map them, the licence script the licence table.
    /// </summary>
    internal static class Schema
    {
        internal const string Draderel = @"CREATE TABLE ""tArtikel"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""bPlayground"" BIT NULL,
    ""kWawiArtId"" BIGINT NULL,
    ""kSubWawiArtId"" BIGINT NULL,
    ""cArtNr"" NVARCHAR(MAX) NULL,
    ""cEan"" NVARCHAR(MAX) NULL,
    ""cShopArtId"" NVARCHAR(MAX) NULL,
    ""kShopId"" BIGINT NULL,
    ""cType"" NVARCHAR(MAX) NULL,
    ""cAction"" NVARCHAR(MAX) NULL,
    ""cStatus"" NVARCHAR(MAX) NULL,
    ""cError"" NVARCHAR(MAX) NULL,
    ""cMessage"" NVARCHAR(MAX) NULL,
    ""dLastCheck"" DATETIME NULL,
    ""dLatestNextCheck"" DATETIME NULL,
    ""cHash"" NVARCHAR(MAX) NULL,
    ""kBestand"" BIGINT NULL,
    ""fFinalPreis"" DECIMAL(18,4) NULL,
    ""kPosition"" BIGINT NULL,
    ""dSuppressUntil"" DATETIME NULL,
    ""dLastProcess"" DATETIME NULL,
    ""kErrorCount"" BIGINT NULL,
    ""cErrorCodes"" NVARCHAR(MAX) NULL,
    ""cHashArtikel"" NVARCHAR(MAX) NULL,
    ""cFlags"" NVARCHAR(MAX) NULL,
    ""dLastError"" DATETIME NULL,
    ""bEmulated"" BIT NULL,
    ""cScheduledReason"" NVARCHAR(MAX) NULL,
    ""cInactiveReason"" NVARCHAR(MAX) NULL,
    ""cPortalId"" NVARCHAR(MAX) NULL,
    ""cCondition"" NVARCHAR(MAX) NULL,
    ""cOption1"" NVARCHAR(MAX) NULL,
    ""cOption2"" NVARCHAR(MAX) NULL,
    ""bPortalIdSync"" BIT NULL,
    ""cShopArtSku"" NVARCHAR(MAX) NULL,
    ""cShopSubArtId"" NVARCHAR(MAX) NULL,
    ""cShopSubArtSku"" NVARCHAR(MAX) NULL,
    ""cOption3"" NVARCHAR(MAX) NULL,
    ""cOption4"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tArtikelMappings"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cType"" NVARCHAR(MAX) NULL,
    ""kShopId"" BIGINT NULL,
    ""kWawiArtId"" BIGINT NULL,
    ""kSubWawiArtId"" BIGINT NULL,
    ""cShopArtId"" NVARCHAR(MAX) NULL,
    ""cShopSubArtId"" NVARCHAR(MAX) NULL,
    ""cShopArtSku"" NVARCHAR(MAX) NULL,
    ""cShopSubArtSku"" NVARCHAR(MAX) NULL,
    ""dDeletionDate"" DATETIME NULL,
    ""cOption1"" NVARCHAR(MAX) NULL,
    ""cOption2"" NVARCHAR(MAX) NULL,
    ""cEan"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tArtikelbeschreibung"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kWawiArtId"" BIGINT NULL,
    ""kShopId"" BIGINT NULL,
    ""cOriginalHash"" NVARCHAR(MAX) NULL,
    ""cReplaced"" NVARCHAR(MAX) NULL,
    ""cSpinned"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tBenachrichtigung"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cMarketplace"" NVARCHAR(MAX) NULL,
    ""kShopId"" BIGINT NULL,
    ""cWawiOrderId"" NVARCHAR(MAX) NULL,
    ""cMarketplaceOrderId"" NVARCHAR(MAX) NULL,
    ""dOrderDate"" DATETIME NULL,
    ""cLogistiker"" NVARCHAR(MAX) NULL,
    ""cIdentCode"" NVARCHAR(MAX) NULL,
    ""cSMS"" NVARCHAR(MAX) NULL,
    ""cEMail"" NVARCHAR(MAX) NULL,
    ""dSendDate"" DATETIME NULL
);

CREATE TABLE ""tBestellung"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""bPlayground"" BIT NULL,
    ""cMarketplace"" NVARCHAR(MAX) NULL,
    ""kShopId"" BIGINT NULL,
    ""cWawiOrderId"" NVARCHAR(MAX) NULL,
    ""cMarketplaceOrderId"" NVARCHAR(MAX) NULL,
    ""dOrderDate"" DATETIME NULL,
    ""fValue"" DECIMAL(18,4) NULL,
    ""bSend"" BIT NULL,
    ""bPaid"" BIT NULL,
    ""bCanceled"" BIT NULL,
    ""bFinished"" BIT NULL,
    ""bStatistic"" BIT NULL,
    ""bFeedback"" BIT NULL,
    ""bOrderConfirmation"" BIT NULL,
    ""cKdNrMarketplace"" NVARCHAR(MAX) NULL,
    ""cShopArtIds"" NVARCHAR(MAX) NULL,
    ""bTracking"" BIT NULL,
    ""bInLogistics"" BIT NULL,
    ""bLocked"" BIT NULL,
    ""cMarketplaceOrderNumber"" NVARCHAR(MAX) NULL,
    ""cOption1"" NVARCHAR(MAX) NULL,
    ""cOption2"" NVARCHAR(MAX) NULL,
    ""nCheckFlag"" TINYINT NULL,
    ""bCkeckInvoiceDownload"" BIT NULL
);

CREATE TABLE ""tBestellungPosition"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cMarketplaceOrderId"" NVARCHAR(MAX) NULL,
    ""kWawiOrderId"" BIGINT NULL,
    ""cMarketplaceBestellposId"" NVARCHAR(MAX) NULL,
    ""kWawiBestellposId"" BIGINT NULL,
    ""fAmountInWawi"" DECIMAL(18,4) NULL,
    ""fAmountInUnicornGeneratedInvoice"" DECIMAL(18,4) NULL,
    ""fPricePerUnitNet"" DECIMAL(18,4) NULL
);

CREATE TABLE ""tBinariesShop"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cKey"" NVARCHAR(MAX) NULL,
    ""xBinary"" VARBINARY(MAX) NULL,
    ""cVersion"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tDeletedObjects"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""bPlayground"" BIT NULL,
    ""cType"" NVARCHAR(MAX) NULL,
    ""kWawiArtId"" BIGINT NULL,
    ""kSubWawiArtId"" BIGINT NULL,
    ""kSubSubWawiArtId"" BIGINT NULL,
    ""dDeletionDate"" DATETIME NULL
);

CREATE TABLE ""tDeletionQueue"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cType"" NVARCHAR(MAX) NULL,
    ""kWawiId"" BIGINT NULL,
    ""kSubWawiId"" BIGINT NULL,
    ""cShopId"" NVARCHAR(MAX) NULL,
    ""cOption1"" NVARCHAR(MAX) NULL,
    ""cOption2"" NVARCHAR(MAX) NULL,
    ""dAddedToQueue"" DATETIME NULL
);

CREATE TABLE ""tEAN"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kEAN"" VARCHAR(20) NULL,
    ""bSync"" CHAR(3) NULL,
    ""cMPN"" NVARCHAR(MAX) NULL,
    ""cHersteller"" NVARCHAR(MAX) NULL,
    ""cProduktbezeichnung"" NVARCHAR(MAX) NULL,
    ""cKurzbeschreibung"" NVARCHAR(MAX) NULL,
    ""cLangbeschreibung"" NVARCHAR(MAX) NULL,
    ""cAttribute"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tEinstellungen"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cGroup"" NVARCHAR(MAX) NULL,
    ""cKey"" NVARCHAR(MAX) NULL,
    ""cValue"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tEinstellungenArtikel"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kWawiArtId"" BIGINT NULL,
    ""kShopId"" BIGINT NULL,
    ""cGroup"" NVARCHAR(MAX) NULL,
    ""cKey"" NVARCHAR(MAX) NULL,
    ""cValue"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tEinstellungenKategorie"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kWawiKatId"" BIGINT NULL,
    ""kShopId"" BIGINT NULL,
    ""cGroup"" NVARCHAR(MAX) NULL,
    ""cKey"" NVARCHAR(MAX) NULL,
    ""cValue"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tEinstellungenMarketplace"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kMarketplaceId"" BIGINT NULL,
    ""cGroup"" NVARCHAR(MAX) NULL,
    ""cKey"" NVARCHAR(MAX) NULL,
    ""cValue"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tEinstellungenRetoure"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cKey"" NVARCHAR(MAX) NULL,
    ""cValue"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tEinstellungenShop"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cGroup"" NVARCHAR(MAX) NULL,
    ""cKey"" NVARCHAR(MAX) NULL,
    ""cValue"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tFiles"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cType"" NVARCHAR(MAX) NULL,
    ""dTransferDate"" DATETIME NULL,
    ""cIdentifier"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tFilterArtikel"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""kPosition"" BIGINT NULL,
    ""cFilter"" NVARCHAR(MAX) NULL,
    ""cActive"" NVARCHAR(MAX) NULL,
    ""cAction"" NVARCHAR(MAX) NULL,
    ""cOption1"" NVARCHAR(MAX) NULL,
    ""cOption2"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tKategorie"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""bPlayground"" BIT NULL,
    ""kWawiKatId"" BIGINT NULL,
    ""cShopKatId"" NVARCHAR(MAX) NULL,
    ""kShopId"" BIGINT NULL,
    ""cType"" NVARCHAR(MAX) NULL,
    ""cAction"" NVARCHAR(MAX) NULL,
    ""cStatus"" NVARCHAR(MAX) NULL,
    ""cError"" NVARCHAR(MAX) NULL,
    ""cMessage"" NVARCHAR(MAX) NULL,
    ""dLastCheck"" DATETIME NULL,
    ""cHash"" NVARCHAR(MAX) NULL,
    ""cErrorCodes"" NVARCHAR(MAX) NULL,
    ""dSuppressUntil"" DATETIME NULL,
    ""kErrorCount"" BIGINT NULL,
    ""cScheduledReason"" NVARCHAR(MAX) NULL,
    ""kOberKatId"" BIGINT NULL
);

CREATE TABLE ""tKurs"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cWaehrung"" NVARCHAR(MAX) NULL,
    ""fKurs"" DECIMAL(18,4) NULL,
    ""dLastCheck"" DATETIME NULL
);

CREATE TABLE ""tLabel"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""kWawiId"" BIGINT NULL,
    ""cLieferscheinNr"" NVARCHAR(MAX) NULL,
    ""dDateTime"" DATETIME NULL,
    ""cComputerName"" NVARCHAR(MAX) NULL,
    ""bInProcess"" BIT NULL,
    ""bAbort"" BIT NULL,
    ""bPrint"" BIT NULL,
    ""bError"" BIT NULL,
    ""xLabel"" VARBINARY(MAX) NULL,
    ""cMessage"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tLastError"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""dDateTime"" DATETIME NULL,
    ""kType"" BIGINT NULL,
    ""cMessage"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tLinkCache"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cUrl"" NVARCHAR(MAX) NULL,
    ""bOnline"" BIT NULL,
    ""dValidTill"" DATETIME NULL,
    ""bJtlShop"" BIT NULL
);

CREATE TABLE ""tLogMessage"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cMessage"" NVARCHAR(MAX) NULL,
    ""cHash"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tLog"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kLogType"" BIGINT NULL,
    ""dOccurred"" DATETIME NULL,
    ""kMessage"" BIGINT NULL,
    ""kMarketplaceId"" BIGINT NULL,
    ""kShopId"" BIGINT NULL,
    ""cShopName"" NVARCHAR(MAX) NULL,
    ""bUploaded"" BIT NULL
);

CREATE TABLE ""tMapping"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""kArtId"" BIGINT NULL,
    ""cArtNr"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tMarketplaceAttribute"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cApiName"" NVARCHAR(MAX) NULL,
    ""cApiId"" NVARCHAR(MAX) NULL,
    ""bIsRequired"" BIT NULL,
    ""cType"" NVARCHAR(MAX) NULL,
    ""cDescription"" NVARCHAR(MAX) NULL,
    ""cPortalId"" NVARCHAR(MAX) NULL,
    ""bAllowMultiValue"" BIT NULL,
    ""kPriority"" BIGINT NULL
);

CREATE TABLE ""tMarketplaceAttributeCategory"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kMarketplaceAttributeId"" BIGINT NULL,
    ""kMarketplaceAttributeValueId"" BIGINT NULL,
    ""cCategory"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tMarketplaceAttributeName"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kMarketplaceAttributeId"" BIGINT NULL,
    ""cSprache"" NVARCHAR(MAX) NULL,
    ""cValue"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tMarketplaceAttributeSynonym"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cSprache"" NVARCHAR(MAX) NULL,
    ""kMarketplaceAttributeNameId"" BIGINT NULL,
    ""kMarketplaceAttributeValueId"" BIGINT NULL,
    ""cValue"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tMarketplaceAttributeValue"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kMarketplaceAttributeId"" BIGINT NULL,
    ""cSprache"" NVARCHAR(MAX) NULL,
    ""cApiValue"" NVARCHAR(MAX) NULL,
    ""cApiId"" NVARCHAR(MAX) NULL,
    ""cValue"" NVARCHAR(MAX) NULL,
    ""bIsDefault"" BIT NULL
);

CREATE TABLE ""tMonitor"" (
    ""kShopId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kCount"" BIGINT NULL,
    ""dDatetime"" DATETIME NULL
);

CREATE TABLE ""tPortalNeu"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cMarketplace"" NVARCHAR(MAX) NULL,
    ""cPortalId"" NVARCHAR(MAX) NULL,
    ""cEan"" NVARCHAR(MAX) NULL,
    ""bSync"" BIT NULL
);

CREATE TABLE ""tRechnung"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cMarketplaceOrderId"" NVARCHAR(MAX) NULL,
    ""cMarketplaceInvoiceId"" NVARCHAR(MAX) NULL,
    ""kWawiRechnungId"" BIGINT NULL,
    ""bFileLokalAbgelegt"" BIT NULL,
    ""dImportiertAm"" DATETIME NULL
);

CREATE TABLE ""tRequestHash"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""kWawiArtId"" BIGINT NULL,
    ""cHttpMethod"" NVARCHAR(MAX) NULL,
    ""cEndpoint"" NVARCHAR(MAX) NULL,
    ""dRequestSent"" DATETIME NULL,
    ""cHash"" NVARCHAR(MAX) NULL,
    ""cShopIdSuffix"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tRetoure"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""kWawiId"" BIGINT NULL
);

CREATE TABLE ""tRetoureNoUsed"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cRetoureNo"" NVARCHAR(MAX) NULL,
    ""dUsedDate"" DATETIME NULL,
    ""bTempBlocked"" BIT NULL
);

CREATE TABLE ""tShop"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kMarketplaceId"" BIGINT NULL,
    ""cName"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tStorage"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cHash"" NVARCHAR(MAX) NULL,
    ""cLink"" NVARCHAR(MAX) NULL,
    ""cType"" NVARCHAR(MAX) NULL,
    ""dValidTill"" DATETIME NULL,
    ""kWawiPicId"" BIGINT NULL,
    ""kSize"" BIGINT NULL
);

CREATE TABLE ""tTask"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cType"" NVARCHAR(MAX) NULL,
    ""cSyncType"" NVARCHAR(MAX) NULL,
    ""cModulo"" NVARCHAR(MAX) NULL,
    ""cExecutor"" NVARCHAR(MAX) NULL,
    ""cJob"" NVARCHAR(MAX) NULL,
    ""dLastUpdate"" DATETIME NULL
);

CREATE TABLE ""tTemplate"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""bActive"" BIT NULL,
    ""cTemplateName"" NVARCHAR(MAX) NULL,
    ""cTemplateCode"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tTemplateVars"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cVariable"" NVARCHAR(MAX) NULL,
    ""cWert"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tTranslation"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cHash"" NVARCHAR(MAX) NULL,
    ""cLanguage"" NVARCHAR(MAX) NULL,
    ""cText"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tVariant"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""bPlayground"" BIT NULL,
    ""kWawiArtId"" BIGINT NULL,
    ""kSubWawiArtId"" BIGINT NULL,
    ""kSubSubWawiArtId"" BIGINT NULL,
    ""cShopArtId"" NVARCHAR(MAX) NULL,
    ""kShopId"" BIGINT NULL,
    ""cOriginId"" NVARCHAR(MAX) NULL,
    ""cOriginName"" NVARCHAR(MAX) NULL,
    ""cOriginBoth"" NVARCHAR(MAX) NULL,
    ""cType"" NVARCHAR(MAX) NULL,
    ""cAction"" NVARCHAR(MAX) NULL,
    ""cStatus"" NVARCHAR(MAX) NULL,
    ""cError"" NVARCHAR(MAX) NULL,
    ""cMessage"" NVARCHAR(MAX) NULL,
    ""dLastCheck"" DATETIME NULL,
    ""dLatestNextCheck"" DATETIME NULL,
    ""cHash"" NVARCHAR(MAX) NULL,
    ""kBestand"" BIGINT NULL,
    ""fFinalPreis"" DECIMAL(18,4) NULL,
    ""dSuppressUntil"" DATETIME NULL,
    ""kErrorCount"" BIGINT NULL,
    ""cErrorCodes"" NVARCHAR(MAX) NULL,
    ""cFlags"" NVARCHAR(MAX) NULL,
    ""cScheduledReason"" NVARCHAR(MAX) NULL,
    ""cInactiveReason"" NVARCHAR(MAX) NULL,
    ""cOption1"" NVARCHAR(MAX) NULL,
    ""cOption2"" NVARCHAR(MAX) NULL,
    ""cShopSubArtId"" NVARCHAR(MAX) NULL,
    ""cShopArtSku"" NVARCHAR(MAX) NULL,
    ""cShopSubArtSku"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tVersand"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""cWawiOrderId"" NVARCHAR(MAX) NULL,
    ""cMarketplaceOrderId"" NVARCHAR(MAX) NULL,
    ""cWawiVersandId"" NVARCHAR(MAX) NULL
);

CREATE TABLE ""tWawiDeletion"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""kShopId"" BIGINT NULL,
    ""kWawiId"" BIGINT NULL,
    ""cArtNr"" NVARCHAR(MAX) NULL,
    ""dDeletionDate"" DATETIME NULL,
    ""kUnicornShopId"" BIGINT NULL
);

CREATE TABLE ""tHeartbeat"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cServiceName"" NVARCHAR(MAX) NULL,
    ""dTimestamp"" DATETIME NULL,
    ""bUploaded"" BIT NULL
);

";

        /// <summary>
        /// This table keys its rows by id, not kId. Every other column is NVARCHAR(255), also those
        /// whose names start with b, d or k. Every value is therefore kept as text in the form it
        /// was written, and the server applies no type or range check to it. With the server's
        /// default settings, a value longer than 255 characters is rejected on insert or update
        /// rather than cut short. All columns allow NULL. As in the unicorn script, the single
        /// block ends at a line that is exactly ");" and the names are quoted identifiers.
        /// </summary>
        internal const string Licence = @"CREATE TABLE ""tLicence"" (
    ""id"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cLicenceKey"" NVARCHAR(255) NULL,
    ""cKdNr"" NVARCHAR(255) NULL,
    ""cInhaber"" NVARCHAR(255) NULL,
    ""cFirma"" NVARCHAR(255) NULL,
    ""cEMail"" NVARCHAR(255) NULL,
    ""bActive"" NVARCHAR(255) NULL,
    ""bTrial"" NVARCHAR(255) NULL,
    ""bStartup"" NVARCHAR(255) NULL,
    ""cMarketplace"" NVARCHAR(255) NULL,
    ""bBrandfree"" NVARCHAR(255) NULL,
    ""bMultishop"" NVARCHAR(255) NULL,
    ""bTextSpinning"" NVARCHAR(255) NULL,
    ""ckomBASSerial"" NVARCHAR(255) NULL,
    ""bKatalogdaten"" NVARCHAR(255) NULL,
    ""bEANVerwaltung"" NVARCHAR(255) NULL,
    ""bBenachrichtigung"" NVARCHAR(255) NULL,
    ""bPreisanpassung"" NVARCHAR(255) NULL,
    ""cInactiveReason"" NVARCHAR(255) NULL,
    ""dLastValidate"" NVARCHAR(255) NULL,
    ""kSyncFailure"" NVARCHAR(255) NULL,
    ""kPruefsumme"" NVARCHAR(255) NULL
);
";
    }
}
