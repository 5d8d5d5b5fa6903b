-- Each version the ERP records is remembered once, unhandled, for the add-on's Wawi update check
-- (draderel_vUnhandledWawiVersionUpdate).
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_trVersion')
EXEC('CREATE TRIGGER draderel_trVersion ON tVersion AFTER INSERT, UPDATE
AS
BEGIN
    INSERT INTO draderel_tWawiVersionHistory (cVersion, dInstallationDate, bHandled)
    SELECT inserted.cVersion, GETDATE(), 0 FROM inserted
    WHERE NOT EXISTS (SELECT * FROM draderel_tWawiVersionHistory WHERE draderel_tWawiVersionHistory.cVersion = inserted.cVersion)
END');
