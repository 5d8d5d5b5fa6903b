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
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Utils;

namespace Draderel.Marketplace.CDiscount
{
    /// <summary>
    /// Connector of a Cdiscount shop: sends product data as a product package (CdiscountUpload),
    /// whose link the marketplace API service fetches.
    /// </summary>
    public class CdiscountConnector : MarketplaceConnector
    {
        /// <summary>
        /// Serializes building and uploading packages in the shared temp folders (CdiscountUpload).
        /// </summary>
        public static readonly object LockObject = new object();

        /// <summary>
        /// Set once the marketplace has answered that the request quota is used up.
        /// </summary>
        public static bool QuoteReached { get; set; }

        public CdiscountConnector(UShop shop) : base(shop, "Cdiscount", Features.Artikel, Features.ArtikelEigenschaften)
        {
        }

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

            var access = ShopSettings.Access.To<CDiscountAccess>();
            var header = new HeaderMessage
            {
                Context = new ContextMessage { SiteID = 100 },
                Security = new SecurityContext { TokenId = access.AccessToken },
                Version = "1.0"
            };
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
