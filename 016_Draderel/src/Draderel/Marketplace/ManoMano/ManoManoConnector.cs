/*
 * Connects a shop to a marketplace in two ways: product data goes out as semicolon-separated CSV
 * rows through FeedUploadTask, while orders, shipping, cancellation and credential checks go
 * through a parameter-based REST API that answers in XML. OnCreate loads the typed settings and
 * access, then registers the feed name and the CSV header remotely when
 * ShopSettings.FeedNameUploaded or ShopSettings.HeaderHash show they are missing or outdated.
 * Adding or updating an Artikel or Vako goes through one shared path: it validates the item,
 * renders it through the static DotLiquid template and uploads the row keyed by its WawiId.
 * Deleting an item removes the row stored under that same key. When a feed call reports a missing
 * feed name or header, the connector resets the matching setting and registers it again before it
 * reports the error. Every API call goes through Request, which needs _access to be set first (by
 * OnCreate or ValidateCredentials) and reuses one RestClient that it creates on first use.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using RestSharp;
using System.Security.Authentication;
using System.Security.Cryptography;
using Draderel.Common;
using Draderel.Common.Database;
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
using Draderel.Marketplace.Enums;
using Draderel.Marketplace.ManoMano.Models;
using Draderel.Utils;

namespace Draderel.Marketplace.ManoMano
{
    /// <summary>
    /// The fields _shopSettings, _access and _feedName stay null until OnCreate runs. The only
    /// exception is ValidateCredentials, which creates _access itself when it is missing.
    /// </summary>
    public class ManoManoConnector : MarketplaceConnector
    {
        /// <summary>
        /// The first string is the row template, with one placeholder per column. The second string
        /// is the CSV header. Both are split by ';' and must list the same columns in the same
        /// order, because the header sent by SetHeader and every rendered row are matched by
        /// position. The instance is static, so all connectors share it and its option flags.
        /// </summary>
        private static readonly DotLiquid DotLiquid = new DotLiquid("{{Sku}};{{SkuManufacturer}};{{Manufacturer}};{{Ean}};{{Title}};{{Description}};{{ProductPriceVatInc}};{{ShippingPriceVatInc}};{{Quantity}};{{Brand}};{{MerchantCategory}};{{ProductUrl}};{{Image1}};{{Image2}};{{Image3}};{{Image4}};{{Image5}};{{RetailPriceVatInc}};{{ProductVatRate}};{{ShippingVatRate}};{{ManufacturerPdf}};{{ParentSku}};{{ParentTitle}};{{CrossSellSku}};{{ManufacturerWarrantyTime}};{{Carrier}};{{ShippingTime}};{{UseGrid}};{{CarrierGrid1}};{{ShippingTimeCarrierGrid1}};{{DisplayWeight}};{{CarrierGrid2}};{{ShippingTimeCarrierGrid2}};{{CarrierGrid3}};{{ShippingTimeCarrierGrid3}};{{CarrierGrid4}};{{ShippingTimeCarrierGrid4}};{{FreeReturn}};{{MinQuantity}};{{Increment}};{{Sales}};{{EcoParticipation}};{{PricePerM2VatInc}};{{ShippingPriceSupplementVatInc}};{{Feature1}};{{Color}};{{SpecialPriceType}};{{SampleSku}};{{Style}};{{UnitCount}};{{UnitCountType}};{{EuEnergyEfficiencyClass}};{{EuEnergyEfficiencyClassMin}};{{EuEnergyEfficiencyClassMax}};{{EuEnergyEfficiencyImageUrl}}",
            "sku;sku_manufacturer;manufacturer;ean;title;description;product_price_vat_inc;shipping_price_vat_inc;quantity;brand;merchant_category;product_url;image_1;image_2;image_3;image_4;image_5;retail_price_vat_inc;product_vat_rate;shipping_vat_rate;manufacturer_pdf;ParentSKU;parent_title;Cross_Sell_SKU;ManufacturerWarrantyTime;carrier;shipping_time;use_grid;carrier_grid_1;shipping_time_carrier_grid_1;DisplayWeight;carrier_grid_2;shipping_time_carrier_grid_2;carrier_grid_3;shipping_time_carrier_grid_3;carrier_grid_4;shipping_time_carrier_grid_4;free_return;min_quantity;increment;sales;eco_participation;Price_per_m2_vat_inc;shipping_price_supplement_vat_inc;feature_1;Color;special_price_type;Sample_SKU;Style;Unit_count;Unit_count_type;eu_energy_efficiency_class;eu_energy_efficiency_class_min;eu_energy_efficiency_class_max;eu_energy_efficiency_image_url");

        /// <summary>
        /// OnCreate sets this to FeedName. SetFeedName still falls back to FeedName through
        /// WithFallback if it is empty.
        /// </summary>
        private string _feedName;
        /// <summary>
        /// GetFeedUrl also uses this name when no feedName is passed, even after _feedName has been
        /// set.
        /// </summary>
        private const string FeedName = "manomano.csv";
        private ManoManoShopSettings _shopSettings;
        private ManoManoAccess _access;
        /// <summary>
        /// Created on the first Request and reused for all later calls of this connector.
        /// </summary>
        private RestClient _restClient;
        /// <summary>
        /// Request sends no resource path, so every API method posts to this root and is told apart
        /// only by its "method" parameter.
        /// </summary>
        private static readonly Uri BaseUrl = new Uri("https://ws.monechelle.com");

        public ManoManoConnector(UShop shop) : base(shop, "ManoMano",
                                                    Features.Versandinformationen,    //supported
                                                    Features.OrderConfirmAutomatic,    //supported
                                                    Features.OrderConfirmSemiManual,    //supported
                                                    Features.PurchaseTax,    //supported (?)
                                                    Features.PurchaseTaxTarget,    //supported (?)
                                                    Features.Manufacturer,    //supported (?)
                                                    Features.Varianten,    //supported
                                                    Features.Grundpreis,    //supported
                                                    Features.Lieferzeiten,    //supported
                                                    Features.Versanddienstleister,    //supported
                                                    Features.Payment)    //supported
        {
            // The base defaults are cleared, so this connector offers only the one payment type
            // and the EURO currency.
            SupportedZahlungsarten.Clear();
            SupportedZahlungsarten.Add(Zahlungsart.ManoMano);
            SupportedWaehrungen.Clear();
            SupportedWaehrungen.Add(Waehrung.EURO);
            // The order of this list matters: AddSetArtikelOrVako compares the shop language with
            // SupportedLanguages[0] (Deutsch here) to decide whether to check Name/Beschreibung or
            // the per-language dictionaries.
            SupportedLanguages.Clear();
            SupportedLanguages.Add(Sprache.Deutsch);
            SupportedLanguages.Add(Sprache.Franzoesisch);
            SupportedLanguages.Add(Sprache.Englisch);
            SupportedLanguages.Add(Sprache.Italienisch);
            SupportedLanguages.Add(Sprache.Spanisch);

            // These options are set on the shared static template, so they apply to every rendered
            // row of every connector instance.
            DotLiquid.EscapeStrings = true;
            DotLiquid.ConvertNewLineToHtml = true;
        }

        public override OrderBestätigung OrderBestätigungsMethode => OrderBestätigung.LagerbestandVerfuegbar;

        public override void OnCreate()
        {
            // Runs first because ShopSettings, Unicorn and the other base state used below come
            // from the base class.
            base.OnCreate();

            _shopSettings = ShopSettings.To<ManoManoShopSettings>();
            _access = ShopSettings.Access.To<ManoManoAccess>();
            _feedName = FeedName;

            // Registration runs in a fixed order: the feed name first, then the header.
            ExceptionUtils.DoCatched(() =>
            {
                // The flag is set only by the success callback in SetFeedName. Feed errors that
                // report a missing feed name clear it again, so a failed registration is retried
                // on the next OnCreate.
                if (!ShopSettings.FeedNameUploaded)
                {
                    SetFeedName();
                }

                // A mismatch, including the "header is missing" placeholder written after a header
                // error, triggers a purge and re-upload of the header.
                if (!ShopSettings.HeaderHash.Equals(DotLiquid.HeaderHash))
                {
                    SetHeader();
                }
            }, true);
        }

        /// <summary>
        /// The flag is saved only inside the success callback. If the call fails, Log.Warning
        /// receives the error and FeedNameUploaded stays false for the next attempt.
        /// </summary>
        private void SetFeedName()
        {
            try
            {
                FeedUploadTask.Sync(FeedAction.SetFeedName, _feedName.WithFallback(FeedName), LicenceKey, Shop.Id, (Action<string>)(success =>
                {
                    ShopSettings.FeedNameUploaded = true;
                    ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(Unicorn, nameof(ManoManoConnector), Shop, ShopSettings));
                }), Log.Warning);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Runs three steps in order: purge the feed, upload the new header, then reschedule the
        /// shop's Artikel as modifications. Each step runs only if the previous step's success
        /// callback fired. The local flags are read right after Sync returns, so this relies on
        /// Sync running its callbacks before it returns.
        /// </summary>
        private void SetHeader()
        {
            try
            {
                bool purgeSuccessed = false;
                FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id,
                    (Action<string>)(success => { purgeSuccessed = true; }), Log.Warning);

                // If the purge fails, the header is not sent and HeaderHash keeps its old value,
                // so the next OnCreate sees the mismatch again and retries.
                if (purgeSuccessed)
                {
                    bool newHeaderSuccessed = false;
                    FeedUploadTask.Sync(FeedAction.SetHeader, DotLiquid.Header, LicenceKey, Shop.Id, (Action<string>)(success =>
                    {
                        newHeaderSuccessed = true;
                        // The new hash is stored only after the header upload succeeded. This is
                        // what stops OnCreate from repeating SetHeader.
                        ShopSettings.HeaderHash = DotLiquid.HeaderHash;
                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(Unicorn, nameof(ManoManoConnector), Shop, ShopSettings));
                    }), Log.Warning);

                    if (newHeaderSuccessed)
                    {
                        // After the purge the rows must be uploaded again. Rescheduling with
                        // ActionValue.Mod sends them back through SetArtikel/SetVako so they are
                        // rendered against the new header.
                        ExceptionUtils.DoCatched(() => UArtikel.ReSchedule(Unicorn, Shop, ActionValue.Mod, $"HeaderHasChanged"));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Success is only logged and failures go to Log.Warning, so the caller gets no signal of
        /// the outcome.
        /// </summary>
        public override void Purge()
        {
            FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id,
                (Action<string>)(success => { Log.Info($"Purge successed for shop {Shop}"); }), Log.Warning);
        }

        public override string GetFeedUrl(bool force = false, string feedName = null)
        {
            // The force argument is not used. A null feedName falls back to the constant FeedName.
            return FeedUploadTask.BuildFeedUrl(LicenceKey, Shop.Id, feedName ?? FeedName);
        }

        public override void GetArtikel(Action<Artikel> onArtikel, StreamReader streamReader)
        {
            // Each CSV row is mapped with ManoManoArtikelCsvMap, converted with ToArtikel and
            // handed to onArtikel one row at a time while the stream is read.
            Csv.MapCsvActionOnResult<ManoManoArtikel, ManoManoArtikelCsvMap>(
                    (ManoManoArtikel manoManoArtikel) => { onArtikel.Invoke(manoManoArtikel.ToArtikel()); },
                    streamReader
                );
        }

        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Adding artikel {0}", artikel);
            // Add and Set share one path because AddEditFile stores the row under the WawiId key,
            // so an upload either creates that row or replaces it.
            AddSetArtikelOrVako(
                artikel,
                onSuccess,
                onError
            );
        }

        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Updating artikel {0}", artikel);
            AddSetArtikelOrVako(
                artikel,
                onSuccess,
                onError
            );
        }

        public override void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess,
                                     Action<List<ItemError>> onError)
        {
            Log.Verbose("Adding vako {0}::{1}", artikel, vako);
            // Only the vako is validated and uploaded. The parent artikel appears only in the log
            // line.
            AddSetArtikelOrVako(
                vako,
                onSuccess,
                onError
            );
        }

        public override void SetVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess,
                                     Action<List<ItemError>> onError)
        {
            Log.Verbose("Updating vako {0}::{1}", artikel, vako);
            AddSetArtikelOrVako(
                vako,
                onSuccess,
                onError
            );
        }

        private void AddSetArtikelOrVako(Artikel artikel, Action<string> onSuccess,
                                         Action<List<ItemError>> onError)
        {
            // A variant parent is rejected before any other check, with this single error and no
            // upload.
            if (artikel.IsVakoParent)
            {
                onError(ItemError.Artikel.Varianten.VariantParentNotAllowed.ToList());
                return;
            }

            // The pricing errors start the list, and every later check appends to it, so the
            // caller receives all problems at once.
            var errors = CheckArtikelPricing(artikel);

            // Runs before the image loop, and again after any upload below, so the loop counts
            // images in the state this call leaves them.
            ExceptionUtils.DoCatched(() => UArtikel.CheckAlreadyUploadedImages(Unicorn, Shop, artikel));

            if (artikel.Mpn.IsNullOrEmpty())
            {
                errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoMPN);
            }

            if (artikel.Hersteller == null || artikel.Hersteller.Name.IsNullOrEmpty())
            {
                errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoManufacturer);
            }

            // The check uses a threshold rather than zero: 0.009 is rejected and 0.01 passes.
            if (artikel.FinalPreis < 0.01m)
            {
                errors.Add(ItemError.Artikel.Preise.PriceMustBeGreater0);
            }

            // Zero or negative stock is reported as no stock.
            if (artikel.Lagerbestand <= 0)
            {
                errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoStock);
            }
            
            // Name and Beschreibung are checked directly when there are no shop settings or
            // language, or when the shop language's Iso equals the first supported language.
            // Otherwise the texts for the shop language are looked up in the dictionaries. For
            // example, a French shop language checks Bezeichnungen and Beschreibungen under that
            // language.
            if (_shopSettings == null ||
                _shopSettings.ShopLanguage == null ||
                SupportedLanguages.Count == 0 ||
                SupportedLanguages[0].Iso == _shopSettings.ShopLanguage.Iso)
            {
                if (artikel.Name.IsNullOrEmpty())
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoName);
                }

                if (artikel.Beschreibung.IsNullOrEmpty())
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoDescription);
                }
            }
            else
            {
                // A missing key, an empty text and a text that Constants.IsDefaultText flags all
                // count as a missing name. The same three cases count as a missing description in
                // the check below.
                if (!artikel.Bezeichnungen.ContainsKey(_shopSettings.ShopLanguage) ||
                    artikel.Bezeichnungen[_shopSettings.ShopLanguage].IsNullOrEmpty() ||
                    Constants.IsDefaultText(artikel.Bezeichnungen[_shopSettings.ShopLanguage]))
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoName);
                }

                if (!artikel.Beschreibungen.ContainsKey(_shopSettings.ShopLanguage) ||
                    artikel.Beschreibungen[_shopSettings.ShopLanguage].IsNullOrEmpty() ||
                    Constants.IsDefaultText(artikel.Beschreibungen[_shopSettings.ShopLanguage]))
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoDescription);
                }
            }

            // Only images with a WawiId above 0 are used, and only the first five in list order,
            // matching the five columns Image1 to Image5 in the template.
            var images = artikel.ArtikelBilder.Where(b => b.WawiId > 0).Take(5).ToList();
            int validImagesCount = 0;
            bool imagesHasBeenUploaded = false;

            foreach (var image in images)
            {
                // An image that already has a Url counts as valid without being uploaded.
                if (image.Url.HasContent())
                {
                    validImagesCount++;
                }
                else
                {
                    if (image.Image == null)
                    {
                        // Image data is loaded from Wawi only when it is not already in memory. If
                        // loading leaves Image null, the image is neither uploaded nor counted.
                        Draderel.Wawi.JTL.NewTable.TArtikelBildContent.LoadImageData(Wawi, Shop, image, image.ArtikelWawiId);
                    }

                    if (image.Image != null)
                    {
                        // The upload task runs right here through OnCreate. If it leaves a Url on
                        // the image, the image is counted immediately.
                        new ArtikelBildUploadTask(image, LicenceKey).OnCreate();
                        imagesHasBeenUploaded = true;

                        if (image.Url.HasContent())
                        {
                            validImagesCount++;
                        }
                    }
                }
            }

            // After any upload, the refresh runs again and the count is rebuilt from zero over the
            // same five images. For example, if one image had a Url and a second was uploaded, the
            // result depends only on which Urls are present after the refresh.
            if (imagesHasBeenUploaded)
            {
                ExceptionUtils.DoCatched(() => UArtikel.CheckAlreadyUploadedImages(Unicorn, Shop, artikel));

                validImagesCount = 0;

                foreach (var image in images)
                {
                    if (image.Url.HasContent())
                    {
                        validImagesCount++;
                    }
                }
            }

            // At least one of the selected images must have a Url, otherwise the item is rejected.
            if (validImagesCount == 0)
            {
                errors.Add(ItemError.Artikel.Bilder.ArticleMustHaveAtLeastOnePicture);
            }

            // The whole error list goes to onError and nothing is uploaded.
            if (errors.Count > 0)
            {
                onError(errors);
                return;
            }

            ManoManoArtikel manoManoArtikel = null;

            try
            {
                // If the constructor throws, the exception is logged here and manoManoArtikel
                // stays null. That leads to the generic conversion error below.
                manoManoArtikel = new ManoManoArtikel(artikel, _shopSettings, Shop, Unicorn, ShopSettings, MarketplaceSettings, SupportedLanguages);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            if (manoManoArtikel == null)
            {
                onError(new ItemError("Could not convert Artikel to ManoManoArtikel", true).ToList());
                return;
            }

            // The row is keyed by the WawiId string, so AddEditFile replaces any earlier row for
            // the same item, and DeleteFile later removes it with the same key.
            FeedUploadTask.Sync(FeedAction.AddEditFile, DotLiquid.Render(manoManoArtikel), artikel.WawiId.ToString(), LicenceKey,
                                Shop.Id,
                                (Action<string>)(successUrl =>
                                {
                                    // The remote id is the WawiId as a string, and the deletes
                                    // pass this ShopId back to onSuccess.
                                    artikel.ShopId = artikel.WawiId.ToString();
                                    onSuccess(artikel.ShopId);
                                }),
                                (Action<Exception>)(error =>
                                {
                                    // A missing feed name clears the flag, saves the settings and
                                    // registers the name again right away. The upload itself is
                                    // not repeated, and the item still goes to onError below.
                                    if (error is FeedNameMissingException)
                                    {
                                        ShopSettings.FeedNameUploaded = false;
                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(Unicorn, nameof(ManoManoConnector), Shop, ShopSettings));
                                        SetFeedName();
                                    }

                                    if (error is HeaderNameMissingException)
                                    {
                                        // Storing this placeholder makes the stored hash differ
                                        // from DotLiquid.HeaderHash. If the immediate SetHeader
                                        // fails, the next OnCreate tries again.
                                        ShopSettings.HeaderHash = "header is missing";
                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(Unicorn, nameof(ManoManoConnector), Shop, ShopSettings));
                                        SetHeader();
                                    }

                                    // Both recovery checks run independently, and onError always
                                    // receives the full exception message, whether or not a
                                    // recovery ran.
                                    onError(new ItemError(error.FullMessage(), true).ToList());
                                }));
        }

        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Deleting artikel {0}", artikel);
            // Deletion uses the same WawiId key as the upload and the same feed-name and header
            // recovery as AddSetArtikelOrVako.
            FeedUploadTask.Sync(FeedAction.DeleteFile, artikel.WawiId.ToString(), LicenceKey, Shop.Id,
                                (Action<string>)(success => { onSuccess(artikel.ShopId); }),
                                (Action<Exception>)(error =>
                                {
                                    if (error is FeedNameMissingException)
                                    {
                                        ShopSettings.FeedNameUploaded = false;
                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(Unicorn, nameof(ManoManoConnector), Shop, ShopSettings));
                                        SetFeedName();
                                    }

                                    if (error is HeaderNameMissingException)
                                    {
                                        ShopSettings.HeaderHash = "header is missing";
                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(Unicorn, nameof(ManoManoConnector), Shop, ShopSettings));
                                        SetHeader();
                                    }

                                    onError(new ItemError(error.FullMessage(), true).ToList());
                                }));
        }

        public override void DeleteVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess,
                                        Action<List<ItemError>> onError)
        {
            Log.Verbose("Deleting vako {0}::{1}", artikel, vako);
            // Works like DeleteArtikel, but removes the row keyed by the vako's WawiId and reports
            // the vako's ShopId.
            FeedUploadTask.Sync(FeedAction.DeleteFile, vako.WawiId.ToString(), LicenceKey, Shop.Id,
                                (Action<string>)(success => { onSuccess(vako.ShopId); }),
                                (Action<Exception>)(error =>
                                {
                                    if (error is FeedNameMissingException)
                                    {
                                        ShopSettings.FeedNameUploaded = false;
                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(Unicorn, nameof(ManoManoConnector), Shop, ShopSettings));
                                        SetFeedName();
                                    }

                                    if (error is HeaderNameMissingException)
                                    {
                                        ShopSettings.HeaderHash = "header is missing";
                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(Unicorn, nameof(ManoManoConnector), Shop, ShopSettings));
                                        SetHeader();
                                    }

                                    onError(new ItemError(error.FullMessage(), true).ToList());
                                }));
        }

        public override void SetAuftragsbestätigung(BestellungsInfo info, Action<Bestellung> onSuccess,
                                                    Action<List<ItemError>> onError)
        {
            // Accepts the order whose remote reference is stored as the Bestellung's ShopId. The
            // ManoManoResult that AcceptOrder returns is not used; only its callbacks matter here.
            AcceptOrder(info.Bestellung.ShopId,
                        suc => { onSuccess(info.Bestellung); },
                        onError);
        }

        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess,
                                          Action<List<ItemError>> onError)
        {
            Log.Verbose("Set {0} versendet", info.Bestellung);

            try
            {
                string orderRef = info.Bestellung.ShopId;

                VersandInfo successInfo = null;
                List<ItemError> errors = new List<ItemError>();

                // Makes one create_shipping call for each VersandInfo across all Lieferscheine.
                // The order counts as shipped if any call succeeds.
                foreach (var lieferscheinVersandInfo in info.LieferscheinVersandInfos.SelectMany(x => x.VersandInfos))
                {
                    try
                    {
                        ManoManoResult<object> response = this.CreateShipping(orderRef,
                                                                        lieferscheinVersandInfo.TrackingNummer,
                                                                        lieferscheinVersandInfo.TrackingUrlWithFallback,
                                                                        lieferscheinVersandInfo.Versanddienstleister);

                        // When several calls return Code 0, the first one stays in successInfo.
                        // For example, with three parcels all at Code 0, the first parcel's info
                        // is reported.
                        if (response.Code == 0)
                        {    //Everything OK
                            if (successInfo == null)
                                successInfo = lieferscheinVersandInfo;
                        }
                        else if (response.Message.HasContent() && response.Message.ToLower().Contains("already in package"))
                        {    //Everything OK
                            // The message is lowercased before the match, so the check ignores
                            // case. A matching message counts as success and replaces any earlier
                            // successInfo, so the last such reply wins.
                            successInfo = lieferscheinVersandInfo;
                        }
                        else
                        {    //Something is wrong
                            errors.Add(new ItemError(response.Message, true));
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception in one call is logged and the loop continues, but nothing
                        // is added to errors. If every call throws, onError receives an empty
                        // list.
                        Log.Warning(ex, Shop);
                    }
                }

                if (successInfo != null)
                {    //No error here
                    onSuccess(successInfo);
                }
                else
                {    //We should have an error here
                    // Errors are reported only when no call succeeded. Successes and failures are
                    // never both reported.
                    onError(errors);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);

                onError(new ItemError(ex.FullMessage(), true).ToList());
            }
        }

        public override void SetStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Set {0} storniert", info.Bestellung);

            try
            {
                string orderRef = info.Bestellung.ShopId;

                // RefuseOrder does not interpret the result code itself; it is checked here.
                ManoManoResult<object> response = this.RefuseOrder(orderRef);

                if (response.Code == 0)
                {
                    onSuccess(orderRef);
                }
                else
                {
                    onError(new ItemError(response.Message, true).ToList());
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);

                onError(new ItemError(ex.FullMessage(), true).ToList());
            }
        }

        /// <summary>
        /// Each read of this property runs both order queries again.
        /// </summary>
        public override List<Bestellung> Bestellungen => GetBestellungen();
        /// <summary>
        /// Merges two queries, the current orders and the orders of the last timeframe days, into
        /// one list that holds no duplicate ShopIds. An order that fails to convert is logged and
        /// skipped. Any other exception ends the method with the orders collected so far.
        /// </summary>
        private List<Bestellung> GetBestellungen()
        {
            List<Bestellung> orders = new List<Bestellung>();

            try
            {
                // The window is capped at 14 days, and missing settings also give 14. For example,
                // 30 becomes 14 and 7 stays 7.
                int timeframe = Math.Min((int)(ShopSettings?.BestellungZeitraum ?? 14), 14);

                // GetOrders throws on code 1 and on unknown codes. That jumps to the outer catch,
                // skips the second query and returns an empty list.
                ManoManoResult<order> getOrdersResponse = GetOrders();

                // Codes 2 and 3 come back without an exception but add no orders here, just like
                // an HTTP failure.
                if (getOrdersResponse.Code == 0)
                {
                    foreach (order order in getOrdersResponse.Data)
                    {
                        if (!orders.Exists(b => b.ShopId == order.OrderRef))
                        {
                            try
                            {
                                // b is a trial conversion. The order is added only when b is
                                // non-null, has a ShopId and that ShopId is not in the list yet.
                                var b = order.ToBestellung(this, Unicorn, Shop, _shopSettings);
                                if (b != null && b.ShopId.HasContent() &&
                                !orders.Any(res => res.ShopId.Equals(b.ShopId)))
                                {
                                    orders.Add(order.ToBestellung(this, Unicorn, Shop, _shopSettings));
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning("Could not convert order", Shop);
                                Log.Warning(ex, Shop);
                            }
                        }
                    }
                }

                //Find orders since last X days
                DateTime LastXDays = DateTime.Today;
                // With timeframe 14, the date sent is 14 days before today, formatted yyyy-MM-dd.
                LastXDays = LastXDays.AddDays(-timeframe);
                ManoManoResult<order> getLastOrdersResponse = GetLastOrders(LastXDays.ToString("yyyy-MM-dd"));

                if (getLastOrdersResponse.Code == 0)
                {
                    foreach (order order in getLastOrdersResponse.Data)
                    {
                        // Orders already taken from the first query are skipped here by their
                        // OrderRef.
                        if (!orders.Exists(b => b.ShopId == order.OrderRef))
                        {
                            try
                            {
                                var b = order.ToBestellung(this, Unicorn, Shop, _shopSettings);
                                if (b != null && b.ShopId.HasContent() &&
                                !orders.Any(res => res.ShopId.Equals(b.ShopId)))
                                {
                                    orders.Add(order.ToBestellung(this, Unicorn, Shop, _shopSettings));
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning("Could not convert order", Shop);
                                Log.Warning(ex, Shop);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return orders;
        }


        //The method sohuld return a list of tables presenting the Unicorn fields the shop needs but they do not exist
        public override List<ArtikelBaseFields> AssertBase()
        {
            List<ArtikelBaseFields> missingFields = new List<ArtikelBaseFields>();

            return missingFields;
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            // As with AssertBase, an empty list means no missing fields are reported.
            List<ArtikelFields> missingFields = new List<ArtikelFields>();

            return missingFields;
        }

        public override List<KategorieFields> AssertKategorien()
        {
            List<KategorieFields> missingFields = new List<KategorieFields>();
            //Nothing needed

            return missingFields;
        }

        /// <summary>
        /// Returns the blocking errors about shop assignment, sellability and price. A null artikel
        /// yields an empty list. An exception is logged and the errors found so far are returned.
        /// </summary>
        private List<ItemError> CheckArtikelPricing(Artikel artikel)
        {
            List<ItemError> errors = new List<ItemError>();

            if (artikel == null)
            {
                return errors;
            }

            try
            {
                // The check applies only when ShopInsteadOfTrigger is positive. For example, with
                // 5 and shop WawiIds {2, 3} the error is added, but with {5} it is not. TrueForAll
                // returns true on an empty list, so an artikel without shops also gets the error.
                if (ShopSettings.ShopInsteadOfTrigger > 0 &&
                    artikel.Shops.TrueForAll(s => s.WawiId != ShopSettings.ShopInsteadOfTrigger))
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop);
                }

                if (artikel.Unverkaeuflich)
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleNotSellable);
                }

                if (!artikel.HasPrice)
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoPrice);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return errors;
        }

        public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
        {
            if (shopSettingsToValidate == null)
            {
                return false;
            }

            // Returns false for missing settings or access. Otherwise the check runs with the
            // login and password from these settings.
            var access = shopSettingsToValidate.Access.To<ManoManoAccess>();
            if (access == null)
            {
                return false;
            }

            if (!ValidateCredentials(access.Login, access.Password))
            {
                return false;
            }

            return true;
        }

        public override bool ValidateCredentials(dynamic param1, dynamic param2 = null, dynamic param3 = null, dynamic param4 = null)
        {
            //param1 = Login, param2 = Password
            if (param1 == null)
            {
                Log.Warning("param1 was null", Shop);
                return false;
            }

            // The null checks come first, so TextUtils.HasContent only ever receives non-null
            // values.
            if (!TextUtils.HasContent(param1))
            {
                Log.Warning("param1 has no Content", Shop);
                return false;
            }

            if (param2 == null)
            {
                Log.Warning("param2 was null", Shop);
                return false;
            }

            if (!TextUtils.HasContent(param2))
            {
                Log.Warning("param2 has no Content", Shop);
                return false;
            }

            if (_access == null)
            {
                _access = new ManoManoAccess();
            }

            // The credentials are written into this connector's _access before they are tested, so
            // later requests use them even if the test below fails.
            _access.Login = param1.ToString();
            _access.Password = param2.ToString();

            // Only an InvalidCredentialException, which GetLastOrders throws for code 1, makes the
            // result false. Network errors, HTTP failures, codes 0, 2 and 3 and any other
            // exception all leave it true.
            bool isValid = true;

            try
            {
                //I want to validate my credentials while I don't change anythings
                DateTime LastXDays = DateTime.Today;
                // Asks only for orders since yesterday, a read-only call that is used just to see
                // whether the API accepts the login.
                LastXDays = LastXDays.AddDays(-1);
                GetLastOrders(LastXDays.ToString("yyyy-MM-dd"));
            }
            catch (InvalidCredentialException ex)
            {
                Log.ReleaseVerbose(ex);
                isValid = false;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return isValid;
        }

        /*
         * This is where the ManoMano "SPECIFIC" part of the code starts
         */

        private ManoManoResult<order> GetOrders()
        {
            // Unlike the other calls, the result starts as an empty object rather than null.
            ManoManoResult<order> result = new ManoManoResult<order>();
            
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic> { { "method", "get_orders" } };

            Request(parameters, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ManoManoResult<order>));

                    using (TextReader sr = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<order>)xmlSerializer.Deserialize(sr);

                        // These exceptions are thrown inside the callback. Because Request calls
                        // it synchronously, they propagate out of Request and out of this method
                        // to its caller.
                        switch (result.Code)
                        {
                            case 0:
                            case 2:
                            case 3:
                                return;

                            case 1:
                                throw new InvalidCredentialException();

                            default:
                                throw new InvalidEnumArgumentException($"result.Code {result.Code} is not valid.");
                        }
                    }                    
                }
                else
                {
                    // An HTTP failure does not throw. It returns a result that carries only this
                    // message, with the other fields left as the ManoManoResult constructor sets
                    // them.
                    string message = $"GetOrders failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);

                    result = new ManoManoResult<order>
                    {
                        Message = message
                    };
                }
            });

            return result;
        }


        private ManoManoResult<order> GetLastOrders(string date)
        {
            ManoManoResult<order> result = null;

            // The date must be in yyyy-MM-dd format, as both callers produce it. The code handling
            // below matches GetOrders.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic> { { "method", "get_last_orders" }, { "date", date } };

            Request(parameters, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ManoManoResult<order>));

                    using (TextReader sr = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<order>)xmlSerializer.Deserialize(sr);

                        switch (result.Code)
                        {
                            case 0:
                            case 2:
                            case 3:
                                return;

                            case 1:
                                throw new InvalidCredentialException();

                            default:
                                throw new InvalidEnumArgumentException($"result.Code {result.Code} is not valid.");
                        }
                    }
                }
                else
                {
                    string message = $"GetLastOrders failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);

                    result = new ManoManoResult<order>
                    {
                        Message = message
                    };
                }
            });

            return result;
        }
        /// <summary>
        /// Reports through the callbacks and also returns the parsed result, or a message-only
        /// result on an HTTP failure. No code here turns into an exception, so code 1 is reported
        /// through onError like any other non-zero code.
        /// </summary>
        public ManoManoResult<object> AcceptOrder(string orderRef, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            ManoManoResult<object> result = null;

            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic> { { "method", "accept_order" }, { "order_ref", orderRef } };

            Request(parameters, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ManoManoResult<object>));

                    using (TextReader sr = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<object>)xmlSerializer.Deserialize(sr);

                        // onSuccess is called only when result.Code is 0; any other code goes to onError.
                        if (result.Code == 0)
                        {
                            onSuccess(result.Message);
                        }
                        else
                        {
                            onError(new ItemError($"AcceptOrder failed: {result.Message}", true).ToList());
                        }
                    }
                }
                else
                {
                    string message = $"AcceptOrder failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);

                    result = new ManoManoResult<object>
                    {
                        Message = message
                    };

                    // An HTTP failure reaches onError as well, so the caller hears about a failed
                    // call through exactly one of the callbacks.
                    onError(new ItemError(message, true).ToList());
                }
            });

            return result;
        }

        public ManoManoResult<object> RefuseOrder(string orderRef)
        {
            ManoManoResult<object> result = null;

            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic> { { "method", "refuse_order" }, { "order_ref", orderRef } };

            // The Code is returned as parsed and is not interpreted here; SetStorno treats 0 as
            // success.
            Request(parameters, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ManoManoResult<object>));

                    using (TextReader sr = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<object>)xmlSerializer.Deserialize(sr);
                    }
                }
                else
                {
                    string message = $"RefuseOrder failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);

                    result = new ManoManoResult<object>
                    {
                        Message = message
                    };
                }
            });

            return result;
        }

        public ManoManoResult<object> CreateShipping(string orderRef, string trackingNumber, string trackingUrl = null,
                                                     string carrier = null, ShippingRequest items = null)
        {
            ManoManoResult<object> result = null;

            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic> { { "method", "create_shipping" },
                                                                                { "order_ref", orderRef },
                                                                                { "tracking_number", trackingNumber }
            };

            // Optional values are sent only when they are non-null. For example, a null carrier
            // means no carrier parameter at all, not an empty one.
            if (trackingUrl != null) parameters["tracking_url"] = trackingUrl;
            if (carrier != null) parameters["carrier"] = carrier;
            // ShippingRequest adds its own entries to the same dictionary before the request is
            // built.
            if (items != null) items.AddParams(parameters);

            Request(parameters, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ManoManoResult<object>));

                    using (TextReader sr = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<object>)xmlSerializer.Deserialize(sr);
                    }
                }
                else
                {
                    string message = $"CreateShipping failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);

                    result = new ManoManoResult<object>
                    {
                        Message = message
                    };
                }
            });

            return result;
        }

        public ManoManoResult<object> AddInvoice(string orderRef, string invoice)
        {
            ManoManoResult<object> result = null;

            // The invoice is sent as a plain string parameter. The handling of the result matches
            // RefuseOrder.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic> { { "method", "add_invoice" }, { "order_ref", orderRef }, { "invoice", invoice } };

            Request(parameters, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ManoManoResult<object>));

                    using (TextReader sr = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<object>)xmlSerializer.Deserialize(sr);
                    }
                }
                else
                {
                    string message = $"AddInvoice failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);

                    result = new ManoManoResult<object>
                    {
                        Message = message
                    };
                }
            });

            return result;
        }

        public ManoManoResult<object> CreateRefund(string orderRef, string sku, string quantity, string shippingPrice = null)
        {
            ManoManoResult<object> result = null;

            // The quantity is sent as the string the caller gives.
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic> {  { "method", "create_refund" },
                                                                                { "order_ref", orderRef },
                                                                                { "sku", sku },
                                                                                { "quantity", quantity }};

            Request(parameters, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ManoManoResult<object>));

                    using (TextReader sr = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<object>)xmlSerializer.Deserialize(sr);
                    }
                }
                else
                {
                    string message = $"CreateRefund failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);

                    result = new ManoManoResult<object>
                    {
                        Message = message
                    };
                }
            });

            return result;
        }

        /*
         * Generic method to use the Restsharp client, any method will user the same thing, retreive info from the parameters and execute
         */
        private void Request(Dictionary<string, object> parameters, Action<IRestResponse> restResponse)
        {
            // Every API method depends on this check. _access is set in OnCreate or
            // ValidateCredentials, and without it no request is sent.
            if (_access == null)
            {
                throw new Exception("ManoMano Access is null");
            }

            if (_restClient == null)
            {
                _restClient = new RestClient(BaseUrl);
            }

            // The request has no resource path and keeps RestSharp's default method, so every call
            // goes to BaseUrl and differs only in its parameters.
            var request = new RestRequest();

            /*
             * Add credentials as parameters
             */
            request.AddParameter("login", _access.Login);
            request.AddParameter("password", _access.Password);

            /*
            * Add parameters, if any
            */
            if (parameters != null)
            {
                foreach (var param in parameters)
                {
                    request.AddParameter(param.Key, param.Value); 
                }
            }

            // RestSharp's Execute records transport failures in the response instead of throwing.
            // Such failures therefore reach the callback as a non-OK status and take the callers'
            // failure branch.
            var result = _restClient.Execute(request);

            // The callback runs on this thread before Request returns. Callers depend on this when
            // they read the result their closure has set, and exceptions thrown in the callback
            // reach the caller unchanged.
            restResponse(result);
        }

    }
}
