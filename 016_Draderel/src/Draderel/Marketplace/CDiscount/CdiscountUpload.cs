/*
 * Builds marketplace integration packages for a shop and submits them. For each package type an
 * XML content file is written into a per-shop temp tree and joined by a relationships part and a
 * content-types part. The tree is zipped, the zip goes to media storage, and the resulting link is
 * submitted to the marketplace API. CreateAndUploadZipPackage drives the whole sequence, and
 * GetTempPath supplies every folder, so the writers, the zipper and the cleanup share one layout.
 * A positive package id is stored against the articles. A quota error sets a shared flag and may
 * push the shop's suppression time an hour ahead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Marketplace.Cdiscount;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Utils;
using Encoding = System.Text.Encoding;

namespace Draderel.Marketplace.CDiscount
{
    public class CdiscountUpload
    {
        /// <summary>
        /// File name prefixes; a timestamp and ".zip" are appended, e.g.
        /// "draderelOffersIntegration" + "1700000000" + ".zip".
        /// </summary>
        public const string StockAndPriceFileName = "draderelStockAndPrice";
        public const string OffersZipFileName = "draderelOffersIntegration";
        public const string ProductsZipFileName = "draderelProductsIntegration";

        private const string ZipExtension = ".zip";
        /// <summary>
        /// Root of the fallback package link: the MD5 of the licence key, the shop id, the package
        /// type and the zip name are appended beneath it, and the media storage address replaces it
        /// when the upload returns one.
        /// </summary>
        private static readonly Uri BlobBasePath = new Uri("https://blobstorage.example/cdiscount/");

        /// <summary>
        /// The member name also serves as the folder name under the shop's temp folder and as a
        /// segment of the package link.
        /// </summary>
        public enum PackageTypeEnum
        {
            Offers,
            Products,
            StockAndPrice,
            Purge
        }

        public enum TempPathEnum
        {
            Base,
            UploadType,
            Rels,
            Content
        }

        /// <summary>
        /// Layout is &lt;temp&gt;/Draderel/cdiscount/&lt;shopId&gt;/&lt;type&gt;/{_rels,Content};
        /// e.g. shop "42", Offers, Rels gives .../42/Offers/_rels. Base ignores the type, and an
        /// unknown name yields "", which the package builder rejects as a faulty path.
        /// </summary>
        public static string GetTempPath(TempPathEnum name, PackageTypeEnum type, string shopId)
        {
            var tempPath = Path.Combine(Path.GetTempPath(), "Draderel", "cdiscount", shopId);
            switch (name)
            {
                case TempPathEnum.Base:
                    return tempPath;
                case TempPathEnum.UploadType:
                    return Path.Combine(tempPath, type.ToString());
                case TempPathEnum.Rels:
                    return Path.Combine(tempPath, type.ToString(), "_rels");
                case TempPathEnum.Content:
                    return Path.Combine(tempPath, type.ToString(), "Content");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Creating Content also creates its UploadType parent, so the three calls cover the whole
        /// tree. Any exception is logged against the shop and reported as false rather than thrown.
        /// </summary>
        public static bool CreateUploadDirectories(PackageTypeEnum type, string shopId, UShop shop)
        {
            var tempPath = GetTempPath(TempPathEnum.Base, type, shopId);
            var tempContentPath = GetTempPath(TempPathEnum.Content, type, shopId);
            var tempRelsPath = GetTempPath(TempPathEnum.Rels, type, shopId);

            try
            {
                if (!Directory.Exists(tempPath))
                    Directory.CreateDirectory(tempPath);

                if (!Directory.Exists(tempContentPath))
                    Directory.CreateDirectory(tempContentPath);

                if (!Directory.Exists(tempRelsPath))
                    Directory.CreateDirectory(tempRelsPath);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the list is non-empty, the upload returned an address, the
        /// submission returned a positive package id and nothing threw. Any other outcome returns
        /// false.
        /// </summary>
        public static bool CreateAndUploadZipPackage(DatabaseConnector unicorn, HeaderMessage header, List<Artikel> artikelList,
            string licenceKey, UShop shop, List<XElement> list, PackageTypeEnum type)
        {
            var result = true;
            var contentPath = GetTempPath(TempPathEnum.Content, type, shop.Id.ToString());

            var targetPath = "";
            var uploadPath = "";
            // The timestamp keeps successive zip names for the same shop and type apart.
            var timestamp = TimeUtils.DateTimeToUnix(DateTime.Now).ToString();
            var tempPath = GetTempPath(TempPathEnum.Base, type, shop.Id.ToString());

            // The Content folder must exist before the XML writers below save into it.
            ExceptionUtils.DoCatched(() => { DirectoryUtils.CreateIfNotExists(contentPath, true); }, false);
            var blobPath = new Uri(BlobBasePath,
                Path.Combine(HashUtils.CalculateMd5Hash(licenceKey), shop.Id.ToString()));
            try
            {
                // An empty list writes and submits nothing and returns false, but the finally
                // block still clears the temp folder.
                if (list.Count > 0)
                {
                    switch (type)
                    {
                        // Purge writes Offers.xml and reuses the offers zip prefix, so its archive
                        // is laid out like an offers package.
                        case PackageTypeEnum.Purge:
                            CreatePurgeFile(list, Path.Combine(contentPath, "Offers.xml"), shop);
                            targetPath = Path.Combine(tempPath, OffersZipFileName + timestamp + ZipExtension);
                            uploadPath = GetTempPath(TempPathEnum.UploadType, type, shop.Id.ToString());
                            break;
                        case PackageTypeEnum.Products:
                            CdiscountProducts.CreateXmlProductsFile(list, Path.Combine(contentPath, "Products.xml"),
                                shop);
                            targetPath = Path.Combine(tempPath, ProductsZipFileName + timestamp + ZipExtension);
                            uploadPath = GetTempPath(TempPathEnum.UploadType, type, shop.Id.ToString());
                            break;
                        case PackageTypeEnum.Offers:
                            CdiscountOffers.CreateXmlOffersFile(list, Path.Combine(contentPath, "Offers.xml"),
                                shop);
                            targetPath = Path.Combine(tempPath, OffersZipFileName + timestamp + ZipExtension);
                            uploadPath = GetTempPath(TempPathEnum.UploadType, type, shop.Id.ToString());
                            break;
                        case PackageTypeEnum.StockAndPrice:
                            CdiscountOffers.CreateXmlStockAndPriceFile(list, Path.Combine(contentPath, "Offers.xml"),
                                shop);
                            targetPath = Path.Combine(tempPath, StockAndPriceFileName + timestamp + ZipExtension);
                            uploadPath = GetTempPath(TempPathEnum.UploadType, type, shop.Id.ToString());
                            break;
                    }

                    // Appends "<type>/<zip name>" to the fallback link. Enum.GetName returns null
                    // only for an undefined value, and ToString then supplies the number as text.
                    blobPath = new Uri(blobPath,
                        Path.Combine(
                            Enum.GetName(typeof(PackageTypeEnum), type) ??
                            type.ToString(), Path.GetFileName(targetPath)));
                    // A type value not handled by the switch leaves both paths empty; the
                    // exception lands in the catch below, so the call returns false.
                    if (string.IsNullOrEmpty(uploadPath) || string.IsNullOrEmpty(targetPath))
                        throw new Exception("File Paths faulty: " + uploadPath + ", " + targetPath);

                    // The relationship target must name the file written above: Products.xml for
                    // product packages and Offers.xml for all other types.
                    CreateRelsFile(type == PackageTypeEnum.Products ? "Products" : "Offers",
                        GetTempPath(TempPathEnum.Rels, type, shop.Id.ToString()), shop);

                    // [Content_Types].xml sits at the root of the type folder beside _rels and
                    // Content, which is the folder that gets zipped.
                    CreateContentFile(GetTempPath(TempPathEnum.UploadType, type, shop.Id.ToString()), shop);
                    // The archive is written to the shop's base folder, outside the zipped type
                    // folder, so it is not among its own inputs.
                    Zip.ZipIt(targetPath, "", uploadPath);
                    // A failed upload only marks the result false. The link is still submitted
                    // below.
                    // The zip goes to the media storage; its address is the link submitted.
                    string uploadedUrl = null;
                    // The check below relies on the callback having set uploadedUrl by the time
                    // OnCreate returns.
                    new MediaUploadTask(new MediaFile(MediaFileType.ZIP, File.ReadAllBytes(targetPath)), licenceKey,
                        url => uploadedUrl = url).OnCreate();
                    if (uploadedUrl.IsNullOrEmpty())
                        result = false;
                    else
                        blobPath = new Uri(uploadedUrl);

                    var packageId = SendLinkToCdiscount(header, blobPath, type, shop);
                    Log.ReleaseVerbose(string.Format("Got package id: {0} for {1} and package url: {2} ({3})", packageId,
                        type, blobPath, shop));

                    // SendLinkToCdiscount returns -9999 on a reported error, so zero or less means
                    // no package was accepted.
                    if (packageId <= 0)
                    {
                        result = false;
                    }
                    else
                    {
                        // The id is stored only for Offers, StockAndPrice and Products; a Purge
                        // package has no case below and records nothing.
                        var cdiscountOption = new CdiscountOption { PackageId = packageId.ToString() };
                        switch (type)
                        {
                            case PackageTypeEnum.Offers:
                            case PackageTypeEnum.StockAndPrice:
                                CdiscountOffers.SetOfferPackageId(unicorn, shop, artikelList, cdiscountOption);
                                break;
                            case PackageTypeEnum.Products:
                                CdiscountProducts.SetProductPackageId(unicorn, shop, artikelList, cdiscountOption);
                                break;
                        }
                    }
                }
                else
                    result = false;
            }
            catch (Exception ex)
            {
                // Quota errors are recognised only by the word "quota" in the message, in any
                // case. The suppression time moves only once the current value is at least 15
                // minutes past. For example, with suppression until 10:00, a failure at 10:10
                // changes nothing, while one at 10:20 sets 11:20.
                if (ex.Message.HasContent() && ex.Message.ToLower().Contains("quota"))
                {
                    CdiscountConnector.QuoteReached = true;
                    try
                    {
                        var settings = ShopSettings.Load(unicorn, shop);
                        if (DateTime.Now >= settings.ShopSuppressUntil.AddMinutes(15))
                        {
                            settings.ShopSuppressUntil = DateTime.Now.AddHours(1);
                            SettingsConnector.SaveSettings(unicorn, "Cdiscount", shop, settings);
                        }
                    }
                    catch (Exception lex)
                    {
                        // A settings failure is logged here, so the original exception below is
                        // still logged and the result still becomes false.
                        Log.Warning(lex, shop);
                    }
                }

                Log.Warning(ex, shop);
                result = false;
            }
            finally
            {
                // Removes the whole shop folder, zip included, so the next call starts from an
                // empty tree. A failed delete is only logged.
                try
                {
                    if (Directory.Exists(tempPath))
                        Directory.Delete(tempPath, true);
                }
                catch (Exception ex)
                {
                    Log.Warning($"Trying to delete temp files threw an exception: {ex}", shop);
                }
            }


            return result;
        }

        /// <summary>
        /// Wraps the given offer elements in a full OfferPackage with PurgeAndReplace set; Capacity
        /// is the element count, e.g. 3 elements give "3". Write errors are logged, not thrown, so
        /// the caller still zips and submits whatever exists.
        /// </summary>
        private static void CreatePurgeFile(List<XElement> dummyElement, string path, UShop shop)
        {
            XNamespace clrXmlns = "clr-namespace:Cdiscount.Service.OfferIntegration.Pivot;assembly=Cdiscount.Service.OfferIntegration";
            XNamespace xXmlns = "http://schemas.microsoft.com/winfx/2006/xaml";

            var xml = new XDocument(
                new XElement(clrXmlns + "OfferPackage",
                    new XAttribute("Name", "OfferPackage"),
                    new XAttribute("PackageType", "Full"),
                    new XAttribute("PurgeAndReplace", "true"),
                    new XAttribute(XNamespace.Xmlns + "x", xXmlns),
                    new XElement("OfferPackage.Offers",
                        new XElement("OfferCollection",
                            new XAttribute("Capacity", $"{dummyElement.Count}"), dummyElement))));

            try
            {
                // Descendants come in document order, so each parent is renamed before its
                // children. Every element built without a namespace thus inherits the root
                // namespace down the tree, and stray xmlns attributes are dropped.
                if (xml.Root != null)
                    foreach (var e in xml.Root.Descendants().Where(n => n.Name.NamespaceName == ""))
                    {
                        e.Attributes("xmlns").Remove();
                        if (e.Parent != null)
                            e.Name = e.Parent.Name.Namespace + e.Name.LocalName;
                    }

                xml.Save(path, SaveOptions.OmitDuplicateNamespaces);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop);
            }
        }

        /// <summary>
        /// Offers, StockAndPrice and Purge go through the offer submission, and Products through
        /// the product submission. An unmatched type returns 0. The retry flag allows one repeat of
        /// a product submission after a quota error.
        /// </summary>
        private static long SendLinkToCdiscount(HeaderMessage header, Uri uri, PackageTypeEnum type, UShop shop,
            bool retry = true)
        {
            var api = new MarketplaceAPIServiceClient();
            var packageId = 0L;
            switch (type)
            {
                case PackageTypeEnum.Offers:
                case PackageTypeEnum.StockAndPrice:
                case PackageTypeEnum.Purge:
                    var response =
                        api.SubmitOfferPackage(header, new OfferPackageRequest {ZipFileFullPath = uri.ToString()});
                    // Any offer error message, quota or not, ends the call with -9999 after
                    // logging.
                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        if (response.ErrorMessage.ToLower().Contains("quota"))
                        {
                            try
                            {
                                CdiscountConnector.QuoteReached = true;
                                // This method has no connection passed in, so it opens its own to
                                // update the shop settings.
                                DatabaseConnector.DoWithUnicorn(unicorn =>
                                {
                                    var settings = ShopSettings.Load(unicorn, shop);
                                    if (DateTime.Now >= settings.ShopSuppressUntil.AddMinutes(15))
                                    {
                                        settings.ShopSuppressUntil = DateTime.Now.AddHours(1);
                                        SettingsConnector.SaveSettings(unicorn, "Cdiscount", shop, settings);
                                    }
                                });
                            }
                            catch (Exception lex)
                            {
                                Log.Warning(lex, shop);
                            }
                        }

                        Log.Warning("Cdiscount OfferIntegrationReportMessage: " + response.ErrorMessage, shop);
                        return -9999;
                    }

                    packageId = response.PackageId;
                    break;
                case PackageTypeEnum.Products:
                    var productResponse = api.SubmitProductPackage(header,
                        new ProductPackageRequest {ZipFileFullPath = uri.ToString()});
                    // A product error that is not about quota is only logged; the response's
                    // PackageId is still returned and decides success for the caller.
                    if (!string.IsNullOrEmpty(productResponse.ErrorMessage))
                    {
                        if (productResponse.ErrorMessage.ToLower().Contains("quota"))
                        {
                            try
                            {
                                CdiscountConnector.QuoteReached = true;
                                DatabaseConnector.DoWithUnicorn(unicorn =>
                                {
                                    var settings = ShopSettings.Load(unicorn, shop);
                                    if (DateTime.Now >= settings.ShopSuppressUntil.AddMinutes(15))
                                    {
                                        settings.ShopSuppressUntil = DateTime.Now.AddHours(1);
                                        SettingsConnector.SaveSettings(unicorn, "Cdiscount", shop, settings);
                                    }
                                });
                            }
                            catch (Exception lex)
                            {
                                Log.Warning(lex, shop);
                            }

                            // The repeated call passes false, so a second quota error returns
                            // -9999 instead of recursing again.
                            if (retry)
                                return SendLinkToCdiscount(header, uri, type, shop, false);

                            return -9999;
                        }

                        Log.Warning("Cdiscount ProductsIntegrationReportMessage: " + productResponse.ErrorMessage, shop);
                    }

                    packageId = productResponse.PackageId;
                    break;
            }

            return packageId;
        }

        /// <summary>
        /// Writes _rels/.rels with one relationship whose Target points into Content; e.g.
        /// "Products" gives "/Content/Products.xml". The namespace loop moves the Relationship
        /// element into the relationships namespace of its parent.
        /// </summary>
        private static void CreateRelsFile(string content, string tempPath, UShop shop)
        {
            XNamespace xmlns = "http://schemas.openxmlformats.org/package/2006/relationships";
            var xml = new XDocument(
                new XElement(xmlns + "Relationships",
                    new XElement("Relationship",
                        new XAttribute("Type", "http://cdiscount.com/uri/document"),
                        new XAttribute("Target", "/Content/" + content + ".xml"))));

            try
            {
                if (xml.Root != null)
                    foreach (var e in xml.Root.Descendants().Where(n => n.Name.NamespaceName == ""))
                    {
                        e.Attributes("xmlns").Remove();
                        if (e.Parent != null)
                            e.Name = e.Parent.Name.Namespace + e.Name.LocalName;
                    }

                // The file name ".rels" inside the _rels folder is where the package reader looks
                // for the root relationships.
                xml.Save(Path.Combine(tempPath, ".rels"), SaveOptions.OmitDuplicateNamespaces);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop);
            }
        }

        /// <summary>
        /// Declares content types by extension, ".xml" as text/xml and ".rels" as the relationships
        /// type, which covers both part files in the package. Errors are logged, not thrown.
        /// </summary>
        private static void CreateContentFile(string tempPath, UShop shop)
        {
            XNamespace xmlns = "http://schemas.openxmlformats.org/package/2006/content-types";
            var xml = new XDocument(
                new XElement(xmlns + "Types",
                    new XElement("Default",
                        new XAttribute("Extension", "xml"),
                        new XAttribute("ContentType", "text/xml")),
                    new XElement("Default",
                        new XAttribute("Extension", "rels"),
                        new XAttribute("ContentType",
                            "application/vnd.openxmlformats-package.relationships+xml"))));

            try
            {
                if (xml.Root != null)
                    foreach (var e in xml.Root.Descendants().Where(n => n.Name.NamespaceName == ""))
                    {
                        e.Attributes("xmlns").Remove();
                        if (e.Parent != null)
                            e.Name = e.Parent.Name.Namespace + e.Name.LocalName;
                    }

                // The square brackets are part of the required file name.
                xml.Save(Path.Combine(tempPath, "[Content_Types].xml"), SaveOptions.OmitDuplicateNamespaces);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop);
            }
        }
    }
}
