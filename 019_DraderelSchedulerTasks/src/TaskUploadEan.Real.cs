using System;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Hitmeister;

namespace Draderel.Scheduler.Tasks
{
    // The Real (Hitmeister) product data upload; the parts it shares with Metro stand in TaskUploadEan.Metro.cs.
    public partial class TaskUploadEan
    {
        /// <summary>
        /// Uploads the product data CSV to Real. Nothing is sent when the shop turns CSV listing
        /// off or no article is found, and scheduled runs are spaced by RealWaitTimeTillNextUpload
        /// hours.
        /// </summary>
        private void UploadRealProductData(DatabaseConnector unicorn, UShop uShop, ApplicationSettings appSettings, string licenceKey, ShopSettings shopSettings, HitmeisterConnector hitmeisterConnector, Action<Artikel> articlePreprocessor)
        {
            var realSettings = shopSettings.To<HitmeisterShopSettings>();
            if (realSettings.NoCsvListing)
            {
                return;
            }

            // An explicit article skips the wait. Otherwise, with the last upload at 08:00 and a
            // wait of 6 hours, runs before 14:00 return here.
            if (ExplicitArticle == null && DateTime.Now < realSettings.LastProductDataUpload.AddHours(RealWaitTimeTillNextUpload))
            {
                return;
            }

            SetJob(unicorn, uShop, "Start uploading productdata for real");
            hitmeisterConnector.OnCreate();
            var maximumImageCount = hitmeisterConnector.MaxPicturesOnMarketplace;
            var artikelList = LoadProductData(unicorn, uShop, appSettings, licenceKey, shopSettings, hitmeisterConnector,
                articlePreprocessor, appSettings.SlowUpstream ? RealSlowCsvLimit : RealCsvLimit);
            if (artikelList.Count == 0)
            {
                return;
            }

            var properties = GetPropertyNames(artikelList);
            // Max throws on an empty list, so the count check above has to stay before this. The
            // header and every row get imageCount image columns.
            var imageCount = artikelList.Max(a => a.ArtikelBilder.Count);
            var header = CreateRealCsvHeader(properties, imageCount, maximumImageCount);
            hitmeisterConnector.UploadEan(CreateCsv(header, artikelList, properties, shopSettings, imageCount, maximumImageCount),
                url => OnProductDataUploaded(unicorn, uShop, artikelList),
                errors => Log.Warning("Real product data upload failed: " + string.Join(", ", errors), uShop));

            // Only scheduled runs move the time stamp, so uploading a single article never delays
            // the next full upload.
            if (ExplicitArticle == null)
            {
                // Set without looking at the upload's result.
                realSettings.LastProductDataUpload = DateTime.Now;
                SettingsConnector.SaveSettings(unicorn, CurrentTaskName, uShop, realSettings, true);
            }
        }
    }
}
