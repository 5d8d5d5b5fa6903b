-- The add-on's own tables and change-cache procedures in the ERP (Wawi) database.
-- Each object is made only when it is missing; procedures go through EXEC so each CREATE is first in its batch.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_tChangeCache')
CREATE TABLE draderel_tChangeCache (
    kId INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    cStatus VARCHAR(50) NOT NULL,
    cType VARCHAR(50) NOT NULL,
    cProperty VARCHAR(255) NULL,
    kWawiId INT NOT NULL,
    dChangedDate DATETIME NOT NULL DEFAULT GETDATE()
);

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_tError')
CREATE TABLE draderel_tError (
    kError INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    kShop INT NULL,
    kArtikel INT NULL,
    cMessage NVARCHAR(MAX) NULL,
    dTransfered DATETIME NULL
);

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_tExistingArtikel')
CREATE TABLE draderel_tExistingArtikel (
    kWawiId INT NOT NULL PRIMARY KEY
);

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_tWawiVersionHistory')
CREATE TABLE draderel_tWawiVersionHistory (
    cVersion VARCHAR(50) NOT NULL,
    dInstallationDate DATETIME NOT NULL DEFAULT GETDATE(),
    bHandled BIT NOT NULL DEFAULT 0
);

-- A change is queued once: an equal pending row (same status, type and id) is not added again.
-- A deadlock (1205) is retried up to three times.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spAddChangedWithRetry')
EXEC('CREATE PROCEDURE draderel_spAddChangedWithRetry @cStatus VARCHAR(50), @cType VARCHAR(50), @kWawiId INT, @cProperty VARCHAR(255) = NULL
AS
BEGIN
    DECLARE @nTry INT
    SET @nTry = 0
    WHILE @nTry < 3
    BEGIN
        BEGIN TRY
            IF NOT EXISTS (SELECT * FROM draderel_tChangeCache WHERE cStatus = @cStatus AND cType = @cType AND kWawiId = @kWawiId)
                INSERT INTO draderel_tChangeCache (cStatus, cType, cProperty, kWawiId, dChangedDate) VALUES (@cStatus, @cType, @cProperty, @kWawiId, GETDATE())
            RETURN
        END TRY
        BEGIN CATCH
            IF ERROR_NUMBER() <> 1205 THROW
            SET @nTry = @nTry + 1
        END CATCH
    END
END');

-- Removes the pending changes of one Wawi id.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDelChangedWithRetry')
EXEC('CREATE PROCEDURE draderel_spDelChangedWithRetry @kWawiId INT
AS
BEGIN
    DELETE FROM draderel_tChangeCache WHERE kWawiId = @kWawiId
END');

-- Removes the pending changes of a comma separated list of Wawi ids, e.g. ''12,15,20''.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDelChangedMultiWithRetry')
EXEC('CREATE PROCEDURE draderel_spDelChangedMultiWithRetry @kWawiIdList VARCHAR(MAX)
AS
BEGIN
    DELETE FROM draderel_tChangeCache WHERE '','' + @kWawiIdList + '','' LIKE ''%,'' + CAST(kWawiId AS VARCHAR(20)) + '',%''
END');

-- Removes one cache row by its own key (a row that turned out not to be valid).
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDelNonValidWithRetry')
EXEC('CREATE PROCEDURE draderel_spDelNonValidWithRetry @kId INT
AS
BEGIN
    DELETE FROM draderel_tChangeCache WHERE kId = @kId
END');

-- Removes cache rows by a comma separated list of their own keys.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDelNonValidMultiWithRetry')
EXEC('CREATE PROCEDURE draderel_spDelNonValidMultiWithRetry @kIdList VARCHAR(MAX)
AS
BEGIN
    DELETE FROM draderel_tChangeCache WHERE '','' + @kIdList + '','' LIKE ''%,'' + CAST(kId AS VARCHAR(20)) + '',%''
END');
