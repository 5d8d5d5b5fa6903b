/*
 * Brings two sets of SQL Server databases up to date by running lists of SQL statements keyed by
 * version string that are not yet recorded as done. CheckUnicorn walks VersionUtils.Versions in
 * ascending order, looks each version up in unicornVersionQueries and sends each statement to the
 * unicorn, master and licence connectors in turn. CheckWawi does the same with wawiVersionQueries
 * against the single wawi connector, without rewriting any text. Statement failures are logged as
 * warnings and do not stop the run, and each visited version is added to a finished list that both
 * methods read from and write back to ApplicationSettings. After CheckUnicorn has attempted at
 * least one statement, it also runs a combined script that GetUnicornSql builds from resource
 * texts, and callers can pass excludingVersion to force one finished version to run again.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Properties;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Common
{
    /// <summary>
    /// Holds no instance state: both tables are static readonly fields and every method is static,
    /// so the class only groups the two update routines and their helpers. The dictionaries are
    /// built once when the type is initialised, and the methods below only read them through
    /// ContainsKey and the indexer, never adding or removing entries.
    /// </summary>
    public class UpdateQueries
    {
        #region Properties

        private static readonly Dictionary<string, List<string>> unicornVersionQueries = new Dictionary<string, List<string>>
        {
            #region 2.2.0.2

            {
                "2.2.0.2", new List<string>
                {
                    "ALTER TABLE tBestellung ADD \"bCkeckInvoiceDownload\" BIT NOT NULL DEFAULT '0'",
                    "CREATE TABLE \"tBestellungPosition\" (\r\n\r\n                        \"kId\" INT PRIMARY KEY IDENTITY,\r\n                        \"kShopId\" INT NOT NULL,\r\n                        \"cMarketplaceOrderId\" VARCHAR(100) NOT NULL,\r\n                        \"kWawiOrderId\" INT NOT NULL,\r\n                        \"cMarketplaceBestellposId\" VARCHAR(100) NOT NULL,\r\n                        \"kWawiBestellposId\" INT NOT NULL,                        \r\n                        \"fAmountInWawi\" DECIMAL(15,4) NOT NULL DEFAULT 0,\t\r\n                        \"fAmountInUnicornGeneratedInvoice\" DECIMAL(15,4) NOT NULL DEFAULT 0,\t\r\n                        \"fPricePerUnitNet\" DECIMAL(15,4)\r\n                        )",
                    "CREATE TABLE \"tRechnung\" (\r\n\r\n                        \"kId\" INT PRIMARY KEY IDENTITY,\r\n                        \"kShopId\" INT NOT NULL,\r\n                        \"cMarketplaceOrderId\" VARCHAR(100) NOT NULL,\r\n                        \"cMarketplaceInvoiceId\" VARCHAR(100) NOT NULL,\r\n                        \"kWawiRechnungId\" INT NULL,\r\n                        \"bFileLokalAbgelegt\" BIT NOT NULL,\r\n                        \"dImportiertAm\" DATETIME NOT NULL\t\r\n                        )",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'trDeleteRechnungOnBestellung')
EXEC('
    CREATE TRIGGER trDeleteRechnungOnBestellung on tBestellung
    FOR DELETE
    AS
        DECLARE @cMarketplaceOrderId VARCHAR(100)
        DECLARE @kShopId INT
        DECLARE del12 CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.cMarketplaceOrderId, deleted.kShopId FROM deleted
    			
        OPEN del12 
        FETCH NEXT FROM del12 INTO @cMarketplaceOrderId, @kShopId
        
		    WHILE (@@FETCH_STATUS = 0) 						
		        BEGIN                
                DELETE FROM tRechnung WHERE cMarketplaceOrderId = @cMarketplaceOrderId AND kShopId = @kShopId                                      		
                FETCH NEXT FROM del12 INTO @cMarketplaceOrderId, @kShopId		        
		        END 				            
                    
        CLOSE del12
        DEALLOCATE del12      
')",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'trDeleteBestellungPositionOnBestellung')
EXEC('
    CREATE TRIGGER trDeleteBestellungPositionOnBestellung on tBestellung
    FOR DELETE
    AS
        DECLARE @cMarketplaceOrderId VARCHAR(100)
        DECLARE @kShopId INT
        DECLARE del12 CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.cMarketplaceOrderId, deleted.kShopId FROM deleted
    			
        OPEN del12 
        FETCH NEXT FROM del12 INTO @cMarketplaceOrderId, @kShopId
        
		    WHILE (@@FETCH_STATUS = 0) 						
		        BEGIN                
                DELETE FROM tBestellungPosition WHERE cMarketplaceOrderId = @cMarketplaceOrderId AND kShopId = @kShopId                                      		
                FETCH NEXT FROM del12 INTO @cMarketplaceOrderId, @kShopId		        
		        END 				            
                    
        CLOSE del12
        DEALLOCATE del12      
')",
                }
            },

            #endregion

            #region 2.2.0.1

            {"2.2.0.1", new List<string>()},

            #endregion

            #region 2.2.0.0

            {
                "2.2.0.0",
                new List<string>
                {
                    "ALTER TABLE tBestellung ADD \"nCheckFlag\" TINYINT NULL Default (0)",
                    "CREATE TABLE \"tFiles\" (\r\n\r\n                        \"kId\" INT PRIMARY KEY IDENTITY,\r\n                        \"kShopId\" INT NOT NULL,\r\n                        \"cType\" VARCHAR(50) NOT NULL,\r\n                        \"dTransferDate\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                        \"cIdentifier\" VARCHAR(100) NOT NULL\r\n                        )",
                    "CREATE TABLE tRequestHash (\r\n\r\n                        \"kId\" INT PRIMARY KEY IDENTITY,\r\n                        \"kShopId\" INT NOT NULL,\r\n                        \"kWawiArtId\" INT NOT NULL,\r\n                        \"cHttpMethod\" VARCHAR(10) NULL,\r\n                        \"cEndpoint\" VARCHAR(255) NULL,\r\n                        \"dRequestSent\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                        \"cHash\" VARCHAR(50) NOT NULL,\r\n\t                    \"cShopIdSuffix\" VARCHAR(32) NULL\r\n                        )",
                    "TRUNCATE TABLE tLog", "DROP TABLE tLog",
                    "CREATE TABLE tLog (\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"kLogType\" TINYINT NOT NULL,\r\n                    \"dOccurred\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                    \"kMessage\" INT,\r\n                    \"kMarketplaceId\" TINYINT NULL,\r\n                    \"kShopId\" INT NULL,\r\n                    \"cShopName\" VARCHAR(200) NULL,\r\n                    \"bUploaded\" BIT NOT NULL DEFAULT '0'\r\n                    )", "TRUNCATE TABLE tLogMessage", "DROP TABLE tLogMessage",
                    "CREATE TABLE tLogMessage (\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"cMessage\" VARCHAR(8000) NOT NULL,\r\n\t                \"cHash\" VARCHAR(32) NOT NULL\r\n                    )", "CREATE CLUSTERED INDEX _dta_index_tLogMessage ON tLogMessage\r\n                    (\r\n\t                \"cHash\" ASC\r\n                    )", "ALTER TABLE tLinkCache ADD \"bJtlShop\" BIT NULL",
                    "CREATE UNIQUE NONCLUSTERED INDEX _dta_index_tLog ON tLog (\r\n                    \"kLogType\" ASC,\r\n                    \"dOccurred\" ASC,\r\n                    \"kMessage\" ASC,\r\n                    \"kMarketplaceId\" ASC,\r\n                    \"kShopId\" ASC,\r\n                    \"cShopName\" ASC\r\n                    );",
                    $"UPDATE tEinstellungen SET cValue = '{5}' WHERE cKey = 'MinPoolSize'", $"UPDATE tEinstellungen SET cValue = '{100}' WHERE cKey = 'MaxPoolSize'",
                    $"UPDATE tEinstellungenShop SET cValue = '{5}' WHERE cKey = 'MinPoolSize'",
                    $"UPDATE tEinstellungenShop SET cValue = '{100}' WHERE cKey = 'MaxPoolSize'", "UPDATE tEinstellungenShop SET cValue = 'True' WHERE cKey = 'Pooling'",
                    "UPDATE tEinstellungenShop SET cValue = 'True' WHERE cKey = 'UseJson'",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastOptimization', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastRessourcesCheck', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastCoreShutdown', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastUpdateSearch', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastUpdateInstall', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'MailLastSent', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastAutoBackup', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'SuppressUpdateUntil', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'ClrProblemLastOccurance', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'StorageQuotaCooldown', '1546304461')",
                    "DELETE FROM tEinstellungenShop WHERE cKey = 'ShopSuppressUntil'", "DELETE FROM tEinstellungenShop WHERE cKey = 'DeepLSuppressedUntil'",
                    "DELETE FROM tEinstellungenShop WHERE cKey = 'BenachrichtigungActiveSince'", "DELETE FROM tEinstellungenShop WHERE cKey = 'LastGetOrderSync'",
                    "DELETE FROM tEinstellungenShop WHERE cKey = 'ApiQuotaCooldown'", "DELETE FROM tEinstellungenShop WHERE cKey = 'LastUpdateSync'",
                    "DELETE FROM tEinstellungenShop WHERE cKey = 'LastSearchNewArtikel'", "DELETE FROM tEinstellungenShop WHERE cKey = 'LastPurged'",
                    "DELETE FROM tEinstellungenShop WHERE cKey = 'Created'", "UPDATE tEinstellungenShop SET cValue = 'False' WHERE cKey = 'FindUrlInDesc'",
                    "DROP PROCEDURE draderel_spMonitorActvity",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spMonitorActvity')
EXEC('     
    CREATE PROCEDURE draderel_spMonitorActvity @ShopId INT
    AS
        BEGIN
            DECLARE @kShopIdLocal INT     		    
    		    SET @kShopIdLocal = @ShopId
    		    
    		    BEGIN TRY
    		        INSERT INTO tMonitor (kShopId, dDatetime, kCount) VALUES (@kShopIdLocal, GETDATE(), (SELECT (SELECT COUNT(kId) AS kCount FROM tArtikel WHERE kShopId = @kShopIdLocal AND cType = ''Artikel'' AND dLastProcess >= DATEADD(minute, -5, GETDATE())) + (SELECT COUNT(kId) AS kCount FROM tVariant WHERE kShopId = @kShopIdLocal AND cType = ''VakoArtikel'' AND dLastCheck >= DATEADD(minute, -5, GETDATE()))))
    		    END TRY
            BEGIN CATCH
                INSERT INTO tMonitor (kShopId, dDatetime, kCount) VALUES (@kShopIdLocal, GETDATE(), 0)
            END CATCH
        END  
');",
                    "CREATE NONCLUSTERED INDEX tArtikel_cMessage ON tArtikel\r\n(\r\n\"kShopId\",\r\n                        \"cShopArtId\",\r\n                        \"cType\",\r\n                        \"cAction\",\r\n                        \"cStatus\"\r\n                        ) INCLUDE (\"cMessage\");",
                    "CREATE NONCLUSTERED INDEX tMapping_cId ON tMapping\r\n(\r\n\"kArtId\",\r\n                    \"kShopId\"\r\n                    );",
                    "CREATE NONCLUSTERED INDEX _dta_index_tVariant_nc2 ON tVariant\r\n(\r\n\t\"kShopId\" ASC,\r\n\r\n                        \"bPlayground\" ASC,\r\n                        \"cStatus\" ASC,\r\n                        \"cAction\" ASC,\r\n                        \"kWawiArtId\" ASC,\r\n                        \"dSuppressUntil\" ASC\r\n                        );",
                    "ALTER TABLE tWawiDeletion ADD \"kUnicornShopId\" INT NULL",
                    "UPDATE tWawiDeletion SET dDeletionDate = dateadd(day,-2, getdate())",
                    "ALTER TABLE tBestellung ADD \"cMarketplaceOrderNumber\" VARCHAR(100) NULL",
                    "ALTER TABLE tBestellung ADD \"cOption1\" VARCHAR(255) NULL",
                    "ALTER TABLE tBestellung ADD \"cOption2\" VARCHAR(255) NULL", "CREATE TABLE \"tEinstellungenRetoure\" (\r\n\r\n                        \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                        \"kShopId\" INT NULL,\r\n                        \"cKey\" VARCHAR(255) NULL,\r\n                        \"cValue\" TEXT NULL\r\n                        );",
                    "CREATE CLUSTERED INDEX _dta_index_tEinstellungenRetoure ON tEinstellungenRetoure\r\n(\r\n\t\"kShopId\" ASC\r\n                        );",
                    "ALTER TABLE tBestellung ADD \"cOption2\" VARCHAR(255) NULL",
                    "ALTER TABLE tBestellung ADD \"cOption3\" VARCHAR(500) NULL",
                    "ALTER TABLE tBestellung ADD \"cOption4\" VARCHAR(500) NULL"
                }
            },

            #endregion

            #region 2.1.0.34

            {
                "2.1.0.34",
                new List<string>
                {
                    "ALTER TABLE tBestellung ADD \"nCheckFlag\" TINYINT NULL Default (0)",
                    "CREATE TABLE \"tFiles\" (\r\n\r\n                        \"kId\" INT PRIMARY KEY IDENTITY,\r\n                        \"kShopId\" INT NOT NULL,\r\n                        \"cType\" VARCHAR(50) NOT NULL,\r\n                        \"dTransferDate\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                        \"cIdentifier\" VARCHAR(100) NOT NULL\r\n                        )",
                    "CREATE TABLE tRequestHash (\r\n\r\n                        \"kId\" INT PRIMARY KEY IDENTITY,\r\n                        \"kShopId\" INT NOT NULL,\r\n                        \"kWawiArtId\" INT NOT NULL,\r\n                        \"cHttpMethod\" VARCHAR(10) NULL,\r\n                        \"cEndpoint\" VARCHAR(255) NULL,\r\n                        \"dRequestSent\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                        \"cHash\" VARCHAR(50) NOT NULL,\r\n                        \"cShopIdSuffix\" VARCHAR(32) NULL\r\n                        )",
                    "TRUNCATE TABLE tLog", "DROP TABLE tLog",
                    "CREATE TABLE tLog (\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"kLogType\" TINYINT NOT NULL,\r\n                    \"dOccurred\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                    \"kMessage\" INT,\r\n                    \"kMarketplaceId\" TINYINT NULL,\r\n                    \"kShopId\" INT NULL,\r\n                    \"cShopName\" VARCHAR(200) NULL,\r\n                    \"bUploaded\" BIT NOT NULL DEFAULT '0'\r\n                    )", "TRUNCATE TABLE tLogMessage", "DROP TABLE tLogMessage",
                    "CREATE TABLE tLogMessage (\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"cMessage\" VARCHAR(8000) NOT NULL,\r\n\t                \"cHash\" VARCHAR(32) NOT NULL\r\n                    )", "CREATE CLUSTERED INDEX _dta_index_tLogMessage ON tLogMessage\r\n                    (\r\n\t                \"cHash\" ASC\r\n                    )", "ALTER TABLE tLinkCache ADD \"bJtlShop\" BIT NULL",
                    "CREATE UNIQUE NONCLUSTERED INDEX _dta_index_tLog ON tLog (\r\n                    \"kLogType\" ASC,\r\n                    \"dOccurred\" ASC,\r\n                    \"kMessage\" ASC,\r\n                    \"kMarketplaceId\" ASC,\r\n                    \"kShopId\" ASC,\r\n                    \"cShopName\" ASC\r\n                    );",
                    $"UPDATE tEinstellungen SET cValue = '{5}' WHERE cKey = 'MinPoolSize'", $"UPDATE tEinstellungen SET cValue = '{100}' WHERE cKey = 'MaxPoolSize'",
                    $"UPDATE tEinstellungenShop SET cValue = '{5}' WHERE cKey = 'MinPoolSize'",
                    $"UPDATE tEinstellungenShop SET cValue = '{100}' WHERE cKey = 'MaxPoolSize'", "UPDATE tEinstellungenShop SET cValue = 'True' WHERE cKey = 'Pooling'",
                    "UPDATE tEinstellungenShop SET cValue = 'True' WHERE cKey = 'UseJson'", "DELETE FROM tEinstellungen WHERE cKey = 'LastOptimization'",
                    "DELETE FROM tEinstellungen WHERE cKey = 'LastRessourcesCheck'", "DELETE FROM tEinstellungen WHERE cKey = 'LastCoreShutdown'", "DELETE FROM tEinstellungen WHERE cKey = 'LastUpdateSearch'",
                    "DELETE FROM tEinstellungen WHERE cKey = 'LastUpdateInstall'", "DELETE FROM tEinstellungen WHERE cKey = 'MailLastSent'", "DELETE FROM tEinstellungen WHERE cKey = 'LastAutoBackup'",
                    "DELETE FROM tEinstellungen WHERE cKey = 'SuppressUpdateUntil'", "DELETE FROM tEinstellungen WHERE cKey = 'ClrProblemLastOccurance'", "DELETE FROM tEinstellungen WHERE cKey = 'StorageQuotaCooldown'",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastOptimization', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastRessourcesCheck', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastCoreShutdown', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastUpdateSearch', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastUpdateInstall', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'MailLastSent', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'LastAutoBackup', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'SuppressUpdateUntil', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'ClrProblemLastOccurance', '1546304461')",
                    "INSERT INTO \"tEinstellungen\" (\"cGroup\", \"cKey\", \"cValue\") VALUES ('Settings', 'StorageQuotaCooldown', '1546304461')",
                    "UPDATE tEinstellungenShop SET cValue = 'False' WHERE cKey = 'FindUrlInDesc'", "DROP PROCEDURE draderel_spMonitorActvity",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spMonitorActvity')
EXEC('     
    CREATE PROCEDURE draderel_spMonitorActvity @ShopId INT
    AS
        BEGIN
            DECLARE @kShopIdLocal INT     		    
    		    SET @kShopIdLocal = @ShopId
    		    
    		    BEGIN TRY
    		        INSERT INTO tMonitor (kShopId, dDatetime, kCount) VALUES (@kShopIdLocal, GETDATE(), (SELECT (SELECT COUNT(kId) AS kCount FROM tArtikel WHERE kShopId = @kShopIdLocal AND cType = ''Artikel'' AND dLastProcess >= DATEADD(minute, -5, GETDATE())) + (SELECT COUNT(kId) AS kCount FROM tVariant WHERE kShopId = @kShopIdLocal AND cType = ''VakoArtikel'' AND dLastCheck >= DATEADD(minute, -5, GETDATE()))))
    		    END TRY
            BEGIN CATCH
                INSERT INTO tMonitor (kShopId, dDatetime, kCount) VALUES (@kShopIdLocal, GETDATE(), 0)
            END CATCH
        END  
');",
                    "CREATE NONCLUSTERED INDEX tArtikel_cMessage ON tArtikel\r\n(\r\n\"kShopId\",\r\n                        \"cShopArtId\",\r\n                        \"cType\",\r\n                        \"cAction\",\r\n                        \"cStatus\"\r\n                        ) INCLUDE (\"cMessage\");",
                    "CREATE NONCLUSTERED INDEX tMapping_cId ON tMapping\r\n(\r\n\"kArtId\",\r\n                    \"kShopId\"\r\n                    );",
                    "CREATE NONCLUSTERED INDEX _dta_index_tVariant_nc2 ON tVariant\r\n(\r\n\t\"kShopId\" ASC,\r\n\r\n                        \"bPlayground\" ASC,\r\n                        \"cStatus\" ASC,\r\n                        \"cAction\" ASC,\r\n                        \"kWawiArtId\" ASC,\r\n                        \"dSuppressUntil\" ASC\r\n                        );",
                    "ALTER TABLE tWawiDeletion ADD \"kUnicornShopId\" INT NULL",
                    "UPDATE tWawiDeletion SET dDeletionDate = dateadd(day,-2, getdate())",
                    "ALTER TABLE tBestellung ADD \"cMarketplaceOrderNumber\" VARCHAR(100) NULL",
                    "ALTER TABLE tBestellung ADD \"cOption1\" VARCHAR(255) NULL",
                    "ALTER TABLE tBestellung ADD \"cOption2\" VARCHAR(255) NULL", "CREATE TABLE \"tEinstellungenRetoure\" (\r\n\r\n                        \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                        \"kShopId\" INT NULL,\r\n                        \"cKey\" VARCHAR(255) NULL,\r\n                        \"cValue\" TEXT NULL\r\n                        );",
                    "CREATE CLUSTERED INDEX _dta_index_tEinstellungenRetoure ON tEinstellungenRetoure\r\n(\r\n\t\"kShopId\" ASC\r\n                        );",
                    "ALTER TABLE tBestellung ADD \"cOption2\" VARCHAR(255) NULL",
                    "ALTER TABLE tBestellung ADD \"cOption3\" VARCHAR(500) NULL",
                    "ALTER TABLE tBestellung ADD \"cOption4\" VARCHAR(500) NULL"
                }
            },

            #endregion

            #region 2.1.0.33

            {
                "2.1.0.33",
                new List<string>
                {
                    "DROP PROCEDURE draderel_spOptimizeDatabase", "DROP PROCEDURE draderel_spShrinkDatabase", "DROP TRIGGER trAddVariantArtikelToQueue", "DROP TRIGGER trDeleteOnArtikel",
                    @"CREATE TRIGGER trDeleteOnArtikel on tArtikel
                        FOR DELETE
                        AS
                            DECLARE @kPk INT
                            DECLARE @kShopId INT
                            DECLARE @cType VARCHAR(50)
        
                            DECLARE del8 CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kWawiArtId, deleted.kShopId, deleted.cType FROM deleted
    			
                            OPEN del8 
                            FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType
        
		                        WHILE (@@FETCH_STATUS = 0) 						
		                            BEGIN              
                                    IF(@cType = 'Artikel')
                                        BEGIN
						                    IF NOT EXISTS (SELECT * FROM tArtikel WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType = 'Artikel')
							                    BEGIN
								                    DELETE FROM tArtikel              WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType != @cType
								                    DELETE FROM tMapping              WHERE kArtId     = @kPk AND kShopId = @kShopId
								                    DELETE FROM tArtikelbeschreibung  WHERE kWawiArtId = @kPk AND kShopId = @kShopId  
								                    DELETE FROM tVariant              WHERE kWawiArtId = @kPk AND kShopId = @kShopId 
							                    END
                                        END                                                                            		
                                    FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType		        
		                            END 				            
                    
                            CLOSE del8
                            DEALLOCATE del8",
                    "DROP TRIGGER trAddDeletedArtikelToList",
                    @"CREATE TRIGGER trAddDeletedArtikelToList on tArtikel
		                FOR DELETE
		                AS        
			                DECLARE @kShopId INT
			                DECLARE @bPlayground BIT
			                DECLARE @kWawiArtId INT
			                DECLARE @kSubWawiArtId INT
			
			                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kShopId, deleted.bPlayground, deleted.kWawiArtId, deleted.kSubWawiArtId FROM deleted WHERE deleted.cType = 'Artikel'
				
			                OPEN ins 
			                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId
			
				                WHILE (@@FETCH_STATUS = 0) 						
					                BEGIN  
						                IF NOT EXISTS (SELECT * FROM tArtikel WHERE kWawiArtId = @kWawiArtId AND kShopId = @kShopId AND cType = 'Artikel')
							                BEGIN
                                                BEGIN TRY
								                    INSERT INTO tDeletedObjects (kShopId, bPlayground, cType, kWawiArtId, kSubWawiArtId, dDeletionDate) VALUES (@kShopId, @bPlayground, 'Artikel', @kWawiArtId, @kSubWawiArtId, GETDATE() )     
                                                END TRY
								                BEGIN CATCH
								                END CATCH							                
                                            END			                    		
						                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId     
					                END 				            
						
			                CLOSE ins
			                DEALLOCATE ins",
                    "DROP TRIGGER trAddDeletedVariantToList",
                    @"CREATE TRIGGER trAddDeletedVariantToList on tVariant
		                FOR DELETE
		                AS        
			                DECLARE @kShopId INT
			                DECLARE @bPlayground BIT
			                DECLARE @kWawiArtId INT
			                DECLARE @kSubWawiArtId INT
			                DECLARE @kSubSubWawiArtId INT
			
			                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kShopId, deleted.bPlayground, deleted.kWawiArtId, deleted.kSubWawiArtId, deleted.kSubSubWawiArtId FROM deleted WHERE deleted.cType = 'VakoArtikel'
				
			                OPEN ins 
			                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId
			
				                WHILE (@@FETCH_STATUS = 0) 						
					                BEGIN  
						                IF NOT EXISTS (SELECT * FROM tVariant WHERE kWawiArtId = @kWawiArtId AND kShopId = @kShopId AND cType = 'VakoArtikel' AND kSubWawiArtId = @kSubWawiArtId)
							                BEGIN
                                                BEGIN TRY
								                    INSERT INTO tDeletedObjects (kShopId, bPlayground, cType, kWawiArtId, kSubWawiArtId, kSubSubWawiArtId, dDeletionDate) VALUES (@kShopId, @bPlayground, 'VakoArtikel', @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId, GETDATE())     
                                                END TRY
								                BEGIN CATCH
								                END CATCH							                
                                            END			                    		
						                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId      
					                END 				            
						
			                CLOSE ins
			                DEALLOCATE ins", "TRUNCATE TABLE tDeletionQueue", "TRUNCATE TABLE tStorage",
                    "CREATE UNIQUE NONCLUSTERED INDEX tDeletionQueue_Unique ON tDeletionQueue (\"kShopId\", \"cType\", \"kWawiId\", \"kSubWawiId\", \"cOption1\", \"cOption2\")",
                    "CREATE UNIQUE NONCLUSTERED INDEX tArtikel_Unique ON tArtikel (\"kShopId\", \"cType\", \"kWawiArtId\", \"kSubWawiArtId\", \"bPlayground\")",
                    "ALTER TABLE tStorage ALTER COLUMN cLink VARCHAR (150) NULL",
                    @"CREATE PROCEDURE [dbo].[draderel_spTempSwitchInterface]
                        AS
                            UPDATE [dbo].[tEinstellungenShop] SET [dbo].[tEinstellungenShop].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungenShop].[cValue] AS VARCHAR(MAX)),', Interface',', Common') AS TEXT) WHERE [dbo].[tEinstellungenShop].[cValue] LIKE '%, Interface%'
                            UPDATE [dbo].[tEinstellungenShop] SET [dbo].[tEinstellungenShop].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungenShop].[cValue] as VARCHAR(MAX)), 'Draderel.Interface.', 'Draderel.Common.Interface.') AS TEXT) WHERE [dbo].[tEinstellungenShop].[cValue] LIKE '%Draderel.Interface.%'
                            UPDATE [dbo].[tEinstellungen] SET [dbo].[tEinstellungen].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungen].[cValue] AS VARCHAR(MAX)),', Interface',', Common') AS TEXT) WHERE [dbo].[tEinstellungen].[cValue] LIKE '%, Interface%'
                            UPDATE [dbo].[tEinstellungen] SET [dbo].[tEinstellungen].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungen].[cValue] AS VARCHAR(MAX)), 'Draderel.Interface.', 'Draderel.Common.Interface.') AS TEXT) WHERE [dbo].[tEinstellungen].[cValue] LIKE '%Draderel.Interface.%'",
                    "EXEC [dbo].[draderel_spTempSwitchInterface]", "DROP TRIGGER trAddDeletedArtikelToQueue", @"CREATE TRIGGER trAddDeletedArtikelToQueue on tArtikel
		                    FOR UPDATE
		                    AS        
			                    DECLARE @kShopId INT
			                    DECLARE @cType AS VARCHAR(50)
			                    DECLARE @kWawiArtId INT
			                    DECLARE @kSubWawiArtId INT
			                    DECLARE @cShopArtId AS VARCHAR(255)
			
			                    DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiArtId, inserted.kSubWawiArtId, inserted.cShopArtId FROM inserted WHERE inserted.cType = 'Artikel' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')
				
			                    OPEN ins 
			                    FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId
			
				                    WHILE (@@FETCH_STATUS = 0) 						
					                    BEGIN      
						                    BEGIN TRY
							                    IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiArtId AND kSubWawiId = @kSubWawiArtId))
								                    BEGIN
									                    INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, kSubWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId, GETDATE()) 	
								                    END						 
						                    END TRY
						                    BEGIN CATCH
						                    END CATCH					
					                    FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId       
					                    END 				            
						
			                    CLOSE ins
			                    DEALLOCATE ins", "DROP TRIGGER trAddDeletedVariantToQueue",
                    @"CREATE TRIGGER trAddDeletedVariantToQueue on tVariant
		                FOR UPDATE
		                AS        
			                DECLARE @kShopId INT
			                DECLARE @cType AS VARCHAR(50)
			                DECLARE @kWawiArtId INT
			                DECLARE @kSubWawiArtId INT
			                DECLARE @cShopArtId AS VARCHAR(255)
			
			                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiArtId, inserted.kSubWawiArtId, inserted.cShopArtId FROM inserted WHERE inserted.cType = 'VakoArtikel' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')
				
			                OPEN ins 
			                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId
			
				                WHILE (@@FETCH_STATUS = 0) 						
					                BEGIN
						                BEGIN TRY
							                IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiArtId AND kSubWawiId = @kSubWawiArtId))
								                BEGIN
									                INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, kSubWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId, GETDATE()) 
								                END						 
						                END TRY
						                BEGIN CATCH
						                END CATCH					
					                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId       
					                END 				            
						
			                CLOSE ins
			                DEALLOCATE ins", "DROP TRIGGER trAddDeletedKategorieToQueue",
                    @"CREATE TRIGGER trAddDeletedKategorieToQueue on tKategorie
		                FOR UPDATE
		                AS        
			                DECLARE @kShopId INT
			                DECLARE @cType AS VARCHAR(50)
			                DECLARE @kWawiKatId INT
			                DECLARE @cShopKatId AS VARCHAR(255)
			
			                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiKatId, inserted.cShopKatId FROM inserted WHERE inserted.cType = 'Kategorie' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')
				
			                OPEN ins 
			                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiKatId, @cShopKatId
			
				                WHILE (@@FETCH_STATUS = 0) 						
					                BEGIN   
						                BEGIN TRY
							                IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiKatId))
								                BEGIN
									                INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiKatId, @cShopKatId, GETDATE()) 
								                END						 
						                END TRY
						                BEGIN CATCH
						                END CATCH					
					                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiKatId, @cShopKatId     
					                END 				            
						
			                CLOSE ins
			                DEALLOCATE ins",
                    "CREATE UNIQUE NONCLUSTERED INDEX tPortalNeu_Unique ON tPortalNeu\r\n                    (\r\n\t                    \"cMarketplace\",\r\n                        \"cEan\",\r\n                        \"cPortalId\"\r\n                        )",
                    "UPDATE tBestellung SET bFinished = 1 WHERE bCanceled = 1 OR (bPaid = 1 and bSend = 1)",
                    "CREATE TABLE tLog (\r\n\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"kLogType\" TINYINT NOT NULL,\r\n                    \"dOccurred\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                    \"cMessage\" VARCHAR(8000) NOT NULL,\r\n                    \"kMarketplaceId\" TINYINT NULL,\r\n                    \"kShopId\" INT NULL,\r\n                    \"cShopName\" VARCHAR(200) NULL,\r\n                    \"bUploaded\" BIT NOT NULL DEFAULT '0'\r\n                    )"
                }
            },

            #endregion

            #region 2.1.0.32

            {
                "2.1.0.32",
                new List<string>
                {
                    "DROP PROCEDURE draderel_spOptimizeDatabase", "DROP PROCEDURE draderel_spShrinkDatabase", "DROP TRIGGER trAddVariantArtikelToQueue", "DROP TRIGGER trDeleteOnArtikel",
                    @"CREATE TRIGGER trDeleteOnArtikel on tArtikel
                        FOR DELETE
                        AS
                            DECLARE @kPk INT
                            DECLARE @kShopId INT
                            DECLARE @cType VARCHAR(50)
        
                            DECLARE del8 CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kWawiArtId, deleted.kShopId, deleted.cType FROM deleted
    			
                            OPEN del8 
                            FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType
        
		                        WHILE (@@FETCH_STATUS = 0) 						
		                            BEGIN              
                                    IF(@cType = 'Artikel')
                                        BEGIN
						                    IF NOT EXISTS (SELECT * FROM tArtikel WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType = 'Artikel')
							                    BEGIN
								                    DELETE FROM tArtikel              WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType != @cType
								                    DELETE FROM tMapping              WHERE kArtId     = @kPk AND kShopId = @kShopId
								                    DELETE FROM tArtikelbeschreibung  WHERE kWawiArtId = @kPk AND kShopId = @kShopId  
								                    DELETE FROM tVariant              WHERE kWawiArtId = @kPk AND kShopId = @kShopId 
							                    END
                                        END                                                                            		
                                    FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType		        
		                            END 				            
                    
                            CLOSE del8
                            DEALLOCATE del8",
                    "DROP TRIGGER trAddDeletedArtikelToList",
                    @"CREATE TRIGGER trAddDeletedArtikelToList on tArtikel
		                FOR DELETE
		                AS        
			                DECLARE @kShopId INT
			                DECLARE @bPlayground BIT
			                DECLARE @kWawiArtId INT
			                DECLARE @kSubWawiArtId INT
			
			                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kShopId, deleted.bPlayground, deleted.kWawiArtId, deleted.kSubWawiArtId FROM deleted WHERE deleted.cType = 'Artikel'
				
			                OPEN ins 
			                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId
			
				                WHILE (@@FETCH_STATUS = 0) 						
					                BEGIN  
						                IF NOT EXISTS (SELECT * FROM tArtikel WHERE kWawiArtId = @kWawiArtId AND kShopId = @kShopId AND cType = 'Artikel')
							                BEGIN
                                                BEGIN TRY
								                    INSERT INTO tDeletedObjects (kShopId, bPlayground, cType, kWawiArtId, kSubWawiArtId, dDeletionDate) VALUES (@kShopId, @bPlayground, 'Artikel', @kWawiArtId, @kSubWawiArtId, GETDATE() )     
                                                END TRY
								                BEGIN CATCH
								                END CATCH							                
                                            END			                    		
						                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId     
					                END 				            
						
			                CLOSE ins
			                DEALLOCATE ins",
                    "DROP TRIGGER trAddDeletedVariantToList",
                    @"CREATE TRIGGER trAddDeletedVariantToList on tVariant
		                FOR DELETE
		                AS        
			                DECLARE @kShopId INT
			                DECLARE @bPlayground BIT
			                DECLARE @kWawiArtId INT
			                DECLARE @kSubWawiArtId INT
			                DECLARE @kSubSubWawiArtId INT
			
			                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kShopId, deleted.bPlayground, deleted.kWawiArtId, deleted.kSubWawiArtId, deleted.kSubSubWawiArtId FROM deleted WHERE deleted.cType = 'VakoArtikel'
				
			                OPEN ins 
			                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId
			
				                WHILE (@@FETCH_STATUS = 0) 						
					                BEGIN  
						                IF NOT EXISTS (SELECT * FROM tVariant WHERE kWawiArtId = @kWawiArtId AND kShopId = @kShopId AND cType = 'VakoArtikel' AND kSubWawiArtId = @kSubWawiArtId)
							                BEGIN
                                                BEGIN TRY
								                    INSERT INTO tDeletedObjects (kShopId, bPlayground, cType, kWawiArtId, kSubWawiArtId, kSubSubWawiArtId, dDeletionDate) VALUES (@kShopId, @bPlayground, 'VakoArtikel', @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId, GETDATE())     
                                                END TRY
								                BEGIN CATCH
								                END CATCH							                
                                            END			                    		
						                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId      
					                END 				            
						
			                CLOSE ins
			                DEALLOCATE ins", "TRUNCATE TABLE tDeletionQueue", "TRUNCATE TABLE tStorage",
                    "CREATE UNIQUE NONCLUSTERED INDEX tDeletionQueue_Unique ON tDeletionQueue (\"kShopId\", \"cType\", \"kWawiId\", \"kSubWawiId\", \"cOption1\", \"cOption2\")",
                    "CREATE UNIQUE NONCLUSTERED INDEX tArtikel_Unique ON tArtikel (\"kShopId\", \"cType\", \"kWawiArtId\", \"kSubWawiArtId\", \"bPlayground\")",
                    "ALTER TABLE tStorage ALTER COLUMN cLink VARCHAR (150) NULL",
                    @"CREATE PROCEDURE [dbo].[draderel_spTempSwitchInterface]
                        AS
                            UPDATE [dbo].[tEinstellungenShop] SET [dbo].[tEinstellungenShop].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungenShop].[cValue] AS VARCHAR(MAX)),', Interface',', Common') AS TEXT) WHERE [dbo].[tEinstellungenShop].[cValue] LIKE '%, Interface%'
                            UPDATE [dbo].[tEinstellungenShop] SET [dbo].[tEinstellungenShop].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungenShop].[cValue] as VARCHAR(MAX)), 'Draderel.Interface.', 'Draderel.Common.Interface.') AS TEXT) WHERE [dbo].[tEinstellungenShop].[cValue] LIKE '%Draderel.Interface.%'
                            UPDATE [dbo].[tEinstellungen] SET [dbo].[tEinstellungen].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungen].[cValue] AS VARCHAR(MAX)),', Interface',', Common') AS TEXT) WHERE [dbo].[tEinstellungen].[cValue] LIKE '%, Interface%'
                            UPDATE [dbo].[tEinstellungen] SET [dbo].[tEinstellungen].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungen].[cValue] AS VARCHAR(MAX)), 'Draderel.Interface.', 'Draderel.Common.Interface.') AS TEXT) WHERE [dbo].[tEinstellungen].[cValue] LIKE '%Draderel.Interface.%'",
                    "EXEC [dbo].[draderel_spTempSwitchInterface]", "DROP TRIGGER trAddDeletedArtikelToQueue", @"CREATE TRIGGER trAddDeletedArtikelToQueue on tArtikel
		                    FOR UPDATE
		                    AS        
			                    DECLARE @kShopId INT
			                    DECLARE @cType AS VARCHAR(50)
			                    DECLARE @kWawiArtId INT
			                    DECLARE @kSubWawiArtId INT
			                    DECLARE @cShopArtId AS VARCHAR(255)
			
			                    DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiArtId, inserted.kSubWawiArtId, inserted.cShopArtId FROM inserted WHERE inserted.cType = 'Artikel' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')
				
			                    OPEN ins 
			                    FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId
			
				                    WHILE (@@FETCH_STATUS = 0) 						
					                    BEGIN      
						                    BEGIN TRY
							                    IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiArtId AND kSubWawiId = @kSubWawiArtId))
								                    BEGIN
									                    INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, kSubWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId, GETDATE()) 	
								                    END						 
						                    END TRY
						                    BEGIN CATCH
						                    END CATCH					
					                    FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId       
					                    END 				            
						
			                    CLOSE ins
			                    DEALLOCATE ins", "DROP TRIGGER trAddDeletedVariantToQueue",
                    @"CREATE TRIGGER trAddDeletedVariantToQueue on tVariant
		                FOR UPDATE
		                AS        
			                DECLARE @kShopId INT
			                DECLARE @cType AS VARCHAR(50)
			                DECLARE @kWawiArtId INT
			                DECLARE @kSubWawiArtId INT
			                DECLARE @cShopArtId AS VARCHAR(255)
			
			                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiArtId, inserted.kSubWawiArtId, inserted.cShopArtId FROM inserted WHERE inserted.cType = 'VakoArtikel' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')
				
			                OPEN ins 
			                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId
			
				                WHILE (@@FETCH_STATUS = 0) 						
					                BEGIN
						                BEGIN TRY
							                IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiArtId AND kSubWawiId = @kSubWawiArtId))
								                BEGIN
									                INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, kSubWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId, GETDATE()) 
								                END						 
						                END TRY
						                BEGIN CATCH
						                END CATCH					
					                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId       
					                END 				            
						
			                CLOSE ins
			                DEALLOCATE ins", "DROP TRIGGER trAddDeletedKategorieToQueue",
                    @"CREATE TRIGGER trAddDeletedKategorieToQueue on tKategorie
		                FOR UPDATE
		                AS        
			                DECLARE @kShopId INT
			                DECLARE @cType AS VARCHAR(50)
			                DECLARE @kWawiKatId INT
			                DECLARE @cShopKatId AS VARCHAR(255)
			
			                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiKatId, inserted.cShopKatId FROM inserted WHERE inserted.cType = 'Kategorie' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')
				
			                OPEN ins 
			                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiKatId, @cShopKatId
			
				                WHILE (@@FETCH_STATUS = 0) 						
					                BEGIN   
						                BEGIN TRY
							                IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiKatId))
								                BEGIN
									                INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiKatId, @cShopKatId, GETDATE()) 
								                END						 
						                END TRY
						                BEGIN CATCH
						                END CATCH					
					                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiKatId, @cShopKatId     
					                END 				            
						
			                CLOSE ins
			                DEALLOCATE ins",
                    "CREATE UNIQUE NONCLUSTERED INDEX tPortalNeu_Unique ON tPortalNeu\r\n                    (\r\n\t                    \"cMarketplace\",\r\n                        \"cEan\",\r\n                        \"cPortalId\"\r\n                        )", "UPDATE tBestellung SET bFinished = 1 WHERE bCanceled = 1 OR (bPaid = 1 AND bSend = 1)",
                    "CREATE TABLE tLog (\r\n\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"kLogType\" TINYINT NOT NULL,\r\n                    \"dOccurred\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                    \"cMessage\" VARCHAR(8000) NOT NULL,\r\n                    \"kMarketplaceId\" TINYINT NULL,\r\n                    \"kShopId\" INT NULL,\r\n                    \"cShopName\" VARCHAR(200) NULL,\r\n                    \"bUploaded\" BIT NOT NULL DEFAULT '0'\r\n                    )"
                }
            },

            #endregion

            #region 2.1.0.22

            {
                "2.1.0.22",
                new List<string>
                {
                    "DROP TRIGGER trDeleteOnArtikel", "DELETE FROM tArtikel WHERE cAction IS NULL", "DELETE FROM tKategorie WHERE cAction IS NULL",
                    "DELETE FROM tVariant WHERE cAction IS NULL", "DROP TRIGGER trDeleteOnArtikel",
                    "CREATE TRIGGER trDeleteOnArtikel on tArtikel\r\n                        FOR DELETE\r\n                        AS\r\n                            DECLARE @kPk INT\r\n                            DECLARE @kShopId INT\r\n                            DECLARE @cType VARCHAR(50)\r\n\r\n                            DECLARE del8 CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kWawiArtId, deleted.kShopId, deleted.cType FROM deleted\r\n\r\n                            OPEN del8\r\n                            FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\r\n\r\n                                WHILE (@@FETCH_STATUS = 0)\r\n                                    BEGIN\r\n                                    IF(@cType = 'Artikel')\r\n                                        BEGIN\r\n                                            DELETE FROM tArtikel              WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType != @cType\r\n                                            DELETE FROM tMapping              WHERE kArtId     = @kPk AND kShopId = @kShopId\r\n                                            DELETE FROM tArtikelbeschreibung  WHERE kWawiArtId = @kPk AND kShopId = @kShopId\r\n                                            DELETE FROM tVariant              WHERE kWawiArtId = @kPk AND kShopId = @kShopId\r\n                                        END\r\n                                    FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\r\n                                    END\r\n\r\n                            CLOSE del8\r\n                            DEALLOCATE del8",
                    "DELETE FROM tEinstellungen WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungen T1, tEinstellungen T2\r\n                                    WHERE T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenShop WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenShop T1, tEinstellungenShop T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.cGroup != 'ShopAccess' AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenArtikel WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenArtikel T1, tEinstellungenArtikel T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.kWawiArtId = T2.kWawiArtId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenKategorie WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenKategorie T1, tEinstellungenKategorie T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.kWawiKatId = T2.kWawiKatId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenMarketplace WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenMarketplace T1, tEinstellungenMarketplace T2\r\n                                    WHERE T1.kMarketplaceId = T2.kMarketplaceId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )"
                }
            },

            #endregion

            #region 2.1.0.21

            {
                "2.1.0.21",
                new List<string>
                {
                    "DROP TRIGGER trDeleteOnArtikel", "DELETE FROM tArtikel WHERE cAction IS NULL", "DELETE FROM tKategorie WHERE cAction IS NULL",
                    "DELETE FROM tVariant WHERE cAction IS NULL", "DROP TRIGGER trDeleteOnArtikel",
                    "CREATE TRIGGER trDeleteOnArtikel on tArtikel\r\n                        FOR DELETE\r\n                        AS\r\n                            DECLARE @kPk INT\r\n                            DECLARE @kShopId INT\r\n                            DECLARE @cType VARCHAR(50)\r\n\r\n                            DECLARE del8 CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kWawiArtId, deleted.kShopId, deleted.cType FROM deleted\r\n\r\n                            OPEN del8\r\n                            FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\r\n\r\n                                WHILE (@@FETCH_STATUS = 0)\r\n                                    BEGIN\r\n                                    IF(@cType = 'Artikel')\r\n                                        BEGIN\r\n                                            DELETE FROM tArtikel              WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType != @cType\r\n                                            DELETE FROM tMapping              WHERE kArtId     = @kPk AND kShopId = @kShopId\r\n                                            DELETE FROM tArtikelbeschreibung  WHERE kWawiArtId = @kPk AND kShopId = @kShopId\r\n                                            DELETE FROM tVariant              WHERE kWawiArtId = @kPk AND kShopId = @kShopId\r\n                                        END\r\n                                    FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\r\n                                    END\r\n\r\n                            CLOSE del8\r\n                            DEALLOCATE del8",
                    "DELETE FROM tEinstellungen WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungen T1, tEinstellungen T2\r\n                                    WHERE T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenShop WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenShop T1, tEinstellungenShop T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.cGroup != 'ShopAccess' AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenArtikel WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenArtikel T1, tEinstellungenArtikel T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.kWawiArtId = T2.kWawiArtId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenKategorie WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenKategorie T1, tEinstellungenKategorie T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.kWawiKatId = T2.kWawiKatId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenMarketplace WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenMarketplace T1, tEinstellungenMarketplace T2\r\n                                    WHERE T1.kMarketplaceId = T2.kMarketplaceId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )"
                }
            },

            #endregion

            #region 2.1.0.15

            {"2.1.0.15", new List<string> {"ALTER TABLE tStorage ALTER COLUMN cHash VARCHAR(255) NULL"}},

            #endregion

            #region 2.1.0.14

            {"2.1.0.14", new List<string> {"ALTER TABLE tStorage ALTER COLUMN cHash VARCHAR(255) NULL"}},

            #endregion

            #region 2.1.0.7

            {"2.1.0.7", new List<string> {"ALTER TABLE tArtikel ALTER COLUMN cAction VARCHAR(20) NULL", "ALTER TABLE tVariant ALTER COLUMN cAction VARCHAR(20) NULL", "ALTER TABLE tKategorie ALTER COLUMN cAction VARCHAR(20) NULL"}},

            #endregion

            #region 2.1.0.6

            {"2.1.0.6", new List<string> {"ALTER TABLE tBestellung ALTER COLUMN cShopArtIds VARCHAR(5000)"}},

            #endregion

            #region 2.1.0.4

            {
                "2.1.0.4",
                new List<string>
                {
                    "CREATE NONCLUSTERED INDEX _dta_index_tTask_nc1 ON tTask\r\n                    (\r\n\t                    \"kShopId\" ASC,\r\n                        \"cType\" ASC,\r\n                        \"cSyncType\" ASC,\r\n                        \"cModulo\" ASC\r\n                    )\r\n                    WITH\r\n                    (\r\n                        SORT_IN_TEMPDB = OFF,\r\n                        IGNORE_DUP_KEY = OFF,\r\n                        DROP_EXISTING = OFF,\r\n                        ONLINE = OFF\r\n                    ) ON [PRIMARY]",
                    "CREATE NONCLUSTERED INDEX _dta_index_tVariant_nc1 ON tVariant\r\n                    (\r\n\t                    \"bPlayground\" ASC,\r\n                        \"kWawiArtId\" ASC,\r\n                        \"kSubWawiArtId\" ASC,\r\n                        \"kSubSubWawiArtId\" ASC,\r\n                        \"kShopId\" ASC,\r\n                        \"cType\" ASC\r\n                    )\r\n                    INCLUDE\r\n                    (\r\n                        \"kId\",\r\n                        \"cShopArtId\",\r\n                        \"cMessage\",\r\n                        \"dLastCheck\",\r\n                        \"dLatestNextCheck\",\r\n                        \"cHash\",\r\n                        \"kBestand\",\r\n                        \"fFinalPreis\",\r\n                        \"cAction\",\r\n                        \"cError\",\r\n                        \"dSuppressUntil\",\r\n                        \"kErrorCount\",\r\n                        \"cErrorCodes\",\r\n                        \"cFlags\"\r\n                    )\r\n                    WITH\r\n                    (\r\n                        SORT_IN_TEMPDB = OFF,\r\n                        IGNORE_DUP_KEY = OFF,\r\n                        DROP_EXISTING = OFF,\r\n                        ONLINE = OFF\r\n                    ) ON [PRIMARY]",
                    "CREATE CLUSTERED INDEX _dta_index_tEinstellungenShop ON tEinstellungenShop\r\n                    (\r\n\t                    \"kShopId\" ASC\r\n                    )", "DROP INDEX _dta_index_tArtikel ON tArtikel",
                    "CREATE CLUSTERED INDEX _dta_index_tArtikel ON tArtikel\r\n                    (\r\n                        \"kWawiArtId\" ASC,\r\n                        \"kShopId\" ASC,\r\n                        \"bPlayground\" ASC,\r\n                        \"cStatus\" ASC,\r\n                        \"cType\" ASC,\r\n                        \"dLatestNextCheck\" ASC\r\n                    )",
                    "CREATE NONCLUSTERED INDEX _dta_index_tArtikel_nc1 ON tArtikel\r\n                    (\r\n\t                    \"bPlayground\" ASC,\r\n                        \"kSubWawiArtId\" ASC,\r\n                        \"kShopId\" ASC,\r\n                        \"cArtNr\" ASC,\r\n                        \"cType\" ASC,\r\n                        \"cStatus\" ASC\r\n                    )\r\n                    INCLUDE\r\n                    (\r\n                        \"kId\",\r\n                        \"kWawiArtId\",\r\n                        \"cShopArtId\",\r\n                        \"cMessage\",\r\n                        \"dLastCheck\",\r\n                        \"dLatestNextCheck\",\r\n                        \"cHash\",\r\n                        \"kBestand\",\r\n                        \"fFinalPreis\",\r\n                        \"cAction\",\r\n                        \"cError\",\r\n                        \"kPosition\",\r\n                        \"dSuppressUntil\",\r\n                        \"dLastProcess\",\r\n                        \"kErrorCount\",\r\n                        \"cEan\",\r\n                        \"cErrorCodes\",\r\n                        \"cHashArtikel\",\r\n                        \"cFlags\",\r\n                        \"dLastError\"\r\n                    )\r\n                    WITH\r\n                    (\r\n                        SORT_IN_TEMPDB = OFF,\r\n                        IGNORE_DUP_KEY = OFF,\r\n                        DROP_EXISTING = OFF,\r\n                        ONLINE = OFF\r\n                    ) ON [PRIMARY];"
                }
            },

            #endregion

            #region 2.0.4.1

            {"2.0.4.1", new List<string> {"ALTER TABLE tEinstellungen ALTER COLUMN cValue TEXT NULL"}}

            #endregion
        };

        /// <summary>
        /// Same shape as unicornVersionQueries, but CheckWawi sends each string unchanged to the
        /// wawi connector alone, with no EXEC rewriting, so a string such as "USE master; DROP
        /// PROCEDURE ..." goes through as one batch whose USE switches the database for the rest of
        /// that batch. Inside the EXEC('...') bodies quotes are doubled, so ''draderel'' reaches
        /// the created object as 'draderel'. Order counts here too: draderel_vUnicornShop is
        /// created before the views that join it, and "DROP VIEW draderel_vUnicornLagerbestandEx"
        /// comes before its guarded re-creation so the IF NOT EXISTS test lets the new definition
        /// through.
        /// </summary>
        private static readonly Dictionary<string, List<string>> wawiVersionQueries = new Dictionary<string, List<string>>
        {
            #region 2.2.0.1

            {"2.2.0.1", new List<string>()},

            #endregion

            #region 2.2.0.0

            {
                "2.2.0.0", new List<string>
                {
                    "DROP TRIGGER IF EXISTS dbo.draderel_trShop;",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_trShop')
EXEC('
	CREATE TRIGGER dbo.draderel_trShop
    ON dbo.tShop
    AFTER UPDATE
    AS 
	SET NOCOUNT ON;
	SET ANSI_NULLS ON;
	SET ANSI_NULL_DFLT_ON ON;
	SET ANSI_PADDING ON;
	SET CONCAT_NULL_YIELDS_NULL ON;
	SET XACT_ABORT OFF;
	BEGIN 

		IF((SELECT COUNT(1) FROM DELETED) = 0)
		BEGIN
			RETURN;
		END;

		DECLARE @kShop INT
    	DECLARE @cAPIKeyOld AS VARCHAR(64)
		DECLARE @cAPIKeyNew AS VARCHAR(64)
		DECLARE @cServerWebNew AS VARCHAR(255)
		DECLARE @cBenutzerWebOld AS VARCHAR(32)		
		DECLARE @cBenutzerWebNew AS VARCHAR(32)
		DECLARE @cPasswortWebNew AS VARCHAR(255)
		DECLARE @nGesperrtNew AS TINYINT
		DECLARE @nTyp TINYINT

		DECLARE shopRow CURSOR READ_ONLY FAST_FORWARD FOR SELECT DELETED.kShop, DELETED.cAPIKey, DELETED.cBenutzerWeb, DELETED.nTyp FROM DELETED
    	OPEN shopRow
    						
    		FETCH NEXT FROM shopRow INTO @kShop, @cAPIKeyOld, @cBenutzerWebOld, @nTyp
    		WHILE (@@FETCH_STATUS = 0) 						
    			BEGIN
                    IF(@cAPIKeyOld = ''draderel'' AND @nTyp = 3)
					BEGIN
						
						SELECT @cAPIKeyNew = dbo.tShop.cAPIKey, 
							   @cServerWebNew = dbo.tShop.cServerWeb,
							   @cBenutzerWebNew = dbo.tShop.cBenutzerWeb,
							   @cPasswortWebNew = dbo.tShop.cPasswortWeb,
							   @nGesperrtNew = dbo.tShop.nGesperrt
						FROM dbo.tShop WHERE dbo.tShop.kShop = @kShop 

						IF(@cAPIKeyNew != ''draderel'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cAPIKey = ''draderel'' WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@cServerWebNew != ''draderel'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cServerWeb = ''draderel'' WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@cBenutzerWebOld LIKE ''%CHANGE%'' AND @cBenutzerWebNew NOT LIKE ''%CHANGE%'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cBenutzerWeb = @cBenutzerWebOld WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@cPasswortWebNew != ''draderel'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cPasswortWeb = ''draderel'' WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@nGesperrtNew != 0)
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.nGesperrt = 0 WHERE dbo.tShop.kShop = @kShop;
						END

					END                             		
					FETCH NEXT FROM shopRow INTO @kShop, @cAPIKeyOld, @cBenutzerWebOld, @nTyp      
    			END 						
    	CLOSE shopRow
        DEALLOCATE shopRow
				
	END
'); ",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vRMRetoureAuftrag')
EXEC('
    CREATE VIEW draderel_vRMRetoureAuftrag
	AS		
		SELECT 
			vRetoureBestellung.kBestellung AS kAuftrag,
			tRetoure.kRMRetoure AS kRMRetoure,
			tRetoure.cRetoureNr AS cRetoureNr,
			tRetoure.dErstellt AS dErstellt,
			tAuftrag.kShop AS kShop
		FROM 
			dbo.tRMRetoure tRetoure
		JOIN 
			RM.vRetoureBestellung vRetoureBestellung 
				ON
					vRetoureBestellung.kRMRetoure = tRetoure.kRMRetoure
		JOIN 
			Verkauf.tAuftrag tAuftrag 
				ON 
					tAuftrag.kAuftrag = vRetoureBestellung.kBestellung
		JOIN 
			dbo.tRMStatus tStatus 
				ON 
					tStatus.kRMStatus = tRetoure.kRMStatus
		WHERE 
			tStatus.nStatusTyp = 2 AND -- nur Status abgeschlossen
			tAuftrag.kPlattform = 140 AND -- nur unicorn Bestellungen
			tRetoure.dErstellt > DATEADD(MONTH,-6,GETDATE()) -- nur der letzten 6 Monate

');",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_tError')\r\nEXEC('\r\n    CREATE TABLE \"draderel_tError\" (\r\n                        \"kError\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                        \"kShop\" INT,\r\n                        \"kArtikel\" INT,\r\n                        \"cMessage\" TEXT NULL,\r\n                        \"dTransfered\" DATETIME NULL\r\n                        );\r\n');",
                    @"CREATE CLUSTERED INDEX _dta_index_draderel_tError ON draderel_tError
                        (
                        ""kShop"" ASC,
                        ""kArtikel"" ASC
    
                        );",
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopInactive", "DROP PROCEDURE draderel_spSetAllArticleUnicornShopActive", "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive", "DROP PROCEDURE draderel_spSetSpecificArticleShopActive", "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "DROP PROCEDURE draderel_BackgroundWorker", "USE master; DROP PROCEDURE draderel_BackgroundWorker",
                    "IF EXISTS (SELECT 1 FROM sys.procedures WHERE name = 'draderel_BackgroundWorker') BEGIN EXEC sp_procoption @ProcName = 'draderel_BackgroundWorker' , @OptionName = 'startup', @OptionValue = 'off' END",
                    "USE master; IF EXISTS (SELECT 1 FROM sys.procedures WHERE name = 'draderel_BackgroundWorker') BEGIN EXEC sp_procoption @ProcName = 'draderel_BackgroundWorker' , @OptionName = 'startup', @OptionValue = 'off' END",
                    "DROP VIEW draderel_vUnicornLagerbestandEx",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornShop')
EXEC('
    CREATE VIEW draderel_vUnicornShop 
    AS
        SELECT 
			kShop,
			cName
		FROM
			tShop
		WHERE
			cAPIKey = ''draderel'';
');",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornArtikelShop')
EXEC('
    CREATE VIEW draderel_vUnicornArtikelShop 
    AS
        
        SELECT 
			tArtikelShop.kArtikel AS kArtikel, 
			tArtikel.cArtNr AS cArtNr,
			tArtikelShop.kShop AS kShop,
			tArtikelShop.nAktion AS nAktion				
		FROM 
			tArtikelShop 
		INNER JOIN 
			draderel_vUnicornShop 
		ON 
			tArtikelShop.kShop = draderel_vUnicornShop.kShop
		INNER JOIN
			tArtikel
		ON 
			tArtikel.kArtikel = tArtikelShop.kArtikel;

');",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornLagerbestandEx')
EXEC('
    CREATE VIEW draderel_vUnicornLagerbestandEx 
    AS    
        SELECT 
			draderel_vUnicornArtikelShop.kArtikel AS kArtikel, 
			tArtikel.kVaterArtikel AS kVaterArtikel,
			draderel_vUnicornArtikelShop.cArtNr AS cArtNr, 
			draderel_vUnicornArtikelShop.kShop AS kShop, 
			vLagerbestandEx.fVerfuegbar AS fVerfuegbar,
			tArtikel.cLagerAktiv AS cLagerAktiv,
			tArtikel.cLagerKleinerNull AS cLagerKleinerNull
		FROM 
			vLagerbestandEx 
		INNER JOIN 
			draderel_vUnicornArtikelShop 
		ON 
			draderel_vUnicornArtikelShop.kArtikel = vLagerbestandEx.kArtikel
		INNER JOIN
			tArtikel
		ON 
			tArtikel.kArtikel = draderel_vUnicornArtikelShop.kArtikel;
');",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornLagerbestandEx')
EXEC('
    CREATE VIEW draderel_vUnicornLagerbestandEx 
    AS    
        SELECT 
			draderel_vUnicornArtikelShop.kArtikel AS kArtikel, 
			tArtikel.kVaterArtikel AS kVaterArtikel,
			draderel_vUnicornArtikelShop.cArtNr AS cArtNr, 
			draderel_vUnicornArtikelShop.kShop AS kShop, 
			vLagerbestandEx.fVerfuegbar AS fVerfuegbar,
			tArtikel.cLagerAktiv AS cLagerAktiv,
			tArtikel.cLagerKleinerNull AS cLagerKleinerNull
		FROM 
			vLagerbestandEx 
		INNER JOIN 
			draderel_vUnicornArtikelShop 
		ON 
			draderel_vUnicornArtikelShop.kArtikel = vLagerbestandEx.kArtikel
		INNER JOIN
			tArtikel
		ON 
			tArtikel.kArtikel = draderel_vUnicornArtikelShop.kArtikel;
');", "DROP VIEW draderel_vUnicornArtikelShop",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornArtikelShop')
EXEC('
    CREATE VIEW draderel_vUnicornArtikelShop 
    AS
        
        SELECT 
			tArtikelShop.kArtikel AS kArtikel, 
			tArtikel.cArtNr AS cArtNr,
			tArtikelShop.kShop AS kShop,
			tArtikelShop.nAktion AS nAktion				
		FROM 
			tArtikelShop 
		INNER JOIN 
			draderel_vUnicornShop 
		ON 
			tArtikelShop.kShop = draderel_vUnicornShop.kShop
		INNER JOIN
			tArtikel
		ON 
			tArtikel.kArtikel = tArtikelShop.kArtikel;

');",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vRMRetoure')
EXEC('
    CREATE VIEW draderel_vRMRetoure
	AS
		SELECT 
			vRetoureBestellung.kBestellung AS kBestellung,
			tRetoure.kRMRetoure AS kRMRetoure,
			tRetoure.cRetoureNr AS cRetoureNr,
			tRetoure.dErstellt AS dErstellt,
			tBestellung.kShop AS kShop
		FROM 
			dbo.tRMRetoure tRetoure
		JOIN 
			RM.vRetoureBestellung vRetoureBestellung 
				ON
					vRetoureBestellung.kRMRetoure = tRetoure.kRMRetoure
		JOIN 
			dbo.tBestellung tBestellung 
				ON 
					tBestellung.kBestellung = vRetoureBestellung.kBestellung
		JOIN 
			dbo.tRMStatus tStatus 
				ON 
					tStatus.kRMStatus = tRetoure.kRMStatus
		WHERE 
			tStatus.nStatusTyp = 2 AND -- nur Status abgeschlossen
			tBestellung.nPlatform = 140 AND -- nur unicorn Bestellungen
			tRetoure.dErstellt > DATEADD(MONTH,-6,GETDATE()) -- nur der letzten 6 Monate
');"
                }
            },

            #endregion

            #region 2.1.0.34

            {
                "2.1.0.34",
                new List<string>
                {
                    "DROP TRIGGER IF EXISTS dbo.draderel_trShop;",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_trShop')
EXEC('
	CREATE TRIGGER dbo.draderel_trShop
    ON dbo.tShop
    AFTER UPDATE
    AS 
	SET NOCOUNT ON;
	SET ANSI_NULLS ON;
	SET ANSI_NULL_DFLT_ON ON;
	SET ANSI_PADDING ON;
	SET CONCAT_NULL_YIELDS_NULL ON;
	SET XACT_ABORT OFF;
	BEGIN 

		IF((SELECT COUNT(1) FROM DELETED) = 0)
		BEGIN
			RETURN;
		END;

		DECLARE @kShop INT
    	DECLARE @cAPIKeyOld AS VARCHAR(64)
		DECLARE @cAPIKeyNew AS VARCHAR(64)
		DECLARE @cServerWebNew AS VARCHAR(255)
		DECLARE @cBenutzerWebOld AS VARCHAR(32)		
		DECLARE @cBenutzerWebNew AS VARCHAR(32)
		DECLARE @cPasswortWebNew AS VARCHAR(255)
		DECLARE @nGesperrtNew AS TINYINT
		DECLARE @nTyp TINYINT

		DECLARE shopRow CURSOR READ_ONLY FAST_FORWARD FOR SELECT DELETED.kShop, DELETED.cAPIKey, DELETED.cBenutzerWeb, DELETED.nTyp FROM DELETED
    	OPEN shopRow
    						
    		FETCH NEXT FROM shopRow INTO @kShop, @cAPIKeyOld, @cBenutzerWebOld, @nTyp
    		WHILE (@@FETCH_STATUS = 0) 						
    			BEGIN
                    IF(@cAPIKeyOld = ''draderel'' AND @nTyp = 3)
					BEGIN
						
						SELECT @cAPIKeyNew = dbo.tShop.cAPIKey, 
							   @cServerWebNew = dbo.tShop.cServerWeb,
							   @cBenutzerWebNew = dbo.tShop.cBenutzerWeb,
							   @cPasswortWebNew = dbo.tShop.cPasswortWeb,
							   @nGesperrtNew = dbo.tShop.nGesperrt
						FROM dbo.tShop WHERE dbo.tShop.kShop = @kShop 

						IF(@cAPIKeyNew != ''draderel'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cAPIKey = ''draderel'' WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@cServerWebNew != ''draderel'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cServerWeb = ''draderel'' WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@cBenutzerWebOld LIKE ''%CHANGE%'' AND @cBenutzerWebNew NOT LIKE ''%CHANGE%'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cBenutzerWeb = @cBenutzerWebOld WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@cPasswortWebNew != ''draderel'')
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.cPasswortWeb = ''draderel'' WHERE dbo.tShop.kShop = @kShop;
						END

						IF(@nGesperrtNew != 0)
						BEGIN
							UPDATE dbo.tShop SET dbo.tShop.nGesperrt = 0 WHERE dbo.tShop.kShop = @kShop;
						END

					END                             		
					FETCH NEXT FROM shopRow INTO @kShop, @cAPIKeyOld, @cBenutzerWebOld, @nTyp      
    			END 						
    	CLOSE shopRow
        DEALLOCATE shopRow
				
	END
'); ",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vRMRetoureAuftrag')
EXEC('
    CREATE VIEW draderel_vRMRetoureAuftrag
	AS		
		SELECT 
			vRetoureBestellung.kBestellung AS kAuftrag,
			tRetoure.kRMRetoure AS kRMRetoure,
			tRetoure.cRetoureNr AS cRetoureNr,
			tRetoure.dErstellt AS dErstellt,
			tAuftrag.kShop AS kShop
		FROM 
			dbo.tRMRetoure tRetoure
		JOIN 
			RM.vRetoureBestellung vRetoureBestellung 
				ON
					vRetoureBestellung.kRMRetoure = tRetoure.kRMRetoure
		JOIN 
			Verkauf.tAuftrag tAuftrag 
				ON 
					tAuftrag.kAuftrag = vRetoureBestellung.kBestellung
		JOIN 
			dbo.tRMStatus tStatus 
				ON 
					tStatus.kRMStatus = tRetoure.kRMStatus
		WHERE 
			tStatus.nStatusTyp = 2 AND -- nur Status abgeschlossen
			tAuftrag.kPlattform = 140 AND -- nur unicorn Bestellungen
			tRetoure.dErstellt > DATEADD(MONTH,-6,GETDATE()) -- nur der letzten 6 Monate

');",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_tError')\r\nEXEC('\r\n    CREATE TABLE \"draderel_tError\" (\r\n                        \"kError\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                        \"kShop\" INT,\r\n                        \"kArtikel\" INT,\r\n                        \"cMessage\" TEXT NULL,\r\n                        \"dTransfered\" DATETIME NULL\r\n                        );\r\n');",
                    @"CREATE CLUSTERED INDEX _dta_index_draderel_tError ON draderel_tError
                        (
                        ""kShop"" ASC,
                        ""kArtikel"" ASC
    
                        );",
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopInactive", "DROP PROCEDURE draderel_spSetAllArticleUnicornShopActive", "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive", "DROP PROCEDURE draderel_spSetSpecificArticleShopActive", "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "DROP PROCEDURE draderel_BackgroundWorker", "USE master; DROP PROCEDURE draderel_BackgroundWorker",
                    "IF EXISTS (SELECT 1 FROM sys.procedures WHERE name = 'draderel_BackgroundWorker') BEGIN EXEC sp_procoption @ProcName = 'draderel_BackgroundWorker' , @OptionName = 'startup', @OptionValue = 'off' END",
                    "USE master; IF EXISTS (SELECT 1 FROM sys.procedures WHERE name = 'draderel_BackgroundWorker') BEGIN EXEC sp_procoption @ProcName = 'draderel_BackgroundWorker' , @OptionName = 'startup', @OptionValue = 'off' END",
                    "DROP VIEW draderel_vUnicornLagerbestandEx",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornShop')
EXEC('
    CREATE VIEW draderel_vUnicornShop 
    AS
        SELECT 
			kShop,
			cName
		FROM
			tShop
		WHERE
			cAPIKey = ''draderel'';
');",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornArtikelShop')
EXEC('
    CREATE VIEW draderel_vUnicornArtikelShop 
    AS
        
        SELECT 
			tArtikelShop.kArtikel AS kArtikel, 
			tArtikel.cArtNr AS cArtNr,
			tArtikelShop.kShop AS kShop,
			tArtikelShop.nAktion AS nAktion				
		FROM 
			tArtikelShop 
		INNER JOIN 
			draderel_vUnicornShop 
		ON 
			tArtikelShop.kShop = draderel_vUnicornShop.kShop
		INNER JOIN
			tArtikel
		ON 
			tArtikel.kArtikel = tArtikelShop.kArtikel;

');",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornLagerbestandEx')
EXEC('
    CREATE VIEW draderel_vUnicornLagerbestandEx 
    AS    
        SELECT 
			draderel_vUnicornArtikelShop.kArtikel AS kArtikel, 
			tArtikel.kVaterArtikel AS kVaterArtikel,
			draderel_vUnicornArtikelShop.cArtNr AS cArtNr, 
			draderel_vUnicornArtikelShop.kShop AS kShop, 
			vLagerbestandEx.fVerfuegbar AS fVerfuegbar,
			tArtikel.cLagerAktiv AS cLagerAktiv,
			tArtikel.cLagerKleinerNull AS cLagerKleinerNull
		FROM 
			vLagerbestandEx 
		INNER JOIN 
			draderel_vUnicornArtikelShop 
		ON 
			draderel_vUnicornArtikelShop.kArtikel = vLagerbestandEx.kArtikel
		INNER JOIN
			tArtikel
		ON 
			tArtikel.kArtikel = draderel_vUnicornArtikelShop.kArtikel;
');",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornLagerbestandEx')
EXEC('
    CREATE VIEW draderel_vUnicornLagerbestandEx 
    AS    
        SELECT 
			draderel_vUnicornArtikelShop.kArtikel AS kArtikel, 
			tArtikel.kVaterArtikel AS kVaterArtikel,
			draderel_vUnicornArtikelShop.cArtNr AS cArtNr, 
			draderel_vUnicornArtikelShop.kShop AS kShop, 
			vLagerbestandEx.fVerfuegbar AS fVerfuegbar,
			tArtikel.cLagerAktiv AS cLagerAktiv,
			tArtikel.cLagerKleinerNull AS cLagerKleinerNull
		FROM 
			vLagerbestandEx 
		INNER JOIN 
			draderel_vUnicornArtikelShop 
		ON 
			draderel_vUnicornArtikelShop.kArtikel = vLagerbestandEx.kArtikel
		INNER JOIN
			tArtikel
		ON 
			tArtikel.kArtikel = draderel_vUnicornArtikelShop.kArtikel;
');", "DROP VIEW draderel_vUnicornArtikelShop",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornArtikelShop')
EXEC('
    CREATE VIEW draderel_vUnicornArtikelShop 
    AS
        
        SELECT 
			tArtikelShop.kArtikel AS kArtikel, 
			tArtikel.cArtNr AS cArtNr,
			tArtikelShop.kShop AS kShop,
			tArtikelShop.nAktion AS nAktion				
		FROM 
			tArtikelShop 
		INNER JOIN 
			draderel_vUnicornShop 
		ON 
			tArtikelShop.kShop = draderel_vUnicornShop.kShop
		INNER JOIN
			tArtikel
		ON 
			tArtikel.kArtikel = tArtikelShop.kArtikel;

');",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vRMRetoure')
EXEC('
    CREATE VIEW draderel_vRMRetoure
	AS
		SELECT 
			vRetoureBestellung.kBestellung AS kBestellung,
			tRetoure.kRMRetoure AS kRMRetoure,
			tRetoure.cRetoureNr AS cRetoureNr,
			tRetoure.dErstellt AS dErstellt,
			tBestellung.kShop AS kShop
		FROM 
			dbo.tRMRetoure tRetoure
		JOIN 
			RM.vRetoureBestellung vRetoureBestellung 
				ON
					vRetoureBestellung.kRMRetoure = tRetoure.kRMRetoure
		JOIN 
			dbo.tBestellung tBestellung 
				ON 
					tBestellung.kBestellung = vRetoureBestellung.kBestellung
		JOIN 
			dbo.tRMStatus tStatus 
				ON 
					tStatus.kRMStatus = tRetoure.kRMStatus
		WHERE 
			tStatus.nStatusTyp = 2 AND -- nur Status abgeschlossen
			tBestellung.nPlatform = 140 AND -- nur unicorn Bestellungen
			tRetoure.dErstellt > DATEADD(MONTH,-6,GETDATE()) -- nur der letzten 6 Monate
');"
                }
            },

            #endregion

            #region 2.1.0.33

            {
                "2.1.0.33",
                new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive", "DROP PROCEDURE draderel_spSetAllArticleShopActive", "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "UPDATE tShop SET nTyp = 3 WHERE cAPIKEY = 'draderel'",
                    @"ALTER VIEW draderel_vKategorieStruktur 
                        AS
	                     WITH ebeneCTE (kKategorie, kEbene)
	                     AS
	                     (
		                    SELECT kKategorie, 0 AS Ebene FROM tKategorie WHERE kOberkategorie=0
		                    UNION ALL
		                    SELECT tKategorie.kKategorie, kEbene + 1 
		                    FROM tKategorie 
		                    INNER JOIN ebeneCTE ON tKategorie.kOberkategorie = ebeneCTE.kKategorie
	                     )
                            SELECT		
			                    vStandardKategorie.kKategorie AS kKategorie, 
			                    vStandardKategorie.kOberKategorie AS kOberKategorie,
			                    ROW_NUMBER() OVER(ORDER BY ebeneCTE.kEbene, vStandardKategorie.nSort, vStandardKategorie.cName) AS kUnicornSort,
			                    vStandardKategorie.cName AS cName,
			                    ebeneCTE.kEbene AS kEbene,
			                    vStandardKategorie.cAktiv AS cAktiv
		                    FROM vStandardKategorie 
		                    LEFT JOIN ebeneCTE 
			                    ON ebeneCTE.kKategorie = vStandardKategorie.kKategorie
		                    WHERE ebeneCTE.kEbene IS NOT NULL",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vEbayPortalId')
EXEC('
    CREATE VIEW draderel_vEbayPortalId 
    AS
        SELECT 
			''ebay'' AS cMarketplace, 
			tArtikel.cBarcode AS cEan, 
			ebay_item.PrimaryCategoryId AS cPortalId1, 
			ebay_item.SecondaryCategoryId AS cPortalId2 
		FROM 
			ebay_item 
		JOIN 
			tArtikel 
		ON 
			tArtikel.kArtikel = ebay_item.kArtikel 
		WHERE 
			tArtikel.cBarcode IS NOT NULL AND 
			tArtikel.cBarcode != '''' AND 
			(ebay_item.PrimaryCategoryId > 0 OR ebay_item.SecondaryCategoryId > 0)
		GROUP BY 
			tArtikel.cBarcode, 
			ebay_item.PrimaryCategoryId, 
			ebay_item.SecondaryCategoryId;
');",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vAmazonPortalId')
EXEC('
    CREATE VIEW draderel_vAmazonPortalId 
    AS
        SELECT 
			''amazon'' as cMarketplace, 
			tArtikel.cBarcode as cEan, 
			pf_amazon_ItemMapping.cValue as cPortalId1 
		FROM 
			pf_amazon_Item 
		JOIN
			pf_amazon_ItemMapping 
		ON
			pf_amazon_ItemMapping.kItem = pf_amazon_Item.kItem
		JOIN
			tArtikel
		ON 
			tArtikel.kArtikel = pf_amazon_Item.kArtikel 
		WHERE 
			pf_amazon_ItemMapping.cKey = ''recommended_browse_nodes'' AND
			tArtikel.cBarcode IS NOT NULL AND 
			tArtikel.cBarcode != '''' AND
			pf_amazon_ItemMapping.cValue IS NOT NULL AND 
			pf_amazon_ItemMapping.cKey != '''' AND 
			pf_amazon_ItemMapping.cKey != ''0'';
');", @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spAddOrUpdateProductText')
EXEC('
    CREATE PROCEDURE draderel_spAddOrUpdateProductText @kWawiArtId INT, @kSprache INT, @kPlattform INT, @kShopId INT, @nArtikelBeschreibungType TINYINT, @cText VARCHAR(MAX) 
    AS
		
		DECLARE @kWawiArtIdLocal INT
		DECLARE @kSpracheLocal INT
		DECLARE @kPlattformLocal INT
        DECLARE @kShopIdLocal INT
		DECLARE @nArtikelBeschreibungTypeLocal TINYINT
		DECLARE @cTextLocal VARCHAR(MAX)		
		
		SET @kWawiArtIdLocal = @kWawiArtId
		SET @kSpracheLocal =  @kSprache
		SET @kPlattformLocal = @kPlattform
		SET @kShopIdLocal = @kShopId
		SET @nArtikelBeschreibungTypeLocal = @nArtikelBeschreibungType
		SET @cTextLocal = @cText
		
		BEGIN TRAN
			IF EXISTS (SELECT * FROM tArtikelBeschreibung WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal)
				BEGIN
					IF(@nArtikelBeschreibungTypeLocal = 1)
						BEGIN
							UPDATE tArtikelBeschreibung SET cName = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal
						END
					IF(@nArtikelBeschreibungTypeLocal = 2)
						BEGIN
							UPDATE tArtikelBeschreibung SET cBeschreibung = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal
						END
					IF(@nArtikelBeschreibungTypeLocal = 3)
						BEGIN
							UPDATE tArtikelBeschreibung SET cKurzBeschreibung = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal
						END
				END
			ELSE
				BEGIN
					IF(@nArtikelBeschreibungTypeLocal = 1)
						BEGIN
							INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cName) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)
						END
					IF(@nArtikelBeschreibungTypeLocal = 2)
						BEGIN
							INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cBeschreibung) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)
						END
					IF(@nArtikelBeschreibungTypeLocal = 3)
						BEGIN
							INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cKurzBeschreibung) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)
						END
				END
		COMMIT TRAN	
');"
                }
            },

            #endregion

            #region 2.1.0.32

            {
                "2.1.0.32",
                new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive", "DROP PROCEDURE draderel_spSetAllArticleShopActive", "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "UPDATE tShop SET nTyp = 3 WHERE cAPIKEY = 'draderel'",
                    @"ALTER VIEW draderel_vKategorieStruktur 
                        AS
	                     WITH ebeneCTE (kKategorie, kEbene)
	                     AS
	                     (
		                    SELECT kKategorie, 0 AS Ebene FROM tKategorie WHERE kOberkategorie=0
		                    UNION ALL
		                    SELECT tKategorie.kKategorie, kEbene + 1 
		                    FROM tKategorie 
		                    INNER JOIN ebeneCTE ON tKategorie.kOberkategorie = ebeneCTE.kKategorie
	                     )
                            SELECT		
			                    vStandardKategorie.kKategorie AS kKategorie, 
			                    vStandardKategorie.kOberKategorie AS kOberKategorie,
			                    ROW_NUMBER() OVER(ORDER BY ebeneCTE.kEbene, vStandardKategorie.nSort, vStandardKategorie.cName) AS kUnicornSort,
			                    vStandardKategorie.cName AS cName,
			                    ebeneCTE.kEbene AS kEbene,
			                    vStandardKategorie.cAktiv AS cAktiv
		                    FROM vStandardKategorie 
		                    LEFT JOIN ebeneCTE 
			                    ON ebeneCTE.kKategorie = vStandardKategorie.kKategorie
		                    WHERE ebeneCTE.kEbene IS NOT NULL",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vEbayPortalId')
EXEC('
    CREATE VIEW draderel_vEbayPortalId 
    AS
        SELECT 
			''ebay'' AS cMarketplace, 
			tArtikel.cBarcode AS cEan, 
			ebay_item.PrimaryCategoryId AS cPortalId1, 
			ebay_item.SecondaryCategoryId AS cPortalId2 
		FROM 
			ebay_item 
		JOIN 
			tArtikel 
		ON 
			tArtikel.kArtikel = ebay_item.kArtikel 
		WHERE 
			tArtikel.cBarcode IS NOT NULL AND 
			tArtikel.cBarcode != '''' AND 
			(ebay_item.PrimaryCategoryId > 0 OR ebay_item.SecondaryCategoryId > 0)
		GROUP BY 
			tArtikel.cBarcode, 
			ebay_item.PrimaryCategoryId, 
			ebay_item.SecondaryCategoryId;
');",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vAmazonPortalId')
EXEC('
    CREATE VIEW draderel_vAmazonPortalId 
    AS
        SELECT 
			''amazon'' as cMarketplace, 
			tArtikel.cBarcode as cEan, 
			pf_amazon_ItemMapping.cValue as cPortalId1 
		FROM 
			pf_amazon_Item 
		JOIN
			pf_amazon_ItemMapping 
		ON
			pf_amazon_ItemMapping.kItem = pf_amazon_Item.kItem
		JOIN
			tArtikel
		ON 
			tArtikel.kArtikel = pf_amazon_Item.kArtikel 
		WHERE 
			pf_amazon_ItemMapping.cKey = ''recommended_browse_nodes'' AND
			tArtikel.cBarcode IS NOT NULL AND 
			tArtikel.cBarcode != '''' AND
			pf_amazon_ItemMapping.cValue IS NOT NULL AND 
			pf_amazon_ItemMapping.cKey != '''' AND 
			pf_amazon_ItemMapping.cKey != ''0'';
');", @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spAddOrUpdateProductText')
EXEC('
    CREATE PROCEDURE draderel_spAddOrUpdateProductText @kWawiArtId INT, @kSprache INT, @kPlattform INT, @kShopId INT, @nArtikelBeschreibungType TINYINT, @cText VARCHAR(MAX) 
    AS
		
		DECLARE @kWawiArtIdLocal INT
		DECLARE @kSpracheLocal INT
		DECLARE @kPlattformLocal INT
      DECLARE @kShopIdLocal INT
		DECLARE @nArtikelBeschreibungTypeLocal TINYINT
		DECLARE @cTextLocal VARCHAR(MAX)		
		
		SET @kWawiArtIdLocal = @kWawiArtId
		SET @kSpracheLocal =  @kSprache
		SET @kPlattformLocal = @kPlattform
		SET @kShopIdLocal = @kShopId
		SET @nArtikelBeschreibungTypeLocal = @nArtikelBeschreibungType
		SET @cTextLocal = @cText
		
		BEGIN TRAN
			IF EXISTS (SELECT * FROM tArtikelBeschreibung WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal)
				BEGIN
					IF(@nArtikelBeschreibungTypeLocal = 1)
						BEGIN
							UPDATE tArtikelBeschreibung SET cName = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal
						END
					IF(@nArtikelBeschreibungTypeLocal = 2)
						BEGIN
							UPDATE tArtikelBeschreibung SET cBeschreibung = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal
						END
					IF(@nArtikelBeschreibungTypeLocal = 3)
						BEGIN
							UPDATE tArtikelBeschreibung SET cKurzBeschreibung = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal
						END
				END
			ELSE
				BEGIN
					IF(@nArtikelBeschreibungTypeLocal = 1)
						BEGIN
							INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cName) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)
						END
					IF(@nArtikelBeschreibungTypeLocal = 2)
						BEGIN
							INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cBeschreibung) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)
						END
					IF(@nArtikelBeschreibungTypeLocal = 3)
						BEGIN
							INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cKurzBeschreibung) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)
						END
				END
		COMMIT TRAN	
');"
                }
            },

            #endregion

            #region 2.1.0.31

            {"2.1.0.31", new List<string> {"DROP PROCEDURE draderel_spSetAllArticleShopInactive", "UPDATE tShop SET nTyp = 3 WHERE cAPIKEY = 'draderel'"}},

            #endregion

            #region 2.1.0.30

            {"2.1.0.30", new List<string> {"DROP PROCEDURE draderel_spSetAllArticleShopInactive", "UPDATE tShop SET nTyp = 3 WHERE cAPIKEY = 'draderel'"}},

            #endregion

            #region 2.1.0.29

            {"2.1.0.29", new List<string> {"DROP PROCEDURE draderel_spSetAllArticleShopInactive", "UPDATE tShop SET nTyp = 3 WHERE cAPIKEY = 'draderel'"}},

            #endregion

            #region 2.1.0.28

            {
                "2.1.0.28", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopInactive", "DROP PROCEDURE draderel_spSetAllArticleUnicornShopActive", "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive", "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive", "DROP PROCEDURE draderel_spSetSpecificArticleShopActive",
                    "UPDATE tShop SET nTyp = 2 WHERE cAPIKEY = 'draderel'"
                }
            },

            #endregion

            #region 2.1.0.27

            {
                "2.1.0.27", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopInactive", "DROP PROCEDURE draderel_spSetAllArticleUnicornShopActive", "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive", "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive", "DROP PROCEDURE draderel_spSetSpecificArticleShopActive"
                }
            },

            #endregion

            #region 2.1.0.22

            {
                "2.1.0.22",
                new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopActive", "DROP PROCEDURE draderel_spSetAllArticleShopInactive", "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopActive",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vKategorieStruktur')
EXEC('
    CREATE VIEW draderel_vKategorieStruktur 
    AS
	 WITH ebeneCTE (kKategorie, kEbene)
	 AS
	 (
		SELECT kKategorie, 0 AS Ebene FROM tKategorie WHERE kOberkategorie=0
		UNION ALL
		SELECT tKategorie.kKategorie, kEbene + 1 
		FROM tKategorie 
		INNER JOIN ebeneCTE ON tKategorie.kOberkategorie = ebeneCTE.kKategorie
	 )
        SELECT		
			vStandardKategorie.kKategorie AS kKategorie, 
			vStandardKategorie.kOberKategorie AS kOberKategorie,
			ROW_NUMBER() OVER(ORDER BY ebeneCTE.kEbene, vStandardKategorie.nSort, vStandardKategorie.cName) AS kUnicornSort,
			vStandardKategorie.cName AS cName,
			ebeneCTE.kEbene AS kEbene,
			vStandardKategorie.cAktiv AS cAktiv
		FROM vStandardKategorie 
		LEFT JOIN ebeneCTE 
			ON ebeneCTE.kKategorie = vStandardKategorie.kKategorie
		WHERE ebeneCTE.kEbene IS NOT NULL
');"
                }
            },

            #endregion

            #region 2.1.0.21

            {
                "2.1.0.21", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopActive", "DROP PROCEDURE draderel_spSetAllArticleShopInactive", "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopActive",
                    @"IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vKategorieStruktur')
EXEC('
    CREATE VIEW draderel_vKategorieStruktur 
    AS
	 WITH ebeneCTE (kKategorie, kEbene)
	 AS
	 (
		SELECT kKategorie, 0 AS Ebene FROM tKategorie WHERE kOberkategorie=0
		UNION ALL
		SELECT tKategorie.kKategorie, kEbene + 1 
		FROM tKategorie 
		INNER JOIN ebeneCTE ON tKategorie.kOberkategorie = ebeneCTE.kKategorie
	 )
        SELECT		
			vStandardKategorie.kKategorie AS kKategorie, 
			vStandardKategorie.kOberKategorie AS kOberKategorie,
			ROW_NUMBER() OVER(ORDER BY ebeneCTE.kEbene, vStandardKategorie.nSort, vStandardKategorie.cName) AS kUnicornSort,
			vStandardKategorie.cName AS cName,
			ebeneCTE.kEbene AS kEbene,
			vStandardKategorie.cAktiv AS cAktiv
		FROM vStandardKategorie 
		LEFT JOIN ebeneCTE 
			ON ebeneCTE.kKategorie = vStandardKategorie.kKategorie
		WHERE ebeneCTE.kEbene IS NOT NULL
');"
                }
            },

            #endregion

            #region 2.0.4.1

            {
                "2.0.4.1", new List<string>
                {
                    "ALTER TABLE draderel_tChangeCache ALTER COLUMN cStatus VARCHAR(10) NULL", "ALTER TABLE draderel_tChangeCache ALTER COLUMN cType VARCHAR(50) NULL",
                    "ALTER TABLE draderel_tChangeCache ALTER COLUMN cProperty VARCHAR(50) NULL", "ALTER TABLE draderel_tChangeCache ALTER COLUMN kWawiId INT NULL"
                }
            },

            #endregion
        };

        #endregion

        #region Methods

        public static void CheckUnicorn(ApplicationSettings applicationSettings, DatabaseConnector master, DatabaseConnector unicorn, DatabaseConnector licence, string excludingVersion = null)
        {
            #region Data

            // Works on the collection the settings getter returns; the Add calls below change this
            // object directly, and it is handed back to the setter at the end of the method.
            var finishedVersions = applicationSettings.FinishedVersionQueriesUnicorn;

            // Becomes true as soon as any statement from the table is attempted, even one that
            // then fails everywhere; it alone decides whether the GetUnicornSql script runs at the
            // end. Versions whose list is empty, or that have no entry at all, leave it false.
            var wasExecuted = false;

            #endregion

            // Check all queries step by step from current version
            foreach (var version in VersionUtils.Versions.OrderBy(v => v))
            {
                // Versions come in the ascending order that OrderBy's default comparer gives the
                // element type, so statements for a lower version run before those of a higher
                // one; this string form is what both the finished list and the table keys are
                // compared against.
                var currVersion = version.ToString();

                // A finished version is normally skipped; the test inside this block is the only
                // way to make it run again.
                if (finishedVersions.Contains(currVersion))
                {
                    if (!TextUtils.HasContent(excludingVersion) || !excludingVersion.Equals(currVersion)) continue;
                }

                // Versions with no entry in the table do no database work and fall straight
                // through to being marked finished.
                if (unicornVersionQueries.ContainsKey(currVersion))
                {
                    // Statements run strictly one after another in list order, each sent to all
                    // three connectors before the next begins, so a later statement can rely on an
                    // earlier one having been tried on the same database, such as a DROP TRIGGER
                    // before the matching CREATE TRIGGER.
                    foreach (var query in unicornVersionQueries[currVersion])
                    {
                        // Set before the statement runs, so a statement that fails on all three
                        // databases still counts as executed and still causes the GetUnicornSql
                        // script to run after the loop.
                        wasExecuted = true;

                        // Outer guard for anything thrown outside the three per-database blocks,
                        // chiefly the preparation below; a failure here skips all three executions
                        // for this statement only, and the loop moves on to the next statement.
                        try
                        {
                            #region Prepare Query

                            // A foreach iteration variable cannot be reassigned in C#, so the
                            // rewriting below works on this local; the entry in the table stays as
                            // written for later runs.
                            var queryString = query;

                            // Only strings whose first four characters spell exec in any case take
                            // the procedure path. Leading whitespace or an IF ... EXEC('...')
                            // wrapper does not match, so guarded creations run as ordinary
                            // queries.
                            var isExec = queryString.ToLower().StartsWith("exec");
                            // Reduces a call such as "EXEC [dbo].[draderel_spTempSwitchInterface]"
                            // to just the procedure name for ExecuteProcedure.
                            if (isExec)
                            {
                                // Removes every occurrence of exec in any case and any position,
                                // not only the leading keyword: "EXEC
                                // [dbo].[draderel_spTempSwitchInterface]" becomes "
                                // [dbo].[draderel_spTempSwitchInterface]", and a procedure name
                                // containing those letters would lose them as well.
                                queryString = Regex.Replace(queryString, "exec", string.Empty, RegexOptions.IgnoreCase);
                                queryString = Regex.Replace(queryString, "execute", string.Empty, RegexOptions.IgnoreCase);
                                // Strips semicolons and all spaces. "
                                // [dbo].[draderel_spTempSwitchInterface]" becomes
                                // "[dbo].[draderel_spTempSwitchInterface]". Arguments written
                                // after the name would also lose their spaces, so only
                                // argument-free calls fit this path.
                                queryString = queryString.Replace(";", string.Empty).Replace(" ", string.Empty);
                            }

                            #endregion

                            // Each database gets its own try block, so a failure on one, for
                            // example when an object the statement names does not exist there,
                            // does not stop the same statement from being tried on the others.
                            try
                            {
                                // isExec picks the call shape for all three databases alike: the
                                // stripped name goes to ExecuteProcedure with both remaining
                                // arguments null, and any other string goes to Execute as raw SQL
                                // text.
                                if (isExec)
                                {
                                    // Logs the text actually sent, after any rewriting, so the log
                                    // shows the stripped procedure name rather than the entry as
                                    // it stands in the table.
                                    Log.Info("Execute as unicorn procedure: " + queryString);
                                    // unicorn is tried first of the three; because the connectors
                                    // are called in sequence on this thread, a long-running
                                    // statement here delays master and licence for the same
                                    // statement.
                                    unicorn.ExecuteProcedure(queryString, null, null);
                                }
                                else
                                {
                                    // The full statement text, which may be a long trigger or view
                                    // definition, goes to the info log before it runs, so a
                                    // warning that follows can be matched to the statement just
                                    // above it.
                                    Log.Info("Execute as unicorn query: " + queryString);
                                    // The whole string goes to Execute as one command text, so a
                                    // trigger body or a guarded IF NOT EXISTS ... EXEC('...')
                                    // block runs as a single batch on unicorn.
                                    unicorn.Execute(queryString);
                                }
                            }
                            catch (Exception e)
                            {
                                // The failure is logged as two warnings, a fixed label naming the
                                // database and then the exception, and execution continues with
                                // master for the same statement.
                                Log.Warning("Executing as unicorn throw some exception:");
                                // Passing the exception itself keeps its message and details for
                                // the log; nothing is rethrown, so the caller cannot see how this
                                // database fared.
                                Log.Warning(e);
                            }

                            // master receives the same text unicorn received, including any EXEC
                            // rewriting, whether or not the unicorn attempt succeeded.
                            try
                            {
                                if (isExec)
                                {
                                    Log.Info("Execute as master procedure: " + queryString);
                                    // The same stripped procedure name is called on master; if the
                                    // procedure cannot be found from that connection, the error
                                    // lands in the catch below and is only logged.
                                    master.ExecuteProcedure(queryString, null, null);
                                }
                                else
                                {
                                    Log.Info("Execute as master query: " + queryString);
                                    // Every non-EXEC statement, including CREATE TABLE and trigger
                                    // definitions, is also sent to master; where the tables it
                                    // names do not exist there, the server reports an error that
                                    // is only logged.
                                    master.Execute(queryString);
                                }
                            }
                            catch (Exception e)
                            {
                                // Same logging pattern as for unicorn; execution moves on to
                                // licence whatever happened on master.
                                Log.Warning("Executing as master throw some exception:");
                                Log.Warning(e);
                            }

                            // Third and last target; the same text runs on licence after unicorn
                            // and master have both been tried.
                            try
                            {
                                if (isExec)
                                {
                                    Log.Info("Execute as licence procedure: " + queryString);
                                    // The procedure path on licence mirrors the two above, using
                                    // the same stripped name and the same null arguments.
                                    licence.ExecuteProcedure(queryString, null, null);
                                }
                                else
                                {
                                    Log.Info("Execute as licence query: " + queryString);
                                    // Raw statements reach licence exactly as they reached the
                                    // other two databases, so any statement that depends on a
                                    // table existing succeeds only where that table is present.
                                    licence.Execute(queryString);
                                }
                            }
                            catch (Exception e)
                            {
                                // After this warning the statement is done for all three
                                // databases; nothing records which of them failed, so the version
                                // is still marked finished below.
                                Log.Warning("Executing as licence throw some exception:");
                                Log.Warning(e);
                            }
                        }
                        catch (Exception exc)
                        {
                            // Reached only when something outside the three inner blocks throws,
                            // such as the preparation; the statement is then skipped everywhere
                            // and the loop continues with the next one.
                            Log.Warning(exc);
                        }
                    }
                }

                // Each visited version is recorded, whether it had statements, whether they
                // failed, and whether it ran only because of excludingVersion. The Contains check
                // keeps a forced re-run from adding a duplicate entry. A failed statement is
                // therefore not retried on the next call unless its version is passed as
                // excludingVersion.
                if (!finishedVersions.Contains(currVersion))
                {
                    // Added as soon as this version's statements are done and before the next
                    // version starts; the settings only see the collection when it is passed to
                    // the setter at the end of the method.
                    finishedVersions.Add(currVersion);
                }
            }

            if (wasExecuted)
            {
                // A failure of the script is caught and logged like any table statement, so the
                // finished versions are still written back below.
                try
                {
                    // The three resource texts go to unicorn only, as one command; master and
                    // licence never receive this script.
                    unicorn.Execute(GetUnicornSql());
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }

            // The collection is handed back through the FinishedVersionQueriesUnicorn setter once,
            // after every version and the script have been processed; if something throws before
            // this point outside the guarded blocks, the setter is not called.
            applicationSettings.FinishedVersionQueriesUnicorn = finishedVersions;
        }

        /// <summary>
        /// Counterpart of CheckUnicorn for the wawi database. It uses the same version walk, the
        /// same skip rule with excludingVersion and the same marking of every visited version as
        /// finished. Statements go to one connector exactly as written, with no EXEC rewriting and
        /// no closing script. Example: with an empty finished list, each version in
        /// VersionUtils.Versions that has an entry in wawiVersionQueries runs its list in ascending
        /// version order. Every visited version then ends up in FinishedVersionQueriesWawi.
        /// </summary>
        public static void CheckWawi(ApplicationSettings applicationSettings, DatabaseConnector wawi, string excludingVersion = null)
        {
            #region Data

            // Read from FinishedVersionQueriesWawi, a list separate from the unicorn one, so a
            // version can be finished for one database set and still pending for the other.
            var finishedVersions = applicationSettings.FinishedVersionQueriesWawi;

            #endregion

            // Check all queries step by step from current version
            foreach (var version in VersionUtils.Versions.OrderBy(v => v))
            {
                var currVersion = version.ToString();

                if (finishedVersions.Contains(currVersion))
                {
                    // Same rule as in CheckUnicorn: only an excludingVersion with content that
                    // equals currVersion exactly lets a finished version run again.
                    if (!TextUtils.HasContent(excludingVersion) || !excludingVersion.Equals(currVersion)) continue;
                }

                // Versions absent from wawiVersionQueries do no work here and are only recorded as
                // finished below.
                if (wawiVersionQueries.ContainsKey(currVersion))
                {
                    // Statements run in list order. Later statements such as the views built on
                    // draderel_vUnicornShop depend on earlier ones having succeeded.
                    foreach (var query in wawiVersionQueries[currVersion])
                    {
                        // Each statement has its own try block, so one failure, such as a DROP
                        // PROCEDURE for a procedure that does not exist, is logged and the next
                        // statement still runs.
                        try
                        {
                            // The full text is logged before execution so that a warning logged
                            // right after can be tied to this statement.
                            Log.Info("Execute " + query);

                            // Strings are passed unchanged, even those starting with "USE master;"
                            // or "DROP TRIGGER IF EXISTS", so the wawi connector receives exactly
                            // the text held in the table.
                            wawi.Execute(query);
                        }
                        catch (Exception e)
                        {
                            // Failures are logged and swallowed; the caller learns nothing of
                            // them, and the version is still marked finished below.
                            Log.Warning(e);
                        }
                    }
                }

                // As in CheckUnicorn, the version is recorded regardless of outcome, and the
                // Contains check keeps a forced re-run through excludingVersion from adding it
                // twice.
                if (!finishedVersions.Contains(currVersion))
                {
                    finishedVersions.Add(currVersion);
                }
            }

            // Written back once through the FinishedVersionQueriesWawi setter, after all versions
            // have been visited.
            applicationSettings.FinishedVersionQueriesWawi = finishedVersions;
        }

        /// <summary>
        /// Builds the script that CheckUnicorn runs after the table statements by joining the
        /// unicornProcedure, draderelTrigger and draderelView resource texts in that order, each
        /// followed by a line break. A null resource would only add an empty line, since
        /// StringBuilder.AppendLine with a null string appends just the terminator.
        /// </summary>
        private static string GetUnicornSql()
        {
            var stringBuilder = new StringBuilder();

            // Appended first; the order of the three appends fixes the order in which their texts
            // reach the server within the single command.
            stringBuilder.AppendLine(
                Resources.unicornProcedure);
            stringBuilder.AppendLine(
                Resources.draderelTrigger);
            stringBuilder.AppendLine(
                Resources.draderelView);

            // Returns one string holding all three texts, which the caller sends as a single
            // command.
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Joins the wawiFunction, wawiProcedure, wawiTrigger and wawiView resource texts in that
        /// order into one script, each followed by a line break, in the same way GetUnicornSql does
        /// for the unicorn resources.
        /// </summary>
        private static string GetWawiSql()
        {
            var stringBuilder = new StringBuilder();

            // The order of the four appends fixes the order of the texts in the result, beginning
            // with the wawiFunction resource.
            stringBuilder.AppendLine(
                Resources.wawiFunction);
            stringBuilder.AppendLine(
                Resources.wawiProcedure);
            stringBuilder.AppendLine(
                Resources.wawiTrigger);
            stringBuilder.AppendLine(
                Resources.wawiView);

            return stringBuilder.ToString();
        }

        #endregion
    }
}
