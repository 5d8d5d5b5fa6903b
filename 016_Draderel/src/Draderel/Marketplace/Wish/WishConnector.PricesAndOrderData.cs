using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Marketplace.Wish.Exchange;
using Draderel.Utils;
using Draderel.Addon.Currency;
using Draderel.Wawi.JTL;
using OldTable = Draderel.Wawi.JTL.Table;
using NewTable = Draderel.Wawi.JTL.NewTable;

namespace Draderel.Marketplace.Wish
{
    public partial class WishConnector : BatchMarketplaceConnector
    {
        /// <summary>
        /// Matched against lowercased property names by exact, case-sensitive array lookup, so
        /// every entry must be lowercase and spelled exactly, e.g. "Shoe Size" with a space matches
        /// nothing.
        /// </summary>
        private static readonly string[] SizeNames =
        {
            "size", "shoesize", "shoe-size",
            "größe", "grösse", "groesse",
            "schuhgröße", "schuhgrösse", "schuhgroesse",
            "schuh-größe", "schuh-grösse", "schuh-groesse"
        };

        /// <summary>
        /// The reduced price is used only when it is at least one cent and more than one cent below
        /// the regular price, e.g. Preis 20.00 with PreisReduziert 19.98 uses 19.98, but 19.995 or
        /// 0 falls back to 20.00.
        /// </summary>
        private decimal GetPriceInDollars(Artikel artikel)
        {
            if (artikel.PreisReduziert >= 0.01m && artikel.PreisReduziert < artikel.Preis - 0.01m)
            {
                return ToDollars(artikel.PreisReduziert, artikel.PreiseReduziert);
            }
            return ToDollars(artikel.Preis, artikel.Preise);
        }

        /// <summary>
        /// Fallback order: a stored dollar price, then a stored euro price times the dollar rate,
        /// then a conversion of the plain price from the default currency; the dictionary passed in
        /// must belong to the chosen price.
        /// </summary>
        private decimal ToDollars(decimal preis, IDictionary<Waehrung, decimal> preise)
        {
            if (preise.ContainsKey(Waehrung.USDOLLAR))
            {
                return preise[Waehrung.USDOLLAR];
            }
            if (preise.ContainsKey(Waehrung.EURO))
            {
                return preise[Waehrung.EURO] * GetDollarKurs();
            }

            // Reached only when neither dollar nor euro is stored, so the plain price is read as
            // being in the database default currency.
            Waehrung defaultWaehrung = GetDefaultWaehrung();
            // When the default is already dollars, the price is returned unchanged.
            if (defaultWaehrung != Waehrung.USDOLLAR)
            {
                if (defaultWaehrung != Waehrung.EURO)
                {
                    // Other currencies are first brought to euro over a connection opened by
                    // DoWith with the JTL access settings; the lambda assigns the captured preis,
                    // so the next line sees the euro value.
                    DatabaseConnector.DoWith(wawi =>
                    {
                        preis = Converter.ConvertToEuro(Unicorn, preis, defaultWaehrung, wawi, Shop);
                    }, ShopSettings.JtlAccess);
                }
                // The euro amount is then converted to dollars, so a non-euro default passes
                // through two conversions.
                preis = Converter.Convert(Unicorn, preis, Waehrung.USDOLLAR, Wawi, Shop, Waehrung.EURO);
            }
            return preis;
        }

        /// <summary>
        /// The rate from UKurs is treated as unset when it is exactly 1 or not positive, and is
        /// then read from the JTL currency table instead.
        /// </summary>
        private decimal GetDollarKurs()
        {
            decimal kurs = UKurs.GetKurs(Unicorn, Waehrung.USDOLLAR);
            if (kurs == decimal.One || kurs <= decimal.Zero)
            {
                // Databases below MinVersion use the old table layout, others the new one; both
                // return the dollar rate.
                if (OldTable.TVersion.GetVersion(Wawi, Shop) < JtlConnector.MinVersion)
                {
                    kurs = Convert.ToDecimal(OldTable.TWaehrung.GetKurs(Wawi, Waehrung.USDOLLAR));
                }
                else
                {
                    kurs = Convert.ToDecimal(NewTable.TWaehrung.GetKurs(Wawi, Waehrung.USDOLLAR));
                }
            }
            // If both sources give no positive rate, the fixed 1.1 is used, so euro prices are
            // never multiplied by zero or a negative rate.
            if (kurs <= decimal.Zero)
            {
                kurs = 1.1m;
            }
            return kurs;
        }

