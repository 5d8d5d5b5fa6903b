-- Drops the add-on's views and procedures in its database (DRADEREL); the start scripts make them again.
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vSonderpreisDatum') EXEC('DROP VIEW draderel_vSonderpreisDatum');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spReScheduleArtikel') EXEC('DROP PROCEDURE draderel_spReScheduleArtikel');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spReScheduleVariant') EXEC('DROP PROCEDURE draderel_spReScheduleVariant');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spReScheduleKategorie') EXEC('DROP PROCEDURE draderel_spReScheduleKategorie');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spReScheduleOldArtikel') EXEC('DROP PROCEDURE draderel_spReScheduleOldArtikel');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spReScheduleOldVariant') EXEC('DROP PROCEDURE draderel_spReScheduleOldVariant');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDeleteOldLabels') EXEC('DROP PROCEDURE draderel_spDeleteOldLabels');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDeleteOldMonitor') EXEC('DROP PROCEDURE draderel_spDeleteOldMonitor');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spClearOldEntries') EXEC('DROP PROCEDURE draderel_spClearOldEntries');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spSetArtikelMod') EXEC('DROP PROCEDURE draderel_spSetArtikelMod');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spSetArtikelModVariants') EXEC('DROP PROCEDURE draderel_spSetArtikelModVariants');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spSetModScheduled') EXEC('DROP PROCEDURE draderel_spSetModScheduled');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spOptimizeDatabase') EXEC('DROP PROCEDURE draderel_spOptimizeDatabase');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spShrinkDatabase') EXEC('DROP PROCEDURE draderel_spShrinkDatabase');
