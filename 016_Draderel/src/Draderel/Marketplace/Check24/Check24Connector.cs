/*
 * Connects a shop to a marketplace that takes articles as rows of a CSV feed and delivers orders
 * as XML files over FTP. OnCreate builds the feed header and row template from fixed columns plus
 * configured custom attributes. It then makes sure the remote feed has a name and the current
 * header, tracking both through FeedNameUploaded and HeaderHash in the saved shop settings.
 * Article add, update and delete calls validate, render and push one row per WawiId through
 * FeedUploadTask; a missing feed name or header reported back resets the stored state and sends it
 * again. Orders are read from an FTP folder, remembered by file name and moved to a backup folder
 * on confirmation, while shipping and cancellation notices are mailed to the customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using Draderel.Marketplace.Check24.Helper;
using Draderel.Marketplace.Enums;
using Draderel.Marketplace.Exchange.OpenTrans.v2._1;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Marketplace.Check24
{
    public class Check24Connector : MarketplaceConnector
    {
        /// <summary>
        /// Orders are listed and downloaded from this folder; confirmed order files are moved from
        /// here to FTP_BACKUP_DIR, so anything left here is read again by the next Bestellungen
        /// call.
        /// </summary>
        private const string FTP_ORDER_DIR = "outbound";
        private const string FTP_BACKUP_DIR = "backup";
        /// <summary>
        /// Used by both ValidateCredentials overloads; the order calls pass true directly, which is
        /// the same value.
        /// </summary>
        private const bool FTP_PASSIVE_MODE = true;

        /// <summary>
        /// Set in OnCreate from the shop settings and replaced by
        /// ValidateCredentials(ShopSettings), so later FTP calls use whichever access was loaded
        /// last.
        /// </summary>
        Check24Access _access;
        Check24ShopSettings _shopSettings;
        /// <summary>
        /// Renders one article into one CSV row and exposes the header text and its hash; built
        /// once in OnCreate, so it must run before any article upload.
        /// </summary>
        DotLiquid DotLiquid;

        /// <summary>
        /// Default feed name, used as the fallback in SetFeedName and as the name in GetFeedUrl
        /// when the caller gives none.
        /// </summary>
        private const string FeedName = "check24.csv";
        private string _feedName;

        /// <summary>
        /// Header names of the custom attributes accepted in OnCreate, in header order; handed to
        /// every converted article so its rendered row fills the same extra columns.
        /// </summary>
        private List<string> _customAttributes = new List<string>();

        public Check24Connector(UShop shop)
            : base(shop,
                "Check24",
                Features.Bezahlt,
                Features.Nachrichten,
                Features.OrderStatus,
                Features.RequestAvailable,
                Features.Storno,
                Features.Purge,
                Features.PleaseSend,
                Features.Media,
                Features.Feed,
                Features.CsvPrice,
                Features.Versendet,
                Features.Auftragsbestaetigung)
        {
            // Clearing first drops whatever the base connector registered, so only these six
            // payment types, euro and German are reported as supported.
            SupportedZahlungsarten.Clear();
            SupportedZahlungsarten.Add(Zahlungsart.Nachnahme);
            SupportedZahlungsarten.Add(Zahlungsart.Vorkasse);
            SupportedZahlungsarten.Add(Zahlungsart.PayPal);
            SupportedZahlungsarten.Add(Zahlungsart.Kreditkarte);
            SupportedZahlungsarten.Add(Zahlungsart.SofortÜberweisung);
            SupportedZahlungsarten.Add(Zahlungsart.Rechnung);

            SupportedWaehrungen.Clear();
            SupportedWaehrungen.Add(Waehrung.EURO);

            SupportedLanguages.Clear();
            SupportedLanguages.Add(Sprache.Deutsch);
        }

        public override void OnCreate()
        {
            base.OnCreate();

            _access = ShopSettings.Access.To<Check24Access>();

            _shopSettings = ShopSettings.To<Check24ShopSettings>();

            // The template's placeholders line up one to one with these header columns;
            // CustomAttributes at the end fills the columns appended below, so both strings must
            // change together.
            const string HEADER_DEFAULT = "id;manufacturer;name;description;ean;category_path;image_url_1;image_url_2;image_url_3;image_url_4;image_url_5;image_url_6;image_url_7;image_url_8;image_url_9;image_url_10;price;price_perunit;deeplink;delivery_time;price_shipping;stock;weight;mpn;versandklasse;delivery_mode;two_men_handling;packaging_disposal;old_appliance_disposal;";
            const string TEMPLATE_DEFAULT = "{{Id}};{{Manufacturer}};{{Name}};{{Description}};{{Ean}};{{CategoryPath}};{{ImageUrl1}};{{ImageUrl2}};{{ImageUrl3}};{{ImageUrl4}};{{ImageUrl5}};{{ImageUrl6}};{{ImageUrl7}};{{ImageUrl8}};{{ImageUrl9}};{{ImageUrl10}};{{Price}};{{PricePerUnit}};{{Deeplink}};{{DeliveryTime}};{{PriceShipping}};{{Stock}};{{Weight}};{{Mpn}};{{Versandklasse}};{{DeliveryMode}};{{TwoMenHandling}};{{PackagingDisposal}};{{OldApplianceDisposal}};{{CustomAttributes}}";

            var HEADER = HEADER_DEFAULT;
            var TEMPLATE = TEMPLATE_DEFAULT;

            try
            {
                // The extra separator is appended only when there is at least one custom
                // attribute, so the default header stays exactly as defined.
                if (_shopSettings.CustomAttributes.Count > 0)
                {                    
                    HEADER = $"{HEADER}{";"}";
                }
                
                foreach (var attribute in _shopSettings.CustomAttributes)
                {
                    try
                    {
                        // Attributes without a header name are skipped, and so are names already
                        // found anywhere in the header text; the check is a substring test, so a
                        // name contained in an existing column is also skipped.
                        var header = Check24Artikel.GetHeaderName(attribute);
                        if (!header.HasContent()) continue;
                        if (HEADER.Contains(header)) continue;

                        _customAttributes.Add(header);
                        
                        HEADER = $"{HEADER}{header};";
                    }
                    catch (Exception ex)
                    {
                        // A bad attribute is logged and skipped, so the rest still become columns.
                        Log.Warning(ex, Shop);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            DotLiquid = new DotLiquid(TEMPLATE, HEADER);
            DotLiquid.EscapeStrings = true;
            DotLiquid.ConvertNewLineToHtml = true;
            // The custom attribute cell is left unescaped while every other property is escaped
            // and has its newlines turned into HTML.
            DotLiquid.AddNotEscapeableProperty(nameof(Check24Artikel.CustomAttributes));

            _feedName = FeedName;

            try
            {
                // The feed name is sent once and then remembered in the settings; an upload error
                // reporting a missing name clears the flag again.
                if (!ShopSettings.FeedNameUploaded)
                {
                    SetFeedName();
                }

                // Any change to the configured custom attributes changes the header and its hash,
                // which triggers a purge and a new header upload.
                if (!ShopSettings.HeaderHash.Equals(DotLiquid.HeaderHash))
                {
                    SetHeader();
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        private void SetFeedName()
        {
            try
            {
                // On success the flag is persisted right away so later OnCreate calls skip this
                // step; on failure only a warning is logged and the flag stays false, so the next
                // OnCreate retries.
                FeedUploadTask.Sync(FeedAction.SetFeedName, _feedName.WithFallback(FeedName), LicenceKey, Shop.Id, s =>
                {
                    ShopSettings.FeedNameUploaded = true;

                    ExceptionUtils.DoCatched(() =>
                    {
                        SettingsConnector.SaveSettings(Unicorn, nameof(Check24Connector), Shop, ShopSettings);
                    });
                }, Log.Warning);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Replaces the remote header: the feed is purged first, the header is set only if the
        /// purge succeeded, and articles are rescheduled only if the header was accepted. The
        /// stored hash is updated only on success, so a failure in either step leaves it different
        /// and OnCreate tries again.
        /// </summary>
        private void SetHeader()
        {
            try
            {
                var purgeSuccessed = false;

                FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id, s =>
                {
                    purgeSuccessed = true;
                }, Log.Warning);

                if (purgeSuccessed)
                {
                    var newHeaderSuccessed = false;

                    FeedUploadTask.Sync(FeedAction.SetHeader, DotLiquid.Header, LicenceKey, Shop.Id, s =>
                    {
                        newHeaderSuccessed = true;
                        ShopSettings.HeaderHash = DotLiquid.HeaderHash;

                        ExceptionUtils.DoCatched(() =>
                        {
                            SettingsConnector.SaveSettings(Unicorn, nameof(Check24Connector), Shop, ShopSettings);
                        });
                    }, Log.Warning);

                    if (newHeaderSuccessed)
                    {
                        ExceptionUtils.DoCatched(() =>
                        {
                            // The purge removed every row rendered with the old columns, so the
                            // shop's articles are rescheduled as modifications to be uploaded
                            // again in the new layout.
                            UArtikel.ReSchedule(Unicorn, Shop, ActionValue.Mod, "HeaderHasChanged");
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Orders are always confirmed, and the confirmation in SetAuftragsbestätigung is what
        /// moves an order file out of the FTP order folder.
        /// </summary>
        public override OrderBestätigung OrderBestätigungsMethode => OrderBestätigung.Immer;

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

            AddSetArtikelOrVako(vako, onSuccess, onError);
        }

        public override void SetVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Updating vako {0}::{1}", artikel, vako);

            AddSetArtikelOrVako(vako, onSuccess, onError);
        }

        /// <summary>
        /// Shared by add and update for articles and variants; the feed has one row per WawiId, so
        /// adding and updating are the same upload. Variant parents are refused before any other
        /// check.
        /// </summary>
        private void AddSetArtikelOrVako(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (artikel.IsVakoParent)
            {
                onError(((ItemError)ItemError.Artikel.Varianten.VariantParentNotAllowed).ToList());
                return;
            }

            // The pricing check's errors are collected together with the checks below, so the
            // caller receives every reason at once instead of only the first one.
            var errors = CheckArtikelPricing(artikel);

            ExceptionUtils.DoCatched(() =>
            {
                UArtikel.CheckAlreadyUploadedImages(Unicorn, Shop, artikel);
            });

            if (artikel.Condition != Condition.neu)
            {
                errors.Add(ItemError.Artikel.Allgemeines.ArticleConditionNotSupported);
            }

            if (artikel.Ean.IsNullOrEmpty())
            {
                errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoEan);
            }

            // Uses the final price, so a value of 0.005 is rejected while 0.01 passes.
            if (artikel.FinalPreis < 0.01M)
            {
                errors.Add(ItemError.Artikel.Preise.PriceMustBeGreater0);
            }

            if (artikel.Lagerbestand <= 0)
            {
                errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoStock);
            }

            if (artikel.Name.IsNullOrEmpty() || Constants.IsDefaultText(artikel.Name))
            {
                errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoName);
            }

            // Only the first five images that exist in the Wawi are considered; images that
            // already have a URL need no upload.
            var images = artikel.ArtikelBilder
                .Where(b => b.WawiId > 0)
                .Take(5);

            var atLeastOneImageAssigned = false;

            foreach (var bild in images)
            {
                if (bild.Url.HasContent())
                {
                    continue;
                }

                // Image data is loaded only when it is missing; an image that still has no data
                // afterwards is skipped rather than failing the article.
                if (bild.Image == null)
                {
                    TArtikelBildContent.LoadImageData(Wawi, Shop, bild, bild.ArtikelWawiId, false, true);
                }

                if (bild.Image == null)
                {
                    continue;
                }

                var task = new Common.Upload.ArtikelBildUploadTask(bild, LicenceKey);
                task.OnCreate();

                // Image uploads happen before the error list is checked, so an article rejected
                // below still has its images uploaded.
                atLeastOneImageAssigned = true;
            }

            if (atLeastOneImageAssigned)
            {
                // Runs the uploaded-image check a second time so the article reflects images
                // uploaded by the loop above.
                ExceptionUtils.DoCatched(() =>
                {
                    UArtikel.CheckAlreadyUploadedImages(Unicorn, Shop, artikel);
                });
            }

            if (errors.Count > 0)
            {
                onError(errors);
                return;
            }

            // A conversion exception is only logged; the null check below turns it into an item
            // error for the caller.
            Check24Artikel check24Artikel = null;

            try
            {
                check24Artikel = new Check24Artikel(artikel, Unicorn, Shop, ShopSettings, MarketplaceSettings, _shopSettings, _customAttributes);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            if (check24Artikel == null)
            {
                onError(new ItemError("Could not convert Artikel to check24artikel", true).ToList());
                return;
            }

            // The rendered row is stored under the WawiId, so WawiId 1234 becomes row key "1234"
            // and that same string is returned as the article's ShopId.
            FeedUploadTask.Sync(Common.Upload.FeedAction.AddEditFile, DotLiquid.Render(check24Artikel), artikel.WawiId.ToString(), LicenceKey, Shop.Id,
                successUrl =>
                {
                    artikel.ShopId = artikel.WawiId.ToString();
                    onSuccess(artikel.ShopId);
                }, error =>
                {
                    // A missing feed name or header on the remote side clears the stored state and
                    // sends it again, but this article is still reported as failed and must be
                    // uploaded again later.
                    if (error is FeedNameMissingException)
                    {
                        ShopSettings.FeedNameUploaded = false;

                        ExceptionUtils.DoCatched(() =>
                        {
                            SettingsConnector.SaveSettings(Unicorn, nameof(Check24Connector), Shop, ShopSettings);
                        });

                        SetFeedName();
                    }

                    if (error is HeaderNameMissingException)
                    {
                        // This text differs from the renderer's header hash, so if SetHeader below
                        // fails the next OnCreate sees a mismatch and retries.
                        ShopSettings.HeaderHash = "header is missing";

                        ExceptionUtils.DoCatched(() =>
                        {
                            SettingsConnector.SaveSettings(Unicorn, nameof(Check24Connector), Shop, ShopSettings);
                        });

                        SetHeader();
                    }

                    onError(new ItemError(error.FullMessage(), true).ToList());
                });
        }

        /// <summary>
        /// Collects shop-level reasons an article cannot be listed; a null article gives an empty
        /// list, and an exception logs a warning and returns the errors found so far.
        /// </summary>
        private List<ItemError> CheckArtikelPricing(Artikel artikel)
        {
            var errors = new List<ItemError>();

            if (artikel == null)
                return errors;

            try
            {
                // When an instead-of shop is configured, the article must also be assigned to that
                // Wawi shop, otherwise it is treated as inactive here.
                if (ShopSettings.ShopInsteadOfTrigger > 0)
                {
                    var insteadOfShopArticleExists = artikel.Shops.Exists(shop => shop.WawiId == ShopSettings.ShopInsteadOfTrigger);

                    if (!insteadOfShopArticleExists)
                        errors.Add(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop);
                }

                if (artikel.Unverkaeuflich)
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleNotSellable);

                if (artikel.HasPrice == false)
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

        /// <summary>
        /// Removes the feed row keyed by the article's WawiId and reports the existing ShopId;
        /// errors get the same feed name and header recovery as uploads.
        /// </summary>
        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Deleting artikel {0}", artikel);

            FeedUploadTask.Sync(Common.Upload.FeedAction.DeleteFile, artikel.WawiId.ToString(), LicenceKey, Shop.Id, s =>
            {
                onSuccess(artikel.ShopId);
            }, error =>
            {
                if (error is FeedNameMissingException)
                {
                    ShopSettings.FeedNameUploaded = false;

                    ExceptionUtils.DoCatched(() =>
                    {
                        SettingsConnector.SaveSettings(Unicorn, nameof(Check24Connector), Shop, ShopSettings);
                    });

                    SetFeedName();
                }

                if (error is HeaderNameMissingException)
                {
                    ShopSettings.HeaderHash = "header is missing";

                    ExceptionUtils.DoCatched(() =>
                    {
                        SettingsConnector.SaveSettings(Unicorn, nameof(Check24Connector), Shop, ShopSettings);
                    });

                    SetHeader();
                }

                onError(new ItemError(error.FullMessage(), true).ToList());
            });
        }

        /// <summary>
        /// Same as DeleteArtikel, keyed by the variant's WawiId.
        /// </summary>
        public override void DeleteVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose("Deleting vako {0}::{1}", artikel, vako);

            FeedUploadTask.Sync(Common.Upload.FeedAction.DeleteFile, vako.WawiId.ToString(), LicenceKey, Shop.Id, s =>
            {
                onSuccess(vako.ShopId);
            }, error =>
            {
                if (error is FeedNameMissingException)
                {
                    ShopSettings.FeedNameUploaded = false;

                    ExceptionUtils.DoCatched(() =>
                    {
                        SettingsConnector.SaveSettings(Unicorn, nameof(Check24Connector), Shop, ShopSettings);
                    });

                    SetFeedName();
                }

                if (error is HeaderNameMissingException)
                {
                    ShopSettings.HeaderHash = "header is missing";

                    ExceptionUtils.DoCatched(() =>
                    {
                        SettingsConnector.SaveSettings(Unicorn, nameof(Check24Connector), Shop, ShopSettings);
                    });

                    SetHeader();
                }

                onError(new ItemError(error.FullMessage(), true).ToList());
            });
        }

        /// <summary>
        /// Ignores force and uses FeedName, not _feedName, when no name is given.
        /// </summary>
        public override string GetFeedUrl(bool force = false, string feedName = null)
        {
            return FeedUploadTask.BuildFeedUrl(LicenceKey, Shop.Id, feedName ?? FeedName);
        }

        /// <summary>
        /// Parses the CSV stream with the article CSV map and hands each parsed row, converted back
        /// to an Artikel, to the callback.
        /// </summary>
        public override void GetArtikel(Action<Common.Artikel> onArtikel, System.IO.StreamReader streamReader)
        {
            Csv.MapCsvActionOnResult<Check24Artikel, Models.Check24ArtikelCsvMap>(check24Artikel =>
            {
                onArtikel(check24Artikel.ToArtikel());
            }, streamReader);
        }

        /// <summary>
        /// Removes every row of the remote feed; success is only logged and failure only produces a
        /// warning.
        /// </summary>
        public override void Purge()
        {
            FeedUploadTask.Sync(Common.Upload.FeedAction.PurgeFeed, LicenceKey, Shop.Id, s =>
            {
                Log.Info($"Purge successed for shop {Shop}");
            }, Log.Warning);
        }

        /// <summary>
        /// Moves the order file recorded by Bestellungen from the order folder to the backup folder
        /// so it is not read again. Success is reported even if the move fails, and then the file
        /// stays and is returned again on the next read.
        /// </summary>
        public override void SetAuftragsbestätigung(BestellungsInfo info, Action<Bestellung> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                if (info.Bestellung?.FileName?.HasContent() == true)
                {
                    Ftp.Rename(_access.Host, _access.User, _access.Password, _access.Port, true,
                        "/" + FTP_ORDER_DIR + "/" + info.Bestellung.FileName,
                        "/" + FTP_BACKUP_DIR + "/" + info.Bestellung.FileName);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            onSuccess(info.Bestellung);
        }

        /// <summary>
        /// Each read lists and downloads the FTP order folder again, so files not yet moved to
        /// backup are returned every time. A failing file is logged and skipped, and a failed
        /// listing gives an empty list.
        /// </summary>
        public override List<Bestellung> Bestellungen
        {
            get
            {
                var bestellungen = new List<Bestellung>();

                try
                {
                    List<string> fileNames = null;

                    try
                    {
                        fileNames = Ftp.List(_access.Host, _access.User, _access.Password, _access.Port, true, FTP_ORDER_DIR);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }

                    if (fileNames != null)
                    {
                        // The match is a case-insensitive substring test, so "12_Order.XML" is
                        // picked up and other files are ignored.
                        var orderFileNames = fileNames.Where(fileName => fileName.ToLower().Contains("order.xml"));

                        var fileCount = orderFileNames.Count();

                        Log.Info(string.Format("Found {0} files on check24 ftp", fileCount));

                        var i = 1;
                        // i is captured and increased by the callback, which relies on the files
                        // being handled one after another to count 1 to fileCount.
                        Ftp.DownloadMultipleFiles(_access.Host, _access.User, _access.Password, _access.Port, orderFileNames, FTP_ORDER_DIR, (orderFileName, orderFileStream) =>
                        {
                            Log.Info(string.Format("Processing file {0} of {1}", i++, fileCount));

                            try
                            {
                                var order = Order.Load(orderFileStream);
                                if (order != null)
                                {
                                    try
                                    {
                                        var bestellung = Check24Order.Convert(Shop, ShopSettings, order);
                                        if (bestellung != null)
                                        {
                                            // The file name is kept on the order so the
                                            // confirmation can find and move that exact file
                                            // later.
                                            bestellung.FileName = orderFileName;
                                            bestellungen.Add(bestellung);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warning(ex, Shop);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);
                }

                return bestellungen;
            }
        }

        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                List<String> to = new List<string>();

                // The delivery address mail comes first, then the original delivery mail, the
                // billing address, the original billing mail and finally the customer's mail.
                string emailTo = info.Bestellung.Lieferanschrift?.Email ?? info.Bestellung.MailLiOriginal ?? info.Bestellung.Rechnungsanschrift?.Email ?? info.Bestellung.MailReOriginal ?? info.Bestellung.Kunde.Email ?? string.Empty;

                if (string.IsNullOrEmpty(emailTo))
                {
                    // Without any address there is nothing to send, so this still counts as
                    // success.
                    onSuccess(null);
                    return;
                }

                to.Add(emailTo);

                Mailer mailer = new Mailer()
                {
                    from = "noreply@shop-mailer.example",
                    to = to,
                    subject = "Bestellung " + info.Bestellung.ShopId + " versendet",
                    server = "mailout.shop-mailer.example",
                    port = 587,
                    login = "<SMTP_LOGIN>",
                    pass = "<SMTP_PASSWORD>"
                };

                // Only the first shipment of the first delivery note goes into the mail; without
                // one, the mail is sent without a generated body.
                if (info.LieferscheinVersandInfos.Count > 0 && info.LieferscheinVersandInfos[0].VersandInfos.Count > 0)
                {
                    VersandInfo v = info.LieferscheinVersandInfos[0].VersandInfos[0];
                    try
                    {
                        VersandDienstleister vd = v.TryMapVersandDienstleister();

                        string emailToName = string.Empty;
                        try
                        {
                            // Each part falls back from the delivery to the billing address to the
                            // customer. With no salutation, first name "Max" and last name
                            // "Muster" this gives " Max Muster", which the trim turns into "Max
                            // Muster".
                            emailToName = emailToName + (info.Bestellung.Lieferanschrift?.Anrede ?? info.Bestellung.Rechnungsanschrift?.Anrede ?? info.Bestellung.Kunde.Anrede ?? string.Empty);
                            emailToName = emailToName + " " + (info.Bestellung.Lieferanschrift?.Vorname ?? info.Bestellung.Rechnungsanschrift?.Vorname ?? info.Bestellung.Kunde.Vorname ?? string.Empty);
                            emailToName = emailToName + " " + (info.Bestellung.Lieferanschrift?.Nachname ?? info.Bestellung.Rechnungsanschrift?.Nachname ?? info.Bestellung.Kunde.Nachname ?? string.Empty);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, Shop);
                        }

                        if (emailToName.HasContent())
                        {
                            emailToName = emailToName.Trim();
                        }

                        mailer.GenerateVersandPlain(emailToName, info.Bestellung.ShopId, info.Bestellung.Bestelldatum, Shop.Marketplace.ToString(), v.TrackingNummer, v.TrackingUrlWithFallback, vd.ToString(), v.Versanddatum);
                        mailer.GenerateVersandHtml(emailToName, info.Bestellung.ShopId, info.Bestellung.Bestelldatum, Shop.Marketplace.ToString(), v.TrackingNummer, v.TrackingUrlWithFallback, vd.ToString(), v.Versanddatum);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                }

                mailer.Send();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            // Success with no value is reported even when building or sending the mail failed,
            // because those failures are only logged.
            onSuccess(null);
        }

        /// <summary>
        /// No action is needed for paid orders; the callback is called right away.
        /// </summary>
        public override void SetBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            onSuccess(null);
        }

        public override void SetStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                List<String> to = new List<string>();

                // Unlike the shipping notice, the billing address mail is preferred here, followed
                // by the delivery address and then the customer.
                string emailTo = info.Bestellung.Rechnungsanschrift?.Email ?? info.Bestellung.MailReOriginal ?? info.Bestellung.Lieferanschrift?.Email ?? info.Bestellung.MailLiOriginal ?? info.Bestellung.Kunde.Email ?? string.Empty;

                if (string.IsNullOrEmpty(emailTo))
                {
                    onSuccess(null);
                    return;
                }

                to.Add(emailTo);

                Mailer mailer = new Mailer()
                {
                    from = "noreply@shop-mailer.example",
                    to = to,
                    subject = "Bestellung " + info.Bestellung.ShopId + " storniert",
                    server = "mailout.shop-mailer.example",
                    port = 587,
                    login = "<SMTP_LOGIN>",
                    pass = "<SMTP_PASSWORD>"
                };

                string emailToName = string.Empty;
                try
                {
                    emailToName = emailToName + (info.Bestellung.Lieferanschrift?.Anrede ?? info.Bestellung.Rechnungsanschrift?.Anrede ?? info.Bestellung.Kunde.Anrede ?? string.Empty);
                    emailToName = emailToName + " " + (info.Bestellung.Lieferanschrift?.Vorname ?? info.Bestellung.Rechnungsanschrift?.Vorname ?? info.Bestellung.Kunde.Vorname ?? string.Empty);
                    emailToName = emailToName + " " + (info.Bestellung.Lieferanschrift?.Nachname ?? info.Bestellung.Rechnungsanschrift?.Nachname ?? info.Bestellung.Kunde.Nachname ?? string.Empty);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);
                }

                if (emailToName.HasContent())
                {
                    emailToName = emailToName.Trim();
                }

                mailer.GenerateStornoPlain(emailToName, info.Bestellung.ShopId, info.Bestellung.Bestelldatum, Shop.Marketplace.ToString());
                mailer.GenerateStornoHtml(emailToName, info.Bestellung.ShopId, info.Bestellung.Bestelldatum, Shop.Marketplace.ToString());

                mailer.Send();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            // As with shipping, mail failures are only logged and the cancellation is reported as
            // done.
            onSuccess(null);
        }

        /// <summary>
        /// Credentials count as valid if the order folder can be listed; the checked access also
        /// replaces the stored one for later calls.
        /// </summary>
        public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
        {
            if (shopSettingsToValidate == null)
                return false;

            try
            {
                _access = shopSettingsToValidate.Access.To<Check24Access>();
                if (_access == null)
                    return false;

                Ftp.List(_access.Host, _access.User, _access.Password, _access.Port, FTP_PASSIVE_MODE, FTP_ORDER_DIR);

                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
                return false;
            }
        }

        public override bool ValidateCredentials(Object param1, Object param2 = null, Object param3 = null, Object param4 = null)
        {
            try
            {
                // The arguments are used as host, port, user and password in the order param1,
                // param2, param3, param4; a null param2 falls back to a fixed port number, and any
                // cast or FTP failure gives false.
                Ftp.List((dynamic)param1, (dynamic)param3, (dynamic)param4, (int)(dynamic)(param2 ?? 44021), FTP_PASSIVE_MODE, FTP_ORDER_DIR);

                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
                return false;
            }
        }

        /// <summary>
        /// Empty lists: this connector declares no required base, article or category fields.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase() => new List<ArtikelBaseFields>();
        public override List<ArtikelFields> AssertArtikel() => new List<ArtikelFields>();
        public override List<KategorieFields> AssertKategorien() => new List<KategorieFields>();
    }
}
