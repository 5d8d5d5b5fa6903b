/*
 * Holds SQL Server T-SQL text that changes the kId column of a fixed set of tables from an
 * identity column into a plain INT primary key, plus one query per table that reports whether kId
 * is still an identity. Each Remove script rebuilds its table in one transaction: it creates a
 * Tmp_ twin without IDENTITY, copies every row under an exclusive lock, drops the original and
 * renames the twin to the original name. Each Check query reads sys.columns for the same table and
 * returns is_identity, which is 1 while kId is an identity and 0 once the matching Remove script
 * has rebuilt the table. The strings share no state, and each is a complete batch on its own.
 */
namespace Draderel.Updater
{
    /// <summary>
    /// Static holder of public string fields only, with no methods, so the class itself executes
    /// nothing. The fields come in two groups: Remove scripts first, then Check queries in the same
    /// table order. They are plain static fields, not readonly or const, so their text can be
    /// reassigned at runtime, and whatever a field holds when it is sent is what runs. Inside these
    /// verbatim strings a doubled quote "" becomes a single " in the SQL, so ""kId"" reaches the
    /// server as "kId".
    /// </summary>
    public static class AutoIncrementRemover
    {
        /// <summary>
        /// Rebuilds tArtikel without IDENTITY on kId. The first transaction only sets session
        /// options. The second transaction creates Tmp_tArtikel, copies the rows if there are any,
        /// drops tArtikel and renames the copy. With XACT_ABORT ON, any runtime error rolls back
        /// the whole second transaction and ends the batch, so a failed copy, drop or rename leaves
        /// the original table as it was. Afterwards kId keeps its old values but generates no new
        /// ones, so later inserts must supply kId. Only the columns and the key declared here
        /// survive; the old table's other indexes, defaults and triggers go away with the DROP.
        /// </summary>
        public static string tArtikelRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tArtikel"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""bPlayground"" BIT NULL,
	                                                ""kWawiArtId"" INT NULL,
	                                                ""kSubWawiArtId"" INT NULL,
	                                                ""cShopArtId"" VARCHAR(255) NULL,
	                                                ""kShopId"" INT NULL,
	                                                ""cType"" VARCHAR(255) NULL,
	                                                ""cStatus"" VARCHAR(255) NULL,
	                                                ""cMessage"" VARCHAR(8000) NULL,
	                                                ""dLastCheck"" DATETIME NULL,
	                                                ""dLatestNextCheck"" DATETIME NULL,
	                                                ""cHash"" VARCHAR(255) NULL,
	                                                ""kBestand"" INT NULL,
	                                                ""fFinalPreis"" DECIMAL(15,2) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tArtikel)
                                                EXEC('INSERT INTO dbo.Tmp_tArtikel 
                                                SELECT * FROM dbo.tArtikel WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tArtikel
                                                EXECUTE sp_rename N'dbo.Tmp_tArtikel', N'tArtikel', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// SET options are session settings, and COMMIT or rollback does not undo them. The first,
        /// empty transaction only wraps them, and they stay in force on the connection after the
        /// script. QUOTED_IDENTIFIER ON makes "kId" and the other double-quoted names identifiers;
        /// with it off they would be string literals and CREATE TABLE would fail. ANSI_WARNINGS ON
        /// together with ARITHABORT ON turns truncation and overflow into errors, so a source value
        /// wider than its new column fails the copy instead of being cut. cReplaced and cSpinned
        /// are TEXT, so their length is not capped here.
        /// </summary>
        public static string tArtikelbeschreibungRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tArtikelbeschreibung"" (
	                                            	""kId"" INT PRIMARY KEY,
	                                                ""kWawiArtId"" INT NULL,
	                                                ""kShopId"" INT NULL,
	                                                ""cOriginalHash"" VARCHAR(255) NULL,
	                                                ""cReplaced"" TEXT NULL,
	                                                ""cSpinned"" TEXT NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tArtikelbeschreibung)
                                                EXEC('INSERT INTO dbo.Tmp_tArtikelbeschreibung 
                                                SELECT * FROM dbo.tArtikelbeschreibung WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tArtikelbeschreibung
                                                EXECUTE sp_rename N'dbo.Tmp_tArtikelbeschreibung', N'tArtikelbeschreibung', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// The copy is INSERT INTO ... SELECT * with no column list, so values land by position.
        /// The old table must have exactly the columns listed here, in this order, with convertible
        /// types. If the old table had cEMail before cSMS, for example, the two values would be
        /// swapped silently, since both are VARCHAR(255). A different column count raises an error
        /// and rolls back the transaction. In this table cWawiOrderId is VARCHAR(100).
        /// </summary>
        public static string tBenachrichtigungRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tBenachrichtigung"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""cMarketplace"" VARCHAR(255) NULL,	
	                                                ""kShopId"" INT NULL,
	                                                ""cWawiOrderId"" VARCHAR(100) NULL,
	                                                ""cMarketplaceOrderId"" VARCHAR(100) NULL,
	                                                ""dOrderDate"" DATETIME NULL,
	                                                ""cLogistiker"" VARCHAR(255) NULL,
	                                                ""cIdentCode"" VARCHAR(255) NULL,
	                                                ""cSMS"" VARCHAR(255) NULL,
	                                                ""cEMail"" VARCHAR(255) NULL,
	                                                ""dSendDate"" DATETIME NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tBenachrichtigung)
                                                EXEC('INSERT INTO dbo.Tmp_tBenachrichtigung 
                                                SELECT * FROM dbo.tBenachrichtigung WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tBenachrichtigung
                                                EXECUTE sp_rename N'dbo.Tmp_tBenachrichtigung', N'tBenachrichtigung', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// WITH (HOLDLOCK TABLOCKX) takes an exclusive lock on the whole source table and holds it
        /// until the transaction ends, so no other session can add or change rows between the copy
        /// and the DROP. The INSERT is passed to EXEC as a string, which makes it its own batch,
        /// parsed and bound only when it is reached, after Tmp_tBestellung exists. fValue has no
        /// NULL keyword, so its nullability follows the session and database defaults. cWawiOrderId
        /// is INT in this table, so a non-numeric source value fails the conversion and rolls
        /// everything back.
        /// </summary>
        public static string tBestellungRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tBestellung"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""bPlayground"" BIT NULL,
	                                                ""cMarketplace"" VARCHAR(100) NULL,
	                                                ""kShopId"" INT NULL,
	                                                ""cWawiOrderId"" INT NULL,
	                                                ""cMarketplaceOrderId"" VARCHAR(100) NULL,
	                                                ""dOrderDate"" DATETIME NULL,
	                                                ""fValue"" DECIMAL(15,2),
	                                                ""bSend"" BIT NULL,
	                                                ""bPaid"" BIT NULL,
	                                                ""bCanceled"" BIT NULL,
	                                                ""bFinished"" BIT NULL,
	                                                ""bStatistic"" BIT NULL,
	                                                ""cSendings"" TEXT NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tBestellung)
                                                EXEC('INSERT INTO dbo.Tmp_tBestellung 
                                                SELECT * FROM dbo.tBestellung WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tBestellung
                                                EXECUTE sp_rename N'dbo.Tmp_tBestellung', N'tBestellung', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// IF EXISTS tests for rows, not for the table. If the source is empty, the copy is skipped
        /// and the empty table is still dropped and replaced. If dbo.tBinariesShop does not exist,
        /// the SELECT raises an invalid-object error, and XACT_ABORT rolls back the Tmp_ table
        /// created just before. xBinary is VARBINARY(MAX), which holds up to 2 GB per value, and
        /// because ANSI_PADDING is ON, trailing zero bytes are kept as stored.
        /// </summary>
        public static string tBinariesShopRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tBinariesShop"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kShopId"" INT NULL,
	                                                ""cKey"" VARCHAR(255) NULL,	
	                                                ""xBinary"" VARBINARY(MAX) NULL,
	                                                ""cVersion"" VARCHAR(255) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tBinariesShop)
                                                EXEC('INSERT INTO dbo.Tmp_tBinariesShop 
                                                SELECT * FROM dbo.tBinariesShop WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tBinariesShop
                                                EXECUTE sp_rename N'dbo.Tmp_tBinariesShop', N'tBinariesShop', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// DROP TABLE fails while a foreign key in another table still references the table being
        /// dropped. Under XACT_ABORT that error also rolls back the copy, leaving tEAN unchanged
        /// with kId still an identity. kEAN is VARCHAR(20), so its values are text and a value such
        /// as 0012 keeps its leading zeros. bSync is CHAR(3), a fixed width, so a stored 'Y' reads
        /// back as 'Y' followed by two spaces.
        /// </summary>
        public static string tEANRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tEAN"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kEAN"" VARCHAR(20),
	                                                ""bSync"" CHAR(3) NULL,
	                                                ""cMPN"" VARCHAR(255) NULL,
	                                                ""cHersteller"" VARCHAR(255) NULL,
	                                                ""cProduktbezeichnung"" TEXT NULL,
	                                                ""cKurzbeschreibung"" TEXT NULL,
	                                                ""cLangbeschreibung"" TEXT NULL,
	                                                ""cAttribute"" TEXT NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tEAN)
                                                EXEC('INSERT INTO dbo.Tmp_tEAN 
                                                SELECT * FROM dbo.tEAN WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tEAN
                                                EXECUTE sp_rename N'dbo.Tmp_tEAN', N'tEAN', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// sp_rename with 'OBJECT' gives Tmp_tEinstellungen the original name inside the same
        /// transaction. The DROP and the rename therefore commit together, and if the rename fails,
        /// the DROP is rolled back as well. The original name is free at that point only because
        /// the DROP runs first. cGroup, cKey and cValue are each capped at 255 characters, and a
        /// longer source value fails the copy under ANSI_WARNINGS.
        /// </summary>
        public static string tEinstellungenRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tEinstellungen"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""cGroup"" VARCHAR(255) NULL,
	                                                ""cKey"" VARCHAR(255) NULL,
	                                                ""cValue"" VARCHAR(255) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tEinstellungen)
                                                EXEC('INSERT INTO dbo.Tmp_tEinstellungen 
                                                SELECT * FROM dbo.tEinstellungen WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tEinstellungen
                                                EXECUTE sp_rename N'dbo.Tmp_tEinstellungen', N'tEinstellungen', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// Same rebuild as tEinstellungen, with kWawiArtId and kShopId placed before cGroup, cKey
        /// and cValue; that position matters because the SELECT * copy maps columns by position.
        /// After the rebuild kId is unique but not generated. Inserting two rows with the same kId
        /// raises a primary key violation, and an insert that leaves out kId fails, because a
        /// primary key column cannot be NULL.
        /// </summary>
        public static string tEinstellungenArtikelRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tEinstellungenArtikel"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kWawiArtId"" INT NULL,
	                                                ""kShopId"" INT NULL,
	                                                ""cGroup"" VARCHAR(255) NULL,
	                                                ""cKey"" VARCHAR(255) NULL,
	                                                ""cValue"" VARCHAR(255) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tEinstellungenArtikel)
                                                EXEC('INSERT INTO dbo.Tmp_tEinstellungenArtikel 
                                                SELECT * FROM dbo.tEinstellungenArtikel WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tEinstellungenArtikel
                                                EXECUTE sp_rename N'dbo.Tmp_tEinstellungenArtikel', N'tEinstellungenArtikel', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// Mirrors tEinstellungenArtikel, with kWawiKatId in place of kWawiArtId. The script
        /// differs from its siblings only in the column list and the table names. When editing it,
        /// the CREATE, INSERT, DROP and sp_rename lines that name tEinstellungenKategorie and
        /// Tmp_tEinstellungenKategorie have to stay in step.
        /// </summary>
        public static string tEinstellungenKategorieRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tEinstellungenKategorie"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kWawiKatId"" INT NULL,
	                                                ""kShopId"" INT NULL,
	                                                ""cGroup"" VARCHAR(255) NULL,
	                                                ""cKey"" VARCHAR(255) NULL,
	                                                ""cValue"" VARCHAR(255) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tEinstellungenKategorie)
                                                EXEC('INSERT INTO dbo.Tmp_tEinstellungenKategorie 
                                                SELECT * FROM dbo.tEinstellungenKategorie WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tEinstellungenKategorie
                                                EXECUTE sp_rename N'dbo.Tmp_tEinstellungenKategorie', N'tEinstellungenKategorie', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// Uses kMarketplaceId instead of a shop or article id, with three key/value columns after
        /// it. The PRIMARY KEY on kId also creates an index, which is clustered by default when no
        /// other clustered index is declared. ON [PRIMARY] places the new table on the PRIMARY
        /// filegroup.
        /// </summary>
        public static string tEinstellungenMarketplaceRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tEinstellungenMarketplace"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kMarketplaceId"" INT NULL,
	                                                ""cGroup"" VARCHAR(255) NULL,
	                                                ""cKey"" VARCHAR(255) NULL,
	                                                ""cValue"" VARCHAR(255) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tEinstellungenMarketplace)
                                                EXEC('INSERT INTO dbo.Tmp_tEinstellungenMarketplace 
                                                SELECT * FROM dbo.tEinstellungenMarketplace WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tEinstellungenMarketplace
                                                EXECUTE sp_rename N'dbo.Tmp_tEinstellungenMarketplace', N'tEinstellungenMarketplace', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// cValue is TEXT here, unlike the VARCHAR(255) of the other settings tables, so long
        /// values are neither cut off nor a cause of failure during the copy. TEXT cannot be
        /// compared with = or used in ORDER BY, so queries on cValue need LIKE or a CAST to
        /// VARCHAR.
        /// </summary>
        public static string tEinstellungenShopRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tEinstellungenShop"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kShopId"" INT NULL,
	                                                ""cGroup"" VARCHAR(255) NULL,
	                                                ""cKey"" VARCHAR(255) NULL,
	                                                ""cValue"" TEXT NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tEinstellungenShop)
                                                EXEC('INSERT INTO dbo.Tmp_tEinstellungenShop 
                                                SELECT * FROM dbo.tEinstellungenShop WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tEinstellungenShop
                                                EXECUTE sp_rename N'dbo.Tmp_tEinstellungenShop', N'tEinstellungenShop', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// Seven columns follow kId, in the order the positional copy expects. cActive and the
        /// option columns are VARCHAR(255), not BIT, so whatever text the old columns held is
        /// carried over unchanged. kPosition is a plain INT with no uniqueness rule, so two rows
        /// may share a position.
        /// </summary>
        public static string tFilterArtikelRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tFilterArtikel"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kShopId"" INT NULL,
	                                                ""kPosition"" INT NULL,
	                                                ""cFilter"" VARCHAR(255) NULL,
	                                                ""cActive"" VARCHAR(255) NULL,
	                                                ""cAction"" VARCHAR(255) NULL,
	                                                ""cOption1"" VARCHAR(255) NULL,
	                                                ""cOption2"" VARCHAR(255) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tFilterArtikel)
                                                EXEC('INSERT INTO dbo.Tmp_tFilterArtikel 
                                                SELECT * FROM dbo.tFilterArtikel WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tFilterArtikel
                                                EXECUTE sp_rename N'dbo.Tmp_tFilterArtikel', N'tFilterArtikel', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// Same shape as tArtikel without kSubWawiArtId, dLatestNextCheck, kBestand and
        /// fFinalPreis, and with cShopKatId in place of cShopArtId. cMessage is VARCHAR(8000), the
        /// largest VARCHAR width below MAX, so a source message of 8001 characters fails the copy
        /// under ANSI_WARNINGS.
        /// </summary>
        public static string tKategorieRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tKategorie"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""bPlayground"" BIT NULL,
	                                                ""kWawiKatId"" INT NULL,
	                                                ""cShopKatId"" VARCHAR(255) NULL,
	                                                ""kShopId"" INT NULL,
	                                                ""cType"" VARCHAR(255) NULL,
	                                                ""cStatus"" VARCHAR(255) NULL,
	                                                ""cMessage"" VARCHAR(8000) NULL,
	                                                ""dLastCheck"" DATETIME NULL,
	                                                ""cHash"" VARCHAR(255) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tKategorie)
                                                EXEC('INSERT INTO dbo.Tmp_tKategorie 
                                                SELECT * FROM dbo.tKategorie WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tKategorie
                                                EXECUTE sp_rename N'dbo.Tmp_tKategorie', N'tKategorie', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// fKurs is DECIMAL(15,5), which allows ten digits before the point and five after. A
        /// source value with more places, such as 1.234567, is stored as 1.23457, because
        /// NUMERIC_ROUNDABORT OFF rounds without an error. A value with eleven integer digits
        /// overflows and, with ARITHABORT ON, aborts the copy. cWaehrung and fKurs carry no NULL
        /// keyword, so their nullability follows the session and database defaults.
        /// </summary>
        public static string tKursRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tKurs"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""cWaehrung"" VARCHAR(255),
	                                                ""fKurs"" DECIMAL(15,5),
	                                                ""dLastCheck"" DATETIME NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tKurs)
                                                EXEC('INSERT INTO dbo.Tmp_tKurs 
                                                SELECT * FROM dbo.tKurs WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tKurs
                                                EXECUTE sp_rename N'dbo.Tmp_tKurs', N'tKurs', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// Unlike the other tables, this one has three NOT NULL columns: a source row with a NULL
        /// dDateTime, kType or cMessage fails the copy and rolls everything back. kType is TINYINT,
        /// with a range of 0 to 255, so a source value of 256 or -1 overflows. DEFAULT '0' is
        /// converted to 0 and applies only when an insert leaves kType out, which the SELECT * copy
        /// never does, so it affects later inserts only.
        /// </summary>
        public static string tLastErrorRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tLastError"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""dDateTime"" DATETIME NOT NULL,
	                                                ""kType"" TINYINT NOT NULL DEFAULT '0',
	                                                ""cMessage"" TEXT NOT NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tLastError)
                                                EXEC('INSERT INTO dbo.Tmp_tLastError 
                                                SELECT * FROM dbo.tLastError WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tLastError
                                                EXECUTE sp_rename N'dbo.Tmp_tLastError', N'tLastError', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// The smallest rebuild, with only kArtId and cArtNr after kId. cArtNr is VARCHAR(255), so
        /// a value such as 007 keeps its zeros. No unique constraint is declared on kArtId or
        /// cArtNr, so duplicates of either are allowed.
        /// </summary>
        public static string tMappingRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tMapping"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kArtId"" INT NULL,
	                                                ""cArtNr"" VARCHAR(255) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tMapping)
                                                EXEC('INSERT INTO dbo.Tmp_tMapping 
                                                SELECT * FROM dbo.tMapping WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tMapping
                                                EXECUTE sp_rename N'dbo.Tmp_tMapping', N'tMapping', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// cSex is CHAR(3), so shorter values are padded with spaces: 'm' is stored and read back
        /// as 'm' followed by two spaces. Comparisons with = ignore trailing spaces, so cSex = 'm'
        /// still matches. cName is capped at 100 characters, and a longer source name fails the
        /// copy.
        /// </summary>
        public static string tNamenRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tNamen"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""cName"" VARCHAR(100) NULL,
	                                                ""cSex"" CHAR(3) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tNamen)
                                                EXEC('INSERT INTO dbo.Tmp_tNamen 
                                                SELECT * FROM dbo.tNamen WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tNamen
                                                EXECUTE sp_rename N'dbo.Tmp_tNamen', N'tNamen', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// kEAN is VARCHAR(20) with no NULL keyword, as in tEAN, but bSync here is BIT rather than
        /// CHAR(3). The differing indentation before "kId" has no effect in T-SQL. cPortalName,
        /// cKategorie and cSuchbegriffe are TEXT, while the other descriptive columns stop at 255
        /// characters.
        /// </summary>
        public static string tPortalRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tPortal"" (
                                                    ""kId"" INT PRIMARY KEY,
	                                                ""kEAN"" VARCHAR(20),
	                                                ""bSync"" BIT NULL,
	                                                ""cMarketplace"" VARCHAR(255) NULL,
	                                                ""cPortalID"" VARCHAR(255) NULL,
	                                                ""cPortalName"" TEXT NULL,
	                                                ""cMPN"" VARCHAR(255) NULL,
	                                                ""cHersteller"" VARCHAR(255) NULL,
	                                                ""cArtNr"" VARCHAR(255) NULL,
	                                                ""cArtikelname"" VARCHAR(255) NULL,
	                                                ""cKategorie"" TEXT NULL,
	                                                ""cSuchbegriffe"" TEXT NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tPortal)
                                                EXEC('INSERT INTO dbo.Tmp_tPortal 
                                                SELECT * FROM dbo.tPortal WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tPortal
                                                EXECUTE sp_rename N'dbo.Tmp_tPortal', N'tPortal', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// kMarketplaceId is a plain INT with no foreign key declared, so it accepts any integer or
        /// NULL. In the EXEC string the line break right after Tmp_tShop still separates the table
        /// name from SELECT, because a newline counts as whitespace in T-SQL.
        /// </summary>
        public static string tShopRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tShop"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kMarketplaceId"" INT NULL,
	                                                ""cName"" VARCHAR(255) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tShop)
                                                EXEC('INSERT INTO dbo.Tmp_tShop
                                                SELECT * FROM dbo.tShop WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tShop
                                                EXECUTE sp_rename N'dbo.Tmp_tShop', N'tShop', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// cTemplateCode is TEXT and cTemplateName is VARCHAR(100). bActive is BIT, so the copy
        /// converts source values to 0 or 1: any nonzero number becomes 1, and the strings 'TRUE'
        /// and 'FALSE' are accepted as 1 and 0.
        /// </summary>
        public static string tTemplateRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tTemplate"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kShopId"" INT NULL,
	                                                ""bActive"" BIT NULL,
	                                                ""cTemplateName"" VARCHAR(100) NULL,
	                                                ""cTemplateCode"" TEXT NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tTemplate)
                                                EXEC('INSERT INTO dbo.Tmp_tTemplate
                                                SELECT * FROM dbo.tTemplate WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tTemplate
                                                EXECUTE sp_rename N'dbo.Tmp_tTemplate', N'tTemplate', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// cVariable and cWert are both TEXT, so neither can be part of an index key or compared
        /// with =. Lookups by variable need LIKE or a conversion to VARCHAR. After the rebuild, kId
        /// is the only indexed column.
        /// </summary>
        public static string tTemplateVarsRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tTemplateVars"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kShopId"" INT NULL,
	                                                ""cVariable"" TEXT NULL,
	                                                ""cWert"" TEXT NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tTemplateVars)
                                                EXEC('INSERT INTO dbo.Tmp_tTemplateVars
                                                SELECT * FROM dbo.tTemplateVars WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tTemplateVars
                                                EXECUTE sp_rename N'dbo.Tmp_tTemplateVars', N'tTemplateVars', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// The widest rebuild: tArtikel's columns plus kSubSubWawiArtId and three VARCHAR(8000)
        /// origin columns, in a fixed order that the positional copy relies on. fFinalPreis keeps
        /// two decimal places, so 19.999 copied from a wider type becomes 20.00. A row whose
        /// VARCHAR values together exceed 8060 bytes can still be stored, because SQL Server moves
        /// the excess onto row-overflow pages.
        /// </summary>
        public static string tVariantRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tVariant"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""bPlayground"" BIT NULL,
	                                                ""kWawiArtId"" INT NULL,
	                                                ""kSubWawiArtId"" INT NULL,
	                                                ""kSubSubWawiArtId"" INT NULL,
	                                                ""cShopArtId"" VARCHAR(255) NULL,
	                                                ""kShopId"" INT NULL,
	                                                ""cOriginId"" VARCHAR(8000) NULL,
	                                                ""cOriginName"" VARCHAR(8000) NULL,
	                                                ""cOriginBoth"" VARCHAR(8000) NULL,
	                                                ""cType"" VARCHAR(255) NULL,
	                                                ""cStatus"" VARCHAR(255) NULL,
	                                                ""cMessage"" VARCHAR(8000) NULL,
	                                                ""dLastCheck"" DATETIME NULL,
	                                                ""dLatestNextCheck"" DATETIME NULL,
	                                                ""cHash"" VARCHAR(255) NULL,
	                                                ""kBestand"" INT NULL,
	                                                ""fFinalPreis"" DECIMAL(15,2) NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tVariant)
                                                EXEC('INSERT INTO dbo.Tmp_tVariant
                                                SELECT * FROM dbo.tVariant WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tVariant
                                                EXECUTE sp_rename N'dbo.Tmp_tVariant', N'tVariant', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// cWawiOrderId and cWawiVersandId are INT, and cMarketplaceOrderId is VARCHAR(100). After
        /// the final COMMIT the session keeps XACT_ABORT and the other SET options on for whatever
        /// runs next on the same connection.
        /// </summary>
        public static string tVersandRemove = @"SET XACT_ABORT ON
                                                BEGIN TRANSACTION
                                                SET QUOTED_IDENTIFIER ON
                                                SET ARITHABORT ON
                                                SET NUMERIC_ROUNDABORT OFF
                                                SET CONCAT_NULL_YIELDS_NULL ON
                                                SET ANSI_NULLS ON
                                                SET ANSI_PADDING ON
                                                SET ANSI_WARNINGS ON
                                                COMMIT
                                                BEGIN TRANSACTION
                                                CREATE TABLE ""Tmp_tVersand"" (
	                                                ""kId"" INT PRIMARY KEY,
	                                                ""kShopId"" INT NULL,
	                                                ""cWawiOrderId"" INT NULL,
	                                                ""cMarketplaceOrderId"" VARCHAR(100) NULL,
	                                                ""cWawiVersandId"" INT NULL
                                                ) ON [PRIMARY]
                                                IF EXISTS(SELECT * FROM dbo.tVersand)
                                                EXEC('INSERT INTO dbo.Tmp_tVersand
                                                SELECT * FROM dbo.tVersand WITH (HOLDLOCK TABLOCKX)')
                                                DROP TABLE dbo.tVersand
                                                EXECUTE sp_rename N'dbo.Tmp_tVersand', N'tVersand', 'OBJECT'
                                                COMMIT";
        /// <summary>
        /// Reads is_identity for tArtikel.kId from sys.columns. It returns one row with 1 while kId
        /// is an identity, 0 after tArtikelRemove has rebuilt the table, and no row at all if the
        /// table or the column does not exist, because object_id then yields NULL and the
        /// comparison matches nothing. object_id resolves the unqualified name through the caller's
        /// default schema, whereas the Remove scripts name dbo explicitly.
        /// </summary>
        public static string tArtikelCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tArtikel')
                                               AND name = 'kId'";
        /// <summary>
        /// Same query for tArtikelbeschreibung. The table name inside object_id is the only part
        /// that varies between the Check queries, so a misspelled name returns no row rather than
        /// an error.
        /// </summary>
        public static string tArtikelbeschreibungCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tArtikelbeschreibung')
                                               AND name = 'kId'";
        /// <summary>
        /// Check query for tBenachrichtigung and the partner of tBenachrichtigungRemove.
        /// is_identity is a bit column, so a .NET data reader receives a bool rather than an
        /// integer.
        /// </summary>
        public static string tBenachrichtigung = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tBenachrichtigung')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tBestellung. The filter on name = 'kId' follows the database collation, so
        /// under a case-insensitive collation a column named KID would match as well.
        /// </summary>
        public static string tBestellungCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tBestellung')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tBinariesShop. The query reads only catalog metadata, not the table's rows, so
        /// it costs the same whether tBinariesShop is empty or holds large VARBINARY(MAX) values.
        /// </summary>
        public static string tBinariesShopCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tBinariesShop')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tEAN. It also returns 0 when kId exists but was never an identity, so a 0
        /// proves only that kId carries no identity, not that tEANRemove has run.
        /// </summary>
        public static string tEANCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tEAN')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tEinstellungen. sys.columns lists only objects the caller has permission to
        /// see, so a login without access to the table gets no row, just as if the table were
        /// missing.
        /// </summary>
        public static string tEinstellungenCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tEinstellungen')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tEinstellungenArtikel. Running it after the rebuild still returns one row, now
        /// 0, because the rename leaves a table with a kId column under the original name.
        /// </summary>
        public static string tEinstellungenArtikelCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tEinstellungenArtikel')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tEinstellungenKategorie. While it returns 1, kId generates its own values and
        /// inserts must leave kId out; once it returns 0, inserts must supply kId.
        /// </summary>
        public static string tEinstellungenKategorieCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tEinstellungenKategorie')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tEinstellungenMarketplace. Tmp_tEinstellungenMarketplace declares no IDENTITY
        /// column, so after the rename no column of this table reports is_identity = 1.
        /// </summary>
        public static string tEinstellungenMarketplaceCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tEinstellungenMarketplace')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tEinstellungenShop. It selects only is_identity, so it says nothing about
        /// kId's type or nullability; a kId of any non-identity type would report 0.
        /// </summary>
        public static string tEinstellungenShopCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tEinstellungenShop')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tFilterArtikel. Column names are unique within a table, so the query returns
        /// at most one row.
        /// </summary>
        public static string tFilterArtikelCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tFilterArtikel')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tKategorie and the partner of tKategorieRemove. It returns 1 before the
        /// rebuild of an identity kId and 0 afterwards.
        /// </summary>
        public static string tKategorieCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tKategorie')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tKurs. If tKurs existed in more than one schema, the caller's default schema
        /// would decide which one object_id('tKurs') tests.
        /// </summary>
        public static string tKursCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tKurs')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tLastError. When it returns 0, an insert that leaves kId out fails, because
        /// the rebuilt key column accepts no NULL.
        /// </summary>
        public static string tLastErrorCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tLastError')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tMapping and the partner of tMappingRemove. It returns no row when tMapping is
        /// absent.
        /// </summary>
        public static string tMappingCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tMapping')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tNamen. It returns 1, 0 or no row, in the same way as tArtikelCheck.
        /// </summary>
        public static string tNamenCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tNamen')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tPortal and the partner of tPortalRemove.
        /// </summary>
        public static string tPortalCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tPortal')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tShop. A result of 0 means shop rows now need an explicit kId on insert.
        /// </summary>
        public static string tShopCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tShop')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tTemplate and the partner of tTemplateRemove.
        /// </summary>
        public static string tTemplateCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tTemplate')
                                               AND name = 'kId'";
        /// <summary>
        /// Check for tVariant. It reports only kId, not the three origin columns or any other
        /// column.
        /// </summary>
        public static string tVariantCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tVariant')
                                               AND name = 'kId'";
        /// <summary>
        /// The last Check query, for tVersand. Like every Check query, it only reads catalog
        /// metadata and changes nothing, so it can be run any number of times.
        /// </summary>
        public static string tVersandCheck = @"SELECT 
                                               is_identity
                                               FROM sys.columns
                                               WHERE 
                                               object_id = object_id('tVersand')
                                               AND name = 'kId'";
    }
}
