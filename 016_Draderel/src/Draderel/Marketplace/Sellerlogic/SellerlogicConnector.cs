/*
 * Publishes articles and their variations to a Sellerlogic CSV feed, held by a feed service that
 * FeedUploadTask reaches using the licence key and shop id. OnCreate loads the settings and, if
 * needed, registers the feed name and sends the column header. Sending the header purges the feed
 * and, once it is accepted, reschedules articles for modification. Adds and updates render one row
 * per item with a static DotLiquid renderer and store it under the item's WawiId, while deletes
 * remove that entry. When the service reports a missing feed name or header, the stored state is
 * reset and registration is repeated before the item error is returned. Order, payment and
 * credential operations report success or return empty results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Exceptions.Web;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Marketplace.Sellerlogic.Models;
using Draderel.Utils;

namespace Draderel.Marketplace.Sellerlogic
{
    public class SellerlogicConnector : MarketplaceConnector
    {
        private SellerlogicShopSettings _sellerlogicShopSettings;
        /// <summary>
        /// Doubles as a first-run marker: OnCreate loads it and sets _feedName only while it is
        /// still null.
        /// </summary>
        private SellerlogicAccess _access;
        /// <summary>
        /// Default feed file name, used for registration and as the fallback in GetFeedUrl.
        /// </summary>
        private const string FeedName = "sellerlogic.csv";
        /// <summary>
        /// Sent by SetFeedName and filled only in OnCreate, so it is null until OnCreate has run
        /// once.
        /// </summary>
        private string _feedName;

        /// <summary>
        /// One renderer shared by all connector instances. SetHeader uploads its Header, and
        /// OnCreate compares its HeaderHash with the stored ShopSettings.HeaderHash to decide
        /// whether the header must be resent.
        /// </summary>
        private static readonly DotLiquid DotLiquid = new DotLiquid(
            SellerlogicArtikel.LiquidPattern,
            SellerlogicArtikel.LiquidHeader
        );

        public SellerlogicConnector(UShop shop)
            : base(shop, "Sellerlogic", Features.IArtikelBase, Features.ScArtikel)
        {
            // The lists are cleared before adding, so nothing set by the base constructor remains:
            // no payment method, only euro and only German.
            SupportedZahlungsarten.Clear();
            SupportedWaehrungen.Clear();
            SupportedLanguages.Clear();

            SupportedWaehrungen.Add(Waehrung.EURO);
            SupportedLanguages.Add(Sprache.Deutsch);

            // These options are set on the static renderer by every constructor call, so all
            // instances share them and they apply to every row rendered afterwards.
            DotLiquid.EscapeStrings = true;            
            DotLiquid.ConvertNewLineToHtml = true;
        }

        /// <summary>
        /// Settings and access must be loaded before SetFeedName and SetHeader, which use _feedName
        /// and ShopSettings. With FeedNameUploaded true and an unchanged hash, no request is made.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();

            try
            {
                _sellerlogicShopSettings = ShopSettings.To<SellerlogicShopSettings>();
            }
            catch (Exception e)
            {
                // A failure to read the shop-specific settings is only logged, and startup
                // continues.
                Log.Warning(e);
            }

            if (_access == null)
            {
                _access = ShopSettings.Access.To<SellerlogicAccess>();
                _feedName = FeedName;
            }

            try
            {
                if (!ShopSettings.FeedNameUploaded)
                    SetFeedName();

                // A differing hash triggers the purge and header upload. That includes the marker
                // string written after a missing-header error.
                if (!ShopSettings.HeaderHash.Equals(DotLiquid.HeaderHash))
                    SetHeader();
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }
        }

        /// <summary>
        /// Registers _feedName with the feed service. Only on success is FeedNameUploaded set and
        /// saved, so a failed attempt, which is only logged, is retried on the next OnCreate or
        /// after a FeedNameMissingException.
        /// </summary>
        private void SetFeedName()
        {
            try
            {
                FeedUploadTask.Sync(FeedAction.SetFeedName, _feedName, LicenceKey, Shop.Id, success =>
                {
                    // The flag is set in memory before the save, so this instance treats the name
                    // as uploaded whatever the save's outcome.
                    ShopSettings.FeedNameUploaded = true;                    
                    ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(SellerlogicConnector), Shop, ShopSettings); });
                }, Log.Warning);
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }
        }

        /// <summary>
        /// Replaces the feed header in three dependent steps: purge, send the renderer's header,
        /// then reschedule. Each step runs only if the step before reported success. The flags are
        /// read right after each Sync call returns, so the code relies on the callbacks having run
        /// by then. If the purge or the upload fails, HeaderHash stays unchanged and the next
        /// OnCreate tries again.
        /// </summary>
        private void SetHeader()
        {
            try
            {
                var purgeSuccessed = false;
                FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id,
                    success => { purgeSuccessed = true; }, Log.Warning);

                if (purgeSuccessed)
                {
                    var newHeaderSuccessed = false;
                    FeedUploadTask.Sync(FeedAction.SetHeader, DotLiquid.Header, LicenceKey,
                    Shop.Id,
                    success =>
                    {
                        newHeaderSuccessed = true;
                        ShopSettings.HeaderHash = DotLiquid.HeaderHash;
                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(Unicorn, nameof(SellerlogicConnector), Shop, ShopSettings));
                    }, Log.Warning);

                    // After the purge, articles are rescheduled as modifications with the reason
                    // HeaderHasChanged, so they are uploaded again under the new header.
                    if (newHeaderSuccessed)
                        ExceptionUtils.DoCatched(() =>
                            UArtikel.ReSchedule(Unicorn, Shop, ActionValue.Mod,
                                "HeaderHasChanged"));
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }
        }

        public override void Purge()
        {
            FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id, success =>
            {
                Log.Info($"Purge successed for shop {Shop}");
            }, Log.Warning);            
        }

        /// <summary>
        /// Builds the URL from the licence key, the shop id and the given name, and falls back to
        /// sellerlogic.csv only when feedName is null.
        /// </summary>
        public override string GetFeedUrl(bool force = false, string feedName = null)
        {
            return FeedUploadTask.BuildFeedUrl(LicenceKey, Shop.Id, feedName ?? FeedName);
        }

        /// <summary>
        /// Adds and updates for articles and variations all share one path, because AddEditFile is
        /// used for both.
        /// </summary>
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Adding artikel {0}", artikel);
            AddSetArtikelOrVako(artikel, onSuccess, onError);
        }

        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Updating artikel {0}", artikel);
            AddSetArtikelOrVako(artikel, onSuccess, onError);
        }

        public override void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Adding vako {0}::{1}", artikel, vako);
            // The VakoArtikel itself is rendered, so both the row and its feed key come from the
            // variation's own WawiId, not the parent's.
            AddSetArtikelOrVako(vako, onSuccess, onError);
        }

        public override void SetVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Updating vako {0}::{1}", artikel, vako);
            AddSetArtikelOrVako(vako, onSuccess, onError);
        }

        /// <summary>
        /// Converts the item to a row, uploads it, and reports either the new ShopId or one item
        /// error. A conversion exception is logged and reported through onError instead of
        /// propagating.
        /// </summary>
        private void AddSetArtikelOrVako(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            SellerlogicArtikel sbArtikel = null;
            try
            {                
                sbArtikel = new SellerlogicArtikel(artikel);
            } catch(Exception e)
            {
                Log.Warning(e, Shop);
            }

            if (sbArtikel == null)
            {
                onError(new ItemError("Could not convert Artikel to SellerlogicArtikel", true).ToList());
                return;
            }

            // The rendered line is stored under WawiId as a string, so WawiId 4711 becomes entry
            // "4711", the same key the delete methods use.
            FeedUploadTask.Sync(FeedAction.AddEditFile,
                DotLiquid.Render(sbArtikel), artikel.WawiId.ToString(),
                LicenceKey, Shop.Id,
                successUrl =>
                {
                    // ShopId is set to that same string before onSuccess is called, so later
                    // deletes refer to the entry under which the row is stored.
                    artikel.ShopId = artikel.WawiId.ToString();
                    onSuccess(artikel.ShopId);
                }, error =>
                {
                    if (error is FeedNameMissingException)
                    {
                        // The flag is reset and saved before re-registering, so the next OnCreate
                        // still retries if SetFeedName fails again now. The item itself is not
                        // resent here.
                        ShopSettings.FeedNameUploaded = false;
                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(SellerlogicConnector), Shop, ShopSettings); });
                        SetFeedName();
                    }

                    if (error is HeaderNameMissingException)
                    {
                        // Overwriting the stored hash makes OnCreate's comparison fail, so the
                        // header is resent on the next start even if SetHeader fails now.
                        ShopSettings.HeaderHash = "header is missing";
                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(SellerlogicConnector), Shop, ShopSettings); });
                        SetHeader();
                    }

                    // Reached for every error, repaired or not, so the caller always gets one item
                    // error carrying the full message.
                    onError(new ItemError(error.FullMessage(), true).ToList());
                });
        }

        /// <summary>
        /// Removes the entry keyed by the article's WawiId. onSuccess receives the stored ShopId,
        /// and missing feed-name or header errors are repaired as they are for uploads.
        /// </summary>
        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Deleting artikel {0}", artikel);

            FeedUploadTask.Sync(FeedAction.DeleteFile, artikel.WawiId.ToString(),
                LicenceKey, Shop.Id,
                success =>
                {
                    onSuccess(artikel.ShopId);
                }, error =>
                {
                    if (error is FeedNameMissingException)
                    {
                        ShopSettings.FeedNameUploaded = false;
                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(SellerlogicConnector), Shop, ShopSettings); });
                        SetFeedName();
                    }

                    if (error is HeaderNameMissingException)
                    {
                        ShopSettings.HeaderHash = "header is missing";
                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(SellerlogicConnector), Shop, ShopSettings); });
                        SetHeader();
                    }

                    onError(new ItemError(error.FullMessage(), true).ToList());
                });
        }

        /// <summary>
        /// Same as DeleteArtikel but keyed by the variation's WawiId; artikel is only used for
        /// logging.
        /// </summary>
        public override void DeleteVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Deleting vako {0}::{1}", artikel, vako);

            FeedUploadTask.Sync(FeedAction.DeleteFile, vako.WawiId.ToString(),
                LicenceKey, Shop.Id,
                success =>
                {
                    onSuccess(vako.ShopId);
                }, error =>
                {
                    if (error is FeedNameMissingException)
                    {
                        ShopSettings.FeedNameUploaded = false;
                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(SellerlogicConnector), Shop, ShopSettings); });
                        SetFeedName();
                    }

                    if (error is HeaderNameMissingException)
                    {
                        ShopSettings.HeaderHash = "header is missing";
                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(SellerlogicConnector), Shop, ShopSettings); });
                        SetHeader();
                    }

                    onError(new ItemError(error.FullMessage(), true).ToList());
                });
        }

        /// <summary>
        /// No orders are read from this marketplace; each read returns a new empty list.
        /// </summary>
        public override List<Bestellung> Bestellungen => new List<Bestellung>();

        /// <summary>
        /// Shipping, payment and cancellation updates send nothing and each reports success at once
        /// with a null result.
        /// </summary>
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            onSuccess(null);
        }

        public override void SetBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            onSuccess(null);
        }

        public override void SetStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            onSuccess(null);
        }
        
        /// <summary>
        /// Return empty lists, so no base, article or category fields are reported.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>();
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>();
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }

        /// <summary>
        /// Both overloads return true for any input.
        /// </summary>
        public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
        {
            return true;
        }

        public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
        {
            return true;
        }

        public override List<MarketplaceAttribute> GetAttributes(string categoryId = null)
        {
            return SellerlogicAttributes.MarketplaceAttributes;
        }
    }
}
