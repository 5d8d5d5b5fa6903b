using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using AutoMapper;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Utils;

namespace Draderel.Marketplace.CDiscount
{
    /// <summary>
    /// Connector of a Cdiscount shop: sends product data and offers as packages (CdiscountUpload),
    /// whose link the marketplace API service fetches; the service takes them in later, and
    /// CheckStatus reads the outcome of each article's package.
    /// </summary>
    public class CdiscountConnector : BatchMarketplaceConnector
    {
        /// <summary>
        /// Serializes building and uploading packages in the shared temp folders (CdiscountUpload).
        /// </summary>
        public static readonly object LockObject = new object();

        /// <summary>
        /// Set once the marketplace has answered that the request quota is used up.
        /// </summary>
        public static bool QuoteReached { get; set; }

        public CdiscountConnector(UShop shop) : base(shop, "Cdiscount", Features.Artikel, Features.ArtikelEigenschaften,
            Features.ConnectorQuickUpdate, Features.GetArtikel, Features.Bestellung, Features.DetectStatus, Features.Purge)
        {
            // The product texts are taken in French first (CdiscountProducts), orders are paid
            // through the marketplace (CdiscountConverters).
            SupportedLanguages.Add(Sprache.Franzoesisch);
            SupportedZahlungsarten.Clear();
            SupportedZahlungsarten.Add(Zahlungsart.EU_Bestellung);
        }

        /// <summary>
        /// The header of every call to the marketplace API service, with the shop's access token.
        /// </summary>
        private HeaderMessage Header => new HeaderMessage
        {
            Context = new ContextMessage { SiteID = 100 },
            Security = new SecurityContext { TokenId = ShopSettings.Access.To<CDiscountAccess>().AccessToken },
            Version = "1.0"
        };

        /// <summary>
        /// Sends the articles as one product package (CdiscountProducts); true when the service
        /// took it and gave a package id.
        /// </summary>
        public bool UploadProductDataList(List<Artikel> artikelList)
        {
            if (artikelList.Count == 0)
            {
                return false;
            }

            var header = Header;
            var success = false;
            DatabaseConnector.DoWithUnicorn(unicorn => success = CdiscountProducts.SendProductCreationRequest(unicorn, Shop,
                ShopSettings, MarketplaceSettings, header, artikelList, LicenceKey, AllowedLanguages));
            return success;
        }

        /// <summary>
        /// The article as a CdiscountArtikel: its shipping costs from the shipping groups, all other
        /// fields copied from the article.
        /// </summary>
        public static CdiscountArtikel AutoMapArtikelToCDiscountArtikel(DatabaseConnector unicorn, UShop shop,
            ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, Artikel artikel)
        {
            var cArtikel = new CdiscountArtikel(unicorn, shop, artikel, shopSettings, marketplaceSettings);
            return ArtikelMapper.Value.Map(artikel, cArtikel);
        }

        private static readonly Lazy<IMapper> ArtikelMapper = new Lazy<IMapper>(() =>
            new MapperConfiguration(cfg => cfg.CreateMap<Artikel, CdiscountArtikel>()).CreateMapper());

        /// <summary>
        /// One ShippingInformation element per delivery mode that has a cost (Main of -1 means none
        /// set); the additional cost is left out when it is not set.
        /// </summary>
        public static List<XElement> GetShippingInformationAsList(CdiscountArtikel cArtikel)
        {
            var delivery = cArtikel.Delivery;
            return new[]
                {
                    delivery.Standard, delivery.Tracked, delivery.Registered, delivery.Express, delivery.Eco,
                    delivery.Usual, delivery.Comfort, delivery.MondialRelay, delivery.RelaisColis, delivery.SoColissimo
                }
                .Where(info => info.Main >= 0)
                .Select(info => new XElement("ShippingInformation",
                    info.Additional >= 0 ? new XAttribute("AdditionalShippingCharges", Price(info.Additional)) : null,
                    new XAttribute("DeliveryMode", info.ModeString ?? info.Mode.ToString()),
                    new XAttribute("ShippingCharges", Price(info.Main))))
                .ToList();
        }

        /// <summary>
        /// The DiscountComponent of the article's reduced price (type, percentage, start and end), or
        /// null when it has no promotion type, no reduced price or no dates.
        /// </summary>
        public static XElement GetDiscountInformationAsXElement(CdiscountArtikel cArtikel)
        {
            if (cArtikel.PromotionType.IsNullOrEmpty() || cArtikel.Discount < 0 ||
                cArtikel.DiscountStartDate.IsNullOrEmpty() || cArtikel.DiscountEndDate.IsNullOrEmpty())
            {
                return null;
            }

            return new XElement("DiscountComponent",
                new XAttribute("DiscountUnit", "Percentage"),
                new XAttribute("DiscountValue", Price((double)cArtikel.Discount)),
                new XAttribute("EndDate", cArtikel.DiscountEndDate),
                new XAttribute("StartDate", cArtikel.DiscountStartDate),
                new XAttribute("Type", cArtikel.PromotionType));
        }

        private static string Price(double value)
        {
            return value.ToString("F2", CultureInfo.InvariantCulture);
        }

        public override void AddArtikel(List<ResultTask<Artikel>> artikelList)
        {
            SendOffers(artikelList, header => CdiscountOffers.SendNewOfferCreationRequest(Unicorn, Shop, ShopSettings,
                MarketplaceSettings, header, LicenceKey, artikelList));
        }