        /// <summary>
        /// Starts with EURO and overwrites it only when a default currency row exists; any
        /// exception from the connection, lookup or ISO mapping is logged as a warning and EURO is
        /// returned.
        /// </summary>
        private Waehrung GetDefaultWaehrung()
        {
            Waehrung defaultWaehrung = Waehrung.EURO;
            try
            {
                DatabaseConnector.DoWith(wawi =>
                {
                    if (OldTable.TVersion.GetVersion(wawi, Shop) < JtlConnector.MinVersion)
                    {
                        OldTable.TWaehrung waehrung = OldTable.TWaehrung.GetDefault(wawi);
                        if (waehrung != null)
                        {
                            defaultWaehrung = WaehrungsUtil.MapFromIso(waehrung.EAMapping);
                        }
                    }
                    else
                    {
                        NewTable.TWaehrung waehrung = NewTable.TWaehrung.GetDefault(wawi);
                        if (waehrung != null)
                        {
                            defaultWaehrung = WaehrungsUtil.MapFromIso(waehrung.EAMapping);
                        }
                    }
                }, ShopSettings.JtlAccess);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
            return defaultWaehrung;
        }

        /// <summary>
        /// English multi-language properties are searched first, then the general Eigenschaften;
        /// the first name found in SizeNames wins and its value has commas turned into dots, e.g.
        /// "42,5" becomes "42.5". Any exception is logged and an empty string is returned, as when
        /// nothing matches.
        /// </summary>
        private string GetSize(VakoArtikel artikel)
        {
            try
            {
                if (artikel.EigenschaftenMultiLanguage != null && artikel.EigenschaftenMultiLanguage.ContainsKey(Sprache.Englisch))
                {
                    foreach (WertEigenschaft eigenschaft in artikel.EigenschaftenMultiLanguage[Sprache.Englisch])
                    {
                        if (SizeNames.Contains(eigenschaft.Name.ToLower()))
                        {
                            return eigenschaft.Wert.Wert.Replace(',', '.');
                        }
                    }
                }
                // Reached when there are no English properties or none of them is a size.
                foreach (WertEigenschaft eigenschaft in artikel.Eigenschaften)
                {
                    if (SizeNames.Contains(eigenschaft.Name.ToLower()))
                    {
                        return eigenschaft.Wert.Wert.Replace(',', '.');
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
            return "";
        }

        /// <summary>
        /// Same search order as GetSize, matching "farbe", "color" or "colour" and returning the
        /// value lowercased; errors and no match both give an empty string.
        /// </summary>
        private string GetColor(VakoArtikel artikel)
        {
            try
            {
                if (artikel.EigenschaftenMultiLanguage != null && artikel.EigenschaftenMultiLanguage.ContainsKey(Sprache.Englisch))
                {
                    foreach (WertEigenschaft eigenschaft in artikel.EigenschaftenMultiLanguage[Sprache.Englisch])
                    {
                        string name = eigenschaft.Name.ToLower();
                        if (name == "farbe" || name == "color" || name == "colour")
                        {
                            return eigenschaft.Wert.Wert.ToLower();
                        }
                    }
                }
                foreach (WertEigenschaft eigenschaft in artikel.Eigenschaften)
                {
                    string name = eigenschaft.Name.ToLower();
                    if (name == "farbe" || name == "color" || name == "colour")
                    {
                        return eigenschaft.Wert.Wert.ToLower();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
            return "";
        }

        /// <summary>
        /// Builds a comma-separated tag list: the "tags" function attribute in the shop language if
        /// present, otherwise the manufacturer name plus the non-stopword words of the article
        /// name; a single long word-run is cut to 50 characters and trailing commas and spaces are
        /// removed.
        /// </summary>
        private string GetArtikelTags(Artikel artikel)
        {
            string tags = null;
            Sprache sprache = _wishShopSettings.ShopLanguage;
            try
            {
                // If the lookup for the language throws, the catch logs it verbosely and tags
                // stays null, which leads into the generated fallback.
                if (artikel.FunktionsAttributeMultiLanguage[sprache]?.ContainsKey("tags") ?? false)
                {
                    // Pipe and semicolon separators are normalized to commas.
                    tags = artikel.FunktionsAttributeMultiLanguage[sprache]["tags"].Replace('|', ',').Replace(';', ',');
                }
            }
            catch (Exception)
            {
                Log.Verbose(string.Format("Funktionsattribut \"tags\" does not exist for Artikel: {0} and sprache: {1}", artikel, sprache), new object[] { Shop });
            }

            if (string.IsNullOrEmpty(tags))
            {
                // The trailing comma means the generated list always contains a separator, even
                // when no words remain.
                tags = artikel.Hersteller.Name + ",";
                string bezeichnung;
                if (artikel.Bezeichnungen.ContainsKey(sprache))
                {
                    // An empty localized name falls back to Name as well, not only a missing one.
                    bezeichnung = string.IsNullOrEmpty(artikel.Bezeichnungen[sprache]) ? artikel.Name : artikel.Bezeichnungen[sprache];
                }
                else
                {
                    bezeichnung = artikel.Name;
                }
                // Example: manufacturer "Acme", name "The Red Shirt", with "The" in the stopword
                // list, gives "Acme,Red,Shirt"; comparison is exact and case-sensitive.
                List<string> words = bezeichnung?.Split(' ').ToList() ?? new List<string>();
                List<string> stopwords = Stopwords.GetStopwordList(_wishShopSettings.ShopLanguage.Name);
                for (int i = 0; i < words.Count; i++)
                {
                    if (stopwords.Contains(words[i]))
                    {
                        words.RemoveAt(i);
                        // Stepping back after RemoveAt makes the element that moved into index i
                        // get checked too.
                        i--;
                    }
                }
                tags += words.Implode(",");
            }

            try
            {
                // Only attribute-based tags can lack both separators here; the raw attribute is
                // then re-read with spaces as separators, e.g. "summer dress" becomes
                // "summer,dress".
                if (!tags.Contains("|") && !tags.Contains(","))
                {
                    tags = artikel.FunktionsAttributeMultiLanguage[sprache]["tags"].Replace(' ', ',');
                }
            }
            catch (Exception)
            {
                Log.Verbose(string.Format("Funktionsattribut \"tags\" does not exist for Artikel: {0} and sprache: {1}", artikel, sprache), new object[] { Shop });
            }

            // Truncation happens only when the first 50 characters hold no comma, i.e. one very
            // long first entry; lists with commas are kept at full length.
            if (tags.Length > 50 && !tags.Substring(0, 50).Contains(','))
            {
                tags = tags.Substring(0, 50);
            }
            // Removes the dangling comma, e.g. "Acme," with no name words becomes "Acme".
            return tags.TrimEnd(',', ' ');
        }

        /// <summary>
        /// Joins image URLs with "|", skipping images flagged as default; with zero or one image,
        /// or only default images, the result is null. Example: three images where the first is
        /// default gives "b|c".
        /// </summary>
        private string GetBilderUrls(List<ArtikelBild> artikelBilder)
        {
            string urls = null;
            bool first = true;
            if (artikelBilder.Count > 1)
            {
                foreach (ArtikelBild bild in artikelBilder)
                {
                    if (bild.DefaultImage)
                    {
                        continue;
                    }
                    if (first)
                    {
                        first = false;
                        urls = bild.Url;
                    }
                    else
                    {
                        urls = urls + "|" + bild.Url;
                    }
                }
            }
            return urls;
        }

        /// <summary>
        /// A null or empty code yields USDOLLAR, and a code the mapping rejects is logged and also
        /// yields USDOLLAR.
        /// </summary>
        private Waehrung GetWaehrung(string currencyCode)
        {
            try
            {
                if (currencyCode.IsNullOrEmpty(false))
                {
                    return Waehrung.USDOLLAR;
                }
                return WaehrungsUtil.MapFromIso(currencyCode);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
                return Waehrung.USDOLLAR;
            }
        }

        /// <summary>
        /// Each order becomes one Bestellung with one article; per-order failures are logged and
        /// the order is left out, so the returned list can be shorter than the input.
        /// </summary>
        private List<Bestellung> HandleOrderData(List<OrderData> orderDataList)
        {
            List<Bestellung> bestellungen = new List<Bestellung>();
            try
            {
                foreach (OrderData orderData in orderDataList)
                {
                    try
                    {
                        WishBestellung wishBestellung = orderData.Bestellung;
                        // The order time is shifted forward nine hours; the state compares
                        // case-insensitively, REFUNDED maps to Erstattet, REQUIRE_REVIEW to
                        // Pruefung and any other value to Offen; express orders get priority 2,
                        // others 0.
                        Bestellung bestellung = new Bestellung
                        {
                            Shop = Shop.Convert(),
                            ShopId = wishBestellung.OrderId,
                            Bestelldatum = wishBestellung.OrderTime.AddHours(9d),
                            Zahlungsart = Zahlungsart.Wish,
                            Bezahlt = ShopSettings.ZahlungUebernehmen,
                            BestellStatus = wishBestellung.State.ToUpper().Equals("REFUNDED")
                                ? Status.Erstattet
                                : wishBestellung.State.ToUpper().Equals("REQUIRE_REVIEW") ? Status.Pruefung : Status.Offen,
                            Waehrung = GetWaehrung(wishBestellung.CurrencyCode),
                            Priorität = wishBestellung.IsWishExpress ? 2 : 0,
                            MaxLiefertage = wishBestellung.DaysToFulfill
                        };

                        WishShippingDetail shipping = wishBestellung.ShippingDetail;
                        // Name and both street lines are HTML-decoded before the name is split and
                        // the joined street lines are split into street and house number.
                        FirstLastName name = TextUtils.SplitName(HttpUtility.HtmlDecode(shipping.Name));
                        StrHnr strHnr = AddressUtils.TrenneStrasseHausnummer(HttpUtility.HtmlDecode(shipping.StreetAddress1 + " " + shipping.StreetAddress2.WithFallbackStringEmpty(false)));
                        string strasse = strHnr.Str;
                        string hausnummer = strHnr.Hnr;
                        string anmerkung = string.Empty;
                        if (strasse.Length + hausnummer.Length > 39)
                        {
                            if (shipping.StreetAddress1.HasContent(false) && shipping.StreetAddress2.HasContent(false))
                            {
                                strasse = shipping.StreetAddress1;
                                hausnummer = string.Empty;
                                anmerkung = shipping.StreetAddress2;
                            }
                            else if (shipping.StreetAddress1.HasContent(false))
                            {
                                strasse = shipping.StreetAddress1;
                                hausnummer = string.Empty;
                                anmerkung = string.Empty;
                            }
                            else
                            {
                                strasse = shipping.StreetAddress2;
                                hausnummer = string.Empty;
                                anmerkung = string.Empty;
                            }
                            if (strasse.Length > 40)
                            {
                                anmerkung = TextUtils.Append(anmerkung, strasse.Substring(40), " ");
                                strasse = TextUtils.Cut(strasse, 40, Points.None, true);
                                hausnummer = string.Empty;
                            }
                            if (anmerkung.Length > 40)
                            {
                                anmerkung = TextUtils.Cut(anmerkung, 40, Points.None, true);
                            }
                        }

                        // With a buyer id the address is that id, otherwise it is built from the
                        // alphanumeric parts of first name, last name, country and zip joined by
                        // dots; a fixed placeholder domain is then appended.
                        string email = string.Empty;
                        if (wishBestellung.BuyerId.HasContent(false))
                        {
                            email += wishBestellung.BuyerId;
                        }
                        else
                        {
                            email = email + TextUtils.OnlyAlphaNumeric(name.First) + "." + TextUtils.OnlyAlphaNumeric(name.Last) + "." + TextUtils.OnlyAlphaNumeric(shipping.Country) + "." + TextUtils.OnlyAlphaNumeric(shipping.Zipcode);
                        }
                        email += "@wish.nomail.com";

                        // Customer and delivery address are filled from the same shipping data but
                        // as separate Adresse objects, so the Bundesland assignment below sets
                        // both explicitly.
                        bestellung.Kunde = new Kunde
                        {
                            Vorname = name.First,
                            Nachname = name.Last,
                            Telefon = shipping.PhoneNumber,
                            Adresse = new Adresse
                            {
                                Straße = strasse,
                                Hausnummer = hausnummer,
                                Anmerkung = anmerkung,
                                PLZ = shipping.Zipcode,
                                Ort = HttpUtility.HtmlDecode(shipping.City),
                                Land = Land.GetLandFromIso(shipping.Country)
                            },
                            MarktplatzKundennummer = wishBestellung.BuyerId,
                            Email = email
                        };
                        bestellung.Lieferanschrift = new Anschrift
                        {
                            Vorname = name.First,
                            Nachname = name.Last,
                            Telefon = shipping.PhoneNumber,
                            Adresse = new Adresse
                            {
                                Straße = strasse,
                                Hausnummer = hausnummer,
                                Anmerkung = anmerkung,
                                PLZ = shipping.Zipcode,
                                Ort = HttpUtility.HtmlDecode(shipping.City),
                                Land = Land.GetLandFromIso(shipping.Country)
                            },
                            Email = email
                        };
                        // Bundesland is set only when the state has content; otherwise it keeps
                        // its default.
                        if (TextUtils.HasContent(shipping.State, false))
                        {
                            bestellung.Kunde.Adresse.Bundesland = HttpUtility.HtmlDecode(shipping.State);
                            bestellung.Lieferanschrift.Adresse.Bundesland = HttpUtility.HtmlDecode(shipping.State);
                        }

                        // GesamtPreis is the unit price times quantity, e.g. 12.50 × 2 = 25.00.
                        Artikel artikel = new Artikel
                        {
                            ShopId = wishBestellung.ProductId,
                            ArtikelNummer = wishBestellung.Sku,
                            Name = HttpUtility.HtmlDecode(wishBestellung.ProductName),
                            Menge = wishBestellung.Quantity,
                            Preis = wishBestellung.Price,
                            GesamtPreis = wishBestellung.Price * wishBestellung.Quantity
                        };
                        // The article is first resolved as a variant by shop id and parent; if
                        // that finds one, the variant is attached, else the article itself is
                        // updated from its shop id. A failure here is logged and the order is
                        // still kept with the raw marketplace data.
                        try
                        {
                            VakoArtikel variante = new VakoArtikel(artikel, ShopSettings.InheritAttributeToParent)
                            {
                                ShopId = artikel.ShopId
                            };
                            if (UVariant.UpdateFromShopIdAndParent(Unicorn, Shop, variante))
                            {
                                artikel.VakoArtikel.Add(variante);
                            }
                            else
                            {
                                UArtikel.UpdateFromShopId(Unicorn, Shop, artikel, new StatusValue[0]);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, Shop);
                        }

                        bestellung.Artikel.Add(artikel);
                        // Shipping is per unit, e.g. 3.00 × 2 = 6.00, giving Gesamtkosten 25.00 +
                        // 6.00 = 31.00 with the price above.
                        bestellung.Versandkosten = wishBestellung.Shipping * wishBestellung.Quantity;
                        bestellung.Gesamtkosten = artikel.GesamtPreis + bestellung.Versandkosten;
                        bestellungen.Add(bestellung);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside a single order, such as a null list; the orders built
                // so far are still returned.
                Log.Warning("Could not get order", Shop);
                Log.Warning(ex, Shop);
            }
            return bestellungen;
        }

        public override List<Bestellung> Bestellungen
        {
            get { return GetBestellungen(true); }
        }
    }
}
