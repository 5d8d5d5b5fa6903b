/*
 * Defines a configurable article rule: a numeric Type picks one of twenty rule kinds, and each
 * assignment to Type resets Options to that kind's default keys and values. Apply checks one
 * article against the chosen criterion. On a match it writes the rule's Value into
 * artikel.MultiAktiv.ValueFilter and, when Value is false, records a German InactiveReason. The
 * PriceAdaptation kind instead rewrites prices through PreisanpassungUndGlätten, which snapshots
 * the original, reduced and scale prices of the article and its VakoArtikel entries, then
 * recomputes them with Common.Utils.Preisanpassung.berechnen from the charge, percentage, order,
 * smoothing and rounding options. Callers must set Type before filling Options, because every
 * assignment clears them.
 */
using System;
using System.Globalization;
using System.Linq;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Exchange
{
    /// <summary>
    /// The IsActive, Value, Options and FilterNames members used here come from Filter. This class
    /// overrides only Type and Apply, and adds the two price adaptation helpers.
    /// </summary>
    public class FilterArtikel : Filter
    {
        /// <summary>
        /// These are the rule kind codes stored in Type, and Apply has one case for each of them.
        /// The Type setter seeds Options for every kind except AllArticle, Dropshipping and
        /// EanNichtVorhanden, which take no options at all.
        /// </summary>
        public const byte AllArticle = 0,
            Manufacturer = 1,
            Customer = 2,
            Price = 3,
            PriceAdaptation = 4,
            WawiShop = 5,
            Stock = 6,
            PreisDifferenz = 7,
            Dropshipping = 8,
            Pictures = 9,
            VariantenVakos = 10,
            DynamischerText = 11,
            Lieferstatus = 12,
            Lager = 13,
            WawiShopInvert = 14,
            Versandklasse = 15,
            Artikelgewicht = 16,
            Versandgewicht = 17,
            Zustand = 18,
            EanNichtVorhanden = 19;

        /// <summary>
        /// The keys of Options, as the Type setter adds them.
        /// </summary>
        public const string MANUFACTURER = "Manufacturer";
        /// <summary>
        /// Holds "Over" or "Under". Apply lowercases it before comparing, so any other text makes
        /// the Over/Under kinds match nothing and leaves the article unchanged.
        /// </summary>
        public const string OVER_UNDER = "OverUnder";
        /// <summary>
        /// This is the price threshold for the Price kind. Apply reads it with Convert.ToDecimal
        /// and compares it with artikel.Preis.
        /// </summary>
        public const string PRICE = "Price";
        public const string CUSTOMER = "Customer";
        /// <summary>
        /// This is the fixed amount passed to berechnen. When it and ExtraPercentage both compare
        /// approximately equal to zero, price adaptation restores or skips instead of recomputing.
        /// </summary>
        public const string EXTRA_CHARGE = "ExtraCharge";
        /// <summary>
        /// This is the percentage passed to berechnen alongside ExtraCharge. It takes part in the
        /// same zero test that decides whether anything is recalculated.
        /// </summary>
        public const string EXTRA_PERCENTAGE = "ExtraPercentage";
        public const string EXTRA_CHARGE_ENABLED = "ExtraChargeEnabled";
        public const string EXTRA_PERCENTAGE_ENABLED = "ExtraPercentageEnabled";
        /// <summary>
        /// Converted to Int32: 0 selects the order string "fix,prozent", and any other integer
        /// selects "prozent,fix".
        /// </summary>
        public const string SEQUENCE = "Sequence";
        /// <summary>
        /// Compared by its ToString text: "0" maps to "commercial", "1" to "aufrunden", and
        /// anything else to "abrunden".
        /// </summary>
        public const string ROUND = "Round";
        /// <summary>
        /// Compared by its ToString text and mapped to the number given to berechnen: "0" gives 0,
        /// "1" gives 50, "2" gives 99, "3" gives 49 and "4" gives 95. Any other text gives 45.
        /// </summary>
        public const string SMOOTH = "Smooth";
        /// <summary>
        /// Read through Convert.ToBoolean. If it is false while charge and percentage are both
        /// zero, PreisanpassungUndGlätten returns the article without touching any price.
        /// </summary>
        public const string SMOOTH_ENABLED = "SmoothEnabled";
        public const string WAWI_SHOP = "WawiShop";
        public const string STOCK = "Stock";
        /// <summary>
        /// This is the percentage margin over EkNetto that the PreisDifferenz kind adds to build
        /// its comparison threshold.
        /// </summary>
        public const string DELTA = "Delta";
        /// <summary>
        /// This is the picture or variant count limit for the Pictures and VariantenVakos kinds,
        /// converted with Convert.ToInt32.
        /// </summary>
        public const string COUNT = "Count";
        /// <summary>
        /// Lowercased and matched against kategoriebaum, name, steuersatz, artnr, ean, mpn or isbn.
        /// Any other value makes DynamischerText match nothing.
        /// </summary>
        public const string PROPERTY = "Property";
        /// <summary>
        /// For DynamischerText this is a case-sensitive substring to search for. For the steuersatz
        /// property it is instead parsed as a decimal rate.
        /// </summary>
        public const string TEXT = "Text";
        public const string DELIVERY = "Delivery";
        public const string LAGER = "Lager";
        public const string SHIPPING_CLASS = "ShippingClass";
        public const string ARTIKELGEWICHT = "Artikelgewicht";
        public const string VERSANDGEWICHT = "Versandgewicht";
        public const string CONDITION = "Condition";

        /// <summary>
        /// Overriding Type ties the choice of kind to the shape of Options. Any earlier option
        /// values are discarded, even when the same kind is assigned again.
        /// </summary>
        public sealed override byte Type
        {
            get
            {
                return base.Type;
            }
            set
            {
                base.Type = value;
                // Clearing before adding means only the new kind's keys remain. Keys such as
                // OverUnder, which are shared by several kinds, therefore never carry a value over
                // from the previous kind.
                Options.Clear();
                // The switch reads back through the getter, which returns base.Type, so it acts on
                // whatever value the base stored.
                switch (Type)
                {
                    case Manufacturer:
                        Options.Add("Manufacturer", 0);
                        break;
                    case Price:
                        Options.Add("OverUnder", "Over");
                        // With the defaults Over and 0, an untouched Price rule matches every
                        // article whose Preis is strictly above zero.
                        Options.Add("Price", 0);
                        break;
                    case Customer:
                        Options.Add("Customer", 0);
                        break;
                    case PriceAdaptation:
                        // All price options start at zero or false. With these defaults
                        // PreisanpassungUndGlätten returns the article unchanged until a charge, a
                        // percentage or smoothing is configured.
                        Options.Add("ExtraCharge", 0);
                        Options.Add("ExtraPercentage", 0);
                        Options.Add("Sequence", 0);
                        Options.Add("Round", 0);
                        Options.Add("Smooth", 0);
                        Options.Add("SmoothEnabled", false);
                        break;
                    case WawiShop:
                        Options.Add("WawiShop", 0);
                        break;
                    case WawiShopInvert:
                        // WawiShopInvert uses the same single WawiShop key as WawiShop. Only Apply
                        // gives the two kinds opposite meanings.
                        Options.Add("WawiShop", 0);
                        break;
                    case Stock:
                        // Stock is the only Over/Under kind that defaults to Under. With its
                        // threshold of 0 it matches only articles whose Lagerbestand is negative.
                        Options.Add("OverUnder", "Under");
                        Options.Add("Stock", 0);
                        break;
                    case PreisDifferenz:
                        Options.Add("OverUnder", "Over");
                        Options.Add("Delta", 0);
                        break;
                    case Pictures:
                        Options.Add("OverUnder", "Over");
                        Options.Add("Count", 0);
                        break;
                    case VariantenVakos:
                        Options.Add("OverUnder", "Over");
                        Options.Add("Count", 0);
                        break;
                    case DynamischerText:
                        // DynamischerText defaults to searching the category tree, with an empty
                        // search text.
                        Options.Add("Property", "Kategoriebaum");
                        Options.Add("Text", string.Empty);
                        break;
                    case Lieferstatus:
                        Options.Add("Delivery", 0);
                        break;
                    case Lager:
                        Options.Add("Lager", 0);
                        break;
                    case Versandklasse:
                        Options.Add("ShippingClass", 0);
                        break;
                    case Artikelgewicht:
                        Options.Add("OverUnder", "Over");
                        // The two weight kinds seed their thresholds as doubles, while the other
                        // numeric defaults are integers.
                        Options.Add("Artikelgewicht", 0.0);
                        break;
                    case Versandgewicht:
                        Options.Add("OverUnder", "Over");
                        Options.Add("Versandgewicht", 0.0);
                        break;
                    case Zustand:
                        Options.Add("Condition", 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Registers a display name for each of the twenty kind codes, then assigns AllArticle
        /// through the property, so a new rule starts with an empty Options store.
        /// </summary>
        public FilterArtikel()
        {
            FilterNames.Add(AllArticle, "AllArticle");
            FilterNames.Add(Manufacturer, "Manufacturer");
            FilterNames.Add(Customer, "Customer");
            FilterNames.Add(Price, "Price");
            FilterNames.Add(PriceAdaptation, "PiceAdaptation");
            FilterNames.Add(PreisDifferenz, "PreisDifferenz");
            FilterNames.Add(Dropshipping, "Dropshipping");
            FilterNames.Add(WawiShop, "WawiShop");
            FilterNames.Add(WawiShopInvert, "WawiShopInvert");
            FilterNames.Add(Stock, "Stock");
            FilterNames.Add(Pictures, "Pictures");
            FilterNames.Add(VariantenVakos, "VariantenVakos");
            FilterNames.Add(DynamischerText, "DynamischerText");
            FilterNames.Add(Lieferstatus, "Delivery");
            FilterNames.Add(Lager, "Lager");
            FilterNames.Add(Versandklasse, "ShippingClass");
            FilterNames.Add(Artikelgewicht, "Artikelgewicht");
            FilterNames.Add(Versandgewicht, "Versandgewicht");
            FilterNames.Add(Zustand, "Condition");
            FilterNames.Add(EanNichtVorhanden, "EanNichtVorhanden");

            // Assigning through the property rather than the base runs the setter's Clear and
            // switch. AllArticle adds no keys, so Options ends up empty.
            Type = AllArticle;
        }

        /// <summary>
        /// Artikel filtern (setzt bei Artikel -> MultiAktiv)
        /// </summary>
        /// <param name="artikel"></param>
        public override void Apply(Artikel artikel)
        {
            // An inactive rule leaves the article untouched, including its MultiAktiv.ValueFilter
            // and its InactiveReason.
            if (!IsActive)
            {
                return; // Regel ist nicht aktiv
            }

            // The cutoff is parsed with the invariant culture and compared with the local
            // DateTime.Now. Once that moment has passed, every call logs and returns here, so none
            // of the cases below run.
            if (DateTime.Now > DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
            {
                // This message is written at info level on every call past the cutoff, which means
                // once per article the rule is applied to.
                Log.Info($"Es werden keine Artikelregeln, noch Preisanpassung durch unicorn 2 seit dem 01. Juli 2020 mehr durchgeführt. Diese Funktionen sind in JTL-Wawi bereits seit September 2015 möglich und daher nur hierrüber zu steuern. Über diese Änderung hat unicorn 2 bereist 4 Monate im Voraus informiert.");
                return;
            }

            // Each case tests one criterion, and on a match it copies Value into
            // MultiAktiv.ValueFilter. A match with Value false also sets InactiveReason, but a
            // match with Value true does not clear a reason written before. A non-matching article
            // keeps its state, except under the two WawiShop kinds, which always write.
            switch (Type)
            {
                case AllArticle:
                    // AllArticle matches every article unconditionally, so it writes Value each
                    // time it runs.
                    artikel.MultiAktiv.ValueFilter = Value;
                    if (!Value)
                    {
                        artikel.InactiveReason = $"Artikelregel: Alle Artikel";
                    }
                    break;

                case Manufacturer:
                    // Articles without a Hersteller are skipped. Otherwise the option is converted
                    // with Convert.ToInt64 and compared with Hersteller.WawiId, and a failed
                    // conversion is only logged at verbose level.
                    if (artikel.Hersteller != null)
                    {
                        try
                        {
                            if (Convert.ToInt64(Options["Manufacturer"]) == artikel.Hersteller.WawiId)
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Hersteller";
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Verbose(ex);
                        }
                    }

                    break;

                case Customer:
                    // A null KundenGruppen list leaves the article as it is. Otherwise the loop
                    // stops at the first group whose WawiId equals the option, so several matching
                    // groups write only once.
                    if (artikel.KundenGruppen != null)
                    {
                        foreach (Kundengruppe kundengruppe in artikel.KundenGruppen)
                        {
                            if (kundengruppe.WawiId == (long) Options["Customer"])
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Kundengruppe";
                                }
                                break;
                            }
                        }
                    }

                    break;

                case WawiShop:
                {
                    try
                    {
                        // This kind starts from false with a reason, then sets true and clears the
                        // reason as soon as any entry in Shops has the configured WawiId. It
                        // ignores Value entirely.
                        artikel.MultiAktiv.ValueFilter = false;
                        artikel.InactiveReason = $"Artikelregel: Webshop";
                        // If this conversion throws, the article stays deactivated with the
                        // webshop reason already written above, and the exception is logged at
                        // verbose level.
                        var result = Convert.ToInt64(Options["WawiShop"]);
                        foreach (WawiShop shop in artikel.Shops)
                        {
                            if (shop.WawiId == result)
                            {
                                artikel.MultiAktiv.ValueFilter = true;
                                artikel.InactiveReason = string.Empty;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    break;
                }
                case WawiShopInvert:
                {
                    try
                    {
                        // Works as the inverse of WawiShop: it starts from true and turns false
                        // with a reason when a shop matches. When no shop matches, any
                        // InactiveReason written before is left in place.
                        artikel.MultiAktiv.ValueFilter = true;
                        var result = Convert.ToInt64(Options["WawiShop"]);
                        foreach (WawiShop shop in artikel.Shops)
                        {
                            if (shop.WawiId == result)
                            {
                                artikel.MultiAktiv.ValueFilter = false;
                                artikel.InactiveReason = $"Artikelregel: Webshop";
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    break;
                }
                case Price:
                    try
                    {
                        // Both comparisons are strict. With a threshold of 20, an article priced
                        // at exactly 20 matches neither Over nor Under and stays unchanged.
                        if (Options["OverUnder"].ToString().ToLower() == "over")
                        {
                            if (artikel.Preis > Convert.ToDecimal(Options["Price"]))
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Preis über";
                                }
                            }
                        }
                        else if (Options["OverUnder"].ToString().ToLower() == "under")
                        {
                            if (artikel.Preis < Convert.ToDecimal(Options["Price"]))
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Preis unter";
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                    break;

                case PriceAdaptation:
                {
                    // PreisBerechnet is set at the end of a completed adaptation, so a later Apply
                    // on the same article does not adapt its prices again.
                    if (!artikel.PreisBerechnet)
                    {
                        // Adaptation is allowed when the buchpreisbindung attribute is missing or
                        // equals nein after lowercasing. An article carrying the attribute with
                        // any other value is skipped.
                        if (!artikel.FunktionsAttribute.ContainsKey("buchpreisbindung") || artikel.FunktionsAttribute["buchpreisbindung"].ToLower().Equals("nein"))
                        {
                            artikel.IsGlättung = true; // Indicates that the smoothing filter has been used
                            // Passing true makes the main article's Preis, PreisReduziert and
                            // StaffelPreise start from their stored originals rather than from
                            // their current values.
                            PreisanpassungUndGlätten(artikel, true);
                        }
                    }

                    break;
                }

                case Stock:
                    try
                    {
                        // Uses the same Over/Under logic as Price, applied to Lagerbestand. Both
                        // comparisons are strict, so stock exactly equal to the threshold never
                        // matches.
                        if (Options["OverUnder"].ToString().ToLower() == "over")
                        {
                            if (artikel.Lagerbestand > Convert.ToDecimal(Options["Stock"]))
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Bestand über";
                                }
                            }
                        }
                        else if (Options["OverUnder"].ToString().ToLower() == "under")
                        {
                            if (artikel.Lagerbestand < Convert.ToDecimal(Options["Stock"]))
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Bestand unter";
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    break;

                case Dropshipping:
                    // Dropshipping takes no options and matches any article whose
                    // HatDropshippingLieferant is true.
                    if (artikel.HatDropshippingLieferant)
                    {
                        artikel.MultiAktiv.ValueFilter = Value;
                        if (!Value)
                        {
                            artikel.InactiveReason = $"Artikelregel: Dropshipping";
                        }
                    }

                    break;

                case PreisDifferenz:
                    // Only articles with a positive EkNetto are checked. The threshold is EkNetto
                    // raised by Delta percent: EkNetto 10 and Delta 20 give 10 + 10 × (20 / 100) =
                    // 12.
                    if (artikel.EkNetto > 0)
                    {
                        try
                        {
                            if (Options["OverUnder"].ToString().ToLower() == "over")
                            {
                                // The selling price is the value MathUtils.MinGreaterZero returns
                                // for Preis and PreisReduziert. Over uses >=, so in the example
                                // above a selling price of 12 matches Over and 11.99 matches
                                // Under.
                                if (MathUtils.MinGreaterZero(artikel.Preis, artikel.PreisReduziert) >= artikel.EkNetto + artikel.EkNetto * (Convert.ToDecimal(Options["Delta"]) / 100))
                                {
                                    artikel.MultiAktiv.ValueFilter = Value;
                                    if (!Value)
                                    {
                                        artikel.InactiveReason = $"Artikelregel: PreisDifferenz über";
                                    }
                                }
                            }
                            else if (Options["OverUnder"].ToString().ToLower() == "under")
                            {
                                if (MathUtils.MinGreaterZero(artikel.Preis, artikel.PreisReduziert) < artikel.EkNetto + artikel.EkNetto * (Convert.ToDecimal(Options["Delta"]) / 100))
                                {
                                    artikel.MultiAktiv.ValueFilter = Value;
                                    if (!Value)
                                    {
                                        artikel.InactiveReason = $"Artikelregel: PreisDifferenz unter";
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Verbose(ex);
                        }
                    }

                    break;

                case Pictures:
                    try
                    {
                        // Unlike Price and Stock, Over uses >= here. A Count of 3 matches articles
                        // with three or more ArtikelBilder under Over, and those with at most two
                        // under Under.
                        if (Options["OverUnder"].ToString().ToLower() == "over")
                        {
                            if (artikel.ArtikelBilder.Count >= Convert.ToInt32(Options["Count"]))
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Anzahl Bilder über";
                                }
                            }
                        }
                        else if (Options["OverUnder"].ToString().ToLower() == "under")
                        {
                            if (artikel.ArtikelBilder.Count < Convert.ToInt32(Options["Count"]))
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Anzahl Bilder unter";
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    break;

                case VariantenVakos:
                    // Articles flagged IsVako are skipped. For the others, the count of
                    // VakoArtikel entries is compared with >= for Over and < for Under.
                    if (!artikel.IsVako)
                    {
                        try
                        {
                            if (Options["OverUnder"].ToString().ToLower() == "over")
                            {
                                if (artikel.VakoArtikel.Count >= Convert.ToInt32(Options["Count"]))
                                {
                                    artikel.MultiAktiv.ValueFilter = Value;
                                    if (!Value)
                                    {
                                        artikel.InactiveReason = $"Artikelregel: Anzahl Varianten/Vakos über";
                                    }
                                }
                            }
                            else if (Options["OverUnder"].ToString().ToLower() == "under")
                            {
                                if (artikel.VakoArtikel.Count < Convert.ToInt32(Options["Count"]))
                                {
                                    artikel.MultiAktiv.ValueFilter = Value;
                                    if (!Value)
                                    {
                                        artikel.InactiveReason = $"Artikelregel: Anzahl Varianten/Vakos unter";
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Verbose(ex);
                        }
                    }

                    break;

                case DynamischerText:
                    // The property name is lowercased before comparison. The search text is not
                    // lowercased and is matched with case-sensitive string.Contains.
                    if (Options["Property"].ToString().ToLower().Equals("kategoriebaum"))
                    {
                        // Checks each category's Struktur() text and stops at the first one
                        // containing the search text, so the article is written once at most.
                        foreach (Kategorie kategorie in artikel.Kategorien)
                        {
                            if (kategorie.Struktur().Contains(Options["Text"].ToString()))
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Text -> Kategoriebaum";
                                    // Returning here ends Apply in the same way break would,
                                    // because nothing follows the switch.
                                    return;
                                }
                                break;
                            }
                        }
                    }
                    else if (Options["Property"].ToString().ToLower().Equals("name"))
                    {
                        // A null Name is skipped rather than matched, which avoids calling
                        // Contains on null.
                        if (artikel.Name != null && artikel.Name.Contains(Options["Text"].ToString()))
                        {
                            artikel.MultiAktiv.ValueFilter = Value;
                            if (!Value)
                            {
                                artikel.InactiveReason = $"Artikelregel: Text -> Name";
                                return;
                            }
                        }
                    }
                    else if (Options["Property"].ToString().ToLower().Equals("steuersatz"))
                    {
                        try
                        {
                            // The option text is parsed with Convert.ToDecimal and passed to
                            // Steuer.GetSteuer, and the result is compared with MwSt using ==. A
                            // text that cannot be parsed is logged and leaves the article
                            // unchanged.
                            if (artikel.MwSt != null && artikel.MwSt == Steuer.GetSteuer(Convert.ToDecimal(Options["Text"])))
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Text -> Steuersatz";
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Verbose(ex);
                        }
                    }
                    else if (Options["Property"].ToString().ToLower().Equals("artnr"))
                    {
                        // ArtikelNummer, Ean, Mpn and Isbn are handled the same way: a null value
                        // is skipped, and otherwise a case-sensitive substring match writes Value.
                        if (artikel.ArtikelNummer != null && artikel.ArtikelNummer.Contains(Options["Text"].ToString()))
                        {
                            artikel.MultiAktiv.ValueFilter = Value;
                            if (!Value)
                            {
                                artikel.InactiveReason = $"Artikelregel: Text -> Artikelnummer";
                                return;
                            }
                        }
                    }
                    else if (Options["Property"].ToString().ToLower().Equals("ean"))
                    {
                        if (artikel.Ean != null && artikel.Ean.Contains(Options["Text"].ToString()))
                        {
                            artikel.MultiAktiv.ValueFilter = Value;
                            if (!Value)
                            {
                                artikel.InactiveReason = $"Artikelregel: Text -> EAN";
                                return;
                            }
                        }
                    }
                    else if (Options["Property"].ToString().ToLower().Equals("mpn"))
                    {
                        if (artikel.Mpn != null && artikel.Mpn.Contains(Options["Text"].ToString()))
                        {
                            artikel.MultiAktiv.ValueFilter = Value;
                            if (!Value)
                            {
                                artikel.InactiveReason = $"Artikelregel: Text -> MPN";
                                return;
                            }
                        }
                    }
                    else if (Options["Property"].ToString().ToLower().Equals("isbn"))
                    {
                        if (artikel.Isbn != null && artikel.Isbn.Contains(Options["Text"].ToString()))
                        {
                            artikel.MultiAktiv.ValueFilter = Value;
                            if (!Value)
                            {
                                artikel.InactiveReason = $"Artikelregel: Text -> ISBN";
                                return;
                            }
                        }
                    }

                    break;

                case Lieferstatus:
                    // The null check runs before TextUtils.HasContent and Equals. The status must
                    // then equal the option's text exactly, including its case.
                    if (artikel.Lieferstatus != null &&
                        TextUtils.HasContent(artikel.Lieferstatus) &&
                        artikel.Lieferstatus.Equals(Options["Delivery"].ToString()))
                    {
                        artikel.MultiAktiv.ValueFilter = Value;
                        if (!Value)
                        {
                            artikel.InactiveReason = $"Artikelregel: Lieferstatus";
                            return;
                        }
                    }

                    break;

                case Lager:
                    try
                    {
                        // The option is converted to Int32 and looked up in the article's Lager
                        // collection. A null collection or a failed conversion leaves the article
                        // as it is.
                        if (artikel.Lager != null && artikel.Lager.Contains(Convert.ToInt32(Options["Lager"])))
                        {
                            artikel.MultiAktiv.ValueFilter = Value;
                            if (!Value)
                            {
                                artikel.InactiveReason = $"Artikelregel: Lager";
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    break;

                case Versandklasse:
                    // Both the article's VersandKlasse and the option text must have content
                    // according to TextUtils.HasContent before the Int32 comparison runs.
                    if (TextUtils.HasContent((object) artikel.VersandKlasse) &&
                        TextUtils.HasContent(Options["ShippingClass"].ToString()))
                    {
                        try
                        {
                            if (artikel.VersandKlasse == Convert.ToInt32(Options["ShippingClass"].ToString()))
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Versandklasse";
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Verbose(ex);
                        }
                    }

                    break;

                case Artikelgewicht:
                    try
                    {
                        // Over uses >= and Under uses <, as for pictures. Any exception while
                        // reading or casting the option is logged and leaves the article
                        // unchanged.
                        if (Options["OverUnder"].ToString().ToLower() == "over")
                        {
                            if (artikel.ArtikelGewicht >= (float) Options["Artikelgewicht"])
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Artikelgewicht über";
                                }
                            }
                        }
                        else if (Options["OverUnder"].ToString().ToLower() == "under")
                        {
                            if (artikel.ArtikelGewicht < (float) Options["Artikelgewicht"])
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Artikelgewicht unter";
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    break;

                case Versandgewicht:
                    try
                    {
                        // Follows the same pattern as Artikelgewicht, applied to VersandGewicht
                        // and its own option key.
                        if (Options["OverUnder"].ToString().ToLower() == "over")
                        {
                            if (artikel.VersandGewicht >= (float) Options["Versandgewicht"])
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Versandgewicht über";
                                }
                            }
                        }
                        else if (Options["OverUnder"].ToString().ToLower() == "under")
                        {
                            if (artikel.VersandGewicht < (float) Options["Versandgewicht"])
                            {
                                artikel.MultiAktiv.ValueFilter = Value;
                                if (!Value)
                                {
                                    artikel.InactiveReason = $"Artikelregel: Versandgewicht unter";
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    break;

                case Zustand:
                    try
                    {
                        // The option is converted to Int64 and compared with the article's
                        // Condition cast to int.
                        if (Convert.ToInt64(Options["Condition"]) == (int) artikel.Condition)
                        {
                            artikel.MultiAktiv.ValueFilter = Value;
                            if (!Value)
                            {
                                artikel.InactiveReason = $"Artikelregel: Zustand";
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    break;

                case EanNichtVorhanden:
                    try
                    {
                        // EanNichtVorhanden takes no options and matches articles whose Ean has no
                        // content according to TextUtils.HasContent.
                        if (!TextUtils.HasContent(artikel.Ean))
                        {
                            artikel.MultiAktiv.ValueFilter = Value;
                            if (!Value)
                            {
                                artikel.InactiveReason = $"Artikelregel: Ean nicht vorhanden";
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    break;
            }
        }

        /// <summary>
        /// Runs the option-driven calculation on a bare price and touches no article and no
        /// original snapshot. It has no try block, so an option that cannot be converted throws to
        /// the caller.
        /// </summary>
        public decimal PreisanpassungUndGlätten(decimal preis)
        {
            // A null option falls back through ?? to zero, false or index 0. For example, Smooth
            // "2" with Round "1" passes 99 and "aufrunden" to berechnen, and Sequence 1 passes
            // "prozent,fix".
            return Common.Utils.Preisanpassung.berechnen(
                Convert.ToDouble(preis),
                Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"),
                Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"),
                Convert.ToInt32(Options["Sequence"] ?? "0") == 0 ? "fix,prozent" : "prozent,fix",
                Convert.ToBoolean(Options["SmoothEnabled"] ?? "False"),
                (Options["Smooth"] ?? "0").ToString().Equals("0") ? 0 :
                (Options["Smooth"] ?? "0").ToString().Equals("1") ? 50 :
                (Options["Smooth"] ?? "0").ToString().Equals("2") ? 99 :
                (Options["Smooth"] ?? "0").ToString().Equals("3") ? 49 :
                (Options["Smooth"] ?? "0").ToString().Equals("4") ? 95 : 45,
                (Options["Round"] ?? "0").ToString().Equals("0") ? "commercial" :
                (Options["Round"] ?? "1").ToString().Equals("1") ? "aufrunden" : "abrunden");
        }

        /// <summary>
        /// Preis + StaffelPreise anpassen und glätten (auch die von Varianten/VaKos)
        /// </summary>
        /// <param name="artikel"></param>
        /// <param name="useOriginal"></param>
        /// <returns></returns>
        public Artikel PreisanpassungUndGlätten(Artikel artikel, bool useOriginal = true)
        {
            // Errors while adapting the main article are logged and swallowed here. Processing
            // then continues with the VakoArtikel section after the catch.
            try
            {
                // Original-Preise
                if (artikel.OriginalPreis == null)
                {
                    // Only the first call snapshots Preis, and later calls keep that value. With
                    // useOriginal true, every adaptation therefore starts from the same base
                    // instead of from an already adapted price.
                    artikel.OriginalPreis = artikel.Preis;
                }

                // With zero charge, zero percentage and smoothing off, the method returns at once.
                // Preis, the reduced and scale prices, the VakoArtikel entries and PreisBerechnet
                // are all left as they are.
                if (MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"), 0, 0.0001)
                    && MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"), 0, 0.0001)
                    && !Convert.ToBoolean(Options["SmoothEnabled"] ?? "False"))
                {
                    return artikel; // Keine Änderungen
                }

                // Anpassung
                artikel.Preis = Common.Utils.Preisanpassung.berechnen(
                    Convert.ToDouble(useOriginal ? artikel.OriginalPreis : artikel.Preis),
                    Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"),
                    Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"),
                    Convert.ToInt32(Options["Sequence"] ?? "0") == 0 ? "fix,prozent" : "prozent,fix",
                    Convert.ToBoolean(Options["SmoothEnabled"] ?? "False"),
                    (Options["Smooth"] ?? "0").ToString().Equals("0") ? 0 :
                    (Options["Smooth"] ?? "0").ToString().Equals("1") ? 50 :
                    (Options["Smooth"] ?? "0").ToString().Equals("2") ? 99 :
                    (Options["Smooth"] ?? "0").ToString().Equals("3") ? 49 :
                    (Options["Smooth"] ?? "0").ToString().Equals("4") ? 95 : 45,
                    (Options["Round"] ?? "0").ToString().Equals("0") ? "commercial" :
                    (Options["Round"] ?? "1").ToString().Equals("1") ? "aufrunden" : "abrunden");

                //
                // Preis Reduziert
                // Alle Preise (Normalpreis, reduzierter Preis und Staffelpreise) müssen auch für Varianten angepasst werden
                //

                if (artikel.PreisReduziert > 0)
                {
                    // Original-Preise
                    if (artikel.OriginalPreisReduziert == null)
                    {
                        // This block is reached only for a positive PreisReduziert; a value of
                        // zero or below is left untouched. The reduced price is snapshotted on
                        // first use, just like Preis.
                        artikel.OriginalPreisReduziert = artikel.PreisReduziert;
                    }

                    // This is reachable only with smoothing enabled, since the earlier zero test
                    // already returned otherwise. The reduced price is restored from its snapshot,
                    // and the method returns before the scale prices, the VakoArtikel entries and
                    // PreisBerechnet.
                    if (MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"), 0, 0.0001)
                        && MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"), 0, 0.0001))
                    {
                        // Restore
                        artikel.PreisReduziert = Convert.ToDecimal(artikel.OriginalPreisReduziert);
                        return artikel;
                    }

                    // Anpassung
                    artikel.PreisReduziert = Common.Utils.Preisanpassung.berechnen(
                        Convert.ToDouble(useOriginal ? artikel.OriginalPreisReduziert : artikel.PreisReduziert),
                        Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"),
                        Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"),
                        Convert.ToInt32(Options["Sequence"] ?? "0") == 0 ? "fix,prozent" : "prozent,fix",
                        Convert.ToBoolean(Options["SmoothEnabled"] ?? "False"),
                        (Options["Smooth"] ?? "0").ToString().Equals("0") ? 0 :
                        (Options["Smooth"] ?? "0").ToString().Equals("1") ? 50 :
                        (Options["Smooth"] ?? "0").ToString().Equals("2") ? 99 :
                        (Options["Smooth"] ?? "0").ToString().Equals("3") ? 49 :
                        (Options["Smooth"] ?? "0").ToString().Equals("4") ? 95 : 45,
                        (Options["Round"] ?? "0").ToString().Equals("0") ? "commercial" :
                        (Options["Round"] ?? "1").ToString().Equals("1") ? "aufrunden" : "abrunden");
                }

                //
                // StaffelPreise
                //

                if (artikel.StaffelPreise != null)
                {
                    // ToArray copies the entries first, because the loop body writes back into
                    // StaffelPreise, and writing into a collection while enumerating it directly
                    // can throw.
                    foreach (var staffelPreis in artikel.StaffelPreise.ToArray())
                    {
                        // Scale prices are snapshotted per key. A key that appears after an
                        // earlier call gets its own original the first time it is seen.
                        if (!artikel.OriginalStaffelPreise.ContainsKey(staffelPreis.Key))
                        {
                            artikel.OriginalStaffelPreise.Add(staffelPreis.Key, staffelPreis.Value);
                        }

                        if (MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"), 0, 0.0001)
                            && MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"), 0, 0.0001))
                        {
                            // Restore
                            artikel.StaffelPreise[staffelPreis.Key] = Convert.ToDecimal(artikel.OriginalStaffelPreise[staffelPreis.Key]);
                            break;
                        }

                        // The result is converted back to decimal and stored under the same key.
                        // useOriginal decides whether the calculation starts from the snapshot or
                        // from the current scale price.
                        artikel.StaffelPreise[staffelPreis.Key] = Convert.ToDecimal(
                            Common.Utils.Preisanpassung.berechnen(
                                Convert.ToDouble(useOriginal ? artikel.OriginalStaffelPreise[staffelPreis.Key] : artikel.StaffelPreise[staffelPreis.Key]),
                                Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"),
                                Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"),
                                Convert.ToInt32(Options["Sequence"] ?? "0") == 0 ? "fix,prozent" : "prozent,fix",
                                Convert.ToBoolean(Options["SmoothEnabled"] ?? "False"),
                                (Options["Smooth"] ?? "0").ToString().Equals("0") ? 0 :
                                (Options["Smooth"] ?? "0").ToString().Equals("1") ? 50 :
                                (Options["Smooth"] ?? "0").ToString().Equals("2") ? 99 :
                                (Options["Smooth"] ?? "0").ToString().Equals("3") ? 49 :
                                (Options["Smooth"] ?? "0").ToString().Equals("4") ? 95 : 45,
                                (Options["Round"] ?? "0").ToString().Equals("0") ? "commercial" :
                                (Options["Round"] ?? "1").ToString().Equals("1") ? "aufrunden" : "abrunden"));
                    }
                }

                // This flag is reached only when the main article completes without an exception
                // or an early return. It is what keeps the PriceAdaptation case in Apply from
                // adapting the same article twice.
                artikel.PreisBerechnet = true;
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            //
            // Varianten/VaKos
            //

            if (artikel.VakoArtikel != null)
            {
                // Each VakoArtikel is processed in its own try. An exception in one entry is
                // logged, and the loop moves on to the next entry.
                foreach (VakoArtikel vakoArtikel in artikel.VakoArtikel)
                {
                    try
                    {
                        // Original-Preise
                        if (vakoArtikel.OriginalPreis == null)
                        {
                            // Snapshots each VakoArtikel price on first use, in the same way as
                            // for the main article.
                            vakoArtikel.OriginalPreis = vakoArtikel.Preis;
                        }
                        
                        if (MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"), 0, 0.0001)
                            && MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"), 0, 0.0001))
                        {
                            // Restore
                            vakoArtikel.Preis = Convert.ToDecimal(vakoArtikel.OriginalPreis);
                            break;
                        }
                        
                        // Anpassung
                        vakoArtikel.Preis = Common.Utils.Preisanpassung.berechnen(
                            Convert.ToDouble(vakoArtikel.OriginalPreis),
                            Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"),
                            Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"),
                            Convert.ToInt32(Options["Sequence"] ?? "0") == 0 ? "fix,prozent" : "prozent,fix",
                            Convert.ToBoolean(Options["SmoothEnabled"] ?? "False"),
                            (Options["Smooth"] ?? "0").ToString().Equals("0") ? 0 :
                            (Options["Smooth"] ?? "0").ToString().Equals("1") ? 50 :
                            (Options["Smooth"] ?? "0").ToString().Equals("2") ? 99 :
                            (Options["Smooth"] ?? "0").ToString().Equals("3") ? 49 :
                            (Options["Smooth"] ?? "0").ToString().Equals("4") ? 95 : 45,
                            (Options["Round"] ?? "0").ToString().Equals("0") ? "commercial" :
                            (Options["Round"] ?? "1").ToString().Equals("1") ? "aufrunden" : "abrunden");

                        //
                        // Preis Reduziert
                        // Alle Preise (Normalpreis, reduzierter Preis und Staffelpreise) müssen auch für Varianten angepasst werden
                        //

                        if (vakoArtikel.PreisReduziert > 0)
                        {
                            // Original-Preise
                            if (vakoArtikel.OriginalPreisReduziert == null)
                            {
                                // A positive reduced price on a VakoArtikel gets the same
                                // first-use snapshot and the same recalculation as the main
                                // article's reduced price.
                                vakoArtikel.OriginalPreisReduziert = vakoArtikel.PreisReduziert;
                            }

                            if (MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"), 0, 0.0001)
                                && MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"), 0, 0.0001))
                            {
                                // Restore
                                vakoArtikel.PreisReduziert = Convert.ToDecimal(vakoArtikel.OriginalPreisReduziert);
                                break;
                            }

                            // Anpassung
                            vakoArtikel.PreisReduziert = Common.Utils.Preisanpassung.berechnen(
                                Convert.ToDouble(vakoArtikel.OriginalPreisReduziert),
                                Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"),
                                Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"),
                                Convert.ToInt32(Options["Sequence"] ?? "0") == 0 ? "fix,prozent" : "prozent,fix",
                                Convert.ToBoolean(Options["SmoothEnabled"] ?? "False"),
                                (Options["Smooth"] ?? "0").ToString().Equals("0") ? 0 :
                                (Options["Smooth"] ?? "0").ToString().Equals("1") ? 50 :
                                (Options["Smooth"] ?? "0").ToString().Equals("2") ? 99 :
                                (Options["Smooth"] ?? "0").ToString().Equals("3") ? 49 :
                                (Options["Smooth"] ?? "0").ToString().Equals("4") ? 95 : 45,
                                (Options["Round"] ?? "0").ToString().Equals("0") ? "commercial" :
                                (Options["Round"] ?? "1").ToString().Equals("1") ? "aufrunden" : "abrunden");
                        }

                        //
                        // StaffelPreise
                        //

                        if (vakoArtikel.StaffelPreise != null)
                        {
                            // As for the main article, the entries are copied first, so the loop
                            // can write back into StaffelPreise while it runs.
                            foreach (var staffelPreis in vakoArtikel.StaffelPreise.ToArray())
                            {
                                if (!vakoArtikel.OriginalStaffelPreise.ContainsKey(staffelPreis.Key))
                                {
                                    vakoArtikel.OriginalStaffelPreise.Add(staffelPreis.Key, staffelPreis.Value);
                                }

                                if (MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"), 0, 0.0001)
                                    && MathUtils.IsApproximatelyEqual(Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"), 0, 0.0001))
                                {
                                    // Restore
                                    vakoArtikel.StaffelPreise[staffelPreis.Key] = Convert.ToDecimal(vakoArtikel.OriginalStaffelPreise[staffelPreis.Key]);
                                    break;
                                }
                                
                                vakoArtikel.StaffelPreise[staffelPreis.Key] = Convert.ToDecimal(
                                    Common.Utils.Preisanpassung.berechnen(
                                        Convert.ToDouble(vakoArtikel.OriginalStaffelPreise[staffelPreis.Key]),
                                        Convert.ToDouble(Options["ExtraCharge"] ?? "0.00"),
                                        Convert.ToDouble(Options["ExtraPercentage"] ?? "0.00"),
                                        Convert.ToInt32(Options["Sequence"] ?? "0") == 0 ? "fix,prozent" : "prozent,fix",
                                        Convert.ToBoolean(Options["SmoothEnabled"] ?? "False"),
                                        (Options["Smooth"] ?? "0").ToString().Equals("0") ? 0 :
                                        (Options["Smooth"] ?? "0").ToString().Equals("1") ? 50 :
                                        (Options["Smooth"] ?? "0").ToString().Equals("2") ? 99 :
                                        (Options["Smooth"] ?? "0").ToString().Equals("3") ? 49 :
                                        (Options["Smooth"] ?? "0").ToString().Equals("4") ? 95 : 45,
                                        (Options["Round"] ?? "0").ToString().Equals("0") ? "commercial" :
                                        (Options["Round"] ?? "1").ToString().Equals("1") ? "aufrunden" : "abrunden"));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }
            }

            // Returns the same article instance that was passed in, after its prices have been
            // changed in place.
            return artikel;
        }
    }
}
