using System;
using System.Collections.Generic;
using System.Text;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Marketplace.Metro_Markets;
using Draderel.Utils;

namespace Draderel.Marketplace.MetroMarkets
{
    /// <summary>
    /// Connector of a Metro Markets shop: product data goes up as a CSV file whose link is handed
    /// to the PIM service's "uploads" endpoint (TaskUploadEan builds the file).
    /// </summary>
    public class MetroMarketsConnector : MarketplaceConnector
    {
        private MetroMarketsShopSettings _shopSettings;
        private MetroMarketsAccess _access;

        /// <summary>
        /// The fixed columns of the product data file, in the order TaskUploadEan writes their
        /// values; "image" stands for the picture columns at the end.
        /// </summary>
        public readonly List<string> NotMappableAttributes = new List<string>
        {
            "id_category", "category", "ean", "title", "short_description", "description", "manufacturer", "mpn",
            "content_volume", "weight", "length", "width", "area", "quantity", "isbn", "locale", "image"
        };

        public MetroMarketsConnector(UShop shop) : base(shop, "MetroMarkets", Features.Artikel)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            if (_shopSettings != null)
            {
                return;
            }

            _shopSettings = ShopSettings.To<MetroMarketsShopSettings>();
            _access = ShopSettings.Access.To<MetroMarketsAccess>();
        }

        public void UploadEan(string csv, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (csv.Split('\n').Length <= 1)
            {
                onSuccess("not needet, because empty csv!");
                return;
            }

            if (_shopSettings != null && _shopSettings.NoCsvListing)
            {
                Log.Info("No metro CSV Listing is activated!");
                return;
            }

            // The PIM service reads the file from a link, so the file goes to the storage first.
            new MediaUploadTask(new MediaFile(MediaFileType.CSV, Encoding.UTF8.GetBytes(csv)), LicenceKey,
                url =>
                {
                    var request = MetroMarketsRequest.CreateRequest("uploads", Shop, _access);
                    if (request == null)
                    {
                        onError(new ItemError("Metro Markets request could not be built (access missing)", true).ToList());
                        return;
                    }

                    try
                    {
                        MetroMarketsRequest.Handle(request.Post(new { url }, SecurityProtocolLevel.Tls12), onError,
                            () => onSuccess(url), _access, Shop);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                        onError(new ItemError(ex.Message, true).ToList());
                    }
                }, e => { onError(new ItemError(e.Message, true).ToList()); }
            ).OnCreate();
        }

        public override List<Bestellung> Bestellungen => new List<Bestellung>();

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
    }
}
