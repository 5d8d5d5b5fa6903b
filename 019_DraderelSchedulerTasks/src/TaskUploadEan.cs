/*
 * Uploads product data to marketplaces, either for one chosen shop or for every shop returned by
 * UShop.GetShops. DoWork opens one Unicorn connection and loads the application settings and the
 * licence key once, then passes them with that connection to DoWorkShop for each shop. DoWorkShop
 * skips a shop when it is inactive, when article sync is off or when it is outside its time
 * windows. Otherwise it builds the shop's marketplace connector and a per-product preprocessor,
 * then hands both to the upload method for that connector type. Errors are logged per shop, so one
 * failing shop does not stop the rest.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Draderel.Addon;
using Draderel.Addon.Currency;
using Draderel.Addon.Translator;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Marketplace.CDiscount;
using Draderel.Marketplace.Hitmeister;
using Draderel.Marketplace.MetroMarkets;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Scheduler.Tasks
{
    public partial class TaskUploadEan : Task
    {
        //Members

        private const string CurrentTaskName = "TaskUploadEan";
        private static readonly Type CurrentTaskType = typeof(TaskUploadEan);

        /// <summary>
        /// Each marketplace has three constants: a normal limit, a slow limit one tenth of it, and
        /// a wait value.
        /// </summary>
        private const int RealCsvLimit = 350;
        private const int RealSlowCsvLimit = 35;
        private const int RealWaitTimeTillNextUpload = 12;

        private const int MetroCsvLimit = 350;
        private const int MetroSlowCsvLimit = 35;
        private const int MetroWaitTimeTillNextUpload = 24;

        private const int CdiscountCsvLimit = 350;
        private const int CdiscountSlowCsvLimit = 35;
        private const int CdiscountWaitTimeTillNextUpload = 12;

        /// <summary>
        /// DoWork invokes this with a null argument after every run in which ExplicitArticle is
        /// set, whether or not the upload succeeded.
        /// </summary>
        public Action<String> OnUploadedExplicitArticle;

        /// <summary>
        /// The setter is public and the getter private, so callers can choose a shop but cannot
        /// read it back. When set, DoWork processes only that shop.
        /// </summary>
        public long? ExplicitUShopId { private get; set; }

        /// <summary>
        /// DoWork only checks this for null, to decide whether to fire OnUploadedExplicitArticle.
        /// </summary>
        public UArtikel ExplicitArticle { private get; set; }

        //Methods

        public TaskUploadEan()
        {
            TaskIdentifierName = CurrentTaskName;
        }

        private void SetJob(DatabaseConnector unicorn, UShop shop, string job)
        {
            try
            {
                // Uses the same type, name and -1 key that DeleteJob passes to UTask.Delete, so
                // both work on the same task row. A save failure is only logged, so the upload
                // goes on without a recorded job.
                UTask.SetJob(unicorn, shop, CurrentTaskType, CurrentTaskName, -1, lastExecutor, job);
            }
            catch (Exception e)
            {
                Log.Warning("Could not save task job {0} to database", job);
                Log.Warning(e);
            }
        }

        public override void DeleteJob()
        {
            try
            {
                Log.Warning("TaskUploadEan.DeleteJob wurde aufgerufen, obwohl Bodo meint das passiert nie.");
                using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
                {
                    // A fresh, empty UShop is passed here rather than a real shop.
                    UTask.Delete(unicorn, new UShop(), CurrentTaskType, CurrentTaskName, -1);
                }
            }
            catch (Exception e)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(e);
            }
        }

        protected override int DoWork()
        {
            // Logs method entry inside DoCatched, so a logging failure is caught there and cannot
            // stop the run.
            ExceptionUtils.DoCatched(() =>
            {
                Log.Method();

                return;
            }, true, Log.LogLevel.Error);

            try
            {
                using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
                {
                    var appSettings = ApplicationSettings.Load(unicorn);

                    //Hole Lizenz-Schlüssel
                    var licenceKey = "";
                    // The licence key comes from a separate licence database, and that connection
                    // is closed before any shop work starts.
                    using (DatabaseConnector licence = new DatabaseConnector(new LicenceLogin()))
                    {
                        licenceKey = Lic.GetLicence(licence);
                    }
                    if (this.ExplicitUShopId.HasValue)
                    {
                        var uShop = UShop.GetShop(unicorn, this.ExplicitUShopId.Value);
                        DoWorkShop(unicorn, uShop, appSettings, licenceKey);
                    }
                    else
                    {
                        // All shops share the one Unicorn connection and the settings loaded
                        // above.
                        foreach (var uShop in UShop.GetShops(unicorn, false))
                        {
                            DoWorkShop(unicorn, uShop, appSettings, licenceKey);
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
            }
            catch (ThreadAbortException)
            {
                // Cancels the thread abort so the method can still run the callback below and
                // return normally.
                Thread.ResetAbort();
            }
            catch (Exception e)
            {
                Log.Error("Outer error during product data creation");
                Log.Error(e);
            }

            if (this.ExplicitArticle != null)
            {
                // Runs after all exceptions have been caught above, so it fires even when the
                // upload failed.
                OnUploadedExplicitArticle.Invoke(null);
            }

            // Always returns 0, whatever happened during the run.
            return 0;
        }

        public override void OnCreate()
        {
            Log.Verbose($"{nameof(TaskUploadEan)}.{nameof(OnCreate)}()");
        }

        public override void OnDestroy()
        {
            Log.Verbose($"{nameof(TaskUploadEan)}.{nameof(OnDestroy)}()");
        }

        private void DoWorkShop(DatabaseConnector unicorn, UShop uShop, ApplicationSettings appSettings, string licenceKey)
        {
            MarketplaceConnector marketplaceConnector;

            // Settings are loaded again for each shop, so each shop's own flags and time windows
            // apply.
            var shopSettings = ShopSettings.Load(unicorn, uShop);

            if (!shopSettings.ShopAktiv)
                return;

            if (!shopSettings.SyncArtikel)
                return;

            // Skips the shop when the current time falls outside its LazyTimeSpans.
            if (!TimeUtils.IsInRange(shopSettings.LazyTimeSpans))
            {
                Log.ReleaseVerbose($"{nameof(TaskUploadEan)} was suppressed for shop {uShop.Name}, because of runtime settings");
                return;
            }

            try
            {
                // A new connector is created and initialised for each shop. A connector without
                // the Artikel feature ends the work for that shop.
                marketplaceConnector = MarketplaceConnectors.Create(uShop);
                marketplaceConnector.OnCreate();
                if (!marketplaceConnector.Supports(Features.Artikel))
                    return;

                // Runs once per product before upload: adds the connector's languages and
                // currencies to the product's lists without duplicates, then translates and
                // converts. Any exception here is logged and not rethrown, so a failed translation
                // or conversion leaves the product half-prepared and it is still uploaded.
                Action<Artikel> articlePreprocessor = artikel =>
                {
                    try
                    {
                        //Set supported languages
                        foreach (var allowedLanguage in marketplaceConnector.AllowedLanguages)
                        {
                            if (!artikel.SupportedLanguages.Contains(allowedLanguage))
                                artikel.SupportedLanguages.Add(allowedLanguage);
                        }
                        foreach (var allowedWaehrung in marketplaceConnector.SupportedWaehrungen)
                        {
                            if (!artikel.SupportedWaehrungen.Contains(allowedWaehrung))
                                artikel.SupportedWaehrungen.Add(allowedWaehrung);
                        }

                        //Translate Texts
                        if (artikel.SupportedLanguages.Count > 0 && shopSettings.DeepLAutomaticActive)
                        {
                            // Each translation and each conversion opens its own Wawi connection
                            // for every product.
                            using (DatabaseConnector wawi =
                                new DatabaseConnector(shopSettings.JtlAccess))
                            {
                                var translator = new DeepL(uShop, shopSettings);
                                translator.Apply(wawi, unicorn, artikel);
                            }
                        }

                        //Convert Preise
                        if (artikel.SupportedWaehrungen.Count > 0)
                        {
                            using (DatabaseConnector wawi = new DatabaseConnector(shopSettings.JtlAccess))
                            {
                                var waehrung = Waehrung.Unknown;
                                // With no default currency in Wawi, waehrung stays Unknown.
                                // Conversion then runs unless the product's first currency is
                                // Unknown too.
                                var defaultWaehrung = TWaehrung.GetDefault(wawi);
                                if (defaultWaehrung != null)
                                    waehrung =
                                        WaehrungsUtil.MapFromIso(defaultWaehrung.EAMapping);
                                // Only the first supported currency is compared. For example, a
                                // Wawi default of EUR with EUR first skips conversion, while any
                                // other first currency triggers it. The Count > 0 check above
                                // keeps the [0] index valid.
                                if (waehrung != artikel.SupportedWaehrungen[0])
                                {
                                    var converter =
                                        new Converter(uShop, shopSettings);
                                    converter.Apply(wawi, unicorn, artikel);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error("Error during product translation or price conversion");
                        Log.Error(e);
                    }
                };

                // A connector of any other type matches no case, so nothing is uploaded for that
                // shop.
                switch (marketplaceConnector)
                {
                    case MetroMarketsConnector metroMarketsConnector:
                        UploadMetroProductData(unicorn, uShop, appSettings, licenceKey, shopSettings,
                            metroMarketsConnector, articlePreprocessor);
                        break;

                    case HitmeisterConnector hitmeisterConnector:
                        UploadRealProductData(unicorn, uShop, appSettings, licenceKey, shopSettings,
                            hitmeisterConnector, articlePreprocessor);
                        break;

                    case CdiscountConnector cdiscountConnector:
                        // Unlike the other two marketplaces, Cdiscount gets no
                        // articlePreprocessor.
                        UploadCdiscountProductData(unicorn, uShop, appSettings, licenceKey, shopSettings,
                            cdiscountConnector);
                        break;
                }
            }
            catch (ArgumentException)
            {
                // ignored
            }
            catch (Exception e)
            {
                // This is logged and not rethrown, so the shop loop in DoWork continues.
                Log.Error("Inner error during product data creation");
                Log.Error(e);
            }
        }
    }
}
