/*
 * Turns one article into an ordered list of CSV field values, and builds a header of column names
 * from a marketplace connector's attribute list. ArtikelToRealCsv appends the fixed fields first,
 * then the values of filtered article properties, then up to a capped number of reachable image
 * URLs. It returns an empty list when the article is null, has no EAN, or ends up with no usable
 * image. Image reachability goes through a database-backed link cache inside
 * DatabaseConnector.DoWithUnicorn. CreateMetroCsvHeader builds its header from the connector's
 * attribute list, the properties that GetMetroIndividualProperties lets through, and repeated
 * "Image" columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace;
using Draderel.Marketplace.Hitmeister;
using Draderel.Marketplace.MetroMarkets;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi;

namespace Draderel.Scheduler.Tasks
{
    public partial class TaskUploadEan : Task
    {
        /// <summary>
        /// Each field's position in the returned list is its column, so the order of the Add calls
        /// below is the row layout. An empty list means the article should produce no row.
        /// </summary>
        private static List<string> ArtikelToRealCsv(Artikel artikel, HashSet<string> properties, ShopSettings shopSettings, int imageCount, int maximumImageCount)
        {
            if (artikel == null)
            {
                Log.Warning("artikel was null in TaskUploadEan.ArtikelToRealCsv");
                return new List<string>();
            }

            // Defaults to DE. Any exception while converting the shop settings is swallowed and
            // leaves DE in place, so other shop types still get a row.
            var iso = Land.DE.Iso2;
            try
            {
                var hitmeisterShopSettings = shopSettings.To<HitmeisterShopSettings>();
                if (hitmeisterShopSettings != null)
                {
                    iso = hitmeisterShopSettings.Storefront?.WithFallback(Land.DE.Iso2) ?? Land.DE.Iso2;
                }
            }
            catch (Exception)
            {
            }

            // The EAN check runs only after the storefront is resolved. Articles without an EAN
            // are logged at info level, not as a warning.
            if(artikel.Ean.IsNullOrEmpty())
            {
                Log.Info("artikel has no ean!");
                return new List<string>();
            }

            var xmlData = new List<string>();

            // The category id comes from the first non-empty of the id_category attribute, the
            // category_id attribute and PortalId.
            var idCategory = artikel.FindAttribute("id_category");
            if (idCategory.IsNullOrEmpty()) idCategory = artikel.FindAttribute("category_id");
            if (idCategory.IsNullOrEmpty()) idCategory = artikel.PortalId;
            xmlData.Add(idCategory);

            var category = artikel.FindAttribute("category");
            if (category.IsNullOrEmpty()) category = artikel.PortalName;
            xmlData.Add(category);

            xmlData.Add(artikel.Ean);

            var name = artikel.Name ?? string.Empty;
            // Placeholder texts from Constants are removed so they never reach the output.
            name = name.Replace(Constants.NameFolgt(), string.Empty);
            xmlData.Add(name);

            // The short description falls back to Suchbegriffe. Line breaks are removed so the
            // value stays on a single line.
            var desc = artikel.KurzBeschreibung.WithFallback(artikel.Suchbegriffe.WithFallbackStringEmpty(), false);
            desc = desc.Replace(Constants.KurzBeschreibungFolgt(), string.Empty);
            desc = desc.Replace(Constants.BeschreibungFolgt(), string.Empty);
            desc = HtmlUtils.StripTagsExtension(desc, new List<string> { "xml" }, null);
            desc = desc.Replace("\n", String.Empty).Replace("\r", String.Empty);
            xmlData.Add(desc);

            // The long description gets the same placeholder removal, tag stripping and line-break
            // removal as the short one.
            var description = artikel.Beschreibung.WithFallbackStringEmpty();
            description = description.Replace(Constants.KurzBeschreibungFolgt(), string.Empty);
            description = description.Replace(Constants.BeschreibungFolgt(), string.Empty);
            description = HtmlUtils.StripTagsExtension(description, new List<string> { "xml" }, null);
            description = description.Replace("\n", String.Empty).Replace("\r", String.Empty);
            xmlData.Add(description);

            // The manufacturer comes from the Manufacturer attribute, then the Hersteller
            // attribute, then the name of the Hersteller object if that name has content.
            var manufacturer = artikel.FindAttribute("Manufacturer").WithFallback(artikel.FindAttribute("Hersteller")).WithFallbackStringEmpty();
            if (manufacturer.IsNullOrEmpty() && artikel.Hersteller != null)
            {
                var herstellerName = artikel.Hersteller.Name;
                if (herstellerName.HasContent())
                {
                    manufacturer = herstellerName;
                }
            }

            xmlData.Add(manufacturer);

            var mpn = artikel.FindAttribute("mpn").WithFallback(artikel.FindAttribute("han")).WithFallback(artikel.Mpn);
            xmlData.Add(mpn);

            // Grundpreis has a single Unit, so at most one of the volume, weight, length,
            // area/volume or piece-count fields is filled from it. For example, Unit.Liter with
            // Volume 1.50 gives "1.5l". The format "0.####" keeps up to four decimals, drops
            // trailing zeros and uses the current culture's decimal separator.
            var grundpreis = string.Empty;
            if (artikel.Grundpreis != null)
            {
                switch (artikel.Grundpreis.Unit)
                {
                    case Unit.Milliliter:
                        grundpreis = artikel.Grundpreis.Volume.ToString("0.####") + "ml";
                        break;

                    case Unit.Liter:
                        grundpreis = artikel.Grundpreis.Volume.ToString("0.####") + "l";
                        break;

                    case Unit.Floz:
                        grundpreis = artikel.Grundpreis.Volume.ToString("0.####") + " fl oz";
                        break;

                    case Unit.Gal:
                        grundpreis = artikel.Grundpreis.Volume.ToString("0.####") + "gal";
                        break;
                }
            }

            xmlData.Add(grundpreis);

            // An explicit Weight attribute takes priority. Only when it is empty is a mass unit
            // from Grundpreis used.
            var weight = artikel.FindAttribute("Weight");
            if (weight.IsNullOrEmpty())
            {
                weight = string.Empty;
                if (artikel.Grundpreis != null)
                {
                    switch (artikel.Grundpreis.Unit)
                    {
                        case Unit.Gramm:
                            weight = artikel.Grundpreis.Volume.ToString("0.####") + "g";
                            break;

                        case Unit.KiloGramm:
                            weight = artikel.Grundpreis.Volume.ToString("0.####") + "kg";
                            break;

                        case Unit.Oz:
                            weight = artikel.Grundpreis.Volume.ToString("0.####") + "oz";
                            break;

                        case Unit.Lbs:
                            weight = artikel.Grundpreis.Volume.ToString("0.####") + "lbs";
                            break;
                    }
                }
            }

            xmlData.Add(weight);

            // This column takes the Length attribute, or a length unit from Grundpreis.
            var dimension = artikel.FindAttribute("Length");
            if (dimension.IsNullOrEmpty())
            {
                dimension = string.Empty;
                if (artikel.Grundpreis != null)
                {
                    switch (artikel.Grundpreis.Unit)
                    {
                        case Unit.MilliMeter:
                            dimension = artikel.Grundpreis.Volume.ToString("0.####") + "mm";
                            break;

                        case Unit.ZentiMeter:
                            dimension = artikel.Grundpreis.Volume.ToString("0.####") + "cm";
                            break;

                        case Unit.Meter:
                            dimension = artikel.Grundpreis.Volume.ToString("0.####") + "m";
                            break;

                        case Unit.KiloMeter:
                            dimension = artikel.Grundpreis.Volume.ToString("0.####") + "km";
                            break;

                        case Unit.Yard:
                            dimension = artikel.Grundpreis.Volume.ToString("0.####") + "yard";
                            break;
                    }
                }
            }

            xmlData.Add(dimension);

            // Width comes from the attribute alone, with no Grundpreis fallback.
            var width = artikel.FindAttribute("width");
            if (width.IsNullOrEmpty())
            {
                width = string.Empty;
            }

            xmlData.Add(width);

            // Area and volume values come only from Grundpreis. No attribute is consulted.
            var baseDimension = string.Empty;
            if (artikel.Grundpreis != null)
            {
                switch (artikel.Grundpreis.Unit)
                {
                    case Unit.QuadratMeter:
                        baseDimension = artikel.Grundpreis.Volume.ToString("0.####") + "m²";
                        break;

                    case Unit.KubikMeter:
                        baseDimension = artikel.Grundpreis.Volume.ToString("0.####") + "m³";
                        break;
                }
            }

            xmlData.Add(baseDimension);

            // The quantity attribute wins. Otherwise Unit.Stück gives a bare number with no unit
            // suffix.
            var baseQuantity = artikel.FindAttribute("quantity");
            if (baseQuantity.IsNullOrEmpty())
            {
                baseQuantity = string.Empty;
                if (artikel.Grundpreis != null)
                {
                    switch (artikel.Grundpreis.Unit)
                    {
                        case Unit.Stück:
                            baseQuantity = artikel.Grundpreis.Volume.ToString("0.####");
                            break;
                    }
                }
            }

            xmlData.Add(baseQuantity);

            // The ISBN is added as-is, so this field can be null or empty.
            xmlData.Add(artikel.Isbn);

            // Adds the culture name of the storefront country's language. Each missing step falls
            // back to Germany's culture.
            var land = Land.GetLandFromIso(iso) ?? Land.DE;
            xmlData.Add(land.Sprache?.Cultur?.Name.WithFallback(Land.DE.Sprache.Cultur.Name) ?? Land.DE.Sprache.Cultur.Name);

            var propertyValues = new List<string>();
            if (properties != null && properties.Count > 0)
            {
                try
                {
                    var names = new HashSet<string>();
                    foreach (var property in properties)
                    {
                        if (property != null && property.HasContent())
                        {
                            // Names are compared lower-cased and trimmed, but added in their
                            // original spelling. Names containing repricerminimumpriceabsolute
                            // anywhere are excluded, not only exact matches.
                            if (!property.ToLower().Trim().Equals("zustand") &&
                                !property.ToLower().Trim().Equals("condition") &&
                                !property.ToLower().Trim().Equals("b-ware beschreibung") &&
                                !property.ToLower().Trim().Equals("zustand beschreibung") &&
                                !property.ToLower().Trim().Contains("repricerminimumpriceabsolute") &&
                                !property.ToLower().Trim().Equals("repricerminimumpricepercent") &&
                                !property.ToLower().Trim().Equals("versandgruppe") &&
                                !property.ToLower().Trim().Equals("versandkostengruppe") &&
                                !StandardRealProperties.Contains(property.ToLower().Trim()))
                            {
                                names.Add(property);
                            }
                        }
                    }

                    // Columns follow the enumeration order of this HashSet. Every name adds
                    // exactly one value, possibly empty, so the number of property fields equals
                    // the number of names.
                    foreach (var propertyName in names)
                    {
                        var propertyValue = string.Empty;
                        // A value in the storefront language is preferred. Failing that, the
                        // language-neutral attribute is used, and failing that an empty string.
                        propertyValue = artikel.FindAttribute(propertyName, Land.GetLandFromIso(iso)?.Sprache ?? Land.DE.Sprache).WithFallback(artikel.FindAttribute(propertyName).WithFallback(string.Empty));
                        if (propertyValue.HasContent())
                        {
                            switch (propertyName.ToLower())
                            {
                                case "fsk":
                                case "usk":
                                    // Only the first run of digits is parsed. For example, "FSK
                                    // 16" becomes "Freigegeben ab 16 Jahren", and a value with no
                                    // digits gives 0.
                                    propertyValue = $"Freigegeben ab {Option<string>.Create(propertyValue).Map(s => Regex.Match(s, @"\d+").Value).ParseInt32().GetOrDefault(0)} Jahren";
                                    break;
                                default:
                                    // Semicolons in any other property value are replaced with
                                    // commas.
                                    propertyValue = propertyValue.Replace(";", ",");
                                    break;
                            }
                        }
                        propertyValues.Add(propertyValue);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning("Exception #1 on article: " + artikel?.ToString());
                    Log.Warning(ex);
                }
            }

            var images = new List<string>();
            // The image limit is clamped to maximumImageCount. For example, 8 requested with a
            // maximum of 5 gives 5.
            if (imageCount > maximumImageCount)
            {
                imageCount = maximumImageCount;
            }

            try
            {
                var i = 0;
                var wasOnline = (bool?)null;
                // Empty URLs and DummyImageUrl are filtered out. Counter i counts accepted images
                // only, so an imageCount of 0 breaks before any URL is checked.
                foreach (var bild in artikel.ArtikelBilder.Where((x => x.Url.HasContent() && x.Url != DummyImageUrl)))
                {
                    if (i == imageCount)
                    {
                        break;
                    }

                    // Reset for each image so a previous image's result is never reused.
                    wasOnline = null;
                    DatabaseConnector.DoWithUnicorn(
                        delegate(DatabaseConnector unicorn)
                        {
                            // URLs containing this host count as online without a check. Invalid
                            // URLs count as offline. Other URLs are looked up in the cache, and on
                            // a miss they are checked live and the result is stored.
                            if (bild.Url.Contains("media-host.example"))
                            {
                                wasOnline = true;
                            }
                            else
                            if (!HtmlUtils.validateURL(bild.Url))
                            {
                                wasOnline = false;
                            }
                            else
                            {
                                wasOnline = ULinkCache.IsOnline(unicorn, bild.Url);
                                if(!wasOnline.HasValue)
                                {
                                    var boolOnline = bild.Url.checkURL();
                                    wasOnline = boolOnline;
                                    ULinkCache.AddUrl(unicorn, bild.Url, boolOnline);
                                }
                            }
                        }
                    );

                    // Images that are offline or undetermined are skipped without using up a slot,
                    // so later images can still fill the limit.
                    if (wasOnline == true)
                    {
                        images.Add(bild.Url);
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Exception #2 on article: " + artikel?.ToString());
                Log.Warning(ex);
            }

            try
            {
                // Duplicates are removed after the limit was applied, so the final image count can
                // drop below imageCount.
                if (images.Count > 1)
                {
                    var newImages = images.Distinct().ToList();
                    if (newImages.Count > 0)
                    {
                        images = newImages;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                // Property values follow the fixed fields and come before the images.
                if (propertyValues != null && propertyValues.Count > 0)
                {
                    xmlData.AddRange(propertyValues);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Exception on concating propertyValues on article: " + artikel?.ToString());
                Log.Warning(ex);
            }

            try
            {
                // Without any image the whole row is discarded, even when every other field is
                // filled. If an exception occurs here instead, the row is returned without images.
                if (images != null && images.Count > 0)
                {
                    xmlData.AddRange(images);
                }
                else
                {
                    Log.Warning("no images found for this article, return empty list!");
                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Exception on concating images on article: " + artikel?.ToString());
                Log.Warning(ex);
            }

            return xmlData;
        }

        /// <summary>
        /// Keeps each non-empty property name that matches neither
        /// MetroAdditionalNotMappableAttribute nor the connector's NotMappableAttributes, ignoring
        /// case. The result set itself compares case-sensitively.
        /// </summary>
        private static HashSet<string> GetMetroIndividualProperties(HashSet<string> properties, MetroMarketsConnector metroMarketsConnector)
        {
            // The connector's "image" entry is removed from the exclusion list, so it excludes no
            // property name.
            var metroNotMappableAttributes = metroMarketsConnector.NotMappableAttributes.Where(atr => atr.ToLower().Trim() != "image").ToList();
            var metroIndividualProperties = new HashSet<string>();
            foreach (var property in properties)
            {
                try
                {
                    if (property != null && property.HasContent() &&
                        !MetroAdditionalNotMappableAttribute.Any(a => a.Equals(property, StringComparison.OrdinalIgnoreCase)) &&
                        !metroNotMappableAttributes.Any(d => d.Equals(property, StringComparison.OrdinalIgnoreCase)))
                    {
                        metroIndividualProperties.Add(property);
                    }
                }
                catch (Exception ex)
                {
                    // A failing property is logged and left out. The remaining properties are
                    // still processed.
                    Log.Warning("Exception on TaskUploadEan.GetMetroIndividualProperties() on property: " + property + ":\r\n" + ex.Message.WithFallbackNoExcMsg());
                }
            }
            return metroIndividualProperties;
        }

        /// <summary>
        /// The header is the connector's NotMappableAttributes except "image", in connector order,
        /// then the individual property names, then "Image" once per image slot. For example,
        /// attributes [ean, title, image], properties {Color, title}, imageCount 5 and maximum 3
        /// give ean, title, Color, Image, Image, Image.
        /// </summary>
        private static IEnumerable<string> CreateMetroCsvHeader(HashSet<string> properties, int imageCount, int maximumImageCount, MetroMarketsConnector metroMarketsConnector)
        {
            var metroNotMappableAttributes = metroMarketsConnector.NotMappableAttributes.Where(atr => atr.ToLower().Trim() != "image").ToList();
            var metroIndividualProperties = GetMetroIndividualProperties(properties, metroMarketsConnector);
            // This is the same clamp ArtikelToRealCsv applies, so the number of "Image" columns
            // matches the cap on image fields per row.
            if (imageCount > maximumImageCount)
            {
                imageCount = maximumImageCount;
            }

            var newHeader = metroNotMappableAttributes.Concat(metroIndividualProperties)
                                .Concat
                                (
                                    Enumerable.Repeat("Image", imageCount)
                                );
            return newHeader;
        }
    }
}
