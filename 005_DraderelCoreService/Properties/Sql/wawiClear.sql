-- Drops the add-on's triggers, views and procedures in the ERP (Wawi) database; the start scripts make them again.
-- Its tables (draderel_t...) keep their rows.
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_trVersion') EXEC('DROP TRIGGER draderel_trVersion');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_trVersand') EXEC('DROP TRIGGER draderel_trVersand');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_trShop') EXEC('DROP TRIGGER draderel_trShop');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vUnhandledWawiVersionUpdate') EXEC('DROP VIEW draderel_vUnhandledWawiVersionUpdate');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vExistingArtikel') EXEC('DROP VIEW draderel_vExistingArtikel');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vNotExistingArtikel') EXEC('DROP VIEW draderel_vNotExistingArtikel');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vExistingShopArtikel') EXEC('DROP VIEW draderel_vExistingShopArtikel');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vArtikelAttribut') EXEC('DROP VIEW draderel_vArtikelAttribut');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spAddChangedWithRetry') EXEC('DROP PROCEDURE draderel_spAddChangedWithRetry');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDelChangedWithRetry') EXEC('DROP PROCEDURE draderel_spDelChangedWithRetry');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDelChangedMultiWithRetry') EXEC('DROP PROCEDURE draderel_spDelChangedMultiWithRetry');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDelNonValidWithRetry') EXEC('DROP PROCEDURE draderel_spDelNonValidWithRetry');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spDelNonValidMultiWithRetry') EXEC('DROP PROCEDURE draderel_spDelNonValidMultiWithRetry');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spAddArtikelShop') EXEC('DROP PROCEDURE draderel_spAddArtikelShop');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spAddKategorieShop') EXEC('DROP PROCEDURE draderel_spAddKategorieShop');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spRemoveShopFromFather') EXEC('DROP PROCEDURE draderel_spRemoveShopFromFather');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spFinishMultiWithRetry') EXEC('DROP PROCEDURE draderel_spFinishMultiWithRetry');
IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spFinishMultiKatWithRetry') EXEC('DROP PROCEDURE draderel_spFinishMultiKatWithRetry');
