-- The add-on's procedures on the ERP's shop tables (used where the add-on works as a Wawi shop, "shop instead of trigger").
-- Puts every article that is no father article and not yet in the shop into it, marked for upload (nAktion = 1).
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spAddArtikelShop')
EXEC('CREATE PROCEDURE draderel_spAddArtikelShop @kShopId INT
AS
BEGIN
    INSERT INTO tArtikelShop (kArtikel, kShop, nAktion)
    SELECT tArtikel.kArtikel, @kShopId, 1 FROM tArtikel
    WHERE ISNULL(tArtikel.nIstVater, 0) = 0
      AND NOT EXISTS (SELECT * FROM tArtikelShop WHERE tArtikelShop.kArtikel = tArtikel.kArtikel AND tArtikelShop.kShop = @kShopId)
END');

-- Puts every category that is not yet in the shop into it.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spAddKategorieShop')
EXEC('CREATE PROCEDURE draderel_spAddKategorieShop @kShopId INT
AS
BEGIN
    INSERT INTO tKategorieShop (kKategorie, kShop, nInBearbeitung)
    SELECT tKategorie.kKategorie, @kShopId, 0 FROM tKategorie
    WHERE NOT EXISTS (SELECT * FROM tKategorieShop WHERE tKategorieShop.kKategorie = tKategorie.kKategorie AND tKategorieShop.kShop = @kShopId)
END');

-- Father articles are synced through their children: their shop rows are removed.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spRemoveShopFromFather')
EXEC('CREATE PROCEDURE draderel_spRemoveShopFromFather @kShopId INT
AS
BEGIN
    DELETE FROM tArtikelShop WHERE kShop = @kShopId AND kArtikel IN (SELECT kArtikel FROM tArtikel WHERE nIstVater = 1)
END');

-- Marks the shop rows of a comma separated list of articles as done (nAktion = 0) and drops their pending changes.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spFinishMultiWithRetry')
EXEC('CREATE PROCEDURE draderel_spFinishMultiWithRetry @kWawiIdList VARCHAR(MAX), @kShopId INT
AS
BEGIN
    UPDATE tArtikelShop SET nAktion = 0
    WHERE kShop = @kShopId AND '','' + @kWawiIdList + '','' LIKE ''%,'' + CAST(kArtikel AS VARCHAR(20)) + '',%''
    DELETE FROM draderel_tChangeCache
    WHERE cType = ''Artikel'' AND '','' + @kWawiIdList + '','' LIKE ''%,'' + CAST(kWawiId AS VARCHAR(20)) + '',%''
END');

-- The same for categories (nInBearbeitung = 0).
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_spFinishMultiKatWithRetry')
EXEC('CREATE PROCEDURE draderel_spFinishMultiKatWithRetry @kWawiIdList VARCHAR(MAX), @kShopId INT
AS
BEGIN
    UPDATE tKategorieShop SET nInBearbeitung = 0
    WHERE kShop = @kShopId AND '','' + @kWawiIdList + '','' LIKE ''%,'' + CAST(kKategorie AS VARCHAR(20)) + '',%''
    DELETE FROM draderel_tChangeCache
    WHERE cType = ''Kategorie'' AND '','' + @kWawiIdList + '','' LIKE ''%,'' + CAST(kWawiId AS VARCHAR(20)) + '',%''
END');
