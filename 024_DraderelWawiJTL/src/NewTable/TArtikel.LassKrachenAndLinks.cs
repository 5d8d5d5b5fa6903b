/*
 * Builds a shop-side Artikel from this JTL-Wawi article row. Languages, categories, base price,
 * descriptions, taxes, prices, stock, delivery time, identifiers and customer category are filled
 * in one pass, and each step can be switched off by ShopSettings loaded from the unicorn database.
 * Two link methods copy reachable URLs from the description into ArtikelLinks, using ULinkCache to
 * remember their online state. AddQuerverweise attaches cross-selling ids. UpdateChild handles a
 * variation child either through UpdateVako or by adding variation properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.CYLATRO.NewTable;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        /// <summary>
        /// Fills artikel from this row's fields and the wawi and unicorn databases. Several steps
        /// build on earlier ones: descriptions must be loaded before the short/long switch and HTML
        /// stripping, and FunktionsAttribute must be read before the delivery time, base price,
        /// stock and customer category steps that use its keys. Unless the customer category
        /// attribute is one of the "all" values, every step runs to the end of the method.
        /// </summary>
        public void AddBasicProperties_LassKrachen(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand, bool isVako = false)
        {
            artikel.WawiId = this.Id;
            artikel.ArtikelPuffer = this.Puffer;
            artikel.Bearbeitungszeit = this.Bearbeitungszeit;
            artikel.Beschaffungszeit = this.LiefertageWennAusverkauft;
            artikel.MaxArtikelBilderCount = maxPictures;

            // Loaded once and used by almost every later step to turn off single fields or pick a
            // variant.
            var shopSettings = ShopSettings.Load(unicorn, shop);

            // A null language list is treated like an empty one, so the later fallbacks still
            // apply.
            if (supportedLanguages == null)
            {
                supportedLanguages = new List<Sprache>();
            }
            // Languages the shop disallows are removed first, so a list that held only disallowed
            // languages falls back to the Wawi standard language below.
            supportedLanguages = supportedLanguages
                .Except(shopSettings.DisallowedLanguages)
                .ToList();

            if (supportedLanguages.Count == 0)
            {
                supportedLanguages.Add(TSpracheUsed.GetStandard(wawi));
            }

            if (supportedLanguages.Count == 0)
            {
                var fb = Sprache.Deutsch;
                fb.Standard = true;
                supportedLanguages.Add(fb);
            }

            // Exactly which language is standard matters for description handling; with no flagged
            // entry the first one becomes standard.
            if (!supportedLanguages.Any(sprache => sprache.Standard == true))
            {
                supportedLanguages.First().Standard = true;
            }

            // Categories are attached before the rest of the article data and use the same shop
            // settings.
            TKategorie.AddKategorien(wawi, unicorn, artikel, shop, shopSettings);

            var appSettings = ApplicationSettings.Load(unicorn);
            var marketplaceSettings = MarketplaceSettings.Load(unicorn, shop.Marketplace);
            artikel.GlobalPuffer = appSettings.GlobalPuffer;

            Grundpreis grundpreis = null;
            // A base price is built only for a packaging unit (VPE) with a measuring unit id;
            // otherwise grundpreis stays null.
            if (VPE && MassEinheit > 0)
            {
                var massEinheit = TMassEinheit.GetById(wawi, MassEinheit);
                grundpreis = VPE && massEinheit != null && TextUtils.HasContent(massEinheit.DisplayCode) ? Grundpreis.Create(massEinheit.DisplayCode, Convert.ToDouble(MassMenge), (float)GrundpreisMenge) : null;
                // With a different target unit for the base price, the quantity is converted when
                // both units share the same reference unit, using each unit's own id when it has
                // none.
                if (grundpreis != null && GrundPreisEinheit > 0)
                {
                    var grundpreisMassEinheit = TMassEinheit.GetById(wawi, GrundPreisEinheit);
                    if (grundpreisMassEinheit != null && MassEinheit != GrundPreisEinheit && TextUtils.HasContent(grundpreisMassEinheit.DisplayCode))
                    {
                        double mmenge = Convert.ToDouble(MassMenge);
                        long massEi = massEinheit.BezugsMassEinheit > 0 ? massEinheit.BezugsMassEinheit : massEinheit.Id;
                        long mmassEi = grundpreisMassEinheit.BezugsMassEinheit > 0 ? grundpreisMassEinheit.BezugsMassEinheit : grundpreisMassEinheit.Id;
                        // Worked example: MassMenge 500 in a unit with reference factor 0.001
                        // becomes 0.5, then is divided by the target unit's factor if the target
                        // also has a reference unit. If Create returns null, the first grundpreis
                        // in the article's own unit is kept.
                        if (massEi == mmassEi)
                        {
                            if (massEinheit.BezugsMassEinheit > 0)
                            {
                                mmenge = Convert.ToDouble(MassMenge) * Convert.ToDouble(massEinheit.BezugsMassEinheitFaktor);
                            }
                            if (grundpreisMassEinheit.BezugsMassEinheit > 0)
                            {
                                mmenge /= Convert.ToDouble(grundpreisMassEinheit.BezugsMassEinheitFaktor);
                            }
                            var gp = Grundpreis.Create(grundpreisMassEinheit.DisplayCode, mmenge, (float)GrundpreisMenge);
                            if (gp != null)
                            {
                                grundpreis = gp;
                            }
                        }
                    }
                }
            }

            // Description texts are loaded here for the remaining languages, picked by the
            // ArticleDetailsFromShop setting.
            TArtikelBeschreibung.UpdateBeschreibung(wawi, artikel, supportedLanguages, Convert.ToInt32(shopSettings.ArticleDetailsFromShop), isVako);
            if (shopSettings.SwitchKurzBeschreibungToBeschreibung)
            {
                SwitchKurzBeschreibungToBeschreibung(artikel);
            }

            artikel.LastCheck = TimeStamp;
            artikel.LastChange = Mod;
            // The list of shops this article is assigned to is read from the Wawi.
            artikel.Shops = TArtikelShop.GetShopsByArtikel(wawi, artikel);
            artikel.ArtikelNummer = this.ArtNr;

            if (shopSettings.NoTaric == false)
            {
                artikel.Taric = this.Taric;
            }
            if (shopSettings.NoHerkunftsland == false)
            {
                artikel.Herkunftsland = this.Herkunftsland;
            }

            // A shipping class of 0 or below is raised to 1, so the name lookup always gets a
            // positive id.
            var versandkasse = Math.Max(Versandklasse, 1);
            artikel.VersandKlasse = versandkasse;
            artikel.VersandKlasseString = TVersandklasse.GetNameFromId(wawi, versandkasse);
            // The tax rate comes from the tax class and the tax-relevant country, with the German
            // rate as fallback.
            var steuer = GetSteuerWithFallbackDe(shop, shopSettings, steuerRelevantesLand, this.Steuerklasse);

            TLieferStatus lieferstatus = null;
            var langId = TSpracheUsed.GetIdStandard(wawi);
            // The delivery status name is looked up in the Wawi standard language. An empty
            // TLieferStatus stands in when none is found, so reading Name later does not throw.
            lieferstatus = TLieferStatus.Get(wawi, LieferStatus, langId) ?? new TLieferStatus();

            var lagerbestand = VLagerbestandEx.GetLagerbestand(wawi, artikel);
            // Negative Wawi stock is stored as 0.
            artikel.LagerbestandWawi = lagerbestand > 0 ? lagerbestand : 0;
            // The last stock change date is only filled when not already set, and takes the later
            // of the last goods-in and goods-out dates.
            if (!artikel.LagerbestandLetzteAenderung.HasValue)
            {
                artikel.LagerbestandLetzteAenderung = TWarenLagerEingang.GetLastChangedDateByArtikel(wawi, artikel.WawiId);
                var ausgangsDate = TWarenLagerAusgang.GetLastChangedDateByArtikel(wawi, artikel.WawiId);
                if (ausgangsDate.HasValue
                    && ausgangsDate > artikel.LagerbestandLetzteAenderung)
                {
                    artikel.LagerbestandLetzteAenderung = ausgangsDate;
                }
            }
            artikel.MwSt = steuer;
            // First gross price from net price and tax; it is replaced later by the discounted
            // price from TPreise.
            artikel.Preis = Steuer.CalcBrutto(VKNetto, artikel.MwSt);
            var waehrung = TWaehrung.GetDefault(wawi);
            if (waehrung != null)
            {
                artikel.OriginalWaehrung = WaehrungsUtil.MapFromIso(waehrung.EAMapping);
                artikel.EAMapping = waehrung.EAMapping;
            }
            artikel.PreisUvp = UVP;
            if (shopSettings.NoUvp)
            {
                artikel.PreisUvp = decimal.Zero;
            }

            // Special prices are read for the configured customer group, or for the standard group
            // when that setting does not resolve.
            var kndGrpSondrpreis = shopSettings.PreisAusKundengruppe;
            var kndGrp = TKundenGruppe.GetOrStandard(wawi, kndGrpSondrpreis);
            if (kndGrp != null)
            {
                // Stock is clamped to 0 before it is passed to the special price lookup, which
                // takes stock into account.
                var lbst = Math.Max(0M, VLagerbestandEx.GetLagerbestand(wawi, artikel));

                var sPreis = TArtikelSonderpreis.GetValidByArtikelIdLagerbestand(wawi, artikel.WawiId, lbst, (int)shopSettings.ArticleDetailsFromShop, kndGrp.Id);
                if (sPreis != null)
                {
                    var preis = TSonderpreise.GetNetttoPreis(wawi, sPreis.Id, (int)shopSettings.ArticleDetailsFromShop, kndGrp.Id);
                    if (preis != null)
                    {
                        artikel.SonderpreisDatum = null;
                        // Net special prices below 0.01 are stored as zero, otherwise converted to
                        // gross with the same tax rate.
                        artikel.PreisReduziert = preis >= 0.01M ? CalcBrutto(preis.Value, steuer) : decimal.Zero;
                        if (sPreis.IstDatum)
                        {
                            // The shown end is moved forward one day and back one second. A
                            // date-bound special price without start uses now, and one without end
                            // uses now plus one day minus one second.
                            artikel.SonderpreisDatum = sPreis.Ende.HasValue ? sPreis.Ende.Value.AddDays(1).AddSeconds(-1) : (DateTime?)null;
                            artikel.SonderpreisStart = sPreis.Start ?? DateTime.Now;
                            artikel.SonderpreisEnde = sPreis.Ende ?? DateTime.Now.AddDays(1).AddSeconds(-1);
                        }
                    }
                }
            }

            // Graduated prices are read per shop and article for the same detail source as
            // descriptions and special prices.
            artikel.StaffelPreise = TPreise.GetStaffelpreise(wawi, unicorn, shop, artikel, Convert.ToInt32(shopSettings.ArticleDetailsFromShop));

            if (shopSettings.NoHersteller)
            {
                // An empty manufacturer object is set instead of null when manufacturers are
                // disabled for the shop.
                artikel.Hersteller = new Common.Interface.Hersteller();
            }
            else
            {
                artikel.Hersteller = THersteller.GetHersteller(wawi, Hersteller);
            }
            artikel.Bearbeitungszeit = Bearbeitungszeit;
            artikel.Beschaffungszeit = LiefertageWennAusverkauft;
            // Stock policy is on when the shop ignores stock policy, or when overselling is not
            // allowed for this article.
            artikel.StockPolicyWawi = !shopSettings.ConsiderStockPolicy || !TShopUeberverkaeufeMoeglich.IsUeberverkaufErlaubt(wawi, (int)artikel.WawiId, (int)shopSettings.ArticleDetailsFromShop);
            // Attributes are added for the filtered languages; the function attributes below are
            // read per marketplace.
            TArtikelAttribut.AddAttribute(wawi, unicorn, artikel, supportedLanguages, shopSettings);

            artikel.FunktionsAttribute = TArtikelAttribut.GetAttributes(wawi, shop.Marketplace, artikel.WawiId);
            artikel.FunktionsAttributeMultiLanguage = TArtikelAttribut.GetAttributesByLanguage(wawi, shop.Marketplace, artikel.WawiId);
            
            // The delivery time is added up from several parts, starting from the day count the
            // app settings map to the status name (0 if unmapped).
            artikel.Lieferstatus = lieferstatus.Name;
            if (StringExtensions.HasContent(lieferstatus.Name))
            {
                artikel.Lieferzeit = (int)appSettings.Lieferzeit.Get(lieferstatus.Name, 0);
            }

            // Example: status mapped to 2, processingtime "1", processing time 1 and stock 0 with
            // 5 days when sold out gives 2+1+1+5 = 9 before the further additions.
            string sProcessingTime = artikel.FunktionsAttribute?.Get("processingtime") as string;
            if (sProcessingTime != null && Int32.TryParse(sProcessingTime, out int iProcessingtime))
            {
                artikel.Lieferzeit += iProcessingtime;
            }

            artikel.Lieferzeit += Convert.ToInt32(artikel.Bearbeitungszeit);

            if (lagerbestand <= 0)
            {
                artikel.Lieferzeit += this.LiefertageWennAusverkauft;
            }

            // When enabled and local stock is at or below the threshold, the standard minimum
            // delivery time of the supplier is added.
            if (appSettings.IncreaseDeliveryTimeOnLowStock)
            {
                var threshold = appSettings.LowStockIncreaseThreshold;
                if (VLagerbestandEx.GetLokalerBestand(wawi, artikel) <= threshold)
                {
                    var zeit = TLiefartikel.GetStandardMinLieferzeit(wawi, artikel.WawiId);
                    if (zeit.HasValue)
                    {
                        artikel.Lieferzeit += zeit.Value;
                    }
                }
            }

            // Only a positive integer deliverytimeaddition attribute is added; zero, negative or
            // non-numeric values are ignored.
            string attributeAdd = artikel.FunktionsAttribute?.Get("deliverytimeaddition") as string;
            if (attributeAdd != null && int.TryParse(attributeAdd, out int add))
            {
                if (add > 0)
                {
                    artikel.Lieferzeit += add;
                }
            }

            // A positive per-shop addition is added on top.
            if (shopSettings.DeliveryTimeShopAddition > 0)
            {
                try
                {
                    artikel.Lieferzeit += (int)shopSettings.DeliveryTimeShopAddition;
                }
                catch (Exception)
                {
                }
            }

            long add2 = 0;
            // A non-empty per-shop mapping from shipping class to extra days takes precedence over
            // the marketplace mapping. Example: class 2 mapped to 3 adds 3 days.
            if (shopSettings.VersandKlassenLieferzeitAddMapping.Count > 0)
            {
                add2 = shopSettings.VersandKlassenLieferzeitAddMapping.Get(artikel.VersandKlasse, 0);
            }
            else
            {
                add2 = marketplaceSettings.VersandKlassenLieferzeitAddMapping.Get(artikel.VersandKlasse, 0);
            }
            if (add2 > 0)
            {
                try
                {
                    artikel.Lieferzeit += (int)add2;
                }
                catch (Exception)
                {
                }
            }

            // Variation children inherit the dropshipping flag from their parent article.
            artikel.HatDropshippingLieferant = false;
            if (artikel.HatDropshippingLieferant == false && artikel is VakoArtikel && artikel.Parent != null)
            {
                artikel.HatDropshippingLieferant = artikel.Parent.HatDropshippingLieferant;
            }
            // An empty warehouse list is ensured so later code can add to it without a null check.
            if (artikel.Lager == null)
            {
                artikel.Lager = new List<int>();
            }

            artikel.EkNetto = EKNetto;
            artikel.LagerAktiv = LagerAktiv;
            if (shopSettings.NoMindestbestellmenge == false)
            {
                artikel.MindestBestellMenge = Convert.ToDouble(Mindestbestellmaenge);
            }
            if (shopSettings.NoAbnahmeintervall == false)
            {
                artikel.Staffelung = Convert.ToDouble(Abnahmeintervall);
            }
            artikel.Grundpreis = grundpreis;

            // The nobaseprice function attribute removes the base price built above when it
            // decodes as true.
            if (artikel.FunktionsAttribute != null && artikel.FunktionsAttribute.ContainsKey("nobaseprice") && artikel.FunktionsAttribute["nobaseprice"].DecodeBool(false))
            {
                artikel.Grundpreis = null;
            }

            artikel.Homepage = TopArtikel;
            // The EAN field holds either the UPC or the barcode, chosen by the shop settings. It
            // is emptied when UPC replaces EAN but UPC is disabled, and left unchanged when EAN is
            // disabled.
            if (shopSettings.NoEan == false)
            {
                if (shopSettings.UseUpcInsteadEan)
                {
                    if (shopSettings.NoUpc == false)
                        artikel.Ean = this.UPC;
                    else
                        artikel.Ean = String.Empty;
                }
                else
                {
                    artikel.Ean = this.Barcode;
                }
            }

            // The EAN-13 and EAN-14 conversions run after the EAN is chosen, and only when the
            // marketplace supports them.
            if (supportedFeatures.Contains(Features.AutomatischEan13Konversion))
            {
                AutoConvertEan13(artikel);
            }

            if (supportedFeatures.Contains(Features.AutomatischEan14Konversion))
            {
                AutoConvertEan14(artikel);
            }

            if (shopSettings.NoIsbn == false)
            {
                artikel.Isbn = this.ISBN;
            }

            if (shopSettings.NoHan == false)
            {
                artikel.Mpn = this.HAN;
            }

            artikel.Asin = this.ASIN;

            // HTML is stripped from both descriptions. A failure is logged as a warning and leaves
            // the rest of the update running.
            if (shopSettings.NoHtml)
            {
                try
                {
                    artikel.Beschreibung = HtmlUtils.StripHtml(artikel.Beschreibung);
                    artikel.KurzBeschreibung = HtmlUtils.StripHtml(artikel.KurzBeschreibung);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop);
                }
            }

            // Internal note with the Wawi id and the update time.
            artikel.Anmerkung = string.Format("kArtikel:{0}   letztes Update: {1:dd.MM.yyyy HH\\:mm\\:ss}", Id, DateTime.Now);
            artikel.WawiAnmerkung = this.Anmerkung;
            artikel.Suchbegriffe = this.Suchbegriffe;

            artikel.ArtikelGewicht = (float)ArtGewicht;
            artikel.VersandGewicht = (float)Gewicht;
            artikel.Breite = (float)this.Breite;
            artikel.Hoehe = (float)this.Hoehe;
            artikel.Laenge = (float)this.Laenge;

            // The release date is copied only when the app checks it and the shop does not disable
            // it.
            if (appSettings.CheckArticleReleaseDate && shopSettings.NoErscheinungsdatum == false)
            {
                artikel.ErscheinungsDatum = this.Erscheinungsdatum;
            }

            // Replaces the earlier gross price with the price after discounts from TPreise, using
            // the fields set so far.
            artikel.Preis = TPreise.GetBruttoPreisNachRabatt(wawi, shopSettings, artikel);

            artikel.MultiAktiv.ValueWawi = this.Aktiv;
            // Inactive Wawi articles record a reason for being inactive.
            if (this.Aktiv == false)
            {
                artikel.InactiveReason = "Inaktiv in JTL - Wawi";
            }

            // Without stock policy and with a stock that floors to 0, the shop's default stock is
            // used instead.
            if (artikel.StockPolicy == false && Math.Floor(artikel.Lagerbestand) == 0)
            {
                artikel.LagerbestandWawi = shopSettings.NoStockPolicyDefaultStock;
            }

            // A numeric fakebestand attribute overrides the stock and forces stock policy on.
            var fakebestand = artikel.FunktionsAttribute?.Get("fakebestand") as string;
            if (fakebestand != null && decimal.TryParse(fakebestand, out decimal ibestand))
            {
                artikel.LagerbestandWawi = ibestand;
                artikel.StockPolicyWawi = true;
            }

            // With stock policy on and no stock, the article is deactivated unless the marketplace
            // supports zero or negative stock.
            if (artikel.StockPolicy == true && artikel.Lagerbestand <= decimal.Zero && !supportedFeatures.Contains(Features.MarketplaceBestandUndZulaessigeLieferzeitNegativ))
            {
                artikel.MultiAktiv.ValueFinal = false;
                artikel.InactiveReason = "Bestandsverwaltung aktiv und Bestand <= 0 und Marktplatz unterstützt keine Bestandsverwaltung <= 0";
            }

            var kundenkategorie = artikel.FunktionsAttribute?.Get("kundenkategorie") as string;
            if (StringExtensions.HasContent(kundenkategorie))
            {
                // The attribute is matched in lower case and trimmed. All-customer values end the
                // method, b2b, c2c and d2c map directly, and any other value becomes B2C.
                switch (kundenkategorie.ToLower().Trim())
                {
                    case "alle":
                    case "all":
                    case "0":
                    case "b2b,b2c,c2c":
                        artikel.KundenKategorie = KundenKategorie.Alle;
                        return;
                    case "b2b":
                        artikel.KundenKategorie = KundenKategorie.B2B;
                        break;
                    case "c2c":
                        artikel.KundenKategorie = KundenKategorie.C2C;
                        break;
                    case "d2c":
                        artikel.KundenKategorie = KundenKategorie.D2C;
                        break;
                    default:
                        artikel.KundenKategorie = KundenKategorie.B2C;
                        break;
                }
            }
        }

        /// <summary>
        /// Adds links from the description to ArtikelLinks, using its own unicorn connection. Any
        /// exception is logged as a warning instead of passed on, both per link and for the whole
        /// call.
        /// </summary>
        public void AddLinks(Artikel artikel, ShopSettings shopSettings)
        {
            try
            {
                if (!shopSettings.FindUrlInDesc)
                {
                    return;
                }
                // Without a description there is nothing to extract, so no connection is opened.
                if (artikel.Beschreibung.IsNullOrEmpty())
                {
                    return;
                }

                var links = HtmlUtils.ExtractHtmlLinks(artikel.Beschreibung);
                // Counter used as the name of links without text; it increases only when such a
                // link is added.
                var i = 0;
                using (var unicorn = new DatabaseConnector(new UnicornLogin()))
                {
                    foreach (var link in links.Where(l => l.Url.HasContent()))
                    {
                        try
                        {
                            if (!HtmlUtils.validateURL(link.Url))
                            {
                                continue;
                            }
                            // A URL not yet in the cache is stored as online and used right away.
                            var online = ULinkCache.IsOnline(unicorn, link.Url);
                            if (online.HasValue == false)
                            {
                                online = true;
                                ULinkCache.AddUrl(unicorn, link.Url, online.Value);
                            }

                            if (online.HasValue && online.Value)
                            {
                                var artikelLink = new ArtikelLink
                                {
                                    Name = link.Name.HasContent() ? link.Name : (i++).ToString(),
                                    Url = link.Url
                                };
                                var found = false;

                                // A link is skipped when an existing link has the same name or the
                                // same URL.
                                foreach (var unicornLink in artikel.ArtikelLinks)
                                {
                                    if (unicornLink.Name.Equals(artikelLink.Name))
                                        found = true;

                                    if (unicornLink.Url.Equals(artikelLink.Url))
                                        found = true;

                                    if (found)
                                        break;
                                }

                                if (!found)
                                    artikel.ArtikelLinks.Add(artikelLink);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Same extraction as AddLinks but on the caller's unicorn connection, without catching
        /// exceptions. Duplicates are found through ArtikelLinks.Contains, so the result depends on
        /// ArtikelLink's equality.
        /// </summary>
        public void AddLinks_LassKrachen(DatabaseConnector unicorn, Artikel artikel, ShopSettings shopSettings)
        {
            if (!shopSettings.FindUrlInDesc)
            {
                return;
            }

            if (artikel.Beschreibung.IsNullOrEmpty())
            {
                return;
            }

            int i = 0;
            foreach (var link in HtmlUtils.ExtractHtmlLinks(artikel.Beschreibung).Where(l => l.Url.HasContent()))
            {
                if (HtmlUtils.validateURL(link.Url))
                {
                    var online = ULinkCache.IsOnline(unicorn, link.Url);
                    if (online.HasValue == false)
                    {
                        online = true;
                        ULinkCache.AddUrl(unicorn, link.Url, true);
                    }

                    if (online.Value)
                    {
                        var artikelLink = new ArtikelLink()
                        {
                            Name = link.Name.WithFallback((i++).ToString()),
                            Url = link.Url
                        };
                        if (!artikel.ArtikelLinks.Contains(artikelLink))
                        {
                            artikel.ArtikelLinks.Add(artikelLink);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one CrossSelling entry per Wawi article id listed for this article. A null list
        /// adds nothing, and a failure while adding is logged as a warning.
        /// </summary>
        private void AddQuerverweise(DatabaseConnector wawi, Artikel artikel)
        {
            var listIds = TXSell.GetXSellArtikelFromArtikelId(wawi, this.Id);
            if (listIds != null)
            {
                try
                {
                    artikel.ArtikelQuerverkaufe.AddRange(listIds.Select(x => new CrossSelling() { WawiId = x }));
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }

        }

        #region update 


        /// <summary>
        /// Updates the child vako of artikel. When this article has variation properties, the child
        /// row is loaded by vako.WawiId: if found, its properties are cleared and rebuilt by
        /// UpdateVako, otherwise variation properties are added from this article.
        /// </summary>
        public void UpdateChild(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, VakoArtikel vako, HashSet<Features> supportedFeatures, ShopSettings shopSettings, int maxPictures, Land steuerRelevantesLand)
        {
            if (TEigenschaft.ExistsAnyByArtikelId(wawi, this.Id))
            {
                var child = TArtikel.GetById(wawi, vako.WawiId, false);
                if (child != null)
                {
                    vako.Eigenschaften.Clear();
                    UpdateVako(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, vako, child, supportedFeatures, maxPictures, steuerRelevantesLand);
                }
                else
                {
                    AddVariationsEigenschaften(unicorn, wawi, shop, artikel, vako);
                }
            }
            else
            {

                // Configurable article parts are added only in the ExcludeInJtlWawi mode, and only
                // while the current time is before a fixed cutoff.
                if (shopSettings.KonfigartikelMode == ShopSettings.KonfigartikelModeEnum.ExcludeInJtlWawi && DateTime.Now < DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)) // bis 30.06.2020 exlusive
                {
                    AddKonfigartikel(wawi, unicorn, shop, artikel, supportedFeatures, shopSettings);
                }

                if (artikel.VakoArtikel != null)
                {
                    foreach (VakoArtikel ii in artikel.VakoArtikel)
                    {
                        if (vako.VakoHash.Equals(ii.VakoHash))
                        {
                            vako = ii;
                        }
                    }
                }
            }
        }

        #endregion update 
    }
}
