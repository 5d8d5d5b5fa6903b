/*
 * Turns a batch of articles into one Ricardoshops product payload and passes it to Request, which
 * serializes it to XML. AddArtikel, SetArtikel and SetArtikelQuick all funnel into UploadArtikel
 * and differ only in the UploadType they pass, which decides whether the payload is flagged as a
 * full import. For each article, UploadArtikel builds one RicardoshopsProduct from names, texts,
 * price, tax, stock, delivery costs, images, keywords, age ratings and features, loading
 * per-article settings through SettingsConnector. If one article fails, the error is logged and
 * that article is left out, while the rest of the batch still reaches Request.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Ricardoshops.Schema.product;
using Draderel.Utils;
using Draderel.Wawi.JTL;

namespace Draderel.Marketplace.Ricardoshops
{
  /// <summary>
  /// Batch connector whose upload methods all produce the same payload shape; only the import flag
  /// and the delete status depend on the caller.
  /// </summary>
  class RicardoshopsConnector : BatchMarketplaceConnector
  {
    public RicardoshopsConnector(UShop shop)
      : base(shop, "Ricardoshops",
        Features.ConnectorCanArtikelId,
        Features.ConnectorQuickUpdate,
        Features.ConnectorDelete)
    {
      // Clearing first replaces whatever the base constructor registered, so only German and
      // French stay supported.
      SupportedLanguages.Clear();
      SupportedLanguages.Add(Sprache.Deutsch);
      SupportedLanguages.Add(Sprache.Franzoesisch);

      // Only EUR is registered here, although UploadArtikel can still price an article in CHF when
      // a CHF price exists and no positive EUR price does.
      SupportedWaehrungen.Clear();
      SupportedWaehrungen.Add(Waehrung.EURO);
    }

    // The connector only lists articles; it imports no orders.
    public override List<Bestellung> Bestellungen => new List<Bestellung>();

    /// <summary>
    /// base.OnCreate runs first so that ShopSettings is populated before it is converted to the
    /// shop-specific settings type.
    /// </summary>
    public override void OnCreate()
    {
      base.OnCreate();
      _shopSettings = ShopSettings.To<RicardoshopShopSettings>();
    }

    protected override int BatchSize { get { return 1; } }
    public override int SuppressMinutes { get { return 5; } }

    private const string URL = "sftp.beta.ricardoshops.ch";

    private static string user = "";
    private static string pass = "";

    private RicardoshopShopSettings _shopSettings;

    /// <summary>
    /// A single static list shared by every connector instance; the property below hands out this
    /// same instance, so changing it through the property changes it for all of them.
    /// </summary>
    private static readonly List<string> onlyAllowedTags = new List<string> {
			"p", "br", "strong", "strike", "small", "sub", "b", "i", "u", "ol", "ul", "li", "table", "tr", "td", "td", "thread", "tbody", "tfoot"
		};

    public override List<string> OnlyAllowedTags
    {
      get
      {
        return onlyAllowedTags;
      }
    }

    /// <summary>
    /// Add marks the payload as a full import, Set and SetQuick build identical products, and Del
    /// sends only the reference number with a DELETE status.
    /// </summary>
    private enum UploadType
    {
      Add,
      Set,
      SetQuick,
      Del
    }

    public override void AddArtikel(List<ResultTask<Artikel>> artikelList)
    {
      UploadArtikel(UploadType.Add, artikelList);
    }

    public override void SetArtikel(List<ResultTask<Artikel>> artikelList)
    {
      UploadArtikel(UploadType.Set, artikelList);
    }

    public override void SetArtikelQuick(List<ResultTask<Artikel>> artikelList)
    {
      UploadArtikel(UploadType.SetQuick, artikelList);
    }

    /// <summary>
    /// Builds one product per non-null article and collects them into a single RicardoshopsProducts
    /// object that is handed to Request only if at least one product was built. The outer catch
    /// logs failures that happen outside the per-article loop, such as a null artikelList, and does
    /// not rethrow.
    /// </summary>
    private void UploadArtikel(UploadType type, List<ResultTask<Artikel>> artikelList)
    {
      try
      {
        Log.Transaction("Ricardoshops.UploadArtikel({0}), Type: {1}", artikelList.Map(i => i.Item).Implode(","), type);

        RicardoshopsProducts products = new RicardoshopsProducts();
        // fullImport is true only for UploadType.Add; Set, SetQuick and Del send an incremental
        // payload.
        products.fullImport = type == UploadType.Add;

        foreach (ResultTask<Artikel> resultTask in artikelList)
        {
          // The per-article try means an exception on one article, for example a null
          // ArtikelAttribute list or a failed conversion, drops only that article from the
          // payload.
          try
          {            
            Artikel artikel = resultTask.Item;
            if (artikel != null)
            {
              // Settings are loaded for the real article here; the delivery-cost fallbacks further
              // down load settings for pseudo-articles with negative ids.
              ArtikelSettings artikelSettings = SettingsConnector.LoadSettings(Unicorn, Shop, artikel);

              RicardoshopsProduct product = new RicardoshopsProduct();
              // The warehouse id is the reference that ties later Set, SetQuick and Del payloads
              // to the same product.
              product.refNumber = artikel.WawiId.ToString();
              product.status = type == UploadType.Del ? RicardoshopsStatus.DELETE : RicardoshopsStatus.ACTIVE;
              // A delete payload carries only refNumber and status, so everything inside this
              // block is skipped for Del.
              if (type != UploadType.Del)
              {
                // Names are cut to 60 characters; French is added only when a non-empty French
                // name exists.
                product.name.Add(new translation(Locale.de, artikel.Name.Cut(60, Points.To, true)));
                if (artikel.Bezeichnungen != null && artikel.Bezeichnungen.ContainsKey(Sprache.Franzoesisch)
                  && artikel.Bezeichnungen[Sprache.Franzoesisch].HasContent())
                {
                  product.name.Add(new translation(Locale.fr, artikel.Bezeichnungen[Sprache.Franzoesisch].Cut(60, Points.To, true)));
                }

                // A German summary shorter than 10 characters is not sent at all, whereas a French
                // summary only needs to be non-empty.
                if (artikel.KurzBeschreibung.HasContent() && artikel.KurzBeschreibung.Length >= 10)
                {
                  product.summary.Add(new translation(Locale.de, artikel.KurzBeschreibung.Cut(255, Points.WholeWordWithPoints, true)));
                }

                if (artikel.KurzBeschreibungen != null && artikel.KurzBeschreibungen.ContainsKey(Sprache.Franzoesisch)
                  && artikel.KurzBeschreibungen[Sprache.Franzoesisch].HasContent())
                {
                  product.summary.Add(new translation(Locale.fr, artikel.KurzBeschreibungen[Sprache.Franzoesisch].Cut(255, Points.WholeWordWithPoints, true)));
                }

                // The fallback sentence is appended to the article object itself, so the change
                // persists on the passed-in item; a 12-character text becomes that text plus the
                // sentence, which then exceeds 20 characters.
                if (artikel.Beschreibung.Length < 20)
                  artikel.Beschreibung += "<br>Weitere Informationen erhalten Sie gerne über uns per E-Mail oder Telefon.";

                // Links are removed before the text is cut to at most 25000 characters.
                product.description.Add(new translation(Locale.de, artikel.Beschreibung.RemoveLinks().Cut(25000, Points.WholeWordWithPoints, true)));

                if (artikel.Beschreibungen != null && artikel.Beschreibungen.ContainsKey(Sprache.Franzoesisch) && artikel.Beschreibungen[Sprache.Franzoesisch].HasContent())
                {
                  if (artikel.Beschreibungen[Sprache.Franzoesisch].Length < 20)
                    artikel.Beschreibungen[Sprache.Franzoesisch] += "<br>Contactez nous pour recevoir des informations supplémentaires par courriel ou téléphone.";

                  product.description.Add(new translation(Locale.fr, artikel.Beschreibungen[Sprache.Franzoesisch].RemoveLinks().Cut(25000, Points.WholeWordWithPoints, true)));
                }

                // When the article has no portal id, a fixed category code is used so the product
                // always carries a category.
                product.categories.category = artikel.PortalId.HasContent() ? artikel.PortalId : "1666";

                // The currency is chosen in order: a positive EUR price, else a positive CHF
                // price, else the plain Preis labelled as EUR. Prices are formatted with "F" and
                // en-US separators, so 12.5 becomes "12.50".
                if ((artikel.Preise != null)
                  && artikel.Preise.ContainsKey(Waehrung.EURO)
                  && artikel.Preise[Waehrung.EURO] > 0)
                {
                  product.price.currency = Waehrung.EURO.ToIso();
                  product.price.value = artikel.Preise[Waehrung.EURO].ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                  // originalPrice is set only when the UVP is above the price being sent, e.g. a
                  // UVP of 29.90 against 24.90.
                  if (artikel.PreisUvp > artikel.Preise[Waehrung.EURO])
                    product.price.originalPrice = artikel.PreisUvp.ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                  // The discount is derived from Preis and PreisReduziert, not from the currency
                  // price chosen above; Preis 20 with PreisReduziert 15 gives "5.00".
                  if (artikel.PreisReduziert > 0 && artikel.PreisReduziert < artikel.Preis)
                  {
                    product.price.absoluteDiscount = (artikel.Preis - artikel.PreisReduziert).ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                  }
                }
                else
                  if ((artikel.Preise != null)
                    && artikel.Preise.ContainsKey(Waehrung.SWISSFRANC)
                    && artikel.Preise[Waehrung.SWISSFRANC] > 0)
                {
                  // The CHF branch mirrors the EUR branch; only the currency and the source price
                  // differ.
                  product.price.currency = Waehrung.SWISSFRANC.ToIso();
                  product.price.value = artikel.Preise[Waehrung.SWISSFRANC].ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                  if (artikel.PreisUvp > artikel.Preise[Waehrung.SWISSFRANC])
                    product.price.originalPrice = artikel.PreisUvp.ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                  if (artikel.PreisReduziert > 0 && artikel.PreisReduziert < artikel.Preis)
                  {
                    product.price.absoluteDiscount = (artikel.Preis - artikel.PreisReduziert).ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                  }
                }
                else
                {
                  // Fallback when neither currency has a positive entry: Preis is sent as EUR even
                  // if it is zero.
                  product.price.currency = Waehrung.EURO.ToIso();
                  product.price.value = artikel.Preis.ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                  if (artikel.PreisUvp > artikel.Preis)
                    product.price.originalPrice = artikel.PreisUvp.ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                  if (artikel.PreisReduziert > 0 && artikel.PreisReduziert < artikel.Preis)
                  {
                    product.price.absoluteDiscount = (artikel.Preis - artikel.PreisReduziert).ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                  }
                }

                // The three Swiss VAT rates map to their CH tax codes; any other rate is sent as
                // the German full rate.
                if (artikel.MwSt == Steuer.MwSt8)
                {
                  product.taxes.tax = Tax.CH_full_8;
                }
                else if (artikel.MwSt == Steuer.MwSt2P5)
                {
                  product.taxes.tax = Tax.CH_low_25;
                }
                else if (artikel.MwSt == Steuer.MwSt2P8)
                {
                  product.taxes.tax = Tax.CH_medium_28;
                }
                else
                {
                  product.taxes.tax = Tax.DE_full_19;
                }

                // Stock is sent as an integer converted from the warehouse stock value.
                product.stock = Convert.ToInt32(artikel.Lagerbestand);

                // Becomes true once delivery costs have been written from the article settings or
                // its shipping group; while it stays false, the next fallback is tried.
                bool noDeliveryCosts = false;

                // Any exception here, including a null VersandkostenGroup, is swallowed silently
                // so that the shipping-group fallback below can still run.
                try
                {
                  // Each entry overwrites product.deliveryCosts, so when the group holds several
                  // entries only the last one survives.
                  foreach (KeyValuePair<string, double> kvp in artikelSettings.VersandkostenGroup)
                  {
                    double value = kvp.Value;

                    // Shipping is free when FinalPreis reaches the threshold; with a threshold of
                    // 50, a FinalPreis of 50.00 matches within 0.0001 and sends "0.00", while
                    // 49.99 keeps the group's cost.
                    if (Convert.ToDouble(artikel.FinalPreis) > artikelSettings.ShippingCostFree ||
                        Convert.ToDouble(artikel.FinalPreis).IsApproximatelyEqual(artikelSettings.ShippingCostFree, 0.0001))
                      value = 0.0;

                    product.deliveryCosts = new deliveryCosts();
                    // The delivery costs are in the currency the price above was given in.
                    product.deliveryCosts.currency = product.price.currency;
                    product.deliveryCosts.Text = value.ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                    noDeliveryCosts = true;
                  }
                }
                catch
                {
                }

                // Second source: the article's "versandgruppe" function attribute, consulted only
                // if the article settings produced no delivery costs.
                if (!noDeliveryCosts && artikel.FunktionsAttribute != null)
                  if (artikel.FunktionsAttribute.ContainsKey("versandgruppe"))
                  {
                    try
                    {
                      Artikel versandgruppeArtikel = new Artikel();
                      // Shipping-group settings are stored under a negative pseudo-article id, so
                      // group 3 is looked up as WawiId -3; a non-numeric attribute throws here and
                      // is logged as verbose.
                      versandgruppeArtikel.WawiId = Convert.ToInt32(artikel.FunktionsAttribute["versandgruppe"]) * -1;

                      ArtikelSettings versandgruppenSettings = SettingsConnector.LoadSettings(Unicorn, Shop, versandgruppeArtikel);

                      // As above, the last entry written wins, and the flag is set so the default
                      // fallback is skipped.
                      foreach (KeyValuePair<string, double> kvp in versandgruppenSettings.VersandkostenGroup)
                      {
                        try
                        {
                          double value = kvp.Value;

                          if (Convert.ToDouble(artikel.FinalPreis) > versandgruppenSettings.ShippingCostFree ||
                              Convert.ToDouble(artikel.FinalPreis).IsApproximatelyEqual(versandgruppenSettings.ShippingCostFree, 0.0001))
                            value = 0.0;

                          product.deliveryCosts = new deliveryCosts();
                          product.deliveryCosts.currency = product.price.currency;
                          product.deliveryCosts.Text = value.ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                          noDeliveryCosts = true;
                        }
                        catch
                        {
                          Log.Verbose("Funktrionsattribut mit diesen Versandkosten war schon vorhanden und hat höhere Priorität: {0}", kvp.Key);
                        }
                      }
                    }
                    catch (Exception e)
                    {
                      Log.Verbose(e);
                    }
                  }

                // Last resort: the settings stored under pseudo-article -1. If that group is empty
                // too, the product carries no deliveryCosts set by this method.
                if (!noDeliveryCosts)
                {
                  Artikel versandgruppeArtikel = new Artikel();
                  versandgruppeArtikel.WawiId = -1;

                  ArtikelSettings versandgruppenSettings = SettingsConnector.LoadSettings(Unicorn, Shop, versandgruppeArtikel);

                  foreach (KeyValuePair<string, double> kvp in versandgruppenSettings.VersandkostenGroup)
                  {
                    try
                    {
                      double value = kvp.Value;

                      if (Convert.ToDouble(artikel.FinalPreis) > versandgruppenSettings.ShippingCostFree ||
                          Convert.ToDouble(artikel.FinalPreis).IsApproximatelyEqual(versandgruppenSettings.ShippingCostFree, 0.0001))
                        value = 0.0;

                      product.deliveryCosts = new deliveryCosts();
                      product.deliveryCosts.currency = product.price.currency;
                      product.deliveryCosts.Text = value.ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat);
                    }
                    catch
                    {
                      Log.Verbose("Versandkosten waren schon vorhanden und hatten höhere Priorität: {0}", kvp.Key);
                    }
                  }
                }

                // Manufacturer, ISBN and MPN become attributes only when they have content.
                if (artikel.Hersteller != null)
                {
                  if (artikel.Hersteller.Name.HasContent())
                    product.attributes.Add(new attribute("manufacturer", artikel.Hersteller.Name));
                }

                if (artikel.Isbn.HasContent())
                  product.attributes.Add(new attribute("isbn", artikel.Isbn));

                if (artikel.Mpn.HasContent())
                  product.attributes.Add(new attribute("productNumber", artikel.Mpn));

                // Preorderable only when the release date is at least 31 minutes ahead of now; the
                // date is sent as dd.MM.yyyy.
                if (artikel.ErscheinungsDatum != null && artikel.ErscheinungsDatum >= DateTime.Now.AddMinutes(31))
                {
                  product.attributes.Add(new attribute("preorderable", "true"));
                  // The ?? fallback only satisfies the nullable type, since null was already ruled
                  // out by the condition.
                  product.attributes.Add(new attribute("release", (artikel.ErscheinungsDatum ?? DateTime.Now.AddMinutes(31)).ToString("dd.MM.yyyy")));
                }
                else
                {
                  product.attributes.Add(new attribute("preorderable", "false"));
                }

                #region Images

                // imageUrls tracks every accepted URL, for de-duplication and the limit of 10
                // accepted images; imageUrlsAdditional holds only the non-default ones.
                List<string> imageUrls = new List<string>();
                List<string> imageUrlsAdditional = new List<string>();

                if (artikel.ArtikelBilder != null)
                {
                  foreach (ArtikelBild artikelBild in artikel.ArtikelBilder)
                  {
                    // Images the JTL check does not confirm are skipped before any URL tests.
                    if (!JtlConnector.HasImage(Wawi, Shop, artikel, artikelBild)) continue;

                    // The limit of 10 counts default and additional images together, and a URL
                    // seen earlier is ignored even if it is flagged as default.
                    if (artikelBild.Url.HasContent() && imageUrls.Count < 10 && !imageUrls.Contains(artikelBild.Url))
                    {
                      // Each default image adds its own mainImage attribute, so an article with
                      // two default images yields two of them.
                      if (artikelBild.DefaultImage)
                        product.attributes.Add(new attribute("mainImage", artikelBild.Url));
                      else
                        imageUrlsAdditional.Add(artikelBild.Url);

                      imageUrls.Add(artikelBild.Url);
                    }
                  }
                }

                // All non-default images go into one "images" attribute, one entry per URL, and
                // only if there is at least one.
                if (imageUrlsAdditional.Count > 0)
                {
                  attribute reverb = new attribute("images");
                  foreach (string imageUrl in imageUrlsAdditional)
                  {
                    reverb.entry.Add(new entry() { value = imageUrl });
                  }
                  product.attributes.Add(reverb);
                }

                #endregion

                if (artikel.Suchbegriffe.HasContent())
                {
                  // Splitting on spaces and commas yields empty pieces for runs such as ", ";
                  // those are dropped by the HasContent check below.
                  List<string> keywords = artikel.Suchbegriffe.Split(new char[] { ' ', ',' }).ToList();
                  if (keywords != null && keywords.Count > 0)
                  {
                    attribute rev = new attribute("keywords");

                    foreach (string keyword in keywords)
                    {
                      // Each keyword is stripped of HTML and angle brackets and cut to 100
                      // characters before being added as a German entry.
                      string key = keyword.StripHtml().Replace(">", string.Empty).Replace("<", string.Empty).Cut(100, Points.WholeWordWithPoints, true);

                      if (key.HasContent(true))
                        rev.entry.Add(new entry(Locale.de, key));
                    }

                    // The keywords attribute is added even if every piece turned out empty, as
                    // long as Suchbegriffe had content.
                    product.attributes.Add(rev);
                  }
                }

                // Delivery days fall into eleven buckets by upper bound; 8 days gives range4 (at
                // most 10), 0 or negative gives range1, and anything above 112 gives range11.
                if (artikel.Lieferzeit <= 3)
                  product.attributes.Add(new attribute("shippingInfo", "range1"));
                else if (artikel.Lieferzeit <= 5)
                  product.attributes.Add(new attribute("shippingInfo", "range2"));
                else if (artikel.Lieferzeit <= 7)
                  product.attributes.Add(new attribute("shippingInfo", "range3"));
                else if (artikel.Lieferzeit <= 10)
                  product.attributes.Add(new attribute("shippingInfo", "range4"));
                else if (artikel.Lieferzeit <= 21)
                  product.attributes.Add(new attribute("shippingInfo", "range5"));
                else if (artikel.Lieferzeit <= 28)
                  product.attributes.Add(new attribute("shippingInfo", "range6"));
                else if (artikel.Lieferzeit <= 42)
                  product.attributes.Add(new attribute("shippingInfo", "range7"));
                else if (artikel.Lieferzeit <= 56)
                  product.attributes.Add(new attribute("shippingInfo", "range8"));
                else if (artikel.Lieferzeit <= 84)
                  product.attributes.Add(new attribute("shippingInfo", "range9"));
                else if (artikel.Lieferzeit <= 112)
                  product.attributes.Add(new attribute("shippingInfo", "range10"));
                else
                  product.attributes.Add(new attribute("shippingInfo", "range11"));

                // Negative FSK sends nothing; 0, 6, 12 and 16 map exactly, and any other
                // non-negative value, e.g. 14, is sent as 18.
                if (artikel.Fsk >= 0)
                {
                  if (artikel.Fsk == 0) product.attributes.Add(new attribute("as_age_fsk", "as_age_fsk_0"));
                  else if (artikel.Fsk == 6) product.attributes.Add(new attribute("as_age_fsk", "as_age_fsk_6"));
                  else if (artikel.Fsk == 12) product.attributes.Add(new attribute("as_age_fsk", "as_age_fsk_12"));
                  else if (artikel.Fsk == 16) product.attributes.Add(new attribute("as_age_fsk", "as_age_fsk_16"));
                  else product.attributes.Add(new attribute("as_age_fsk", "as_age_fsk_18"));
                }

                // USK below 3 sends nothing; 3, 7, 12 and 16 map exactly, and any other value from
                // 3 up, e.g. 10, is sent as pegi 18.
                if (artikel.Usk >= 3)
                {
                  if (artikel.Usk == 3) product.attributes.Add(new attribute("as_age_pegi", "as_age_pegi_3"));
                  else if (artikel.Usk == 7) product.attributes.Add(new attribute("as_age_pegi", "as_age_pegi_7"));
                  else if (artikel.Usk == 12) product.attributes.Add(new attribute("as_age_pegi", "as_age_pegi_12"));
                  else if (artikel.Usk == 16) product.attributes.Add(new attribute("as_age_pegi", "as_age_pegi_16"));
                  else product.attributes.Add(new attribute("as_age_pegi", "as_age_pegi_18"));
                }

                // Attributes and Merkmale are both sent as German simple features keyed by their
                // warehouse id; either list being null throws and drops the article.
                foreach (ArtikelAttribut artikelAttribut in artikel.ArtikelAttribute)
                {
                  product.simpleFeatures.Add(new simpleFeature(artikelAttribut.WawiId.ToString(), Locale.de, artikelAttribut.Titel, Locale.de, artikelAttribut.Wert));
                }
                foreach (ArtikelAttribut artikelAttribut in artikel.ArtikelMerkmale)
                {
                  product.simpleFeatures.Add(new simpleFeature(artikelAttribut.WawiId.ToString(), Locale.de, artikelAttribut.Titel, Locale.de, artikelAttribut.Wert));
                }

                product.attributes.Add(new attribute("customsNumber", artikel.Taric));

                // originCountry is always sent as DE, while manufacturerCountry below uses the
                // article's Herkunftsland when it resolves to a known country.
                product.attributes.Add(new attribute("originCountry", "DE"));

                string originCountryLand = "DE";
                if (artikel.Herkunftsland.HasContent(true))
                {
                  Land land = Land.GetLand(artikel.Herkunftsland);
                  if (land != null)
                  {
                    originCountryLand = land.Iso2;
                  }
                }

                product.attributes.Add(new attribute("manufacturerCountry", originCountryLand));

                // The weight sent is the article weight when positive, otherwise the shipping
                // weight.
                product.attributes.Add(new attribute("packageWeight", (artikel.ArtikelGewicht > 0 ? artikel.ArtikelGewicht : artikel.VersandGewicht).ToString("F", CultureInfo.GetCultureInfo("en-US").NumberFormat)));

                #region Conditions

                // materialsDescription is added only if not already present. It is copied from the
                // first entry of a "material" attribute, taking the plain value first and the
                // first translation's content second, and falls back to "unknown" in every other
                // case.
                if (!product.attributes.Any(i => i.key.Equals("materialsDescription")))
                {
                  if (product.attributes.Any(i => i.key.Equals("material")))
                  {
                    attribute attribute = product.attributes.Find(i => i.key.Equals("material"));
                    if (attribute != null && attribute.entry.Count > 0)
                    {
                      if (attribute.entry[0].value.HasContent())
                      {
                        product.attributes.Add(new attribute("materialsDescription", attribute.entry[0].value));
                      }
                      else if ((attribute.entry[0].translation.Count > 0 && attribute.entry[0].translation[0].content.HasContent()).HasContent())
                      {
                        product.attributes.Add(new attribute("materialsDescription", attribute.entry[0].translation[0].content));
                      }
                      else
                      {
                        product.attributes.Add(new attribute("materialsDescription", "unknown"));
                      }
                    }
                    else
                    {
                      product.attributes.Add(new attribute("materialsDescription", "unknown"));
                    }
                  }
                  else
                  {
                    product.attributes.Add(new attribute("materialsDescription", "unknown"));
                  }
                }

                #endregion

              }

              // Products are collected only after being fully built, so an exception earlier in
              // the block leaves this article out of the payload.
              products.products.Add(product);
            }
          }
          catch (Exception e)
          {
            Log.Warning(e);
          }
        }

        // An empty payload, e.g. when every article was null or failed, leads to no Request call.
        if (products.products.Count > 0)
        {
          // The success and error callbacks do nothing, so the outcome of the request does not
          // affect the ResultTask items.
          Request(RicardoshopsRequestGroup.products, "method", products, succes => { }, error => { });
        }
      }
      catch (Exception e)
      {
        Log.Warning("Error on uploading");
        Log.Warning(e);
      }
    }


    /// <summary>
    /// Returns a new list on each call, so callers can change it without affecting the connector.
    /// </summary>
    public override List<ArtikelBaseFields> AssertBase()
    {
      return new List<ArtikelBaseFields>
      {
        ArtikelBaseFields.ArtikelId,
        ArtikelBaseFields.Name,
        ArtikelBaseFields.Preis,
        ArtikelBaseFields.MwSt
      };
    }

    public override List<ArtikelFields> AssertArtikel()
    {
      return new List<ArtikelFields>
      {
        ArtikelFields.Kurzbeschreibung
      };
    }

    public override List<KategorieFields> AssertKategorien()
    {
      return new List<KategorieFields>();
    }

    /// <summary>
    /// Serializes the payload object to XML and builds a file name from the request group and the
    /// current local time formatted as yyyyMMddhhmmss.
    /// </summary>
    private void Request(RicardoshopsRequestGroup group, string method, object parameters, Action<RicardoshopsResult> onSuccess, Action<RicardoshopsResult> onError)
    {
      string html = XmlUtils.Serialize(parameters);

      // The group name comes first, so a products payload gets a name such as products_ followed
      // by the timestamp digits.
      string filename = string.Format("{0}_{1}", group, DateTime.Now.ToString("yyyyMMddhhmmss"));
      
    }
  }
}
