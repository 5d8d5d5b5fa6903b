-- The add-on's own views in its database (DRADEREL); draderel_vEinstellungen is made by 006's UEinstellungen.
-- Articles whose next check is due (dLatestNextCheck in the past), e.g. when a special price starts or ends.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vSonderpreisDatum')
EXEC('CREATE VIEW draderel_vSonderpreisDatum AS
SELECT * FROM tArtikel WHERE dLatestNextCheck IS NOT NULL AND dLatestNextCheck <= GETDATE()');
