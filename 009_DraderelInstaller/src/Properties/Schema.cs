namespace Draderel.Installer.Properties
{
    /// <summary>
    /// The set-up scripts of the two databases, in the form both wizards read them: one
    /// CREATE TABLE block a table, ending at the line with ");" (the configuration wizard 002 cuts
    /// them there). They create the tables the set-up itself fills: the settings of the unicorn
    /// database and the licence row of the licence database.
    /// </summary>
    internal static class Schema
    {
        internal const string Draderel = @"CREATE TABLE ""tEinstellungen"" (
    ""kId"" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ""cGroup"" NVARCHAR(255) NULL,
    ""cKey"" NVARCHAR(255) NULL,
    ""cValue"" NVARCHAR(MAX) NULL
);
";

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
