-- The add-on's own procedures in its database (DRADEREL), as the table classes of 006 call them.
-- Jobs that were cut off while in progress (e.g. by a service stop) are queued again.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spReScheduleArtikel')
EXEC('CREATE PROCEDURE draderel_spReScheduleArtikel
AS
BEGIN
    UPDATE tArtikel SET cStatus = ''Scheduled'', cScheduledReason = ''ReSchedule'' WHERE cStatus = ''InProgress''
END');

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spReScheduleVariant')
EXEC('CREATE PROCEDURE draderel_spReScheduleVariant
AS
BEGIN
    UPDATE tVariant SET cStatus = ''Scheduled'', cScheduledReason = ''ReSchedule'' WHERE cStatus = ''InProgress''
END');

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spReScheduleKategorie')
EXEC('CREATE PROCEDURE draderel_spReScheduleKategorie
AS
BEGIN
    UPDATE tKategorie SET cStatus = ''Scheduled'', cScheduledReason = ''ReSchedule'' WHERE cStatus = ''InProgress''
END');

-- Items done on the marketplace but not checked for 30 days get a modify job.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spReScheduleOldArtikel')
EXEC('CREATE PROCEDURE draderel_spReScheduleOldArtikel
AS
BEGIN
    UPDATE tArtikel SET cAction = ''Mod'', cStatus = ''Scheduled'', cScheduledReason = ''ReScheduleOld''
    WHERE cStatus IN (''Uploaded'', ''Marketplaced'') AND cAction <> ''Del''
      AND (dLastCheck IS NULL OR dLastCheck < DATEADD(day, -30, GETDATE()))
END');

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spReScheduleOldVariant')
EXEC('CREATE PROCEDURE draderel_spReScheduleOldVariant
AS
BEGIN
    UPDATE tVariant SET cAction = ''Mod'', cStatus = ''Scheduled'', cScheduledReason = ''ReScheduleOld''
    WHERE cStatus IN (''Uploaded'', ''Marketplaced'') AND cAction <> ''Del''
      AND (dLastCheck IS NULL OR dLastCheck < DATEADD(day, -30, GETDATE()))
END');

-- Shipping labels are kept 30 days, monitor rows 7 days.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDeleteOldLabels')
EXEC('CREATE PROCEDURE draderel_spDeleteOldLabels
AS
BEGIN
    DELETE FROM tLabel WHERE dDateTime < DATEADD(day, -30, GETDATE()) AND ISNULL(bInProcess, 0) = 0
END');

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDeleteOldMonitor')
EXEC('CREATE PROCEDURE draderel_spDeleteOldMonitor
AS
BEGIN
    DELETE FROM tMonitor WHERE dDatetime < DATEADD(day, -7, GETDATE())
END');

-- Items of a shop that were deleted on the marketplace (delete job done) are removed from the lists.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spClearOldEntries')
EXEC('CREATE PROCEDURE draderel_spClearOldEntries @ShopId INT
AS
BEGIN
    DELETE FROM tArtikel WHERE kShopId = @ShopId AND cAction = ''Del'' AND cStatus = ''Uploaded''
    DELETE FROM tVariant WHERE kShopId = @ShopId AND cAction = ''Del'' AND cStatus = ''Uploaded''
END');

-- Every done article (or variant) of a shop gets a modify job.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spSetArtikelMod')
EXEC('CREATE PROCEDURE draderel_spSetArtikelMod @ShopId INT
AS
BEGIN
    UPDATE tArtikel SET cAction = ''Mod'', cStatus = ''Scheduled'', cScheduledReason = ''SetArtikelMod''
    WHERE kShopId = @ShopId AND cType = ''Artikel'' AND cStatus IN (''Uploaded'', ''Marketplaced'') AND cAction <> ''Del''
END');

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spSetArtikelModVariants')
EXEC('CREATE PROCEDURE draderel_spSetArtikelModVariants @ShopId INT
AS
BEGIN
    UPDATE tVariant SET cAction = ''Mod'', cStatus = ''Scheduled'', cScheduledReason = ''SetArtikelMod''
    WHERE kShopId = @ShopId AND cType = ''VakoArtikel'' AND cStatus IN (''Uploaded'', ''Marketplaced'') AND cAction <> ''Del''
END');

-- A modify job for one item (WawiId) or, with WawiId 0, for every item of the type in the shop.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spSetModScheduled')
EXEC('CREATE PROCEDURE draderel_spSetModScheduled @Type VARCHAR(50), @WawiId INT, @ShopId INT
AS
BEGIN
    UPDATE tArtikel SET cAction = ''Mod'', cStatus = ''Scheduled'', cScheduledReason = ''SetModScheduled''
    WHERE kShopId = @ShopId AND cType = @Type AND (@WawiId = 0 OR kWawiArtId = @WawiId) AND cAction <> ''Del''
END');

-- The database in the recovery model the settings name (1 simple, 2 full, 3 bulk-logged), with fresh statistics.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spOptimizeDatabase')
EXEC('CREATE PROCEDURE draderel_spOptimizeDatabase @RecoveryMode INT
AS
BEGIN
    DECLARE @cDatabase NVARCHAR(128)
    SET @cDatabase = DB_NAME()
    IF @RecoveryMode = 1 EXEC(''ALTER DATABASE ['' + @cDatabase + ''] SET RECOVERY SIMPLE'')
    IF @RecoveryMode = 2 EXEC(''ALTER DATABASE ['' + @cDatabase + ''] SET RECOVERY FULL'')
    IF @RecoveryMode = 3 EXEC(''ALTER DATABASE ['' + @cDatabase + ''] SET RECOVERY BULK_LOGGED'')
    EXEC sp_updatestats
END');

-- Shrinks the named database (Speicherort is its data folder, for the log).
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spShrinkDatabase')
EXEC('CREATE PROCEDURE draderel_spShrinkDatabase @Mandant NVARCHAR(128), @Speicherort NVARCHAR(500)
AS
BEGIN
    PRINT ''Shrink '' + @Mandant + '' ('' + @Speicherort + '')''
    DBCC SHRINKDATABASE (@Mandant)
END');
