/*
 * Base class for marketplace connectors. Subclasses override the virtual Add, Set, Delete and
 * order methods, while callers go through the public wrappers whose names carry an extra letter,
 * such as AdddArtikel, SettVako and DeleteeKategorie. Where they apply, the wrappers first run
 * shared checks (suppression, shop activation, price, picture loading). They then call the
 * override, pass its raw errors through the private HandleError mapping, and turn a
 * NotImplementedException into success with "notImplemented". Several wrappers also track whether
 * a callback ran and report MissingActionCall when the override returned without calling one.
 * OnCreate has to run before most methods, because it loads the licence values, the settings and
 * the Wawi connection they read; Unicorn exists from construction and is closed by Dispose.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;
using Draderel.Addon.Currency;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Marketplace.Enums;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Marketplace
{
    /// <summary>
    /// Lifecycle of an instance: the constructor stores the shop and features, OnCreate fills the
    /// licence values, settings and Wawi connection where they are still null, OnDestroy does
    /// nothing here, and Dispose closes the Unicorn and Wawi connections.
    /// </summary>
    public abstract class MarketplaceConnector : ILifecycle, IDisposable
    {
        /// <summary>
        /// Static, so every connector instance shares these two login objects. UnicornLogin builds
        /// each instance's Unicorn connection, and LicenceLogin opens the short-lived licence
        /// connection in OnCreate.
        /// </summary>
        private static readonly UnicornLogin UnicornLogin = new UnicornLogin();
        private static readonly LicenceLogin LicenceLogin = new LicenceLogin();

        public abstract List<ArtikelBaseFields> AssertBase();

        public abstract List<ArtikelFields> AssertArtikel();

        public abstract List<KategorieFields> AssertKategorien();

        public abstract List<Bestellung> Bestellungen { get; }

        protected DatabaseConnector Wawi { get; private set; }

        protected ApplicationSettings AppSettings { get; private set; }

        protected MarketplaceSettings MarketplaceSettings { get; private set; }

        protected ShopSettings ShopSettings { get; private set; }
        public UShop Shop { get; }

        protected string Name { get; }
        /// <summary>
        /// Computed on every read from SupportedLanguages minus ShopSettings.DisallowedLanguages;
        /// Except also collapses duplicates. ShopSettings is only set by OnCreate, so reading this
        /// before OnCreate throws a NullReferenceException.
        /// </summary>
        public List<Sprache> AllowedLanguages => SupportedLanguages.Except(ShopSettings.DisallowedLanguages).ToList();

        /// <summary>
        /// Read by Purge: PurgeOrder.KategorieArtikel adds a category purge before the article
        /// purge, and any other value leaves only the category purge that follows it.
        /// </summary>
        public PurgeOrder PurgeOrder { get; set; }
        /// <summary>
        /// Created once per instance and never recreated: MarketplaceConnectors keeps the instance
        /// for every later task of its shop, so a task's OnDestroy leaves it open.
        /// </summary>
        protected DatabaseConnector Unicorn { get; } = new DatabaseConnector(UnicornLogin);
        /// <summary>
        /// IsBrandfree, KdNr and LicenceKey are filled from the licence database by OnCreate.
        /// LicenceKey goes into the feed URL built by GetFeedUrl and into each
        /// ArtikelBildUploadTask.
        /// </summary>
        protected bool IsBrandfree;
        protected string KdNr;

        protected string LicenceKey;

        /// <summary>
        /// Kategorien that AdddKategorie has marked InProgress and handed to the connector. A
        /// WawiKatId found here makes further AdddKategorie calls for it answer
        /// CategoryTryLaterAgain. An entry is removed only when the upload reports errors.
        /// </summary>
        public List<UKategorie> UKategorieList = new List<UKategorie>();
        /// <summary>
        /// Static, so a single lock covers AdddKategorie in all connector instances, even though
        /// each instance has its own UKategorieList.
        /// </summary>
        private static readonly object KategorieListLocker = new object();

        /// <summary>
        /// A HashSet, so adding the same feature twice through the constructor or AddFeature leaves
        /// one entry. Supports and SupportsSome read it, and many wrappers branch on it (Feed,
        /// PictureUploadFile, AddVakoArtikel, UpdateVakoArtikel, AddEmulatedVako, UploadRefund).
        /// </summary>
        public HashSet<Features> SupportedFeatures { get; } = new HashSet<Features>();

        public List<Sprache> SupportedLanguages { get; } = new List<Sprache>
        {
            Sprache.Deutsch
        };

        public List<Waehrung> SupportedWaehrungen { get; } = new List<Waehrung>
        {
            Waehrung.EURO
        };

        /// <summary>
        /// By default every value of the Zahlungsart enum is listed, read through reflection once
        /// per instance.
        /// </summary>
        public List<Zahlungsart> SupportedZahlungsarten { get; } = Enum.GetValues(typeof(Zahlungsart)).Cast<Zahlungsart>().ToList();

        /// <summary>
        /// An expression-bodied property, so each read returns a new empty list and changes made to
        /// it are not kept. OnlyAllowedTags below is created once per instance instead.
        /// </summary>
        public virtual List<string> DisallowedTags => new List<string>();

        public virtual List<string> OnlyAllowedTags { get; } = new List<string>();

        public virtual Land SteuerRelevantesLand { get; } = Land.DE;

        /// <summary>
        /// long.MaxValue stands for no limit. When AddArtikel reports ArticleLimitReached,
        /// AdddArtikel sets UploadedArticleCount to this value.
        /// </summary>
        public virtual long MaxArticleOnMarketplace { get; } = long.MaxValue;

        public virtual int MaxPicturesOnMarketplace { get; } = 100;

        private readonly int _suppressMinutes = 90;

        /// <summary>
        /// Returns the fixed default of 90 unless a subclass overrides it.
        /// </summary>
        public virtual int SuppressMinutes => _suppressMinutes;

        public virtual OrderBestätigung OrderBestätigungsMethode { get; }

        public virtual DateTime? MarketplaceOfflineDateTime { get; }

        /// <summary>
        /// Default list of the five shipping class keys "1" to "5"; it is created once per
        /// instance.
        /// </summary>
        public virtual List<string> VersandKlassen { get; } = new List<string> { "1", "2", "3", "4", "5" };

        /// <summary>
        /// Public field that CheckUploadedArticleCount refreshes from the UArtikel count and that
        /// AdddArtikel sets to MaxArticleOnMarketplace on ArticleLimitReached.
        /// </summary>
        public long UploadedArticleCount;

        /// <summary>
        /// A null shop throws ArgumentNullException before anything is stored; name is kept as
        /// given, including null. Each entry of supportedFeatures goes through AddFeature, so
        /// duplicates collapse in the set.
        /// </summary>
        protected MarketplaceConnector(UShop shop, string name, params Features[] supportedFeatures)
        {
            if (shop == null)
            {
                throw new ArgumentNullException(nameof(shop));
            }

            Shop = shop;
            Name = name;
            foreach (Features supportedFeature in supportedFeatures)
            {
                AddFeature(supportedFeature);
            }
        }

        /// <summary>
        /// Each value is loaded only while it is still null, so a repeated OnCreate on the same
        /// instance reuses what is already there and does not reload changed settings.
        /// </summary>
        public virtual void OnCreate()
        {
            // The licence connection lives only for these three reads and is disposed by the using
            // block; the reads run again while either LicenceKey or KdNr is still null.
            if (LicenceKey == null || KdNr == null)
            {
                using (var licenceDb = new DatabaseConnector(LicenceLogin))
                {
                    LicenceKey = Lic.GetLicence(licenceDb);
                    IsBrandfree = Lic.IsBrandfree(licenceDb);
                    KdNr = Lic.GetKdNr(licenceDb);
                }
            }
            if (AppSettings == null)
            {
                AppSettings = ApplicationSettings.Load(Unicorn);
            }

            if (MarketplaceSettings == null)
            {
                MarketplaceSettings = MarketplaceSettings.Load(Unicorn, Shop.Marketplace);
            }

            if (ShopSettings == null)
            {
                ShopSettings = ShopSettings.Load(Unicorn, Shop);
            }

            // Wawi is only opened when the shop settings carry JtlAccess text. Otherwise it stays
            // null, and the code below that hands Wawi to TWaehrung or TArtikelBildContent passes
            // null.
            if (!ShopSettings.JtlAccess.IsNullOrEmpty() && Wawi == null)
            {
                Wawi = new DatabaseConnector(ShopSettings.JtlAccess);
            }
        }

        public virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Closes the Unicorn and Wawi connections. The null-conditional calls keep this working
        /// when OnCreate never opened Wawi.
        /// </summary>
        public void Dispose()
        {
            Unicorn?.Dispose();
            Wawi?.Dispose();
        }

        protected void AddFeature(Features feature)
        {
            SupportedFeatures.Add(feature);
        }

        public bool Supports(Features feature)
        {
            return SupportedFeatures.Contains(feature);
        }

        /// <summary>
        /// True as soon as one given feature is in SupportedFeatures; an empty argument list gives
        /// false.
        /// </summary>
        public bool SupportsSome(params Features[] features)
        {
            return features.Any(Supports);
        }

        #region Lifecycle
        public virtual void Flush()
        {
        }

        public virtual void OnArtikelFinished()
        {
        }
        public virtual void Finish()
        {
        }

        /// <summary>
        /// Refreshes exchange rates in Unicorn for every supported currency except the one mapped
        /// from the Wawi default currency. Without a default currency it returns without changes.
        /// </summary>
        public void UpdateKurse()
        {
            try
            {
                var standartWaehrung = TWaehrung.GetDefault(Wawi);
                if (standartWaehrung == null)
                {
                    return;
                }

                var waehrungStandard = WaehrungsUtil.MapFromIso(standartWaehrung.EAMapping);
                // Example: if the default maps to EURO and SupportedWaehrungen is {EURO}, the loop
                // runs zero times. A failure for one currency is logged by its message and the
                // loop goes on with the next, while a failure reading the default is logged in
                // full by the outer catch.
                foreach (var waehrung in SupportedWaehrungen.Where(w => w != waehrungStandard))
                {
                    try
                    {
                        Converter.UpdateKurs(Unicorn, waehrung);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Walks the marketplace categories through GetKategorie with reverse set to true and
        /// deletes each one through DeleteeKategorie, ignoring both callback outcomes. An exception
        /// ends the walk and is not passed on, so Purge continues with its next step.
        /// </summary>
        public virtual void PurgeKategorien()
        {
            try
            {
                GetKategorie((kategorie) =>
                {
                    DeleteeKategorie(kategorie,
                        (suc) => { },
                        (err) => { }
                    );
                    // Flush runs after every single delete, so a connector that batches requests
                    // sends each delete before the next category arrives.
                    Flush();
                }, true);
            }
            catch (Exception)
            {
            }
        }

        public virtual Dictionary<string, List<string>> GetAttributesOld(string portalId = null)
        {
            return new Dictionary<string, List<string>>();
        }

        public virtual List<MarketplaceAttribute> GetAttributes(string portalId = null)
        {
            return new List<MarketplaceAttribute>();
        }

        public virtual string GetFeedUrl(bool force = false, string feedName = null)
        {
            // Only connectors with the Feed feature have a feed. The feed file is named
            // after the marketplace, for example "{Marketplace}.csv".
            if (Supports(Features.Feed))
            {
                return FeedUploadTask.BuildFeedUrl(LicenceKey, Shop.Id,
                    $"{Shop.Marketplace}.csv");
            }
            Log.Warning("Dieser Marktplatz unterstützt keine Feeds.");
            return string.Empty;
        }

        /// <summary>
        /// Same pattern as PurgeKategorien for articles: GetArtikel with reverse set to true,
        /// DeleteeArtikel per artikel with ignored outcomes, Flush after each, and any exception
        /// stops the walk silently.
        /// </summary>
        public virtual void PurgeArtikel()
        {
            try
            {
                GetArtikel((artikel) =>
                {
                    DeleteeArtikel(artikel,
                        (suc) => { },
                        (err) => { }
                    );
                    Flush();
                }, true);
            }
            catch (Exception)
            {
            }
        }

        public virtual void Purge()
        {
            // With PurgeOrder.KategorieArtikel, categories are purged both before and after the
            // articles. Otherwise they are purged only after.
            if (PurgeOrder == PurgeOrder.KategorieArtikel)
            {
                PurgeKategorien();
            }

            PurgeArtikel();
            PurgeKategorien();

            // Both purge methods catch their own exceptions, so LastPurged is set and saved under
            // the "marketplaceConnector" key even when a purge stopped early.
            ShopSettings.LastPurged = DateTime.Now;
            SettingsConnector.SaveSettings(Unicorn, "marketplaceConnector", Shop, ShopSettings);
        }

        public virtual bool HandleError(Artikel artikel, long errorCode)
        {
            return true;
        }

        public virtual bool HandleError(VakoArtikel vako, long errorCode)
        {
            return true;
        }

        public virtual bool HandleError(Kategorie kategorie, long errorCode)
        {
            return true;
        }

        public virtual void CheckStatus()
        {
        }

        public virtual bool ValidateCredentials(ShopSettings shopSettingsToValidate)
        {
            return true;
        }

        public virtual bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
        {
            return true;
        }

        /// <summary>
        /// Reads the count of uploaded articles for the shop from UArtikel, stores it in
        /// UploadedArticleCount and returns it.
        /// </summary>
        public virtual long CheckUploadedArticleCount()
        {
            UploadedArticleCount = UArtikel.GetCountUploaded(Shop);
            return UploadedArticleCount;
        }

        /// <summary>
        /// Default mapping keeps the marketplace's code and message; overrides turn marketplace
        /// codes into ItemError codes for the private HandleError below.
        /// </summary>
        public virtual ItemError MapError(string method, string message, int code, object param1, object param2)
        {
            return new ItemError(code, message, false);
        }

        /// <summary>
        /// Normalises raw connector errors before they reach a caller. A null list gives an empty
        /// list, and an error that throws while being handled is logged verbosely and dropped, so
        /// the result can have fewer entries than the input.
        /// </summary>
        private List<ItemError> HandleError(string method, List<ItemError> rawErrorList)
        {
            var errorList = new List<ItemError>();
            if (rawErrorList == null)
            {
                return errorList;
            }
            foreach (var rawError in rawErrorList)
            {
                try
                {
                    // Codes of 10000 or more pass through unchanged. Lower codes go through
                    // MapError, and the mapped code is used with the raw message and error type;
                    // if MapError returns null, the raw code is kept. Example: raw code 404 with
                    // MapError returning code 12345 gives an ItemError with code 12345 and the raw
                    // message.
                    if (rawError.Code >= 10000)
                    {
                        errorList.Add(rawError);
                    }
                    else
                    {
                        ItemError mappedError = MapError(method, rawError.Message, rawError.Code, rawError.Param1, rawError.Param2);
                        errorList.Add(new ItemError(mappedError?.Code ?? rawError.Code, rawError.Message, rawError.ErrorType, false));
                    }
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }
            }

            return errorList;
        }

        #region ArtikelBilder

        /// <summary>
        /// Pictures are always loaded first, because SortPictures reorders the lists that
        /// LoadPictures has filled; sorting only happens when AppSettings.SortImages is set.
        /// </summary>
        private void LoadAndSortPictures(Artikel artikel)
        {
            LoadPictures(artikel);
            if (AppSettings.SortImages)
            {
                SortPictures(artikel);
            }
        }

        private void LoadPictures(Artikel artikel)
        {
            // With the PictureUploadFile feature, LoadImageData is told to load only the available
            // pictures; transparency removal follows the shop setting.
            var onlyLoadAvailablePictures = Supports(Features.PictureUploadFile);
            var removeTransparency = ShopSettings.RemoveTransparency;
            try
            {
                // Each picture is loaded in its own try block, so one failure is logged and the
                // rest still load. The outer try also catches failures while enumerating
                // ArtikelBilder itself.
                foreach (var artikelBild in artikel.ArtikelBilder)
                {
                    try
                    {
                        TArtikelBildContent.LoadImageData(this.Wawi, Shop, artikelBild, artikelBild.ArtikelWawiId,
                            onlyLoadAvailablePictures, removeTransparency);
                    }
                    catch (Exception e)
                    {
                        Log.Verbose(e);
                    }
                }
            } catch (Exception e)
            {
                Log.Verbose(e);
            }

            foreach (var vakoArtikel in artikel.VakoArtikel)
            {
                try
                {
                    foreach (var artikelBild in vakoArtikel.ArtikelBilder)
                    {
                        try
                        {
                            TArtikelBildContent.LoadImageData(this.Wawi, Shop, artikelBild, artikelBild.ArtikelWawiId,
                                onlyLoadAvailablePictures, removeTransparency);
                        }
                        catch (Exception e)
                        {
                            Log.Verbose(e);
                        }
                    }

                    // A Vako is marked as loaded only when its picture loop got through without an
                    // error escaping the inner catch.
                    vakoArtikel.PicturesLoaded = true;
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }
            }

            // Set even when some or all picture loads failed, so the wrappers that check
            // PicturesLoaded do not try to load this artikel's pictures again.
            artikel.PicturesLoaded = true;
        }

        /// <summary>
        /// Replaces each picture list with the list returned by SortImages, for the artikel first
        /// and then for every VakoArtikel.
        /// </summary>
        private void SortPictures(Artikel artikel)
        {
            artikel.ArtikelBilder =
                TArtikelBildContent.SortImages(this.Wawi, Shop, ShopSettings, artikel.ArtikelBilder, artikel);
            foreach (var artikelVakoArtikel in artikel.VakoArtikel)
            {
                artikelVakoArtikel.ArtikelBilder = TArtikelBildContent.SortImages(this.Wawi, Shop, ShopSettings,
                    artikelVakoArtikel.ArtikelBilder, artikelVakoArtikel);
            }
        }

        /// <summary>
        /// Only the artikel's own pictures are considered, not those of its Vakos. A picture gets
        /// an upload task when it holds image data but has no Url yet, and each task starts through
        /// its OnCreate.
        /// </summary>
        private void CreateBilderUploadTasks(Artikel artikel)
        {
            artikel.ArtikelBilder.Where(b => b.Image != null && b.Url.IsNullOrEmpty()).ToList()
                .ForEach(b => new ArtikelBildUploadTask(b, LicenceKey).OnCreate());
        }

        #endregion ArtikelBilder

        #region EigenschaftenMetaData

        /// <summary>
        /// Each Eigenschaft becomes "Name: Wert", or just "Name" when it has no Wert, and Implode
        /// combines the parts with ", ". Example: Farbe with Wert Rot and Größe without Wert give
        /// "Farbe: Rot, Größe".
        /// </summary>
        private static string GetEigenschaftenSuffix(List<WertEigenschaft> eigenschaften)
        {
            return eigenschaften.Map(eigenschaft => eigenschaft.Name + (eigenschaft.Wert != null ? ": " + eigenschaft.Wert.Wert : string.Empty))
                .Implode(", ");
        }

        #endregion EigenschaftenMetaData

        #endregion

        #region Artikel

        /// <summary>
        /// Wrapper for AddArtikel: it rejects suppressed articles and articles not active for the
        /// shop, loads pictures and creates upload tasks, then calls the connector. onSuccess or
        /// onError runs once when the connector calls one callback, and MissingActionCall is
        /// reported when it calls none.
        /// </summary>
        public void AdddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (UArtikel.IsSuppressed(Unicorn, Shop, artikel))
            {
                onError(ItemError.Artikel.Allgemeines.ArticleWasSuppressed.ToList());
                return;
            }

            // With ShopInsteadOfTrigger above zero, the artikel must list a shop with that WawiId.
            // Example: trigger 7 and shop WawiIds {3, 5} make All true, so the artikel is
            // rejected; an empty Shops list is rejected as well. A value of zero or less skips the
            // check.
            if (ShopSettings.ShopInsteadOfTrigger > 0 && artikel.Shops.All(artikelshop => artikelshop.WawiId != ShopSettings.ShopInsteadOfTrigger))
            {
                onError(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.ToList());
                return;
            }


            if (!artikel.PicturesLoaded)
            {
                LoadAndSortPictures(artikel);
            }

            if (Supports(Features.PictureUploadFile))
            {
                CreateBilderUploadTasks(artikel);
            }

            // actionCalled is set by either inner callback. It is checked right after AddArtikel
            // returns, so a callback that fires later, for example on another thread, arrives
            // after MissingActionCall has already been reported.
            var actionCalled = false;
            var onInnerSuccess = new Action<string>((s) =>
            {
                actionCalled = true;
                onSuccess(s);
            });
            var onInnerError = new Action<List<ItemError>>((e) =>
            {
                actionCalled = true;
                onError(e);
            });

            try
            {
                AddArtikel(artikel, (shopArtId) =>
                {
                    if (shopArtId != null)
                    {
                        // A null shop id keeps the ShopId the artikel already has; the artikel is
                        // cached in either case.
                        artikel.ShopId = shopArtId;
                    }
                    MarketplaceCache.AddOrUpdateArtikelToCache(Shop, artikel);
                    onInnerSuccess(shopArtId);
                }, (rawErrorList) =>
                {
                    var errorList = HandleError("AddArtikel", rawErrorList);
                    // When one mapped error is ArticleLimitReached, UploadedArticleCount is raised
                    // to MaxArticleOnMarketplace, so the stored count shows the marketplace as
                    // full.
                    if (errorList.Any(error => error.Code == ItemError.Artikel.Allgemeines.ArticleLimitReached.Code))
                    {
                        UploadedArticleCount = MaxArticleOnMarketplace;
                    }
                    onInnerError(errorList);
                });
            }
            catch (NotImplementedException)
            {
                // A connector that does not implement AddArtikel counts as success: the artikel is
                // cached with the ShopId "notImplemented" and that value goes to onSuccess.
                artikel.ShopId = "notImplemented";
                MarketplaceCache.AddOrUpdateArtikelToCache(Shop, artikel);
                onInnerSuccess("notImplemented");
            }

            if (!actionCalled)
            {
                Log.Warning($"MissingActionCall from {nameof(AdddArtikel)} for {artikel}", Shop);
                onError(ItemError.Sonstiges.MissingActionCall.ToList());
            }
        }

        public virtual void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        /// <summary>
        /// Wrapper for SetArtikel. An artikel without a price, or one not active for the shop, is
        /// deleted from the marketplace instead of updated. Otherwise it follows the same path as
        /// AdddArtikel: pictures, upload tasks, the connector call, caching, and MissingActionCall
        /// when no callback ran.
        /// </summary>
        public void SettArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (!artikel.HasPrice)
            {
                Log.Verbose("Artikel {0} has no price, delete artikel now!", artikel);
                // This calls the virtual DeleteArtikel directly, so no suppression check or error
                // mapping applies. After a successful delete the artikel leaves the cache and the
                // UArtikel and UVariant records are deleted; a delete error is always reported as
                // PriceMustBeGreater0, whatever the raw errors say.
                DeleteArtikel(artikel, suc =>
                {
                    MarketplaceCache.DeleteArtikelFromCache(Shop, artikel);
                    UArtikel.Delete(Unicorn, Shop, artikel);
                    ExceptionUtils.DoCatched(() =>
                    {
                        UVariant.Delete(Unicorn, Shop, artikel);
                    });

                }, rawErrorList =>
                {
                    onError(ItemError.Artikel.Preise.PriceMustBeGreater0.ToList());
                });
                return;
            }

            if (ShopSettings.ShopInsteadOfTrigger > 0 && artikel.Shops.All(artikelshop => artikelshop.WawiId != ShopSettings.ShopInsteadOfTrigger))
            {
                Log.Verbose("Artikel {0} is not active for this shop, delete artikel now!", artikel);
                // The same direct delete as the price case, but a delete error is reported as
                // ArticleNotActiveForThisShop.
                DeleteArtikel(artikel, suc =>
                {
                    MarketplaceCache.DeleteArtikelFromCache(Shop, artikel);
                    UArtikel.Delete(Unicorn, Shop, artikel);
                    ExceptionUtils.DoCatched(() =>
                    {
                        UVariant.Delete(Unicorn, Shop, artikel);
                    });
                }, rawErrorList =>
                {
                    onError(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.ToList());
                });
                return;
            }

            if (!artikel.PicturesLoaded)
            {
                LoadAndSortPictures(artikel);
            }

            if (Supports(Features.PictureUploadFile))
            {
                CreateBilderUploadTasks(artikel);
            }

            var actionCalled = false;
            var onInnerSuccess = new Action<string>((s) =>
            {
                actionCalled = true;
                onSuccess(s);
            });
            var onInnerError = new Action<List<ItemError>>((e) =>
            {
                actionCalled = true;
                onError(e);
            });

            try
            {
                SetArtikel(artikel, (shopArtId) =>
                {
                    if (shopArtId != null)
                    {
                        artikel.ShopId = shopArtId;
                    }
                    MarketplaceCache.AddOrUpdateArtikelToCache(Shop, artikel);
                    onInnerSuccess(shopArtId);
                }, (rawErrorList) => { onInnerError(HandleError("SetArtikel", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                artikel.ShopId = "notImplemented";
                MarketplaceCache.AddOrUpdateArtikelToCache(Shop, artikel);
                onInnerSuccess("notImplemented");
            }

            if (!actionCalled)
            {
                Log.Warning($"MissingActionCall from {nameof(SettArtikel)} for {artikel}", Shop);
                onError(ItemError.Sonstiges.MissingActionCall.ToList());
            }
        }

        public virtual void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        /// <summary>
        /// Wrapper for SetArtikelQuick with the same checks, picture handling, caching and
        /// MissingActionCall report as SettArtikel; errors are mapped under the method name
        /// "SetArtikelQuick".
        /// </summary>
        public void SettArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (!artikel.HasPrice)
            {
                Log.Verbose("Artikel {0} has no price, delete artikel now!", artikel);
                DeleteArtikel(artikel, suc =>
                {
                    MarketplaceCache.DeleteArtikelFromCache(Shop, artikel);
                    UArtikel.Delete(Unicorn, Shop, artikel);
                    ExceptionUtils.DoCatched(() =>
                    {
                        UVariant.Delete(Unicorn, Shop, artikel);
                    });

                }, rawErrorList => { onError(ItemError.Artikel.Preise.PriceMustBeGreater0.ToList()); });
                return;
            }

            if (ShopSettings.ShopInsteadOfTrigger > 0 && artikel.Shops.All(artikelshop => artikelshop.WawiId != ShopSettings.ShopInsteadOfTrigger))
            {
                Log.Verbose("Artikel {0} is not active for this shop, delete artikel now!", artikel);
                DeleteArtikel(artikel, suc =>
                {
                    MarketplaceCache.DeleteArtikelFromCache(Shop, artikel);
                    UArtikel.Delete(Unicorn, Shop, artikel);
                    ExceptionUtils.DoCatched(() =>
                    {
                        UVariant.Delete(Unicorn, Shop, artikel);
                    });
                }, rawErrorList => { onError(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.ToList()); });
                return;
            }

            if (!artikel.PicturesLoaded)
            {
                LoadAndSortPictures(artikel);
            }

            if (Supports(Features.PictureUploadFile))
            {
                CreateBilderUploadTasks(artikel);
            }

            var actionCalled = false;
            var onInnerSuccess = new Action<string>((s) =>
            {
                actionCalled = true;
                onSuccess(s);
            });
            var onInnerError = new Action<List<ItemError>>((e) =>
            {
                actionCalled = true;
                onError(e);
            });

            try
            {
                SetArtikelQuick(artikel, (shopArtId) =>
                {
                    if (shopArtId != null)
                    {
                        artikel.ShopId = shopArtId;
                    }
                    MarketplaceCache.AddOrUpdateArtikelToCache(Shop, artikel);
                    onInnerSuccess(shopArtId);
                }, (rawErrorList) => { onInnerError(HandleError("SetArtikelQuick", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                artikel.ShopId = "notImplemented";
                MarketplaceCache.AddOrUpdateArtikelToCache(Shop, artikel);
                onInnerSuccess("notImplemented");
            }

            if (!actionCalled)
            {
                Log.Warning($"MissingActionCall from {nameof(SettArtikelQuick)} for {artikel}", Shop);
                onError(ItemError.Sonstiges.MissingActionCall.ToList());
            }
        }

        /// <summary>
        /// Default for connectors without a quick update: it loads pictures if needed, updates the
        /// UKategorie records from the artikel's Wawi ids, and then runs the full SettArtikel path
        /// with its price and shop checks. A NotImplementedException escaping from it counts as
        /// success.
        /// </summary>
        public virtual void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (!artikel.PicturesLoaded)
            {
                LoadAndSortPictures(artikel);
            }

            UKategorie.UpdateFromWawiId(Unicorn, Shop, artikel);

            try
            {
                SettArtikel(artikel, onSuccess, onError);
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        /// <summary>
        /// Reads the marketplace articles from the shop's feed. Without the Feed feature or a feed
        /// URL nothing is read and onArtikel never runs. The reverse flag plays no part in this
        /// default.
        /// </summary>
        public virtual void GetArtikel(Action<Artikel> onArtikel, bool reverse)
        {
            if (!Supports(Features.Feed))
            {
                return;
            }

            var feedUrl = GetFeedUrl();
            if (!feedUrl.HasContent())
            {
                return;
            }

            // The whole feed is downloaded into memory and read as UTF-8 by the StreamReader
            // overload, which does nothing unless a subclass overrides it. Download exceptions are
            // not caught here; the purge methods catch them.
            using (var wc = new WebClient())
            using (var memoryStream = new MemoryStream(wc.DownloadData(feedUrl)))
            using (var streamReader = new StreamReader(memoryStream, System.Text.Encoding.UTF8))
            {
                GetArtikel(onArtikel, streamReader);
            }
        }

        public virtual void GetArtikel(Action<Artikel> onArtikel, StreamReader streamReader)
        {
        }

        /// <summary>
        /// The connector's GetArtikel is handed to MarketplaceCache as a delegate rather than
        /// called here; getForCheckIfAddIsNeedet is captured in it and callFunctionIfArtikelIsNull
        /// is passed through.
        /// </summary>
        public Artikel GettArtikel(Artikel artikel, bool getForCheckIfAddIsNeedet = false, bool callFunctionIfArtikelIsNull = false)
        {
            return MarketplaceCache.GetArtikelWithCache(() => GetArtikel(artikel, getForCheckIfAddIsNeedet), Shop, artikel, callFunctionIfArtikelIsNull);
        }

        /// <summary>
        /// Default lookup: the given artikel is returned only when SetArtikel called onSuccess, and
        /// null is returned after onError or when it called neither. getForCheckIfAddIsNeedet plays
        /// no part here.
        /// </summary>
        public virtual Artikel GetArtikel(Artikel artikel, bool getForCheckIfAddIsNeedet = false)
        {
            var success = false;
            SetArtikel(artikel, onSuccess =>
            {
                success = true;
            }, onError =>
            {
                success = false;
            });
            if (!success)
            {
                return null;
            }

            return artikel;
        }

        /// <summary>
        /// Wrapper for DeleteArtikel: suppressed articles are refused, and otherwise the result is
        /// guarded by the same actionCalled pattern and MissingActionCall report as AdddArtikel.
        /// </summary>
        public void DeleteeArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (UArtikel.IsSuppressed(Unicorn, Shop, artikel))
            {
                onError(ItemError.Artikel.Allgemeines.ArticleWasSuppressed.ToList());
                return;
            }

            var actionCalled = false;
            var onInnerSuccess = new Action<string>((s) =>
            {
                actionCalled = true;
                onSuccess(s);
            });
            var onInnerError = new Action<List<ItemError>>((e) =>
            {
                actionCalled = true;
                onError(e);
            });
            try
            {
                DeleteArtikel(artikel, (shopArtId) =>
                {
                    // Unlike the add path, the returned id is assigned even when it is null before
                    // the artikel leaves the cache.
                    artikel.ShopId = shopArtId;
                    MarketplaceCache.DeleteArtikelFromCache(Shop, artikel);
                    onInnerSuccess(shopArtId);
                }, (rawErrorList) => { onInnerError(HandleError("DeleteArtikel", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                // A connector without DeleteArtikel reports success, but the artikel stays in
                // MarketplaceCache.
                onInnerSuccess("notImplemented");
            }

            if (!actionCalled)
            {
                Log.Warning($"MissingActionCall from {nameof(DeleteeArtikel)} for {artikel}", Shop);
                onError(ItemError.Sonstiges.MissingActionCall.ToList());
            }
        }

        public virtual void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        #endregion Artikel

        #region Crossselling
        /// <summary>
        /// The cross-selling, attribute, link and Vako picture wrappers below only map errors and
        /// turn NotImplementedException into "notImplemented". None of them tracks whether a
        /// callback ran, so a connector that returns without calling one gives the caller no
        /// result.
        /// </summary>
        public void AdddCrossselling(Artikel artikel, CrossSelling crossArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                AddCrossselling(artikel, crossArtikel, onSuccess, (rawErrorList) => { onError(HandleError("AddCrossselling", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void AddCrossselling(Artikel artikel, CrossSelling crossArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        public void DeleteeCrossselling(Artikel artikel, CrossSelling crossArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                DeleteCrossselling(artikel, crossArtikel, onSuccess,
                    (rawErrorList) => { onError(HandleError("DeleteCrossselling", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void DeleteCrossselling(Artikel artikel, CrossSelling crossArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        #endregion Crossselling

        #region ArtikelAttribut
        public void AdddArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                AddArtikelAttribut(artikel, artikelAttribut, onSuccess, (rawErrorList) => { onError(HandleError("AddArtikelAttribut", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void AddArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        public void SettArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                SetArtikelAttribut(artikel, artikelAttribut, onSuccess, (rawErrorList) => { onError(HandleError("SetArtikelAttribut", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void SetArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        public void DeleteeArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                DeleteArtikelAttribut(artikel, artikelAttribut, onSuccess,
                    (rawErrorList) => { onError(HandleError("DeleteArtikelAttribut", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void DeleteArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        #endregion ArtikelAttribut

        #region Vako
        /// <summary>
        /// Decides how a Vako is added. A connector with AddVakoArtikel but without
        /// UpdateVakoArtikel has its Vakos checked as UArtikel records; every other connector has
        /// them checked as UVariant records. When the action is no longer needed, the method
        /// returns without calling either callback.
        /// </summary>
        public void AdddVako(Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (Supports(Features.AddVakoArtikel) && !Supports(Features.UpdateVakoArtikel))
            {
                if (UArtikel.ActionNotNeedetAnymore(Unicorn, Shop, vakoArtikel, ActionValue.Mod))
                {
                    Log.ReleaseVerbose("AdddVako not needet anymore");
                    return;
                }
                if (UArtikel.IsSuppressed(Unicorn, Shop, vakoArtikel))
                {
                    onError(ItemError.Artikel.Varianten.VariantWasSuppressed.ToList());
                    return;
                }
            }
            else
            {
                if (UVariant.ActionNotNeededAnymore(Unicorn, Shop, vakoArtikel, ActionValue.Mod))
                {
                    Log.ReleaseVerbose("AdddVako not needet anymore");
                    return;
                }

                if (UVariant.IsSuppressed(Unicorn, Shop, vakoArtikel))
                {
                    onError(ItemError.Artikel.Varianten.VariantWasSuppressed.ToList());
                    return;
                }
            }

            if (!artikel.PicturesLoaded)
            {
                LoadAndSortPictures(artikel);
            }

            if (Supports(Features.PictureUploadFile))
            {
                CreateBilderUploadTasks(artikel);
            }

            // With ForceEmulatedVakos, or the feature pair above, the Vako is uploaded as its own
            // artikel through AdddArtikel with all of its checks; the AppendEmulatedVakoNames
            // suffix is not added on this path. Otherwise the connector's AddVako runs with mapped
            // errors.
            if (ShopSettings.ForceEmulatedVakos ||
                Supports(Features.AddVakoArtikel) && !Supports(Features.UpdateVakoArtikel))
            {
                UKategorie.UpdateFromWawiId(Unicorn, Shop, artikel);

                try
                {
                    AdddArtikel(vakoArtikel, onSuccess, onError);
                }
                catch (NotImplementedException)
                {
                    onSuccess("notImplemented");
                }
            }
            else
            {
                try
                {
                    AddVako(artikel, vakoArtikel, onSuccess, rawErrorList => { onError(HandleError("AddVako", rawErrorList)); });
                }
                catch (NotImplementedException)
                {
                    onSuccess("notImplemented");
                }
            }
        }

        /// <summary>
        /// Default AddVako emulates the Vako as an artikel, or reports success with an empty string
        /// when the connector has neither the AddVakoArtikel feature nor AddEmulatedVako together
        /// with ForceEmulatedVakos.
        /// </summary>
        public virtual void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // && binds tighter than ||, so this reads as AddVakoArtikel, or AddEmulatedVako and
            // ForceEmulatedVakos together.
            if (Supports(Features.AddVakoArtikel) || Supports(Features.AddEmulatedVako) && ShopSettings.ForceEmulatedVakos)
            {
                UKategorie.UpdateFromWawiId(Unicorn, Shop, artikel);
                if (ShopSettings.AppendEmulatedVakoNames)
                {
                    // Changes the Vako's Name in place, for example "Shirt" with Farbe Rot becomes
                    // "Shirt - Farbe: Rot" before the upload.
                    vako.Name += " - " + GetEigenschaftenSuffix(vako.Eigenschaften);
                }

                try
                {
                    AdddArtikel(vako, onSuccess, onError);
                }
                catch (NotImplementedException)
                {
                    onSuccess("notImplemented");
                }
            }
            else
            {
                onSuccess(string.Empty);
            }
        }

        /// <summary>
        /// Unlike AdddVako, no suppression or action-needed check runs here, and only
        /// ForceEmulatedVakos decides between SettArtikel on the Vako and the connector's SetVako.
        /// </summary>
        public void SettVako(Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (!artikel.PicturesLoaded)
            {
                LoadAndSortPictures(artikel);
            }

            if (Supports(Features.PictureUploadFile))
            {
                CreateBilderUploadTasks(artikel);
            }

            if (ShopSettings.ForceEmulatedVakos)
            {
                UKategorie.UpdateFromWawiId(Unicorn, Shop, artikel);

                try
                {
                    SettArtikel(vakoArtikel, onSuccess, onError);
                }
                catch (NotImplementedException)
                {
                    onSuccess("notImplemented");
                }
            }
            else
            {
                try
                {
                    SetVako(artikel, vakoArtikel, onSuccess, rawErrorList => { onError(HandleError("SetVako", rawErrorList)); });
                }
                catch (NotImplementedException)
                {
                    onSuccess("notImplemented");
                }
            }
        }

        /// <summary>
        /// Default SetVako mirrors AddVako: it updates the Vako as its own artikel through
        /// SettArtikel under the same feature condition, and otherwise reports success with an
        /// empty string.
        /// </summary>
        public virtual void SetVako(Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (Supports(Features.AddVakoArtikel) || Supports(Features.AddEmulatedVako) && ShopSettings.ForceEmulatedVakos)
            {
                UKategorie.UpdateFromWawiId(Unicorn, Shop, artikel);
                if (ShopSettings.AppendEmulatedVakoNames)
                {
                    vakoArtikel.Name += " - " + GetEigenschaftenSuffix(vakoArtikel.Eigenschaften);
                }

                try
                {
                    SettArtikel(vakoArtikel, onSuccess, onError);
                }
                catch (NotImplementedException)
                {
                    onSuccess("notImplemented");
                }
            }
            else
            {
                onSuccess(string.Empty);
            }
        }

        public void DeleteeVako(Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // When the delete is no longer needed, onSuccess receives the message text as its
            // value, whereas AdddVako returns without calling back in the same situation.
            if (UVariant.ActionNotNeededAnymore(Unicorn, Shop, vakoArtikel, ActionValue.Del))
            {
                onSuccess("DeleteeVako not needet anymore");
                Log.ReleaseVerbose("DeleteeVako not needet anymore");
                return;
            }

            if (UVariant.IsSuppressed(Unicorn, Shop, vakoArtikel))
            {
                onError(ItemError.Artikel.Varianten.VariantWasSuppressed.ToList());
                return;
            }

            // With ForceEmulatedVakos the Vako is deleted as an artikel through DeleteeArtikel,
            // which also runs that method's UArtikel suppression check.
            if (ShopSettings.ForceEmulatedVakos)
            {
                try
                {
                    DeleteeArtikel(vakoArtikel, onSuccess, onError);
                }
                catch (NotImplementedException)
                {
                    onSuccess("notImplemented");
                }
            }
            else
            {
                try
                {
                    DeleteVako(artikel, vakoArtikel, onSuccess, rawErrorList => { onError(HandleError("DeleteVako", rawErrorList)); });
                }
                catch (NotImplementedException)
                {
                    onSuccess("notImplemented");
                }
            }
        }

        /// <summary>
        /// Default DeleteVako deletes the Vako as an artikel under the same feature condition as
        /// AddVako, and otherwise reports success with an empty string.
        /// </summary>
        public virtual void DeleteVako(Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (Supports(Features.AddVakoArtikel) || Supports(Features.AddEmulatedVako) && ShopSettings.ForceEmulatedVakos)
            {
                try
                {
                    DeleteeArtikel(vakoArtikel, onSuccess, onError);
                }
                catch (NotImplementedException)
                {
                    onSuccess("notImplemented");
                }
            }
            else
            {
                onSuccess(string.Empty);
            }
        }
        #endregion Vako

        #region ArtikelBild
        /// <summary>
        /// Picture wrappers load the artikel's pictures and create upload tasks first, so the
        /// connector sees loaded image data and any upload task before it adds or sets the picture.
        /// </summary>
        public void AdddArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (!artikel.PicturesLoaded)
            {
                LoadAndSortPictures(artikel);
            }

            if (Supports(Features.PictureUploadFile))
            {
                CreateBilderUploadTasks(artikel);
            }

            try
            {
                AddArtikelBild(artikel, artikelBild, onSuccess, rawErrorList => { onError(HandleError("AddArtikelBild", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void AddArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        public void SettArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (!artikel.PicturesLoaded)
            {
                LoadAndSortPictures(artikel);
            }

            if (Supports(Features.PictureUploadFile))
            {
                CreateBilderUploadTasks(artikel);
            }

            try
            {
                SetArtikelBild(artikel, artikelBild, onSuccess, rawErrorList => { onError(HandleError("SetArtikelBild", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void SetArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        /// <summary>
        /// Deleting a picture does not load pictures first. An error list that says the picture or
        /// artikel cannot be found counts as success.
        /// </summary>
        public void DeleteeArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                DeleteArtikelBild(artikel, artikelBild, onSuccess, (rawErrorList) =>
                {
                    var errorList = HandleError("DeleteArtikelBild", rawErrorList);
                    var notOnlineErrorCodes = new List<int>
                    {
                        ItemError.Sonstiges.Kommunikation.ParameterHasInvalidValue.Code,
                        ItemError.Artikel.Bilder.PictureCouldntBeStored.Code,
                        ItemError.Artikel.Bilder.PictureCouldntBeLoadetFromUrl.Code,
                        ItemError.Artikel.Allgemeines.ArticleNotFound.Code,
                        ItemError.Artikel.Allgemeines.ShopIdIsInvalid.Code,
                        ItemError.Artikel.Allgemeines.ShopIdIsMissing.Code,
                        ItemError.Artikel.Allgemeines.ShopIdNotFound.Code,
                        ItemError.Artikel.Bilder.PictureNotFound.Code
                    };
                    // If any single mapped error has one of these codes, the whole result becomes
                    // onSuccess(null), even when other errors are in the list too.
                    if (errorList.Any(err => notOnlineErrorCodes.Contains(err.Code)))
                    {
                        onSuccess(null);
                        return;
                    }

                    onError(errorList);
                });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void DeleteArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }
        #endregion ArtikelBild

        #region VakoBild

        /// <summary>
        /// Unlike the ArtikelBild wrappers, the Vako picture wrappers load no pictures and create
        /// no upload tasks before calling the connector.
        /// </summary>
        public void AdddVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                AddVakoBild(artikel, vakoArtikel, artikelBild, onSuccess,
                    rawErrorList => { onError(HandleError("AddVakoBild", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void AddVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        public void SettVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                SetVakoBild(artikel, vakoArtikel, artikelBild, onSuccess,
                    rawErrorList => { onError(HandleError("SetVakoBild", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void SetVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        public void DeleteeVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                DeleteVakoBild(artikel, vakoArtikel, artikelBild, onSuccess,
                    rawErrorList => { onError(HandleError("DeleteVakoBild", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void DeleteVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }
        #endregion VakoBild

        #region Kategorie

        /// <summary>
        /// Guards category uploads so that one Kategorie is uploaded by one call at a time.
        /// Inactive categories are marked as deleted in UKategorie and reported as success without
        /// an upload. A category that is already in progress, uploaded, suppressed or in
        /// UKategorieList gets CategoryTryLaterAgain.
        /// </summary>
        public void AdddKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // The record is fetched or created outside the lock, so the status checks below read
            // the state from this moment.
            var dbKategorie = UKategorie.GetOrCreate(Unicorn, Shop, kategorie);
            var uploadKategorie = false;

            lock (KategorieListLocker)
            {
                if (!kategorie.Aktiv)
                {
                    UKategorie.Success(Unicorn, Shop, kategorie, ActionValue.Del);
                    onSuccess(null);
                    return;
                }

                // Example: a Kategorie with status Uploaded, or one whose WawiKatId another call
                // has already added to the list, fails this test and gets CategoryTryLaterAgain.
                if (dbKategorie.Status != StatusValue.InProgress &&
                    dbKategorie.Status != StatusValue.Uploaded &&
                    !UKategorie.IsSuppressed(Unicorn, Shop, kategorie) &&
                    UKategorieList.All(k => k.WawiKatId != dbKategorie.WawiKatId))
                {
                    // The category is marked InProgress and listed while the lock is still held,
                    // so a concurrent call for the same category sees it and backs off.
                    UKategorie.InProgress(Unicorn, Shop, kategorie);
                    UKategorieList.Add(dbKategorie);
                    uploadKategorie = true;
                }
            }

            if (uploadKategorie)
            {
                try
                {
                    AddddKategorie(kategorie, onSuccess, katErrors =>
                    {
                        try
                        {
                            // Only on error is the entry removed, so a retry becomes possible;
                            // after success it stays listed for the lifetime of this instance.
                            UKategorieList.Remove(dbKategorie);
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, Shop);
                        }
                        onError(katErrors);
                    });
                }
                catch (NotImplementedException)
                {
                    onSuccess("notImplemented");
                }
            }
            else
            {
                onError(ItemError.Kategorien.CategoryTryLaterAgain.ToList());
            }
        }

        /// <summary>
        /// Calls AddKategorie directly with mapped errors, without the inactive, status and list
        /// checks of AdddKategorie.
        /// </summary>
        public void AddddKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                AddKategorie(kategorie, onSuccess, rawErrorList => { onError(HandleError("AddKategorie", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void AddKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        public void SettKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                SetKategorie(kategorie, onSuccess, rawErrorList => { onError(HandleError("SetKategorie", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void SetKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        /// <summary>
        /// Default walk yields no categories, so PurgeKategorien deletes nothing unless a subclass
        /// overrides this.
        /// </summary>
        public virtual void GetKategorie(Action<Kategorie> onKategorie, bool reverse)
        {
        }

        public virtual Kategorie GetKategorie(Kategorie kategorie)
        {
            return null;
        }

        /// <summary>
        /// Suppressed categories are refused with CategoryWasSuppressed before the connector is
        /// called.
        /// </summary>
        public void DeleteeKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (UKategorie.IsSuppressed(Unicorn, Shop, kategorie))
            {
                onError(ItemError.Kategorien.CategoryWasSuppressed.ToList());
                return;
            }
            try
            {
                DeleteKategorie(kategorie, onSuccess, rawErrorList => { onError(HandleError("DeleteKategorie", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void DeleteKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        #endregion Kategorie

        #region KategorieLink
        public void AdddKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                AddKategorieLink(artikel, kategorie, onSuccess,
                    (rawErrorList) => { onError(HandleError("AddKategorieLink", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void AddKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        public void DeleteeKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                DeleteKategorieLink(artikel, kategorie, onSuccess,
                    (rawErrorList) => { onError(HandleError("DeleteKategorieLink", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void DeleteKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }
        #endregion KategorieLink

        #region Orders

        #region SettVersendet

        /// <summary>
        /// The order wrappers SettVersendet, SettBezahlt, SettFeedback, SettAuftragsbestätigung and
        /// SettReturned guard their callbacks like AdddArtikel and report MissingActionCall when
        /// the connector calls neither.
        /// </summary>
        public void SettVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            var actionCalled = false;
            var onInnerSuccess = new Action<VersandInfo>((s) =>
            {
                actionCalled = true;
                onSuccess(s);
            });
            var onInnerError = new Action<List<ItemError>>((e) =>
            {
                actionCalled = true;
                onError(e);
            });

            try
            {
                SetVersendet(info, onInnerSuccess, (rawErrorList) => { onInnerError(HandleError("SetVersendet", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                // A connector without SetVersendet reports success with a null VersandInfo.
                onInnerSuccess(null);
            }

            if (!actionCalled)
            {
                Log.Warning($"MissingActionCall from {nameof(SettVersendet)} for {info}", Shop);
                onError(ItemError.Sonstiges.MissingActionCall.ToList());
            }
        }

        public virtual void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
        }

        #endregion SettVersendet

        #region SettBezahlt

        public void SettBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            var actionCalled = false;
            var onInnerSuccess = new Action<string>((s) =>
            {
                actionCalled = true;
                onSuccess(s);
            });
            var onInnerError = new Action<List<ItemError>>((e) =>
            {
                actionCalled = true;
                onError(e);
            });

            try
            {
                SetBezahlt(info, onInnerSuccess, (rawErrorList) => { onInnerError(HandleError("SetBezahlt", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onInnerSuccess("notImplemented");
            }
            if (!actionCalled)
            {
                Log.Warning($"MissingActionCall from {nameof(SettBezahlt)} for {info}", Shop);
                onError(ItemError.Sonstiges.MissingActionCall.ToList());
            }
        }

        /// <summary>
        /// The default throws, so through SettBezahlt a connector without payment updates reports
        /// success with "notImplemented".
        /// </summary>
        public virtual void SetBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            throw new NotImplementedException();
        }

        #endregion SettBezahlt

        #region UploadInvoice

        /// <summary>
        /// UploaddInvoice and UploaddRefund have no callback tracking. The default UploadInvoice
        /// and UploadRefund throw, which the wrappers turn into success with "notImplemented".
        /// </summary>
        public void UploaddInvoice(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                UploadInvoice(info, onSuccess, (rawErrorList) => { onError(HandleError("UploadInvoice", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void UploadInvoice(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            throw new NotImplementedException();
        }

        #endregion UploadInvoice

        #region UploadRefund

        public void UploaddRefund(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                UploadRefund(info, onSuccess, (rawErrorList) => { onError(HandleError("UploadRefund", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void UploadRefund(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            throw new NotImplementedException();
        }

        #endregion UploadRefund

        #region GetStorno
        public virtual List<Storno> GetStorno(int days)
        {
            return new List<Storno>();
        }
        #endregion GetStorno

        #region SettStorno

        /// <summary>
        /// Runs SetStorno first; its result goes straight to onSuccess or onError. An automatic
        /// refund may follow, and its outcome is only logged and never reaches the caller's
        /// callbacks.
        /// </summary>
        public void SettStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError, bool autoRefund = true)
        {
            try
            {
                SetStorno(info, onSuccess, (rawErrorList) => { onError(HandleError("SetStorno", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
            // The refund is tried whether or not SetStorno succeeded. When SetRefund is not
            // implemented, SettRefund reports "notImplemented" as success, and that is logged as a
            // refund.
            if (autoRefund && Supports(Features.UploadRefund))
            {
                SettRefund(info, suc =>
                {
                    Log.Info($"automatically refundet order {info} on storno");
                }, err =>
                {
                    // Builds one line per refund error for the warning; an error whose ToString
                    // throws is left out, and a null list leaves the text empty.
                    var errorString = string.Empty;
                    if (err != null)
                    {
                        try
                        {
                            var sb = new System.Text.StringBuilder();
                            foreach (var itemError in err)
                            {
                                try
                                {
                                    sb.AppendLine(itemError.ToString());
                                }
                                catch (Exception)
                                {
                                    //ignored
                                }
                            }
                            errorString = sb.ToString();
                        }
                        catch (Exception)
                        {
                            //ignored
                        }
                    }
                    Log.Warning($"can't automatically refundet order {info} on storno{(errorString.HasContent() ? ", because:\r\n" + errorString : string.Empty)}");
                });
            }
        }

        public virtual void SetRefund(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            throw new NotImplementedException();
        }

        public void SettRefund(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                SetRefund(info, onSuccess, (rawErrorList) => { onError(HandleError("SetRefund", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onSuccess("notImplemented");
            }
        }

        public virtual void SetStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            throw new NotImplementedException();
        }

        #endregion SettStorno

        #region SettFeedback

        public void SettFeedback(Bestellung bestellung, string feedback, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            var actionCalled = false;
            var onInnerSuccess = new Action<string>((s) =>
            {
                actionCalled = true;
                onSuccess(s);
            });
            var onInnerError = new Action<List<ItemError>>((e) =>
            {
                actionCalled = true;
                onError(e);
            });

            try
            {
                SetFeedback(bestellung, feedback, onInnerSuccess, (rawErrorList) => { onInnerError(HandleError("SetFeedback", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onInnerSuccess("notImplemented");
            }

            if (!actionCalled)
            {
                Log.Warning($"MissingActionCall from {nameof(SettFeedback)} for {bestellung}", Shop);
                onError(ItemError.Sonstiges.MissingActionCall.ToList());
            }
        }

        /// <summary>
        /// Default feedback does nothing and reports success with null.
        /// </summary>
        public virtual void SetFeedback(Bestellung bestellung, string feedback, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            onSuccess(null);
        }
        #endregion SettFeedback

        #region SettAuftragsbestätigung

        /// <summary>
        /// Confirms an order once: it finds the stored UBestellung, skips the marketplace when the
        /// confirmation is already recorded, and otherwise calls SetAuftragsbestätigung.
        /// </summary>
        public void SettAuftragsbestätigung(BestellungsInfo info, Action<Bestellung> onSuccess, Action<List<ItemError>> onError)
        {
            var actionCalled = false;
            var onInnerSuccess = new Action<Bestellung>((s) =>
            {
                actionCalled = true;
                onSuccess(s);
            });
            var onInnerError = new Action<List<ItemError>>((e) =>
            {
                actionCalled = true;
                onError(e);
            });

            // Lookup order: Wawi id first, then shop id, then order number. The first match wins.
            var uBestellung = UBestellung.GetByWawiId(Unicorn, Shop, info.Bestellung) ??
                              UBestellung.GetByShopId(Unicorn, Shop, info.Bestellung) ??
                              UBestellung.GetByOrderNumber(Unicorn, Shop, info.Bestellung);
            if (uBestellung != null)
            {
                // An already confirmed order reports success with info.Bestellung without
                // contacting the marketplace, so repeated confirmations are not sent again.
                if (!uBestellung.OrderConfirmation)
                {
                    try
                    {
                        // Errors from the connector reach onError without HandleError mapping,
                        // unlike the other order wrappers.
                        SetAuftragsbestätigung(info, onInnerSuccess, onInnerError);
                    }
                    catch (NotImplementedException)
                    {
                        onInnerSuccess(info.Bestellung);
                    }
                }
                else
                {
                    onInnerSuccess(info.Bestellung);
                }
            }
            else
            {
                // No stored order under any of the three keys gives one ItemError with this
                // message.
                onInnerError(new ItemError("UBestellung not found", true).ToList());
            }

            if (!actionCalled)
            {
                Log.Warning($"MissingActionCall from {nameof(SettAuftragsbestätigung)} for {info}", Shop);
                onError(ItemError.Sonstiges.MissingActionCall.ToList());
            }
        }

        public virtual void SetAuftragsbestätigung(BestellungsInfo info, Action<Bestellung> onSuccess, Action<List<ItemError>> onError)
        {
        }

        #endregion SettAuftragsbestätigung

        #region SettInlogistics

        public virtual void SetInLogistics(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
        }
        #endregion SettInlogistics

        #region SettReturned

        /// <summary>
        /// A connector without SetReturned reports success with null; the default SetReturned
        /// always throws NotImplementedException.
        /// </summary>
        public void SettReturned(BestellRetourInfo bestellRetourInfo, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            var actionCalled = false;
            var onInnerSuccess = new Action<string>((s) =>
            {
                actionCalled = true;
                onSuccess(s);
            });
            var onInnerError = new Action<List<ItemError>>((e) =>
            {
                actionCalled = true;
                onError(e);
            });

            try
            {
                SetReturned(bestellRetourInfo, onInnerSuccess,
                    (rawErrorList) => { onInnerError(HandleError("SetReturned", rawErrorList)); });
            }
            catch (NotImplementedException)
            {
                onInnerSuccess(null);
            }

            if (!actionCalled)
            {
                Log.Warning($"MissingActionCall from {nameof(SettReturned)} for {bestellRetourInfo}", Shop);
                onError(ItemError.Sonstiges.MissingActionCall.ToList());
            }
        }

        public virtual void SetReturned(BestellRetourInfo bestellRetourInfo, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            throw new NotImplementedException();
        }
        #endregion SettReturned
        #endregion Orders

        /// <summary>
        /// Default treats the given category name or id as the portal id unchanged.
        /// </summary>
        public virtual string GetPortalIdFromKey(string categoryNameOrId)
        {
            return categoryNameOrId;
        }

        /// <summary>
        /// Asks the marketplace for the result of an upload it processes later (Features.AsyncUploadResult).
        /// Returns true when a result was there and onSuccess or onError has run, false while there is none;
        /// a connector without such uploads never has one.
        /// </summary>
        public virtual bool HandleAsyncResult(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            return false;
        }

        /// <summary>
        /// SettStorno that can hand a cancellation the marketplace does not implement on to the caller as
        /// NotImplementedException, instead of reporting it as done.
        /// </summary>
        public void SettStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError, bool throwNotImplementedException, bool autoRefund = true)
        {
            // The inner SettStorno returns before the exception is thrown, so any automatic refund
            // has already been tried. A SetStorno success whose value is the literal
            // "notImplemented" is also turned into the exception when the flag is set.
            var notImplemented = false;
            SettStorno(info, s =>
            {
                if (throwNotImplementedException && s == "notImplemented")
                    notImplemented = true;
                else
                    onSuccess(s);
            }, onError, autoRefund);
            if (notImplemented)
                throw new NotImplementedException();
        }

        #region DownloadInvoices

        /// <summary>
        /// Fetches the marketplace's invoices of a stored order; ids in alreadyImportedIds are left out.
        /// A connector that calls neither callback gives MissingActionCall.
        /// </summary>
        public void DownloaddInvoices(UBestellung bestellung, List<string> alreadyImportedIds, Action<List<Rechnung>> onSuccess, Action<List<ItemError>> onError)
        {
            // No NotImplementedException is caught here, so a connector that throws it passes it
            // on to the caller, unlike most other wrappers.
            var actionCalled = false;
            DownloadInvoices(bestellung, alreadyImportedIds, r =>
            {
                actionCalled = true;
                onSuccess(r);
            }, rawErrorList =>
            {
                actionCalled = true;
                onError(HandleError("DownloadInvoices", rawErrorList));
            });

            if (!actionCalled)
            {
                Log.Warning($"MissingActionCall from {nameof(DownloaddInvoices)} for {bestellung}", Shop);
                onError(ItemError.Sonstiges.MissingActionCall.ToList());
            }
        }

        public virtual void DownloadInvoices(UBestellung bestellung, List<string> alreadyImportedIds, Action<List<Rechnung>> onSuccess, Action<List<ItemError>> onError)
        {
        }

        #endregion DownloadInvoices

        /// <summary>The size range the marketplace takes for a picture file (any by default).</summary>
        public virtual PictureFileSize MaxPictureFileSize => PictureFileSize.Undefined;
    }
}
