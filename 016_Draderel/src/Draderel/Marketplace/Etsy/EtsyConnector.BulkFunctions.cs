/*
 * Turns merchandise-system articles and their variation children into Etsy listing data and pushes
 * attribute, measurement and translation updates for existing listings. For each variation child,
 * VaKoToListingProduct builds a product with one property value per mapped taxonomy property and a
 * single offering, then calls PopulateFirstSecond. PopulateFirstSecond gathers the distinct values
 * of the first two variation properties into the two PropIdValues objects, which the caller passes
 * for every child. The attribute updaters choose between a measurement scale, a predefined value
 * id and free text before calling PropertyValue.UpdateAttribute. The translation helpers pair
 * titles with descriptions per language, and GetVakoArtikels decides which variation children take
 * part.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Draderel.Marketplace.Etsy.Models;

namespace Draderel.Marketplace.Etsy
{
    public partial class EtsyConnector : BatchMarketplaceConnector
    {
        /// <summary>
        /// Builds one Etsy product for a variation child and also updates the shared first/second
        /// accumulators. The dictionary maps each merchandise-system attribute name to its Etsy
        /// taxonomy property.
        /// </summary>
        private static ListingProduct VaKoToListingProduct(VakoArtikel vakoArtikel, Dictionary<string, TaxonomyNodeProperty> dictVaKoEigenschaften, PropIdValues first, PropIdValues second)
        {
            var listingProduct = new ListingProduct
            {
                is_deleted = false,
                sku = vakoArtikel.ArtikelNummer
            };
            // Every entry of the dictionary ends up here, whether or not the child has a matching
            // attribute, so the product always carries one property value per mapped property.
            var properties = new List<PropertyValue>();

            foreach (var taxonomyNodeProperty in dictVaKoEigenschaften)
            {
                var propertyValue = new PropertyValue
                {
                    property_id = taxonomyNodeProperty.Value.property_id,
                    property_name = taxonomyNodeProperty.Value.display_name,
                };
                // Attributes are matched by exact, case-sensitive name; if names repeat, the first
                // match wins.
                var wawiEigenschaft = vakoArtikel.Eigenschaften.FirstOrDefault(e => e.Name == taxonomyNodeProperty.Key);
                if (wawiEigenschaft != null)
                {
                    var wert = wawiEigenschaft.Wert.Wert;

                    // Measurement branch, for properties that offer scales and whose display name
                    // is in _masseinheitsAttribute (compared ignoring case). The unit is read from
                    // the text in the order cm, mm, m, and the first test that matches picks a
                    // scale by its display name. For example "12 cm" picks the scale named
                    // "Zentimeter".
                    if (taxonomyNodeProperty.Value.scales.Count > 0 && _masseinheitsAttribute.Contains(taxonomyNodeProperty.Value.display_name, StringComparer.CurrentCultureIgnoreCase))
                    {
                        TaxonomyPropertyScale scale = null;

                        if (wert.EndsWith(" cm") || wert.Contains("Zentimeter"))
                        {
                            scale = taxonomyNodeProperty.Value.scales.FirstOrDefault(s => s.display_name == "Zentimeter");
                        }
                        else if (wert.EndsWith(" mm") || wert.Contains("Millimeter"))
                        {
                            scale = taxonomyNodeProperty.Value.scales.FirstOrDefault(s => s.display_name == "mm");
                        }
                        else if (wert.EndsWith(" m") || wert.Contains("Meter"))
                        {
                            scale = taxonomyNodeProperty.Value.scales.FirstOrDefault(s => s.display_name == "Meter");
                        }

                        // If no scale of that name exists, or the number pattern does not find
                        // exactly one match, the value drops through to the possible-value and
                        // free-text handling below.
                        if (scale != null)
                        {
                            var numbers = _numberRegex.Matches(wert);
                            if (numbers.Count == 1)
                            {
                                var number = new[] { numbers[0].Value };
                                propertyValue.scale_name = scale.display_name;
                                propertyValue.scale_id = scale.scale_id;
                                propertyValue.values = number;
                                properties.Add(propertyValue);
                                continue;
                            }
                        }
                    }
                    // For properties with a fixed value list, an exact name match sends both the
                    // value id and the name. Otherwise the raw text is sent as a free value.
                    if (taxonomyNodeProperty.Value.possible_values.Count > 0)
                    {
                        var possibleValue = taxonomyNodeProperty.Value.possible_values.FirstOrDefault(v => v.name == wert);
                        if (possibleValue != null)
                        {
                            propertyValue.value_ids = new[] { possibleValue.value_id };
                            propertyValue.values = new[] { possibleValue.name };
                            properties.Add(propertyValue);
                            continue;
                        }
                    }
                    propertyValue.values = new[] { wert };
                    properties.Add(propertyValue);
                }
                else
                {
                    // The child has no such attribute, so the property is added with id and name
                    // but no values. PopulateFirstSecond can still let it claim a first or second
                    // slot.
                    properties.Add(propertyValue);
                }
            }

            listingProduct.property_values = properties.ToArray();


            // The price is narrowed to float and the stock to int. Any fraction of the stock is
            // dropped by the cast.
            var price = (float)vakoArtikel.FinalPreis;
            var quantity = (int)vakoArtikel.Lagerbestand;
            if (quantity > 999)
            {
                quantity = 999; // Max is 999
            }
            // An offering is enabled only when both price and quantity are positive. A price of 0,
            // or a stock of 0 or less, gives a disabled offering that is still sent.
            var isActive = price > 0 && quantity > 0;

            listingProduct.offerings = new[]
            {
                new ListingOffering
                {
                    is_deleted = false,
                    is_enabled = isActive,
                    price = price,
                    quantity = quantity
                }
            };
            // Runs after property_values is set, because PopulateFirstSecond iterates it.
            PopulateFirstSecond(listingProduct, first, second);

            return listingProduct;
        }

        /// <summary>
        /// Collects, across all products passed in with the same two objects, the distinct first
        /// value of each of the first two properties. A PropertyId of 0 means the slot is still
        /// free. The first property seen fills the first slot and the next different one fills the
        /// second. Later properties are ignored.
        /// </summary>
        private static void PopulateFirstSecond(ListingProduct lp, PropIdValues first, PropIdValues second)
        {
            foreach (var propertyValue in lp.property_values)
            {
                // A slot is claimed in iteration order, even by a property that has no values.
                if (first.PropertyId == 0)
                {
                    first.PropertyId = propertyValue.property_id;
                }
                else if (second.PropertyId == 0)
                {
                    second.PropertyId = propertyValue.property_id;
                }
                // Only values[0] is used. When a value id is present it is stored in LookUpId
                // under the value name, and only the first time that name is seen.
                if (propertyValue.values != null)
                {
                    if (first.PropertyId == propertyValue.property_id)
                    {
                        if (!first.PossibleValues.Contains(propertyValue.values[0]))
                        {
                            first.PossibleValues.Add(propertyValue.values[0]);
                            if (propertyValue.value_ids != null && propertyValue.value_ids.Length > 0)
                            {
                                first.LookUpId.Add(propertyValue.values[0], propertyValue.value_ids[0]);
                            }
                        }
                    }
                    else if (second.PropertyId == propertyValue.property_id)
                    {
                        if (!second.PossibleValues.Contains(propertyValue.values[0]))
                        {
                            second.PossibleValues.Add(propertyValue.values[0]);
                            if (propertyValue.value_ids != null && propertyValue.value_ids.Length > 0)
                            {
                                second.LookUpId.Add(propertyValue.values[0], propertyValue.value_ids[0]);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Updates
        /// </summary>
        private bool UpdateAttribute(long listingId, TaxonomyNodeProperty property, string val)
        {

            // The same unit detection as in VaKoToListingProduct, but it calls the API directly.
            // The bool result is false only when an API call returns an error.
            if (_masseinheitsAttribute.Contains(property.display_name, StringComparer.CurrentCultureIgnoreCase) && property.scales.Count > 0)
            {
                TaxonomyPropertyScale scale = null;

                if (val.EndsWith(" cm") || val.Contains("Zentimeter"))
                {
                    scale = property.scales.FirstOrDefault(s => s.display_name == "Zentimeter");
                }
                else if (val.EndsWith(" mm") || val.Contains("Millimeter"))
                {
                    scale = property.scales.FirstOrDefault(s => s.display_name == "mm");
                }
                else if (val.EndsWith(" m") || val.Contains("Meter"))
                {
                    scale = property.scales.FirstOrDefault(s => s.display_name == "Meter");
                }
                // When a scale is found but the text does not contain exactly one number, nothing
                // is sent and the method still returns true.
                if (scale != null)
                {
                    var numbers = _numberRegex.Matches(val);
                    if (numbers.Count == 1)
                    {
                        var number = new[] { numbers[0].Value };

                        var tuple = PropertyValue.UpdateAttribute(this, listingId, property.property_id, null, number, scale.scale_id);
                        if (tuple.Item1 != null)
                        {
                            Log.Warning("UpdateAttribute failed " + tuple.Item1, Shop);
                            return false;
                        }
                    }
                }
                else
                {
                    // A measurement property with no recognised unit is only logged and counts as
                    // success, without falling back to free text.
                    Log.Warning("UpdateAttribute Could not find Scale from val " + val, Shop);
                    return true;
                }
                return true;
            }

            // A predefined value is tried first by its id. If that call returns an error, the same
            // text is sent again below as a free value.
            var possibleValue = property.possible_values.Find(p => p.name == val);
            if (possibleValue != null)
            {
                var value_ids = new[] { possibleValue.value_id };
                var tuple = PropertyValue.UpdateAttribute(this, listingId, property.property_id, value_ids, null, null);
                if (tuple.Item1 == null)
                {
                    return true;
                }
            }
            var value = new[] { val };
            var tuple2 = PropertyValue.UpdateAttribute(this, listingId, property.property_id, null, value, null);
            if (tuple2.Item1 != null)
            {
                Log.Warning("UpdateAttribute failed " + tuple2.Item1, Shop);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends one value with an explicit scale. Errors are only logged and never reported to the
        /// caller.
        /// </summary>
        private void UpdateAttribute(long listingId, long propertyId, string val, long scaleId)
        {
            var value = new[] { val };
            var tuple = PropertyValue.UpdateAttribute(this, listingId, propertyId, null, value, scaleId);
            if (tuple.Item1 != null)
            {
                Log.Warning("UpdateAttribute failed " + tuple.Item1, Shop);
            }
        }


        /// <summary>
        /// Acts only for a property named exactly "Länge" and when a base price is present. It
        /// converts the base price's volume to one of the property's scales.
        /// </summary>
        private void UpdateAttributLaenge(long listingId, Grundpreis grundpreis, TaxonomyNodeProperty property, PropertyValue oldValue = null)
        {
            if (property == null) return;

            if (property.name != "Länge") return;
            if (grundpreis == null) return;

            switch (grundpreis.Unit)
            {
                case Common.Enums.Unit.MilliMeter:
                    UpdateAttributMasseinheit(listingId, property, oldValue, grundpreis.Volume, "mm", 1);
                    break;
                case Common.Enums.Unit.ZentiMeter:
                    UpdateAttributMasseinheit(listingId, property, oldValue, grundpreis.Volume, "Zentimeter", 1);
                    break;
                // There is no decimetre scale, so decimetres are sent as centimetres with factor
                // 10. For example, a volume of 2.5 dm becomes "25.00" on the "Zentimeter" scale.
                case Common.Enums.Unit.Dezimeter:
                    UpdateAttributMasseinheit(listingId, property, oldValue, grundpreis.Volume, "Zentimeter", 10);
                    break;
                case Common.Enums.Unit.Meter:
                    UpdateAttributMasseinheit(listingId, property, oldValue, grundpreis.Volume, "Meter", 1);
                    break;
                case Common.Enums.Unit.Yard:
                    UpdateAttributMasseinheit(listingId, property, oldValue, grundpreis.Volume, "Yard", 1);
                    break;
            }
        }

        /// <summary>
        /// Does nothing when the property has no scale with the given display name, for example
        /// when it offers no "Yard" scale.
        /// </summary>
        private void UpdateAttributMasseinheit(long listingId, TaxonomyNodeProperty property, PropertyValue oldValue, double volume, string scaleDisplayName, int faktor = 1)
        {
            if (property == null) return;
            var propertyId = property.property_id;

            var scale = property.scales.FirstOrDefault(s => s.display_name == scaleDisplayName);
            if (scale == null) return;
            var scaleId = scale.scale_id;

            // The value is always written with two decimals and a dot. For example, 1.5 with
            // factor 1 gives "1.50". This lets the string comparison with the stored value below
            // work.
            var val = (faktor * volume).ToString("0.00", CultureInfo.InvariantCulture);

            // Skips the API call when the listing already holds the same scale id and the
            // identical formatted string. A stored "1.5" would not match "1.50" and would be sent
            // again.
            if (oldValue != null)
            {
                if (oldValue.scale_id != null && oldValue.scale_id == scaleId &&
                    oldValue.values != null && oldValue.values.Contains(val))
                {
                    return;
                }
            }

            UpdateAttribute(listingId, propertyId, val, scaleId);
        }

        /// <summary>
        /// Creates translations for a new listing. Only languages with a non-empty title get an
        /// entry, and a description is attached only to a language that already has a title.
        /// </summary>
        private void AddTranslations(long listingId, Artikel artikel, string grundPreisPrefix)
        {
            var uebersetzungen = new Dictionary<Sprache, Tuple<string, string>>();
            foreach (var bezeichnung in artikel.Bezeichnungen.Where(v => v.Value.HasContent()))
            {
                uebersetzungen[bezeichnung.Key] = new Tuple<string, string>(bezeichnung.Value, "");
            }
            foreach (var beschreibung in artikel.Beschreibungen.Where(v => v.Value.HasContent() && uebersetzungen.ContainsKey(v.Key)))
            {
                uebersetzungen[beschreibung.Key] = new Tuple<string, string>(uebersetzungen[beschreibung.Key].Item1, beschreibung.Value);
            }

            foreach (var uebersetzung in uebersetzungen)
            {
                var language = GetLangurageFromSprache(uebersetzung.Key);
                if (language == language.nl) continue; // wird besser vorher rausgefiltert. sieht so aus, wie wenn die übersetzung nicht angelegt wird

                // Both parts are required, so a title without a description creates no
                // translation. The base-price prefix is prepended to the title.
                if (uebersetzung.Value.Item1.HasContent() && uebersetzung.Value.Item2.HasContent())
                {
                    ListingTranslation.CreateListingTranslation(this, listingId, language,
                        grundPreisPrefix + uebersetzung.Value.Item1, uebersetzung.Value.Item2, null);
                }
            }
        }

        /// <summary>
        /// Updates translations of an existing listing for every allowed language except German.
        /// Errors from the API are logged and do not stop the other languages.
        /// </summary>
        private void UpdateTranslations(long listingId, Artikel artikel)
        {
            Log.Transaction($"{Shop}.{nameof(UpdateTranslations)}({artikel})");

            var otherLangurages = AllowedLanguages.Except(new[] { Sprache.Deutsch });

            var ubersetzungsBezeichnungen = artikel.Bezeichnungen.Where(x => otherLangurages.Contains(x.Key) && x.Value.HasContent())
              .ToDictionary(k => k.Key, v => v.Value);

            if (ubersetzungsBezeichnungen.Count == 0)
            {
                return;
            }

            var resultDict = new Dictionary<Sprache, Tuple<string, string>>();

            foreach (var element in ubersetzungsBezeichnungen) // befüllen
            {
                resultDict[element.Key] = new Tuple<string, string>(element.Value, "");
            }

            // Descriptions are filtered only by AllowedLanguages, but one is used only when a
            // title entry exists, so German descriptions are dropped here too.
            foreach (var beschreibung in artikel.Beschreibungen.Where(x => AllowedLanguages.Contains(x.Key) && x.Value.HasContent()))
            {
                var tuple = resultDict.Get(beschreibung.Key);
                if (tuple != null)
                {
                    resultDict[beschreibung.Key] = new Tuple<string, string>(tuple.Item1, beschreibung.Value);
                }
            }

            // The prefix is computed once and prepended to every translated title.
            var grundPreisPrefix = GetGrundpreisPrefix(artikel, _shopSettings);

            foreach (var uebersetzung in resultDict)
            {
                var language = GetLangurageFromSprache(uebersetzung.Key);
                if (language == language.nl) continue; // wird besser vorher rausgefiltert. sieht so aus, wie wenn die übersetzung nicht angelegt wird

                var title = uebersetzung.Value.Item1;
                var desc = uebersetzung.Value.Item2;
                // Languages whose title or description is empty are skipped, and their existing
                // translation is left as it is.
                if (title.IsNullOrEmpty() || desc.IsNullOrEmpty()) continue;

                var titlePre = grundPreisPrefix + title;

                var tuple = ListingTranslation.UpdateListingTranslation(this, listingId, language, titlePre, desc, null);
                if (tuple.Item1 != null)
                {
                    Log.ReleaseVerbose(new ItemError($"{Shop}.{nameof(UpdateTranslations)} ApiError {tuple.Item1}", true).ToString());
                }
            }
        }

        /// <summary>
        /// Maps a language by its two-letter code. Any code not listed falls back to German.
        /// </summary>
        private static language GetLangurageFromSprache(Sprache sprache)
        {
            switch (sprache.Iso2)
            {
                case "de": return language.de;
                case "en": return language.en;
                case "es": return language.es;
                case "fr": return language.fr;
                case "it": return language.it;
                case "ja": return language.ja;
                case "nl": return language.nl;
                case "pl": return language.pl;
                case "pt": return language.pt;
                case "ru": return language.ru;
            }
            return language.de;
        }

        /// <summary>
        /// Maps the Etsy enum back. Members not listed are looked up by their enum name through
        /// Sprache.Find.
        /// </summary>
        private static Sprache GetSpracheFromLangurage(language language)
        {
            switch (language)
            {
                case language.de: return Sprache.Deutsch;
                case language.en: return Sprache.Englisch;
                case language.en_Us: return Sprache.Englisch;
                case language.es: return Sprache.Spanisch;
                case language.fr: return Sprache.Franzoesisch;
                case language.it: return Sprache.Italienisch;
                case language.ja: return Sprache.Englisch; // Japanisch ist leider nicht vorhanden
                case language.nl: return Sprache.Niederlaendisch;
                case language.pl: return Sprache.Polnisch;
                case language.pt: return Sprache.Portugiesisch;
                case language.ru: return Sprache.Russisch;
            }
            return Sprache.Find(language.ToString());
        }


        /// <summary>
        /// Returns the variation children that should be listed. A non-variation parent, or one
        /// without children, gives an empty list. Children with WawiId of 0 or less are always left
        /// out.
        /// </summary>
        private List<VakoArtikel> GetVakoArtikels(Artikel artikel)
        {
            if (artikel == null) throw new ArgumentNullException(nameof(artikel));

            var vakoAs = new List<VakoArtikel>();
            if (!artikel.IsVako) return vakoAs;
            if (artikel.VakoArtikel.Count == 0) return vakoAs;

            var shopInsteadOfTrigger = ShopSettings.ShopInsteadOfTrigger;

            // With no shop configured in ShopInsteadOfTrigger (0 or less), every child with a
            // positive WawiId is returned without checking shop assignments.
            if (shopInsteadOfTrigger <= 0)
            {
                vakoAs = artikel.VakoArtikel.Where(v => v.WawiId > 0).ToList();
                return vakoAs;
            }

            foreach (var vakoA in artikel.VakoArtikel.Where(v => v.WawiId > 0))
            {
                // Shop assignments are loaded on demand and stored on the child. If loading fails,
                // the error is logged and the list stays empty, so the child is left out below.
                if (vakoA.Shops.Count == 0)
                {
                    try
                    {
                        vakoA.Shops = TArtikelShop.GetShopsByArtikel(Wawi, (Artikel)vakoA);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                }
                // Keeps the child only when one of its shops has the configured WawiId. This is
                // the same as Any with equality.
                if (!vakoA.Shops.All(s => s.WawiId != shopInsteadOfTrigger))
                {
                    vakoAs.Add(vakoA);
                }
            }

            return vakoAs;
        }
    }
}
