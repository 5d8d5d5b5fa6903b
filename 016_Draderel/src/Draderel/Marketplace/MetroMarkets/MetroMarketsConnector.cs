/*
 * Connects one shop to Metro Markets. Articles go out as offers, and product data goes out as a
 * CSV file whose storage link is posted to the uploads endpoint. The shop's offers and orders are
 * read back. OnCreate fills the settings and access that every MetroMarketsRequest.CreateRequest
 * call receives; until it runs, _access is null. Failures become ItemError lists for writes, while
 * for reads they are logged or dropped. Orders are read in two steps: first the order list, then
 * each order by its id.
 */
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
using Draderel.Marketplace.MetroMarkets.Model;
using Draderel.Utils;

namespace Draderel.Marketplace.MetroMarkets
{
    /// <summary>
    /// Connector of a Metro Markets shop: product data goes up as a CSV file whose link is handed
    /// to the PIM service's "uploads" endpoint (TaskUploadEan builds the file); offers (stock and
    /// price) go to the inventory service, orders come from the order management service.
    /// </summary>
    public class MetroMarketsConnector : MarketplaceConnector
    {
        /// <summary>
        /// Both fields are read from ShopSettings in OnCreate, and _access is passed to every
        /// request builder and to every Handle call.
        /// </summary>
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

        public MetroMarketsConnector(UShop shop) : base(shop, "MetroMarkets", Features.Artikel, Features.ConnectorQuickUpdate,
            Features.GetArtikel, Features.Bestellung)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // A second OnCreate call keeps the settings read the first time, although
            // base.OnCreate still runs again.
            if (_shopSettings != null)
            {
                return;
            }

            _shopSettings = ShopSettings.To<MetroMarketsShopSettings>();
            _access = ShopSettings.Access.To<MetroMarketsAccess>();
        }

        public void UploadEan(string csv, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // A string with no newline, such as an empty file or a header line alone, splits into
            // one part and is reported as success without any upload. "head\nrow" splits into two
            // parts and goes on.
            if (csv.Split('\n').Length <= 1)
            {
                onSuccess("not needet, because empty csv!");
                return;
            }

            // With NoCsvListing set, the method only logs and returns, and it calls neither
            // onSuccess nor onError.
            if (_shopSettings != null && _shopSettings.NoCsvListing)
            {
                Log.Info("No metro CSV Listing is activated!");
                return;
            }

            // The PIM service reads the file from a link, so the file goes to the storage first.
            new MediaUploadTask(new MediaFile(MediaFileType.CSV, Encoding.UTF8.GetBytes(csv)), LicenceKey,
                url =>
                {
                    // The request is built inside the upload's success callback, so it happens
                    // only once the storage has returned the file link.
                    var request = MetroMarketsRequest.CreateRequest("uploads", Shop, _access);
                    if (request == null)
                    {
                        onError(new ItemError("Metro Markets request could not be built (access missing)", true).ToList());
                        return;
                    }

                    try
                    {
                        // The body is an object whose only member is url, and on success the
                        // caller receives that same link. Exceptions from posting or handling are
                        // logged and reported as a single ItemError.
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

        /// <summary>
        /// Create, full update and quick update all send the same complete offer, so quick updates
        /// have no lighter path.
        /// </summary>
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            SendOffer(artikel, onSuccess, onError);
        }

        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            SendOffer(artikel, onSuccess, onError);
        }

        public override void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            SendOffer(artikel, onSuccess, onError);
        }

        /// <summary>
        /// Posts the article's offer (identifier, stock, price with shipping, processing times) to
        /// the inventory service; the offer keeps the article's ids.
        /// </summary>
        private void SendOffer(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            var request = MetroMarketsRequest.CreateRequest("offers", Shop, _access);
            if (request == null)
            {
                onError(new ItemError("Metro Markets request could not be built (access missing)", true).ToList());
                return;
            }

            try
            {
                // The offer is built inside the try, so an exception from its constructor reaches
                // onError just like a failed post. Success passes null because no id is read from
                // the answer.
                var offer = new MetroMarketsOfferPost(Shop, artikel, Unicorn, ShopSettings, MarketplaceSettings);
                MetroMarketsRequest.Handle(request.Post(offer, SecurityProtocolLevel.Tls12), onError, () => onSuccess(null), _access, Shop);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
                onError(new ItemError(ex.Message, true).ToList());
            }
        }

        /// <summary>
        /// The shop's offers on the marketplace.
        /// </summary>
        public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
        {
            var request = MetroMarketsRequest.CreateRequest("offers", Shop, _access);
            if (request == null)
            {
                return;
            }

            // Errors from the offers call are dropped, so a failed read looks the same as a shop
            // with no offers. A null Items list is skipped, and so is any offer whose ToArtikel
            // gives null.
            MetroMarketsRequest.Handle(request.Get<MetroMarketsGetOfferGetList>(SecurityProtocolLevel.Tls12), errors => { },
                offers => offers.Items?.ForEach(offer =>
                {
                    var artikel = offer.ToArtikel(Shop);
                    if (artikel != null)
                    {
                        onArtikel(artikel);
                    }
                }), error => false, _access, Shop);
        }

        /// <summary>
        /// The shop's orders: the list of the order management service, each order then fetched
        /// whole and read into a Bestellung (test orders and orders without an address are left out).
        /// </summary>
        public override List<Bestellung> Bestellungen
        {
            get
            {
                // The list is created before the try, so it is still returned, possibly partly
                // filled, when an exception stops the loop.
                var bestellungen = new List<Bestellung>();
                try
                {
                    var request = MetroMarketsRequest.CreateRequest("orders", Shop, _access);
                    if (request == null)
                    {
                        return bestellungen;
                    }

                    var items = new List<MetroMarketsBestellungItem>();
                    MetroMarketsRequest.Handle(request.Get<MetroMarketsBestellungQuery>(SecurityProtocolLevel.Tls12), errors => { },
                        query => items.AddRange(query.Items ?? new List<MetroMarketsBestellungItem>()), error => false, _access, Shop);

                    foreach (var item in items)
                    {
                        // Each listed order is fetched again by its OrderId, one request per
                        // order. An order whose request cannot be built is skipped, and errors of
                        // a single order are dropped while the loop goes on.
                        var orderRequest = MetroMarketsRequest.CreateRequest("orders/{orderId}", Shop, _access)?.WithPathParameter("orderId", item.OrderId);
                        if (orderRequest == null)
                        {
                            continue;
                        }

                        MetroMarketsRequest.Handle(orderRequest.Get<MetroMarketsBestellung>(SecurityProtocolLevel.Tls12), errors => { }, order =>
                        {
                            var bestellung = order.ToBestellung(Shop, ShopSettings);
                            if (bestellung != null)
                            {
                                bestellungen.Add(bestellung);
                            }
                        }, error => false, _access, Shop);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);
                }

                return bestellungen;
            }
        }

        /// <summary>
        /// Each of the three Assert overrides returns a new empty list on every call, so nothing a
        /// caller adds to it is shared.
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
    }
}
