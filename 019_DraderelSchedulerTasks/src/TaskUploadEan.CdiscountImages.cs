/*
 * Uploads product data to the Cdiscount marketplace in batches and builds the column list for a
 * property CSV. The upload stops early if the connector lacks article properties, if product data
 * listing is switched off, or, for batch runs, if the wait since the last upload has not passed.
 * It then gathers flagged products, or one explicit article, and builds each from the Wawi
 * database. It loads, sorts and uploads each product's images, skipping duplicates, and hands the
 * list to the connector. The header helper combines standard column names, filtered custom
 * properties and a capped number of picture columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Marketplace.CDiscount;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Artikel = Draderel.Common.Artikel;
using ArtikelBase = Draderel.Common.ArtikelBase;
using ArtikelBild = Draderel.Common.ArtikelBild;

namespace Draderel.Scheduler.Tasks
{
    public partial class TaskUploadEan : Executor.Task
    {
        /// <summary>
        /// Returns silently on any of the three early checks. An explicit article skips the
        /// wait-time check and the flag query but still needs the feature and the listing setting.
        /// </summary>
        private void UploadCdiscountProductData(DatabaseConnector unicorn, UShop uShop, ApplicationSettings appSettings, string licenceKey, ShopSettings shopSettings, CdiscountConnector cdiscountConnector)
        {
            // Abbruch falls Cdiscount-Maklpatzanbindung deaktiviert ist
            if (!cdiscountConnector.Supports(Features.ArtikelEigenschaften))
            {
                return;
            }
            var cdiscountSettings = shopSettings.To<Common.Settings.Shops.CdiscountShopSettings>();

            // Abbruch falls in Einstellungen festgelegt, das keine Artikeldaten hochgeladen werden sollen
            if (cdiscountSettings.NoProductDataListing)
            {
                return;
            }

            // The same connector limit is passed to CreateArtikel below, so building an article
            // and uploading its images use one picture cap.
            var maximumImageCount = cdiscountConnector.MaxPicturesOnMarketplace;

            // Abbruch falls letzter Upload vor 12 oder weniger Stunden stattgefunden hat
            if (ExplicitArticle == null)
            {
                // Worked example for a 12-hour wait: with the last upload at 08:00, a run at 19:59
                // returns here and one at 20:00 continues.
                if (DateTime.Now < cdiscountSettings.LastProductDataUpload.AddHours(CdiscountWaitTimeTillNextUpload))
                {
                    return;
                }
            }

            // The batch size depends on SlowUpstream and caps how many flagged products one run
            // reads.
            var uploadCount = appSettings.SlowUpstream ? CdiscountSlowCsvLimit : CdiscountCsvLimit;

            SetJob(unicorn, uShop, "Start uploading batched productdata for cdiscount");
            // Runs the connector's OnCreate once per batch, before any product is built.
            cdiscountConnector.OnCreate();
            List<UArtikel> uArtikelList;

            if (ExplicitArticle == null)
            {
                // Reads at most uploadCount products that carry the UploadEan flag for this shop.
                uArtikelList = UArtikel.WithFlag(unicorn, uShop, ArtikelFlag.UploadEan, true, uploadCount);
            }
            else
            {
                // An explicit article makes a one-item list, with no flag or limit applied.
                uArtikelList = new List<UArtikel> {ExplicitArticle};
            }
            

            var uArtikelListCount = uArtikelList.Count;

            SetJob(unicorn, uShop,
                $"Found {uArtikelListCount} products on database marked for uploading productdata");
            if (uArtikelListCount > 0)
            {
                // All Wawi reads happen inside this callback, on the wawi connection it supplies.
                DatabaseConnector.DoWithWawi(uShop, wawi =>
                {
                    // Used only for progress messages, counting from 1.
                    var iterator = 1;
                    var artikelList = new List<Artikel>();
                    uArtikelList.ForEach(uArtikel =>
                    {
                        // Each product has its own try, so one failing product is logged and
                        // skipped while the rest of the batch continues.
                        try
                        {
                            SetJob(unicorn, uShop, $"PrepareImages product {iterator++} / {uArtikelListCount}");
                            var tArtikel = TArtikel.GetById(wawi, uArtikel.WawiArtId, false);
                            // A missing Wawi row, or a null from CreateArtikel when the lookup
                            // throws ArgumentException, drops the product without a warning.
                            if (tArtikel != null)
                            {
                                var artikel = CreateArtikel(wawi, unicorn, uShop, tArtikel, cdiscountConnector.MaxPicturesOnMarketplace, cdiscountConnector.AllowedLanguages);
                                if (artikel != null)
                                {
                                    PrepareImages(wawi, shopSettings, licenceKey, artikel, uShop, appSettings, maximumImageCount);
                                    artikelList.Add(artikel);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e.Message, uShop);
                        }
                    });
                    SetJob(unicorn, uShop, $"Successfully prepared {artikelList.Count} products");
                    try
                    {
                        // The connector gets the list even when every product was skipped.
                        if (cdiscountConnector.UploadProductDataList(artikelList))
                        {
                            try
                            {
                                if (ExplicitArticle != null)
                                {
                                    // The explicit-article callback runs only when the connector
                                    // reports success, and its own exception is logged rather than
                                    // passed on.
                                    OnUploadedExplicitArticle("successed");
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex.Message, uShop);
                            }
                        }

                        // For batch runs, the timestamp is saved whether the upload returned true
                        // or false. If UploadProductDataList throws, the catch below skips this
                        // step, so the next run does not wait.
                        if (ExplicitArticle == null)
                        {
                            cdiscountSettings.LastProductDataUpload = DateTime.Now;
                            SettingsConnector.SaveSettings(unicorn, CurrentTaskName, uShop, cdiscountSettings, true);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e.Message, uShop);
                    }
                });
            }
        }

        /// <summary>
        /// Builds the article with an empty feature set and the country fixed to DE. Only
        /// ArgumentException becomes null; any other exception reaches the caller's per-product
        /// catch.
        /// </summary>
        private static Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TArtikel tArtikel, int maxPictures, List<Sprache> allowedLanguages)
        {
            try
            {
                return TArtikel.CreateArtikel(wawi, unicorn, shop, tArtikel, allowedLanguages, new HashSet<Features>(), maxPictures, Land.DE);
            }
            catch (ArgumentException)
            {
                // Let's ignore that the product was not found because it was just deleted.
            }

            return null;
        }

        /// <summary>
        /// Overload for the TArtikel2 table type, with no picture limit or country. It follows the
        /// same null-on-ArgumentException rule.
        /// </summary>
        private static Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Wawi.JTL.Table.TArtikel2 tArtikel, List<Sprache> allowedLanguages)
        {
            try
            {
                return tArtikel.CreateArtikel(wawi, unicorn, shop, allowedLanguages, new HashSet<Features>());
            }
            catch (ArgumentException)
            {
                // Let's ignore that the product was not found because it was just deleted.
            }

            return null;
        }

        /// <summary>
        /// Has two phases: loading and optionally sorting image data once per article, then
        /// uploading images up to maximumImageCount.
        /// </summary>
        private static void PrepareImages(DatabaseConnector wawi, ShopSettings shopSettings, string licenceKey, Artikel artikel, UShop uShop, ApplicationSettings appSettings, int maximumImageCount)
        {
            // The PicturesLoaded flag makes a second call skip loading and sorting and go straight
            // to the upload loop.
            if (!artikel.PicturesLoaded)
            {
                var removeTransparency = shopSettings.RemoveTransparency;

                artikel.ArtikelBilder.ForEach(b =>
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Each image load is wrapped on its own in ExceptionUtils.DoCatched at
                        // Verbose level, so one bad image does not stop the others.
                        TArtikelBildContent.LoadImageData(
                            wawi,
                            uShop,
                            b,
                            artikel.WawiId,
                            removeTransparency: removeTransparency);
                    }, false, Log.LogLevel.Verbose);
                });
                artikel.VakoArtikel.ForEach(vakoArtikel =>
                {
                    vakoArtikel.ArtikelBilder.ForEach(b =>
                    {
                        ExceptionUtils.DoCatched(() =>
                        {
                            // Variation images are loaded with the parent article's WawiId, not
                            // the variation's.
                            TArtikelBildContent.LoadImageData(
                                wawi,
                                uShop,
                                b,
                                artikel.WawiId,
                                removeTransparency: removeTransparency);
                        }, false, Log.LogLevel.Verbose);
                    });
                    // Each variation is marked loaded after its own images, while the parent flag
                    // is set only after sorting.
                    vakoArtikel.PicturesLoaded = true;
                });

                // Sorting replaces the image lists with the result of SortImages, for the parent
                // and then each variation.
                if (appSettings.SortImages)
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        artikel.ArtikelBilder = TArtikelBildContent.SortImages(wawi, uShop, shopSettings, artikel.ArtikelBilder, artikel);
                    }, false, Log.LogLevel.Verbose);
                    artikel.VakoArtikel.ForEach(vakoArtikel =>
                    {
                        ExceptionUtils.DoCatched(() =>
                        {
                            vakoArtikel.ArtikelBilder = TArtikelBildContent.SortImages(wawi, uShop, shopSettings, vakoArtikel.ArtikelBilder, vakoArtikel);
                        }, false, Log.LogLevel.Verbose);
                    });
                }

                artikel.PicturesLoaded = true;
            }

            // Bilder hochladen
            var processedMd5Hashes = new List<string>();
            // Two lists catch duplicates: one by content hash and one by URL. Matching either list
            // skips the image.
            var processedUrls = new List<string>();
            var iterator = 0;
            var maxPictureFileSize = MarketplaceConnectors.Create(uShop).MaxPictureFileSize;

            foreach (var artikelBild in artikel.ArtikelBilder)
            {
                // The counter grows before the duplicate checks, so skipped duplicates also use up
                // slots. With a maximum of 3 and images A, A, B, C, only A and B are handled.
                if (iterator++ >= maximumImageCount)
                {
                    break;
                }

                // The hash comes from the image bytes, then from the URL text, then from the
                // WawiId as text, whichever is first non-empty.
                var md5Hash = string.Empty;
                if (artikelBild.Image != null && artikelBild.Image.Length > 0)
                {
                    md5Hash = MediaUploadTask.GetFileHash(artikelBild.Image);
                }

                if (md5Hash.IsNullOrEmpty() && TextUtils.HasContent(artikelBild.Url, false))
                {
                    md5Hash = HashUtils.CalculateMd5Hash(artikelBild.Url);
                }

                if (md5Hash.IsNullOrEmpty())
                {
                    md5Hash = HashUtils.CalculateMd5Hash(artikelBild.WawiId.ToString());
                }

                if (md5Hash.HasContent() && processedMd5Hashes.Contains(md5Hash))
                {
                    Log.Info("Bild was already uploaded.");
                    continue;
                }

                if (artikelBild.Url.HasContent() && processedUrls.Contains(artikelBild.Url))
                {
                    Log.Info("Bild was already uploaded.");
                    continue;
                }

                // Only images that have bytes but no URL are sent through ArtikelBildUploadTask;
                // images that already have a URL are only recorded.
                if (artikelBild.Image != null && artikelBild.Url.IsNullOrEmpty())
                {
                    new ArtikelBildUploadTask(artikelBild, licenceKey, maxPictureFileSize).OnCreate();
                }

                // The image is recorded after handling, so later copies with the same hash or URL
                // are skipped.
                if (md5Hash.HasContent() && !processedMd5Hashes.Contains(md5Hash))
                {
                    processedMd5Hashes.Add(md5Hash);
                }

                if (artikelBild.Url.HasContent() && !processedUrls.Contains(artikelBild.Url))
                {
                    processedUrls.Add(artikelBild.Url);
                }
            }
        }

        /// <summary>
        /// A new list is built on every read, with "locale" added after the fixed names. All
        /// entries are lower case because callers compare lowercased property names against them.
        /// </summary>
        private static List<string> StandardRealProperties
        {
            get
            {
                var standardProperties = new List<string>
                {
                    "id_category", // id_cdiscount_category
                    "category", // kategorie
                    "ean", // ean
                    "title",
                    "short_description",
                    "description", // beschreibung
                    "manufacturer", // hersteller
                    "mpn", // hersteller-artikelnummer
                    "content_volume", // volumen
                    "weight", // gewicht
                    "length", // länge
                    "width", // breite
                    "area", // stärke
                    "quantity", // inhalt
                    "isbn"
                };

                standardProperties.Add("locale");

                return standardProperties;
            }
        }

        /// <summary>
        /// Column order is the standard names, then the remaining custom properties, then one
        /// "picture" column per image, capped at maximumImageCount.
        /// </summary>
        private static IEnumerable<string> CreateRealCsvHeader(HashSet<string> properties, int imageCount, int maximumImageCount)
        {
            var standarHeader = StandardRealProperties;
            var propertyHeader = new HashSet<string>();

            foreach (var property in properties)
            {
                // Each check uses the lowercased and trimmed name. The repricer absolute check
                // uses Contains, so any name containing that text is dropped. The HashSet keeps
                // the original spelling, so "Color" and "color " both become columns.
                if (!property.ToLower().Trim().Equals("zustand")
                    && !property.ToLower().Trim().Equals("condition")
                    && !property.ToLower().Trim().Equals("b-ware beschreibung")
                    && !property.ToLower().Trim().Equals("zustand beschreibung")
                    && !property.ToLower().Trim().Contains("repricerminimumpriceabsolute")
                    && !property.ToLower().Trim().Equals("repricerminimumpricepercent")
                    && !property.ToLower().Trim().Equals("versandgruppe")
                    && !property.ToLower().Trim().Equals("versandkostengruppe")
                    && !standarHeader.Contains(property.ToLower().Trim()))
                {
                    propertyHeader.Add(property);
                }
            }

            // Worked example: 8 images with a maximum of 5 give five "picture" columns.
            if (imageCount > maximumImageCount)
            {
                imageCount = maximumImageCount;
            }

            // Custom properties come out in HashSet enumeration order, between the standard names
            // and the picture columns.
            return standarHeader.Concat(propertyHeader).Concat(Enumerable.Repeat("picture", imageCount));
        }
    }
}
