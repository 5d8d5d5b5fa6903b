using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Upload;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Utils;

namespace Draderel.Marketplace.CDiscount
{
    /// <summary>
    /// Connector of a Cdiscount shop: sends product data as a product package (a zip holding
    /// Content/Products.xml), whose link the marketplace API service fetches.
    /// </summary>
    public class CdiscountConnector : MarketplaceConnector
    {
        private const string ServiceUrl = "https://wsvc.cdiscount.com/MarketplaceAPIService.svc";

        private static readonly XNamespace Pivot =
            "clr-namespace:Cdiscount.Service.ProductIntegration.Pivot;assembly=Cdiscount.Service.ProductIntegration";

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
        /// Sends the articles with an EAN as one product package; true when the service took it.
        /// </summary>
        public bool UploadProductDataList(List<Artikel> artikelList)
        {
            var products = artikelList.Where(a => a.Ean.HasContent()).Select(ToProduct).ToList();
            if (products.Count == 0)
            {
                return false;
            }

            try
            {
                string url = null;
                new MediaUploadTask(new MediaFile(MediaFileType.ZIP, CreatePackage(products)), LicenceKey,
                    u => url = u, e => Log.Warning(e, Shop)).OnCreate();
                if (url.IsNullOrEmpty())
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
                var client = new MarketplaceAPIServiceClient(
                    new BasicHttpBinding(BasicHttpSecurityMode.Transport) { MaxReceivedMessageSize = int.MaxValue },
                    new EndpointAddress(ServiceUrl));
                var report = client.SubmitProductPackage(header, new ProductPackageRequest { ZipFileFullPath = url });
                if (report.ErrorMessage.HasContent())
                {
                    Log.Warning("Cdiscount ProductsIntegrationReportMessage: " + report.ErrorMessage, Shop);
                    return false;
                }

                return report.PackageId > 0;
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
                return false;
            }
        }

        /// <summary>
        /// One Product element of the package: labels from the name, the short description, the
        /// description as marketing text, the EAN and the picture links.
        /// </summary>
        public static XElement ToProduct(Artikel artikel)
        {
            var name = artikel.Name ?? string.Empty;
            return new XElement(Pivot + "Product",
                new XAttribute("BrandName", artikel.Hersteller?.Name ?? string.Empty),
                new XAttribute("Description", HtmlUtils.StripHtml(artikel.KurzBeschreibung ?? string.Empty).Cut(420)),
                new XAttribute("LongLabel", name.Cut(132)),
                new XAttribute("Model", artikel.FindAttribute("model") ?? string.Empty),
                new XAttribute("ProductKind", "Standard"),
                new XAttribute("CategoryCode", artikel.PortalId ?? string.Empty),
                new XAttribute("SellerProductId", artikel.ArtikelNummer ?? string.Empty),
                new XAttribute("ShortLabel", name.Cut(30)),
                new XAttribute("EncodedMarketingDescription",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(artikel.Beschreibung ?? string.Empty))),
                new XElement(Pivot + "Product.EanList", new XElement(Pivot + "ProductEan", new XAttribute("Ean", artikel.Ean))),
                new XElement(Pivot + "Product.Pictures",
                    artikel.ArtikelBilder.Where(b => b.Url.HasContent())
                        .Select(b => new XElement(Pivot + "ProductImage", new XAttribute("Uri", b.Url)))));
        }

        private static byte[] CreatePackage(List<XElement> products)
        {
            XNamespace rels = "http://schemas.openxmlformats.org/package/2006/relationships";
            XNamespace types = "http://schemas.openxmlformats.org/package/2006/content-types";
            var entries = new Dictionary<string, XDocument>
            {
                ["Content/Products.xml"] = new XDocument(new XElement(Pivot + "ProductPackage",
                    new XAttribute("Name", "ProductCreation"),
                    new XAttribute(XNamespace.Xmlns + "x", "http://schemas.microsoft.com/winfx/2006/xaml"),
                    new XElement(Pivot + "ProductPackage.Products",
                        new XElement(Pivot + "ProductCollection", new XAttribute("Capacity", products.Count), products)))),
                ["_rels/.rels"] = new XDocument(new XElement(rels + "Relationships",
                    new XElement(rels + "Relationship", new XAttribute("Type", "http://cdiscount.com/uri/document"),
                        new XAttribute("Target", "/Content/Products.xml")))),
                ["[Content_Types].xml"] = new XDocument(new XElement(types + "Types",
                    new XElement(types + "Default", new XAttribute("Extension", "xml"), new XAttribute("ContentType", "text/xml")),
                    new XElement(types + "Default", new XAttribute("Extension", "rels"),
                        new XAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml"))))
            };

            using (var buffer = new MemoryStream())
            {
                using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, true))
                {
                    foreach (var entry in entries)
                    {
                        using (var stream = zip.CreateEntry(entry.Key).Open())
                        {
                            entry.Value.Save(stream);
                        }
                    }
                }

                return buffer.ToArray();
            }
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
