/*
 * Builds Cdiscount product-creation XML from internal articles, sends it as a package and later
 * maps the submission result to an article flag. SendProductCreationRequest hands images without a
 * URL to the upload task, turns each article into a Product element through
 * CreateXElementProductFromArtikel, then creates directories and uploads a zip under the shared
 * CdiscountConnector.LockObject. Building one element calls the model-list API by category, then
 * gathers EAN, pictures, model properties, variant attributes and labels. CreateXmlProductsFile
 * wraps finished elements in a ProductPackage document. CheckProductTransmissionStatus reads the
 * package result and then existence by EAN, while SetProductPackageId and GetProductsPackageId
 * keep the package id in option slot 2 of each article.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Upload;
using Draderel.Licence;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Marketplace.Cdiscount;
using Draderel.Utils;

namespace Draderel.Marketplace.CDiscount
{
    /// <summary>
    /// Stateless static helpers; the only shared state they touch is CdiscountConnector.LockObject
    /// and the static CdiscountConnector.QuoteReached flag.
    /// </summary>
    public class CdiscountProducts
    {
        /// <summary>
        /// Property names are matched with ordinal, case-sensitive Equals, so "Farbe" with a
        /// capital letter does not match this list.
        /// </summary>
        private static readonly string[] ColorNames = new[] { "farbe", "color", "colour", "couleur", "coulour", "coleur" };
        /// <summary>
        /// Same exact, case-sensitive matching as the colour list; a name found here makes the
        /// value a candidate for the Size attribute.
        /// </summary>
        private static readonly string[] SizeNames = new[] { "größe", "grösse", "groesse", "groeße", "size", "taille", "taile", "groese", "gröse" };

        /// <summary>
        /// Returns true only when the upload directories exist and the zip upload reports success;
        /// an exception anywhere is logged and yields false. Articles whose element comes back null
        /// are left out of productsList, but the full artikelList is still passed to package
        /// creation.
        /// </summary>
        public static bool SendProductCreationRequest(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, HeaderMessage header, List<Artikel> artikelList, string licenceKey, List<Sprache> supportedLanguages)
        {
            var success = false;
            try
            {
                var productsList = new List<XElement>();
                foreach (var artikel in artikelList)
                {
                    // Images must carry a URL before mapping, because GetPictures skips any image
                    // without one and an article with no usable picture is rejected.
                    UpdateBilder(artikel.ArtikelBilder, licenceKey);
                    var product = CreateXElementProductFromArtikel(header, unicorn, shop, shopSettings, marketplaceSettings, artikel, supportedLanguages);
                    if (product != null)
                    {
                        productsList.Add(product);
                    }
                }

                // Directory creation and upload run under the connector's lock, so they cannot
                // interleave with other code that takes the same lock.
                lock (CdiscountConnector.LockObject)
                {
                    if (CdiscountUpload.CreateUploadDirectories(CdiscountUpload.PackageTypeEnum.Products, shop.Id.ToString(), shop))
                    {
                        success = CdiscountUpload.CreateAndUploadZipPackage(unicorn, header, artikelList, licenceKey, shop, productsList, CdiscountUpload.PackageTypeEnum.Products);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            return success;
        }

        /// <summary>
        /// Only images that have data but no URL are handed to the upload task; images that already
        /// have a URL, or have no data, are left alone.
        /// </summary>
        private static void UpdateBilder(List<ArtikelBild> artikelBilder, string licenceKey)
        {
            foreach (var bild in artikelBilder)
            {
                if (!TextUtils.HasContent(bild.Url) && bild.Image != null)
                {
                    new ArtikelBildUploadTask(bild, licenceKey).OnCreate();
                }
            }
        }

        /// <summary>
        /// Returns null when the EAN is blank, no picture has a URL, the model list is empty or
        /// failed, a variant has no parent, categories are null, no label is found, or the try
        /// block throws. Exceptions raised before the try block, for example during mapping or the
        /// model-list call, are not caught here and abort the whole batch in
        /// SendProductCreationRequest.
        /// </summary>
        private static XElement CreateXElementProductFromArtikel(HeaderMessage header, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, Artikel artikel, List<Sprache> supportedLanguages)
        {
            var marketplaceApiClient = new MarketplaceAPIServiceClient();
            var art = CdiscountConnector.AutoMapArtikelToCDiscountArtikel(unicorn, shop, shopSettings, marketplaceSettings, artikel);
            var eanList = GetEanList(art);
            if (eanList == null)
            {
                Log.Warning($"Cdiscount Artikel [{art.WawiId}]: {ItemError.Artikel.Allgemeines.EanIsMissing.Message}", shop);
                return null;
            }
            var pictures = GetPictures(art);
            if (pictures.Count == 0)
            {
                Log.Warning(ItemError.Artikel.Bilder.ArticleMustHaveAtLeastOnePicture.Message, shop);
                return null;
            }

            var attributes = new List<XAttribute>();
            var productKind = "Standard";

            // The article's PortalId serves as the category code; the first returned model
            // supplies both the Model attribute and the property definitions used below.
            var productModels = GetModel(marketplaceApiClient, header, art.PortalId, shop);
            if (productModels?.ModelList == null || productModels.ModelList.Length == 0)
            {
                Log.Warning(ItemError.Artikel.Allgemeines.PortalCategoryInvalid.Message, shop);
                return null;
            }

            var modelProperties = GetModelProperties(art, productModels, shop);

            // For a variant, SellerProductFamily is the parent's WawiId. A colour or size value is
            // added only if it equals a VariantValueDescription of some model, and at least one
            // such match switches ProductKind to "Variant". If the article is not a VakoArtikel,
            // no family attribute is set and the kind stays "Standard".
            if (art.IsVako)
            {
                if (art.Parent == null)
                {
                    Log.Warning(ItemError.Artikel.Varianten.ParentNotFound.Message, shop);
                    return null;
                }

                var sArtikel = artikel as VakoArtikel;
                var isVariant = false;

                if (sArtikel != null)
                {
                    attributes = new List<XAttribute>
                                                         {
                                                             new XAttribute("SellerProductFamily", $"{art.Parent.WawiId}")
                                                         };

                    foreach (var eigenschaft in sArtikel.Eigenschaften)
                    {
                        var variantenTitel = eigenschaft.Name;
                        var variantenEigenschaftenValue = eigenschaft.Wert.Wert;

                        // The search over models stops after the first matching description, so
                        // each colour property adds at most one SellerProductColorName attribute.
                        if (ColorNames.Any(c => c.Equals(variantenTitel)))
                        {
                            var isVariantFound = false;
                            foreach (var modellItem in productModels.ModelList)
                            {
                                if (isVariantFound)
                                {
                                    break;
                                }

                                foreach (var variationDescriptions in modellItem.VariationValueList)
                                {
                                    if (variantenEigenschaftenValue.Equals(variationDescriptions.VariantValueDescription))
                                    {
                                        attributes.Add(new XAttribute("SellerProductColorName", variantenEigenschaftenValue));
                                        isVariant = true;
                                        isVariantFound = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // Same search as for colour, producing at most one Size attribute per size
                        // property.
                        if (SizeNames.Any(s => s.Equals(variantenTitel)))
                        {
                            var isVariantFound = false;
                            foreach (var modellItem in productModels.ModelList)
                            {
                                if (isVariantFound)
                                {
                                    break;
                                }

                                foreach (var varDescriptions in modellItem.VariationValueList)
                                {
                                    if (variantenEigenschaftenValue.Equals(varDescriptions.VariantValueDescription))
                                    {
                                        attributes.Add(new XAttribute("Size", variantenEigenschaftenValue));
                                        isVariant = true;
                                        isVariantFound = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (isVariant)
                {
                    productKind = "Variant";
                }
            }

            try
            {
                if (art.Kategorien == null)
                {
                    Log.Warning(ItemError.Artikel.Allgemeines.AtLeastOneShopCategoryIsNeeded.Message, shop);
                    return null;
                }

                // Each of label, description and short description is taken from French first. If
                // any is still empty, the supported languages are scanned in order, and the first
                // language that has the field fills it. Example: no French label and languages
                // [German, English] with a German label gives the German label as model.
                var model = string.Empty;
                var description = string.Empty;
                var shortDescription = string.Empty;

                if (artikel.Bezeichnungen.ContainsKey(Sprache.Franzoesisch))
                {
                    model = art.Bezeichnungen[Sprache.Franzoesisch];
                }

                if (artikel.Beschreibungen.ContainsKey(Sprache.Franzoesisch))
                {
                    description = art.Beschreibungen[Sprache.Franzoesisch];
                }

                if (artikel.KurzBeschreibungen.ContainsKey(Sprache.Franzoesisch))
                {
                    shortDescription = art.KurzBeschreibungen[Sprache.Franzoesisch];
                }

                if (model.IsNullOrEmpty() || description.IsNullOrEmpty() || shortDescription.IsNullOrEmpty())
                {
                    foreach (var sprache in supportedLanguages)
                    {
                        if (model.IsNullOrEmpty() && art.Bezeichnungen.ContainsKey(sprache))
                        {
                            model = art.Bezeichnungen[sprache];
                        }

                        if (description.IsNullOrEmpty() && art.Beschreibungen.ContainsKey(sprache))
                        {
                            description = art.Beschreibungen[sprache];
                        }

                        if (shortDescription.IsNullOrEmpty() && art.KurzBeschreibungen.ContainsKey(sprache))
                        {
                            shortDescription = art.KurzBeschreibungen[sprache];
                        }
                    }
                }

                // An empty label is only logged here and leads to rejection at the combined check
                // below.
                if (string.IsNullOrEmpty(model))
                {
                    Log.Warning(ItemError.Artikel.Allgemeines.ArticleHasNoSupportedLanguageName.Message, shop);
                }

                // A missing description gets a fixed French placeholder, so description is never
                // empty after this point.
                if (string.IsNullOrEmpty(description))
                {
                    description = "Pour instant il n'y a pas de description pour ce produit.";
                    Log.Warning(ItemError.Artikel.Beschreibungen.ArticleHasNoSupportedLanguageDescription.Message, shop);
                }

                // A missing short description copies the label; since an empty label makes this
                // copy empty too, the check below in effect rejects only articles without any
                // label.
                if (string.IsNullOrEmpty(shortDescription))
                {
                    shortDescription = model;
                    Log.Warning(ItemError.Artikel.Beschreibungen.ArticleHasNoSupportedLanguageShortDescription.Message, shop);
                }

                if (string.IsNullOrEmpty(model) || string.IsNullOrEmpty(description) || string.IsNullOrEmpty(shortDescription))
                {
                    return null;
                }

                // The portal name is prefixed before cutting, so it counts toward the
                // 5000-character limit.
                if (artikel.PortalName.HasContent())
                {
                    description = artikel.PortalName + ": " + description;
                }

                // The text is cut to at most 5000 characters, using the three-point option, and is
                // then stored Base64-encoded as EncodedMarketingDescription.
                description = TextUtils.Cut(description, 5000, Points.Three, true);

                // LongLabel and ShortLabel both carry the label text, Description carries the
                // short description with HTML stripped, and SellerProductId is the article number.
                var productAttributes = new List<XAttribute>
                    {
                        new XAttribute("BrandName", (art.Hersteller.Name ?? "")),
                        new XAttribute("Description", (HtmlUtils.StripHtml(shortDescription) ?? "")),
                        new XAttribute("LongLabel", (model ?? "")),
                        new XAttribute("Model", (productModels.ModelList.First().Name ?? "")),
                        new XAttribute("ProductKind", (productKind ?? "")),
                        new XAttribute("CategoryCode", (art.PortalId ?? "")),
                        new XAttribute("SellerProductId", art.ArtikelNummer),
                        new XAttribute("ShortLabel", model),
                        new XAttribute("EncodedMarketingDescription", TextUtils.Base64Encode(description))
                    };

                // The XAttribute objects in the variant list become attributes of Product itself,
                // next to the EAN, property and picture child elements.
                var xelement = new XElement("Product",
                                            productAttributes,
                                            new XElement("Product.EanList", eanList),
                                            new XElement("Product.ModelProperties", modelProperties),
                                            new XElement("Product.Pictures", pictures),
                                            attributes);

                return xelement;
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
                return null;
            }
        }

        /// <summary>
        /// Returns null and logs the joined error messages when the response lists errors or
        /// carries an error message. It also returns null when OperationSuccess is false, so
        /// callers only get a response that succeeded without errors. The ErrorMessage text itself
        /// is not added to the log.
        /// </summary>
        public static ProductModelListMessage GetModel(MarketplaceAPIServiceClient client, HeaderMessage header, string categoryCode, UShop shop)
        {
            var filter = new ModelFilter { CategoryCodeList = new[] { categoryCode } };
            var modelListMessage = client.GetModelList(header, filter);

            if (modelListMessage.ErrorList.Length != 0 || TextUtils.HasContent(modelListMessage.ErrorMessage))
            {
                var stringBuilder = new StringBuilder();
                foreach (var error in modelListMessage.ErrorList)
                {
                    stringBuilder.AppendLine(error.Message);
                }

                Log.Warning(stringBuilder.ToString(), shop);
                return null;
            }

            if (modelListMessage.OperationSuccess)
            {
                return modelListMessage;
            }

            return null;
        }

        /// <summary>
        /// Keeps at most four pictures in their original order, skipping blank and repeated URLs.
        /// Example: URLs a, a, b, blank, c, d, e give a, b, c, d.
        /// </summary>
        private static List<XElement> GetPictures(CdiscountArtikel art)
        {
            var pictures = new List<XElement>();
            var pictureURLs = new List<string>();

            foreach (var artikelBild in art.ArtikelBilder)
            {
                if (pictures.Count >= 4)
                {
                    break;
                }

                if (TextUtils.HasContent(artikelBild.Url) && !pictureURLs.Any(url => url == artikelBild.Url))
                {
                    var picture = new XElement("ProductImage", new XAttribute("Uri", artikelBild.Url));
                    pictureURLs.Add(artikelBild.Url);
                    pictures.Add(picture);
                }
            }

            return pictures;
        }

        /// <summary>
        /// Only the first model's definition is read. For each property name, the article attribute
        /// with an equal Titel is used, or else the feature with an equal Titel, and its French
        /// value is preferred over Wert. A property is emitted only if that value exactly equals
        /// one of the allowed values.
        /// </summary>
        private static List<XElement> GetModelProperties(CdiscountArtikel art, ProductModelListMessage modelListMessage, UShop shop)
        {
            // Properties are written as String elements with a Key attribute in this namespace,
            // which CreateXmlProductsFile binds to the x prefix.
            XNamespace ns = "http://schemas.microsoft.com/winfx/2006/xaml";
            var modelProperties = new List<XElement>();

            try
            {
                foreach (var keyValuePair in modelListMessage.ModelList[0].Definition.ListProperties)
                {
                    var name = keyValuePair.Key;
                    var allowedValues = keyValuePair.Value;

                    // An exception while reading one property is logged and skips only that
                    // property. The outer catch covers failures before the loop starts and returns
                    // whatever was collected so far.
                    try
                    {
                        var attribute = art.ArtikelAttribute?.FirstOrDefault(atr => (atr?.Titel ?? string.Empty).Equals(name))
                                      ?? art.ArtikelMerkmale?.FirstOrDefault(merk => (merk?.Titel ?? string.Empty).Equals(name));

                        var wertToCheck = attribute?.Werte[Sprache.Franzoesisch] ?? attribute?.Wert ?? string.Empty;

                        if (attribute != null && allowedValues.Any(allowedValue => allowedValue.Equals(wertToCheck)))
                        {
                            modelProperties.Add(new XElement(ns + "String",
                                                             new XAttribute(ns + "Key", name),
                                                             wertToCheck));
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, shop);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            return modelProperties;
        }

        /// <summary>
        /// A null result, rather than an empty list, tells the caller that the EAN is missing and
        /// the article must be rejected.
        /// </summary>
        private static List<XElement> GetEanList(CdiscountArtikel art)
        {
            if (!TextUtils.HasContent(art.Ean))
            {
                return null;
            }

            var eanList = new List<XElement>();
            var eanElement = new XElement("ProductEan", new XAttribute("Ean", art.Ean));
            eanList.Add(eanElement);
            return eanList;
        }

        /// <summary>
        /// Reports Exists only when the call succeeded and no returned entry has an error; a
        /// successful call with an empty list also counts as Exists. Otherwise the error texts are
        /// checked in lowercase: "quota" wins first, then the French closed-to-marketplace text or
        /// "allowed" gives NotAllowed, and anything else gives ExistsNot.
        /// </summary>
        public static ProductExistenceStatus ProductExists(HeaderMessage header, string ean)
        {
            var client = new MarketplaceAPIServiceClient();

            var request = new IdentifierRequest { IdentifierType = IdentifierTypeEnum.EAN, ValueList = new[] { ean } };
            var productListByIdentifier = client.GetProductListByIdentifier(header, request);

            if (productListByIdentifier.OperationSuccess)
            {
                if (!productListByIdentifier.ProductListByIdentifier.Any(p => p.HasError))
                {
                    return ProductExistenceStatus.Exists;
                }
            }

            if (productListByIdentifier.ProductListByIdentifier.Any(p => p.ErrorMessage.ToLower().Contains("quota")))
            {
                return ProductExistenceStatus.QuotaError;
            }

            if (productListByIdentifier.ProductListByIdentifier.Any(p => p.ErrorMessage.ToLower().Contains("fermé à la marketplace") || p.ErrorMessage.ToLower().Contains("allowed")))
            {
                return ProductExistenceStatus.NotAllowed;
            }

            return ProductExistenceStatus.ExistsNot;
        }

        /// <summary>
        /// Failures while renaming or saving are logged, not rethrown, so the caller cannot tell
        /// whether the file was written.
        /// </summary>
        public static void CreateXmlProductsFile(List<XElement> productsList, string path, UShop shop)
        {
            // The root element lives in this namespace, and the xaml namespace is declared with
            // the x prefix for the property elements.
            XNamespace productIntegrationNamespace = XNamespace.Get("clr-namespace:Cdiscount.Service.ProductIntegration.Pivot;assembly=Cdiscount.Service.ProductIntegration");
            XNamespace xamlNamespace = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");

            var xml = new XDocument(
                new XElement(productIntegrationNamespace + "ProductPackage",
                             new XAttribute("Name", "ProductCreation"),
                             new XAttribute(XNamespace.Xmlns + "x", xamlNamespace),
                             new XElement("ProductPackage.Products",
                                          new XElement("ProductCollection",
                                                       new XAttribute("Capacity", $"{productsList.Count}"),
                                                       productsList)))
            );

            try
            {
                if (xml.Root != null)
                {
                    // Descendants are visited in document order, so a parent is moved into the
                    // package namespace before its children inherit it from that parent. Example:
                    // ProductPackage.Products takes the root namespace, and ProductCollection then
                    // takes it from ProductPackage.Products. Elements already in the xaml
                    // namespace are skipped, which keeps the x:String properties intact.
                    foreach (var descendant in xml.Root.Descendants().Where(n => n.Name.NamespaceName == ""))
                    {
                        descendant.Attributes("xmlns").Remove();

                        if (descendant.Parent != null)
                        {
                            descendant.Name = descendant.Parent.Name.Namespace + descendant.Name.LocalName;
                        }
                    }
                }

                // OmitDuplicateNamespaces drops repeated namespace declarations on descendants
                // when the document is saved.
                xml.Save(path, SaveOptions.OmitDuplicateNamespaces);
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }
        }

        /// <summary>
        /// The package status is checked first: submitting, submitted, integration pending or
        /// manualchecktobedone, compared case-insensitively, gives ManValidation with a waiting
        /// error. Otherwise existence by EAN decides. Exists gives Fertig, a quota error gives
        /// ManValidation with no status error, and ExistsNot or NotAllowed gives Error with the
        /// logged text as the status error.
        /// </summary>
        internal static CdiscountProductStatus CheckProductTransmissionStatus(DatabaseConnector unicorn, UShop shop, HeaderMessage header, long packageId, CdiscountArtikel cdiscountArtikel, out ItemError statusError)
        {
            var client = new MarketplaceAPIServiceClient();
            statusError = null;

            var filter = new PackageFilter { PackageID = packageId };
            var report = client.GetProductPackageSubmissionResult(header, filter);

            if (report.PackageIntegrationStatus != null)
            {
                if (report.PackageIntegrationStatus.ToLower().Equals("submitting")
                    || report.PackageIntegrationStatus.ToLower().Equals("submitted")
                    || report.PackageIntegrationStatus.ToLower().Equals("integration pending")
                    || report.PackageIntegrationStatus.ToLower().Equals("manualchecktobedone"))
                {
                    statusError = new ItemError(ItemError.Sonstiges.WaitingForProductActivation.Message, true);
                    return new CdiscountProductStatus { Flag = ArtikelFlag.ManValidation, Ean = cdiscountArtikel.Ean };
                }
            }

            ProductExistenceStatus productExistenceStatus = ProductExists(header, cdiscountArtikel.Ean);
            if (productExistenceStatus == ProductExistenceStatus.Exists)
            {
                return new CdiscountProductStatus { Flag = ArtikelFlag.Fertig, Ean = cdiscountArtikel.Ean };
            }

            if (productExistenceStatus == ProductExistenceStatus.QuotaError)
            {
                // A quota error sets the connector-wide flag and may suspend the shop for the next
                // hour.
                CdiscountConnector.QuoteReached = true;
                var shopSettings = ShopSettings.Load(unicorn, shop);
                // The suspension is renewed only once at least 15 minutes have passed since the
                // stored time. Example: stored 10:00, now 10:10 leaves it unchanged; now 10:20
                // sets it to 11:20 and saves the settings.
                if (DateTime.Now >= shopSettings.ShopSuppressUntil.AddMinutes(15))
                {
                    shopSettings.ShopSuppressUntil = DateTime.Now.AddHours(1);
                    SettingsConnector.SaveSettings(unicorn, "Cdiscount", shop, shopSettings, true);
                }
                return new CdiscountProductStatus { Flag = ArtikelFlag.ManValidation, Ean = cdiscountArtikel.Ean };
            }

            var builder = new StringBuilder();
            builder.AppendLine(string.Format("Ciscount Product Package Submission Error for WawiId '{0}' in package '{1}':", cdiscountArtikel.WawiId, packageId));
            builder.AppendLine(ItemError.Sonstiges.CdiProductCreationError.Message);
            builder.AppendLine("Package Integration Status: " + report.PackageIntegrationStatus?.ToLower());
            var text = builder.ToString().TrimEnd('\r', '\n');

            Log.Warning(text, shop);

            statusError = new ItemError(text, true);
            return new CdiscountProductStatus { Flag = ArtikelFlag.Error, Ean = cdiscountArtikel.Ean };
        }

        /// <summary>
        /// Each article gets a new option object that carries only the package id from
        /// newProductState. A failure on one article is logged, and the loop moves on to the rest.
        /// </summary>
        public static void SetProductPackageId(DatabaseConnector unicorn, UShop shop, List<Artikel> artikelList, CdiscountOption newProductState)
        {
            foreach (var artikel in artikelList)
            {
                try
                {
                    UArtikel.SetOption(unicorn, shop, artikel, UArtikel.OptionNumber.Option2, new CdiscountOption { PackageId = newProductState.PackageId });
                }
                catch (Exception e)
                {
                    Log.Warning(e, shop);
                }
            }
        }

        /// <summary>
        /// Returns -1 for a null article, a missing or unparseable id, or any exception. An empty
        /// id leaves success false, so it is logged as a bad format as well.
        /// </summary>
        internal static long GetProductsPackageId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            if (artikel == null)
            {
                return -1;
            }

            var productsPackageOId = -1L;
            var success = false;

            try
            {
                var cdiscountOption = UArtikel.GetOption<CdiscountOption>(new CdiscountOption(), unicorn, shop, artikel, UArtikel.OptionNumber.Option2);
                if (!string.IsNullOrEmpty(cdiscountOption?.PackageId))
                {
                    success = long.TryParse(cdiscountOption.PackageId, out productsPackageOId);
                }

                if (!success)
                {
                    // TryParse sets the output to 0 when parsing fails, so the value is reset to
                    // keep -1 as the only marker for "no package".
                    productsPackageOId = -1;
                    Log.Warning($"Incorrect Cdiscount Products PackageId format: {cdiscountOption}", shop);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            return productsPackageOId;
        }
    }
}