        public override void SetArtikel(List<ResultTask<Artikel>> artikelList)
        {
            SendOffers(artikelList, header => CdiscountOffers.SendOfferUpdateRequest(Unicorn, Shop, ShopSettings,
                MarketplaceSettings, header, LicenceKey, artikelList));
        }

        public override void SetArtikelQuick(List<ResultTask<Artikel>> artikelList)
        {
            SendOffers(artikelList, header => CdiscountOffers.SendUpdateStockAndPriceRequest(Unicorn, Shop,
                MarketplaceSettings, header, LicenceKey, artikelList, ShopSettings.To<CdiscountShopSettings>()));
        }

        /// <summary>
        /// Sends the offers as one package. A taken package leaves each article waiting for its
        /// offer check (CheckStatus), with no marketplace id yet; otherwise each gets the error.
        /// </summary>
        private void SendOffers(List<ResultTask<Artikel>> offers, Func<HeaderMessage, bool> send)
        {
            var sent = false;
            try
            {
                sent = send(Header);
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }

            foreach (var offer in offers)
            {
                if (!sent)
                {
                    offer.OnError(new ItemError(ItemError.Sonstiges.CdiOfferCreationError.Message, true).ToList());
                    continue;
                }

                ExceptionUtils.DoCatched(() => UArtikel.AddFlag(Unicorn, Shop, offer.Item, ArtikelFlag.WaitingForOfferActivation, null));
                offer.OnSuccess(null);
            }
        }

        /// <summary>
        /// The shop's offers on the marketplace, with the products they are for.
        /// </summary>
        public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
        {
            CdiscountOffers.GetOffers(Header, Shop).ForEach(onArtikel);
        }

        /// <summary>
        /// The article with the marketplace's product id when the shop has an offer for it, else null.
        /// </summary>
        public override Artikel GetArtikel(Artikel artikel, bool getForCheckIfAddIsNeedet = false)
        {
            if (!CdiscountOffers.OfferExists(Header, artikel, out var productId))
            {
                return null;
            }

            artikel.ShopId = productId;
            return artikel;
        }

        public override void PurgeArtikel()
        {
            CdiscountOffers.PurgeShop(Unicorn, Header, LicenceKey, Shop);
        }

        /// <summary>
        /// Reads the outcome of the packages the articles went out in: products marked for the
        /// upload that have a product package, and offers waiting for activation. A package still
        /// in progress leaves the article waiting; otherwise the article takes the state of the
        /// check as its flag (Error among them, which the error report takes up) and its error.
        /// </summary>
        public override void CheckStatus()
        {
            var header = Header;
            foreach (var uArtikel in UArtikel.WithFlag(Unicorn, Shop, ArtikelFlag.UploadEan))
            {
                ExceptionUtils.DoCatched(() =>
                {
                    var artikel = uArtikel.ToArtikel();
                    var packageId = CdiscountProducts.GetProductsPackageId(Unicorn, Shop, artikel);
                    if (packageId < 0)
                    {
                        return;
                    }

                    var status = CdiscountProducts.CheckProductTransmissionStatus(Unicorn, Shop, header, packageId,
                        AutoMapArtikelToCDiscountArtikel(Unicorn, Shop, ShopSettings, MarketplaceSettings, artikel), out var error);
                    SetCheckedState(artikel, ArtikelFlag.UploadEan, status.Flag, ArtikelFlag.ManValidation, error);
                }, true);
            }

            foreach (var uArtikel in UArtikel.WithFlag(Unicorn, Shop, ArtikelFlag.WaitingForOfferActivation))
            {
                ExceptionUtils.DoCatched(() =>
                {
                    var artikel = uArtikel.ToArtikel();
                    var packageId = CdiscountOffers.GetOffersPackageId(Unicorn, Shop, artikel);
                    if (packageId < 0)
                    {
                        return;
                    }

                    var status = CdiscountOffers.CheckOfferTransmissionStatus(Unicorn, Shop, header, packageId,
                        AutoMapArtikelToCDiscountArtikel(Unicorn, Shop, ShopSettings, MarketplaceSettings, artikel), null, out var error);
                    SetCheckedState(artikel, ArtikelFlag.WaitingForOfferActivation, status.Flag, ArtikelFlag.InActive, error);
                }, true);
            }
        }

        private void SetCheckedState(Artikel artikel, ArtikelFlag waiting, ArtikelFlag state, ArtikelFlag pending, ItemError error)
        {
            if (state == pending)
            {
                return;
            }

            UArtikel.ReplaceFlag(Unicorn, Shop, artikel, waiting, state, null);
            if (error != null)
            {
                UArtikel.Error(Unicorn, Shop, artikel, error.ToList());
            }
        }

        /// <summary>
        /// The shop's orders with their lines, each read into a Bestellung; an order that can't be
        /// read is left out.
        /// </summary>
        public override List<Bestellung> Bestellungen
        {
            get
            {
                var bestellungen = new List<Bestellung>();
                try
                {
                    var answer = new MarketplaceAPIServiceClient().GetOrderList(Header, new OrderFilter { FetchOrderLines = true });
                    foreach (var order in answer.OrderList ?? new Order[0])
                    {
                        ExceptionUtils.DoCatched(() => bestellungen.Add(
                            CdiscountConverters.ConvertCDiscountOrderToBestellung(order, ShopSettings, Unicorn, Shop)), true);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, Shop);
                }

                return bestellungen;
            }
        }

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
