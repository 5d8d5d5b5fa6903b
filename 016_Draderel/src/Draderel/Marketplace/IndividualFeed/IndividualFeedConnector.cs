/*
 * Publishes articles and variants as rows of a per-shop CSV feed handled through FeedUploadTask,
 * and takes no orders. OnCreate runs first: it builds the header from the shop's custom attribute
 * names and keeps the accepted names in _customAttributes for IndividualFeedArtikel. It also sets
 * up the DotLiquid renderer that turns an IndividualFeedArtikel into one row. It then uploads the
 * feed name and header when the saved settings show they are missing or changed. Add, update and
 * delete all address one feed file per WawiId, and their error handlers re-send the feed name or
 * header when the service reports those missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Exceptions.Web;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;

using Draderel.Common.Enums;

namespace Draderel.Marketplace.IndividualFeed
{
    public class IndividualFeedConnector : MarketplaceConnector
    {
        /// <summary>
        /// Typed view of ShopSettings, set in OnCreate. The header and article methods read it, so
        /// OnCreate must run before them.
        /// </summary>
        private IndividualFeedShopSettings _shopSettings;
        private DotLiquid DotLiquid;
        private const string FeedName = "individualFeed.csv";
        private string _feedName;
        /// <summary>
        /// Column names accepted by OnCreate, in header order and without duplicates.
        /// IndividualFeedArtikel looks up article attributes only for names in this list.
        /// </summary>
        private List<string> _customAttributes = new List<string>();

        /// <summary>
        /// The feature list declares what the base connector may call here. The body then allows no
        /// payment methods, euro as the only currency and German as the only language.
        /// </summary>
        public IndividualFeedConnector(UShop shop) : base(shop, "IndividualFeed",
            Features.ShopArtikelShipment,
            Features.ShopArtikelLagerbestand,
            Features.ShopArtikelActivation,
            Features.ShopArtikelCustomVersandkosten,
            Features.ShopArtikelWeight,
            Features.ShopLieferadressatAktualisiereBezahlung,
            Features.ShopLieferadressatAktualisiereVersand,
            Features.ShopArtikelSupportsDeletion,
            Features.ShopArtikelSupportsCrossSellings
        ) {
            this.SupportedZahlungsarten.Clear();

            this.SupportedWaehrungen.Clear();
            this.SupportedWaehrungen.Add(Waehrung.EURO);

            this.SupportedLanguages.Clear();
            this.SupportedLanguages.Add(Sprache.Deutsch);
        }


        #region Creds

        #endregion

        #region Connector

        public override void OnCreate()
        {
            base.OnCreate();

            _shopSettings = ShopSettings.To<IndividualFeedShopSettings>();

            var csvHeader = "";
            
            var customHeader = "{{CustomAttributes}}";
            List<string> headers = new List<string>();
            try
            {
                // The leading ';' only makes the string non-empty. Splitting with
                // RemoveEmptyEntries yields an empty list, and the later Trim removes the ';'
                // again. So names 'Farbe' and 'Größe' give ';farbe;größe;' and then the header
                // 'farbe;größe'.
                if (_shopSettings.CustomAttributes.Count > 0)
                    csvHeader += ";";

                headers = csvHeader.Split(new[] {Helper.IndividualFeedArtikel.LiquidSeparator}, StringSplitOptions.RemoveEmptyEntries).ToList();

                foreach (var attribut in _shopSettings.CustomAttributes)
                {
                    try
                    {
                        var replaced = Helper.IndividualFeedArtikel.GetHeaderName(attribut);

                        // A name whose cleaned form was already added is skipped, so 'Farbe' and
                        // 'farbe' give a single column.
                        if (replaced.HasContent() && !headers.Contains(replaced))
                        {
                            _customAttributes.Add(replaced);
                            csvHeader += replaced + Helper.IndividualFeedArtikel.LiquidSeparator;
                            headers.Add(replaced);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, Shop);
                    }
                }

                if (csvHeader.HasContent())
                    csvHeader = csvHeader.Trim(Helper.IndividualFeedArtikel.LiquidSeparator);
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            var pattern = $"{customHeader}";


            // The row pattern renders only CustomAttributes. The header passed here supplies
            // DotLiquid.Header and HeaderHash, which SetHeader and the check below use.
            DotLiquid = new DotLiquid(pattern, csvHeader, null)
            {
                EscapeStrings = true,
                ConvertNewLineToHtml = true
            };

            // CustomAttributes is already quoted and quote-doubled cell by cell, so escaping it
            // again would change the row.
            DotLiquid.AddNotEscapeableProperty(nameof(Helper.IndividualFeedArtikel.CustomAttributes));

            _feedName = FeedName;

            try
            {
                //upload feed plugin if not uploaded
                if (!ShopSettings.FeedNameUploaded)
                {
                    SetFeedName();
                }
                //upload new header when it is not already uploaded
                if (!ShopSettings.HeaderHash.Equals(DotLiquid.HeaderHash))
                {
                    SetHeader();
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }
        }

        /// <summary>
        /// The flag is set and the settings saved only in the success callback. A failed upload
        /// therefore leaves FeedNameUploaded false, and the next OnCreate tries again.
        /// </summary>
        private void SetFeedName()
        {
            try
            {
                FeedUploadTask.Sync(FeedAction.SetFeedName, _feedName.WithFallback(FeedName), LicenceKey, Shop.Id, success =>
                {
                    ShopSettings.FeedNameUploaded = true;
                    ExceptionUtils.DoCatched(() =>
                    {
                        SettingsConnector.SaveSettings(Unicorn, nameof(IndividualFeedConnector), Shop, ShopSettings);
                    });
                }, Log.Warning);
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }
        }

        /// <summary>
        /// Changing columns purges the feed first, then sends the new header. On success the
        /// articles are rescheduled as modifications, so their rows are rendered again.
        /// NoHeaderChange blocks all of this.
        /// </summary>
        private void SetHeader()
        {
            try
            {
                if (_shopSettings.NoHeaderChange)
                {
                    Log.Info("Header darf nicht verändert werden laut ShopSettings");
                    return;
                }
                bool purgeSuccessed = false;
                FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id, success =>
                {
                    purgeSuccessed = true;
                }, Log.Warning);

                // The flag is read right after Sync returns, so the header is sent only if the
                // purge's success callback has already run. A failed purge leaves the old hash
                // saved, so OnCreate tries again later.
                if (purgeSuccessed)
                {
                    var newHeaderSuccessed = false;
                    FeedUploadTask.Sync(FeedAction.SetHeader, DotLiquid.Header, LicenceKey, Shop.Id, success =>
                    {
                        newHeaderSuccessed = true;
                        // The hash is saved only after the header upload succeeded.
                        ShopSettings.HeaderHash = DotLiquid.HeaderHash;
                        ExceptionUtils.DoCatched(() =>
                        {
                            SettingsConnector.SaveSettings(Unicorn, nameof(IndividualFeedConnector), Shop, ShopSettings);
                        });
                    }, Log.Warning);

                    if (newHeaderSuccessed)
                    {
                        ExceptionUtils.DoCatched(() => { UArtikel.ReSchedule(Unicorn, Shop, ActionValue.Mod, "HeaderHasChanged"); });
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }
        }

        #endregion

        #region Artikel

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

        #endregion

        #region VakoArtikel

        public override void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Adding vako {0}::{1}", artikel, vako);
            AddSetArtikelOrVako(vako, onSuccess, onError);
        }

        public override void SetVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Updating vako {0}::{1}", artikel, vako);
            AddSetArtikelOrVako(vako, onSuccess, onError);
        }

        #endregion

        #region private

        /// <summary>
        /// Shared by add and update for both articles and variants, since the row for an item is
        /// written as a whole. It runs the checks, uploads missing images, renders the row and
        /// writes it under the item's WawiId.
        /// </summary>
        private void AddSetArtikelOrVako(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (artikel.IsVakoParent)
            {
                onError(ItemError.Artikel.Varianten.VariantParentNotAllowed.ToList());
                return;
            }

            // With ShopInsteadOfTrigger set to, say, 7, an article is rejected unless one of its
            // shop links has WawiId 7. An article with no shop links is rejected too.
            if (ShopSettings.ShopInsteadOfTrigger > 0 && artikel.Shops.All(artikelshop => artikelshop.WawiId != ShopSettings.ShopInsteadOfTrigger))
            {
                onError(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.ToList());
                return;
            }

            ExceptionUtils.DoCatched(() => UArtikel.CheckAlreadyUploadedImages(Unicorn, Shop, artikel));

            var uploaded = false;
            // Takes at most the first five pictures that have a WawiId, and uploads only those
            // still without a URL. Image data is loaded on demand, and pictures that still have
            // none are skipped.
            foreach (var pic in artikel.ArtikelBilder.Where(b => b.WawiId > 0).Take(5))
                if (!pic.Url.HasContent())
                {
                    if (pic.Image == null)
                        Draderel.Wawi.JTL.NewTable.TArtikelBildContent.LoadImageData(Wawi, Shop, pic, pic.ArtikelWawiId);

                    if (pic.Image == null)
                        continue;

                    new ArtikelBildUploadTask(pic, LicenceKey).OnCreate(); //uploaded sync
                    uploaded = true;
                }

            // The image check runs a second time only when something was uploaded.
            if (uploaded)
                ExceptionUtils.DoCatched(() => UArtikel.CheckAlreadyUploadedImages(Unicorn, Shop, artikel));
            
            Helper.IndividualFeedArtikel block = null;
            try
            {
                block = new Helper.IndividualFeedArtikel(artikel, Unicorn, Shop, ShopSettings, this.MarketplaceSettings, _shopSettings, this._customAttributes);
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }
            // block stays null only when the constructor throws past its own handlers.
            if (block == null)
            {
                onError(new ItemError("Could not convert Artikel to individualFeedArtikel").ToList());
                return;
            }
            
            // The rendered row is uploaded as the file keyed by the article's WawiId, so adding
            // and updating replace the same file. On success that WawiId also becomes the ShopId.
            FeedUploadTask.Sync(FeedAction.AddEditFile, DotLiquid.Render(block), artikel.WawiId.ToString(), LicenceKey, Shop.Id,
                successUrl =>
                {
                    artikel.ShopId = artikel.WawiId.ToString();
                    onSuccess(artikel.ShopId);
                },
                error =>
                {
                    // The service lost the feed name. The flag is cleared and saved so that a
                    // restart retries too, and the name is sent again at once.
                    if (error is FeedNameMissingException)
                    {
                        ShopSettings.FeedNameUploaded = false;

                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(IndividualFeedConnector), Shop, ShopSettings); });

                        SetFeedName();
                    }

                    if (error is HeaderNameMissingException)
                    {
                        // The saved hash is replaced with a marker text and saved. SetHeader then
                        // stores the real hash again if it succeeds.
                        ShopSettings.HeaderHash = "header is missing";

                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(IndividualFeedConnector), Shop, ShopSettings); });

                        SetHeader();
                    }

                    // The item is reported as failed even after a repair attempt above.
                    onError(new ItemError(error.FullMessage()).ToList());
                });
        }

        /// <summary>
        /// Collects every failing check instead of stopping at the first. A null article gives an
        /// empty list, and an exception is logged and returns the checks found so far.
        /// </summary>
        private List<ItemError> CheckArtikelPricing(Artikel artikel)
        {
            var result = new List<ItemError>();
            if (artikel == null)
                return result;
            try
            {
                if (ShopSettings.ShopInsteadOfTrigger > 0 && artikel.Shops.TrueForAll(s => s.WawiId != ShopSettings.ShopInsteadOfTrigger))
                {
                    result.Add(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop);
                }

                if (artikel.Unverkaeuflich)
                {
                    result.Add(ItemError.Artikel.Allgemeines.ArticleNotSellable);
                }

                if (!artikel.HasPrice)
                {
                    result.Add(ItemError.Artikel.Allgemeines.ArticleHasNoPrice);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }
            return result;
        }

        #endregion

        #region Delete
        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Deleting artikel {0}", artikel);
            // Deletes the feed file keyed by the article's WawiId, the same key the upload used.
            // The success callback reports the stored ShopId.
            FeedUploadTask.Sync(FeedAction.DeleteFile, artikel.WawiId.ToString(), LicenceKey, Shop.Id,
                success =>
                {
                    onSuccess.Invoke(artikel.ShopId);
                },
                error =>
                {
                    if (error is FeedNameMissingException)
                    {
                        ShopSettings.FeedNameUploaded = false;

                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(IndividualFeedConnector), Shop, ShopSettings); });

                        SetFeedName();
                    }

                    if (error is HeaderNameMissingException)
                    {
                        ShopSettings.HeaderHash = "header is missing";

                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(IndividualFeedConnector), Shop, ShopSettings); });

                        SetHeader();
                    }

                    onError(new ItemError(error.FullMessage()).ToList());
                });
        }
        public override void DeleteVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Deleting vako {0}::{1}", artikel, vako);
            // Variants are deleted by their own WawiId, the key under which AddVako uploads them.
            FeedUploadTask.Sync(FeedAction.DeleteFile, vako.WawiId.ToString(), LicenceKey, Shop.Id,
                success =>
                {
                    onSuccess.Invoke(vako.ShopId);
                },
                error =>
                {
                    if (error is FeedNameMissingException)
                    {
                        ShopSettings.FeedNameUploaded = false;

                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(IndividualFeedConnector), Shop, ShopSettings); });

                        SetFeedName();
                    }

                    if (error is HeaderNameMissingException)
                    {
                        ShopSettings.HeaderHash = "header is missing";

                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(Unicorn, nameof(IndividualFeedConnector), Shop, ShopSettings); });

                        SetHeader();
                    }

                    onError(new ItemError(error.FullMessage()).ToList());
                });
        }
        #endregion

        #region Bestellungen

        /// <summary>
        /// The feed takes no orders, so this list is always empty.
        /// </summary>
        public override List<Bestellung> Bestellungen => new List<Bestellung>() { };

        #endregion

        #region Misc

        /// <summary>
        /// force is not used. A null feedName falls back to the FeedName constant.
        /// </summary>
        public override string GetFeedUrl(bool force = false, string feedName = null)
        {
            // Always force to regenerate the link to build in the new feedName
            return FeedUploadTask.BuildFeedUrl(LicenceKey, Shop.Id, feedName ?? FeedName);
        }

        public override void Purge()
        {
            // Only logs the outcome; it does not change FeedNameUploaded or HeaderHash.
            FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id, success =>
            {
                Log.Info($"Purge successed for shop {Shop}");
            }, Log.Warning);
        }

        /// <summary>
        /// No credentials are checked for this connector; both overloads accept any input.
        /// </summary>
        public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
        {
            return true;
        }

        public override bool ValidateCredentials(dynamic param1, dynamic param2 = null, dynamic param3 = null, dynamic param4 = null)
        {
            return true;
        }

        /// <summary>
        /// No field assertions are declared for base fields, articles or categories.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>() { };
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>() { };
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>() {
            };
        }

        #endregion
    }
}
