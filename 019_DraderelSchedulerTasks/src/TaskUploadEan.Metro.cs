using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace;
using Draderel.Marketplace.MetroMarkets;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Scheduler.Tasks
{
    // The product data upload of the CSV marketplaces (Metro here, Real beside), with what both share.
    public partial class TaskUploadEan
    {
        private static readonly string DummyImageUrl = ArtikelBild.CreateDummyImage().Url;

        /// <summary>
        /// The shop's own properties that go to no Metro column (the same the Real file leaves out).
        /// </summary>
        private static readonly List<string> MetroAdditionalNotMappableAttribute = new List<string>
        {
            "zustand", "condition", "b-ware beschreibung", "zustand beschreibung", "repricerminimumpriceabsolute",
            "repricerminimumpricepercent", "versandgruppe", "versandkostengruppe"
        };

        private void UploadMetroProductData(DatabaseConnector unicorn, UShop uShop, ApplicationSettings appSettings, string licenceKey, ShopSettings shopSettings, MetroMarketsConnector metroMarketsConnector, Action<Artikel> articlePreprocessor)
        {
            var metroSettings = shopSettings.To<MetroMarketsShopSettings>();
            if (metroSettings.NoCsvListing)
            {
                return;
            }

            // As for Cdiscount, the wait applies only to the scheduled run.
            if (ExplicitArticle == null && DateTime.Now < metroSettings.LastProductDataUpload.AddHours(MetroWaitTimeTillNextUpload))
            {
                return;
            }

            SetJob(unicorn, uShop, "Start uploading productdata for metro");
            metroMarketsConnector.OnCreate();
            var maximumImageCount = metroMarketsConnector.MaxPicturesOnMarketplace;
            var artikelList = LoadProductData(unicorn, uShop, appSettings, licenceKey, shopSettings, metroMarketsConnector,
                articlePreprocessor, appSettings.SlowUpstream ? MetroSlowCsvLimit : MetroCsvLimit);
            if (artikelList.Count == 0)
            {
                return;
            }

            var properties = GetMetroIndividualProperties(GetPropertyNames(artikelList), metroMarketsConnector);
            // Max throws on an empty sequence; the return above guarantees at least one article
            // here.
            var imageCount = artikelList.Max(a => a.ArtikelBilder.Count);
            var header = CreateMetroCsvHeader(properties, imageCount, maximumImageCount, metroMarketsConnector);
            metroMarketsConnector.UploadEan(CreateCsv(header, artikelList, properties, shopSettings, imageCount, maximumImageCount),
                url => OnProductDataUploaded(unicorn, uShop, artikelList),
                errors => Log.Warning("Metro product data upload failed: " + string.Join(", ", errors), uShop));

            // An explicit single-article upload leaves the timestamp alone, so it never delays the
            // next scheduled run.
            if (ExplicitArticle == null)
            {
                metroSettings.LastProductDataUpload = DateTime.Now;
                SettingsConnector.SaveSettings(unicorn, CurrentTaskName, uShop, metroSettings, true);
            }
        }

        /// <summary>
        /// The products marked for the product data upload (at most limit, or the explicit one),
        /// made into articles, preprocessed and with their pictures prepared.
        /// </summary>
        private List<Artikel> LoadProductData(DatabaseConnector unicorn, UShop uShop, ApplicationSettings appSettings, string licenceKey, ShopSettings shopSettings, MarketplaceConnector connector, Action<Artikel> articlePreprocessor, int limit)
        {
            var uArtikelList = ExplicitArticle == null
                ? UArtikel.WithFlag(unicorn, uShop, ArtikelFlag.UploadEan, true, limit)
                : new List<UArtikel> { ExplicitArticle };
            SetJob(unicorn, uShop, $"Found {uArtikelList.Count} products on database marked for uploading productdata");

            var artikelList = new List<Artikel>();
            // With nothing marked, the Wawi connection is never opened.
            if (uArtikelList.Count == 0)
            {
                return artikelList;
            }

            DatabaseConnector.DoWithWawi(uShop, wawi =>
            {
                foreach (var uArtikel in uArtikelList)
                {
                    try
                    {
                        // A missing Wawi article is skipped the same way and also stays flagged.
                        var tArtikel = TArtikel.GetById(wawi, uArtikel.WawiArtId, false);
                        var artikel = tArtikel == null ? null : CreateArtikel(wawi, unicorn, uShop, tArtikel, connector.MaxPicturesOnMarketplace, connector.AllowedLanguages);
                        if (artikel != null)
                        {
                            // The preprocessor runs before the pictures are prepared, so its
                            // changes to the article are what PrepareImages sees.
                            articlePreprocessor(artikel);
                            PrepareImages(wawi, shopSettings, licenceKey, artikel, uShop, appSettings, connector.MaxPicturesOnMarketplace);
                            artikelList.Add(artikel);
                        }
                    }
                    catch (Exception e)
                    {
                        // A failing article is only logged, so the rest of the batch still
                        // uploads. It keeps its UploadEan flag because only loaded articles are
                        // re-flagged, so it is tried again on the next run.
                        Log.Warning(e.Message, uShop);
                    }
                }
            });
            return artikelList;
        }

        private static HashSet<string> GetPropertyNames(IEnumerable<Artikel> artikelList)
        {
            var names = new HashSet<string>();
            foreach (var artikel in artikelList)
            {
                foreach (var attribut in new[] { artikel.ArtikelAttribute, artikel.ArtikelMerkmale, artikel.EigeneFelder }
                             .Where(l => l != null).SelectMany(l => l))
                {
                    // Untitled attributes give no column. Names are deduplicated case-sensitively,
                    // so titles differing only in case become separate names.
                    if (attribut.Titel.HasContent())
                    {
                        names.Add(attribut.Titel);
                    }
                }
            }

            return names;
        }

        /// <summary>
        /// The header line, then one line per article that has a row (an article without EAN or
        /// working picture has none); fields are separated by ";" and quoted.
        /// </summary>
        private static string CreateCsv(IEnumerable<string> header, IEnumerable<Artikel> artikelList, HashSet<string> properties, ShopSettings shopSettings, int imageCount, int maximumImageCount)
        {
            var lines = new List<IEnumerable<string>> { header };
            // The row builder is shared with the Real file. An empty row means the article has no
            // line, and it is dropped so no blank line is written.
            lines.AddRange(artikelList.Select(a => ArtikelToRealCsv(a, properties, shopSettings, imageCount, maximumImageCount))
                .Where(row => row.Count > 0));
            // Every field is quoted and inner quotes are doubled, so a ";" or line break inside a
            // value stays in its field; null becomes an empty field. For example, 12" Rohr is
            // written as "12"" Rohr".
            return string.Join("\r\n", lines.Select(l => string.Join(";", l.Select(v => "\"" + (v ?? string.Empty).Replace("\"", "\"\"") + "\""))));
        }

        private void OnProductDataUploaded(DatabaseConnector unicorn, UShop uShop, List<Artikel> artikelList)
        {
            foreach (var artikel in artikelList)
            {
                UArtikel.ReplaceFlag(unicorn, uShop, artikel, ArtikelFlag.UploadEan, ArtikelFlag.EanUploaded, null);
            }

            if (ExplicitArticle != null)
            {
                OnUploadedExplicitArticle("successed");
            }
        }
    }
}
