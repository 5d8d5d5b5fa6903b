-- The add-on's own views in the ERP (Wawi) database, with the columns its view classes (024) read.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vUnhandledWawiVersionUpdate')
EXEC('CREATE VIEW draderel_vUnhandledWawiVersionUpdate AS
SELECT cVersion, dInstallationDate FROM draderel_tWawiVersionHistory WHERE bHandled = 0');

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vExistingArtikel')
EXEC('CREATE VIEW draderel_vExistingArtikel AS
SELECT tArtikel.kArtikel AS kWawiId FROM tArtikel INNER JOIN draderel_tExistingArtikel ON draderel_tExistingArtikel.kWawiId = tArtikel.kArtikel');

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vNotExistingArtikel')
EXEC('CREATE VIEW draderel_vNotExistingArtikel AS
SELECT tArtikel.kArtikel AS kWawiId FROM tArtikel WHERE NOT EXISTS (SELECT * FROM draderel_tExistingArtikel WHERE draderel_tExistingArtikel.kWawiId = tArtikel.kArtikel)');

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vExistingShopArtikel')
EXEC('CREATE VIEW draderel_vExistingShopArtikel AS
SELECT tArtikelShop.kArtikel AS kWawiId, tArtikelShop.kShop FROM tArtikelShop');

IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_vArtikelAttribut')
EXEC('CREATE VIEW draderel_vArtikelAttribut AS
SELECT tArtikelAttribut.kArtikel, tArtikelAttribut.kAttribut, tArtikelAttribut.kArtikelAttribut, tArtikelAttribut.kShop AS kAttributShop,
       tAttributSprache.kSprache AS kAttributSprache, tAttribut.nIstMehrsprachig, tAttribut.nIstFreifeld, tAttributSprache.cName, tAttribut.kFeldTyp,
       tArtikelAttribut.kShop AS kArtikelAttributShop, tArtikelAttributSprache.kSprache AS kArtikelAttributSprache,
       tArtikelAttributSprache.cWertVarchar, tArtikelAttributSprache.nWertInt, tArtikelAttributSprache.fWertDecimal, tArtikelAttributSprache.dWertDateTime
FROM tArtikelAttribut
INNER JOIN tAttribut ON tAttribut.kAttribut = tArtikelAttribut.kAttribut
LEFT JOIN tArtikelAttributSprache ON tArtikelAttributSprache.kArtikelAttribut = tArtikelAttribut.kArtikelAttribut
LEFT JOIN tAttributSprache ON tAttributSprache.kAttribut = tAttribut.kAttribut AND tAttributSprache.kSprache = tArtikelAttributSprache.kSprache');
