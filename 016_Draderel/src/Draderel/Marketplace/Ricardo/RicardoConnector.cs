using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Text;
using System.Threading;
using System.Linq;
using System.Net;
using System.Web;
using System.Xml;
using Marketplace.RicardoRatingService;
using Marketplace.RicardoSecurity;
using Marketplace.RicardoSell;
using Marketplace.RicardoSellerAccount;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using TVersion = Draderel.Wawi.JTL.Table.TVersion;
using LanguageCode = Marketplace.RicardoSell.LanguageCode;

namespace Draderel.Marketplace.Ricardo
{
    /// <summary>
    /// Each instance serves the single UShop passed to its constructor; the token locks below are
    /// static, so token work is serialised across all instances in the process.
    /// </summary>
    public class RicardoConnector : MarketplaceConnector
    {
        #region InitProps
        /// <summary>
        /// Absolute price band used by SetArtikelQuick: a new price within one unit of the stored
        /// FinalPreis may be skipped, but only if it also lies inside the percent band below.
        /// </summary>
        private const int hysteriaAbsolute = 1;
        /// <summary>
        /// Relative band in percent; hysteriaPercent / 100f is 0.02, so the bounds are the stored
        /// FinalPreis times 0.98 and times 1.02, and the tighter of the two bands applies.
        /// </summary>
        private const int hysteriaPercent = 2;
        private readonly Dictionary<string, string> htmlFormat = new Dictionary<string, string>() {
            { "br", Environment.NewLine },
            { "/p", Environment.NewLine }
        };
        /// <summary>
        /// Static and shared by every connector instance. CheckToken holds this lock while
        /// GetNewToken takes getNewTokenLock, so code that needs both should take them in that same
        /// order.
        /// </summary>
        private static readonly object tokenLock = new object();
        private static readonly object getNewTokenLock = new object();
        private static readonly object refreshTokenLock = new object();
        /// <summary>
        /// Typed view of ShopSettings, assigned in OnCreate; it stays null until then, so every
        /// member that reads it depends on OnCreate having run.
        /// </summary>
        private RicardoShopSettings _shopSettings;
        /// <summary>
        /// Holds the API client state (credentials, current token, token and session expiry). It is
        /// reloaded from Unicorn and saved back around calls, so state written by another instance
        /// is picked up.
        /// </summary>
        private RicardoHelper _shopHelper;
        /// <summary>
        /// Returned as is by OnlyAllowedTags; it is one static list shared by all instances, so a
        /// caller that changed it would change it for every shop.
        /// </summary>
        private static readonly List<string> onlyAllowedTags = new List<string>
        {
            "a", "b", "blockquote", "br", "caption", "col", "colgroup", "div", "em", "font", "h1", "h2", "h3", "h4", "h5", "h6", "hr",
            "i", "img", "label", "li", "link", "param", "object", "ol", "p", "q", "s", "small", "span", "strike", "strong", "style", "table",
            "tbody", "td", "th", "thead", "title", "tr", "u", "ul"
        };
        /// <summary>
        /// Matched as substrings after both sides go through the normalisation in
        /// ContainsNotAllowedIngredient, so a short entry such as Alanin also catches Beta-Alanin,
        /// and spaces, hyphens and umlaut spellings make no difference.
        /// </summary>
        private static readonly List<string> notAllowedIngredients = new List<string>
        {
            "Acetyl L-Carnitin HCl",
            "Alpha Liponsäure",
            "Liponsäure",
            "Beta-Alanin",
            "Alanin",
            "Butea Superba",
            "Butea",
            "Superba",
            "Calcium Alpha-Ketoglutarat",
            "Alpha-Ketoglutarat",
            "Ketoglutarat",
            "N-Acetyl-L-Tyrosin",
            "Tyrosin",
            "Turnera Diffusa",
            "Turnera",
            "Diffusa",
            "Tribulus Terrestris",
            "Tribulus",
            "Terrestris",
            "N-Acetyl L-Carnitine Hydrochloride",
            "Hydrochlorid",
            "Saw Palmetto",
            "Palmetto",
            "Methylsulfonylmethane",
            "Reishi"
        };
        #endregion

        #region constructor
        /// <summary>
        /// The base receives the feature set; the lists below are cleared first, so whatever the
        /// base put there is replaced and only the languages, currencies and payment kinds named
        /// here are offered.
        /// </summary>
        public RicardoConnector(UShop shop)
            : base(shop, "Ricardo", new[]
                                    {
                                        Features.Abwesenheitsnotiz,
                                        Features.AbwesenheitsnotizMitDatum,
                                        Features.ArtikelLoeschen,
                                        Features.Feedback,
                                        Features.FeedbackKommentar,
                                        Features.Incrementelll,
                                        Features.VerkaufBeendenOhneAusschluss,
                                        Features.VersandinformationUeberschreiben,
                                        Features.Bestellungsabfrage,
                                        Features.BezahltmeldungZurueck,
                                        Features.Versandmeldung
                                    })
        {
            SupportedLanguages.Clear();
            SupportedLanguages.Add(Sprache.Deutsch);
            SupportedLanguages.Add(Sprache.Franzoesisch);

            SupportedWaehrungen.Clear();
            SupportedWaehrungen.Add(Waehrung.EURO);
            SupportedWaehrungen.Add(Waehrung.USDOLLAR);

            // Abholung is registered here but skipped when the upload paths build payment text and
            // payment ids; the order and cancellation lookups do count it as an active kind.
            SupportedZahlungsarten.Clear();
            SupportedZahlungsarten.Add(Zahlungsart.Überweisung);
            SupportedZahlungsarten.Add(Zahlungsart.PayPal);
            SupportedZahlungsarten.Add(Zahlungsart.PayPalPlus);
            SupportedZahlungsarten.Add(Zahlungsart.SalariumPayment);
            SupportedZahlungsarten.Add(Zahlungsart.Abholung);
        }


        /// <summary>
        /// This method returns a list of allowed HTML tags.
        /// </summary>
        public override List<string> OnlyAllowedTags { get { return onlyAllowedTags; } }

        public override Land SteuerRelevantesLand => Land.CH;
        #endregion


        /// <summary>
        /// base.OnCreate runs first; after it the typed settings are taken from ShopSettings and
        /// the helper is loaded with this shop's stored token state, so the first CheckToken can
        /// decide whether a new token is needed.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();

            _shopSettings = ShopSettings.To<RicardoShopSettings>();
            _shopHelper = new RicardoHelper();
            _shopHelper.Load(Unicorn, Shop);
        }

        /// <summary>
        /// The null-conditional call covers an instance where OnCreate never assigned the helper.
        /// </summary>
        public override void OnDestroy()
        {
            _shopHelper?.Dispose();
            base.OnDestroy();
        }

        /// <summary>
        /// Normalises the text and checks whether it contains any list entry normalised the same
        /// way. Example: Alpha-Liponsäure 600 becomes alfaliponsaeure600, which contains
        /// liponsaeure from the entry Liponsäure. A null text throws in ToLower, is caught and
        /// logged, and yields false, as does any other exception; text that is empty after
        /// normalisation also yields false.
        /// </summary>
        private static bool ContainsNotAllowedIngredient(string text)
        {
            try
            {
                // The ph-to-f step runs last on both sides, so Alpha becomes alfa and spellings
                // with f or ph compare equal; umlauts and their HTML entities are both folded to
                // two-letter forms.
                text = text.ToLower()
                    .Replace(" ", string.Empty)
                    .Replace("-", string.Empty)
                    .Replace("ä", "ae")
                    .Replace("&auml;", "ae")
                    .Replace("ö", "oe")
                    .Replace(" &ouml;", "oe")
                    .Replace("ü", "ue")
                    .Replace("&uuml;", "ue")
                    .Replace("ß", "ss")
                    .Replace("&szlig;", "ss")
                    .Replace("ph", "f");

                if (!TextUtils.HasContent(text))
                    return false;

                // Each entry is normalised again on every call; Any stops at the first entry
                // found.
                return notAllowedIngredients.Any(ingredient =>
                                                 text.Contains(ingredient.ToLower()
                                                    .Replace(" ", string.Empty)
                                                    .Replace("-", string.Empty)
                                                    .Replace("ä", "ae")
                                                    .Replace("&auml;", "ae")
                                                    .Replace("ö", "oe")
                                                    .Replace(" &ouml;", "oe")
                                                    .Replace("ü", "ue")
                                                    .Replace("&uuml;", "ue")
                                                    .Replace("ß", "ss")
                                                    .Replace("&szlig;", "ss")
                                                    .Replace("ph", "f")));
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            // we assume everything is fine then
            return false;
        }


        /// <summary>
        /// The Euro rate. A rate of exactly 1 or a non-positive rate from UKurs is treated as
        /// unset; the Wawi table is queried instead, using the legacy or new schema depending on
        /// the Wawi version. If neither source yields a positive rate, the fixed factor 1.1 is
        /// used, so that a price is never multiplied or divided by zero or a negative value.
        /// </summary>
        private decimal GetEuroKurs(DatabaseConnector unicorn)
        {
            // The rate is read first from UKurs in the Unicorn connection passed in; only the
            // fallback below reads the connector's own Wawi connection.
            decimal kurs = UKurs.GetKurs(unicorn, Waehrung.EURO);
            if (kurs == 1 || kurs <= 0)
            {
                // TVersion picks between two Wawi table layouts: versions below
                // JtlConnector.MinVersion read Table.TWaehrung, others NewTable.TWaehrung; both
                // results are converted to decimal.
                if (TVersion.GetVersion(Wawi, Shop) < JtlConnector.MinVersion)
                    kurs = Convert.ToDecimal(Draderel.Wawi.JTL.Table.TWaehrung.GetKurs(Wawi, Waehrung.EURO));
                else
                    kurs = Convert.ToDecimal(TWaehrung.GetKurs(Wawi, Waehrung.EURO));
            }

            if (kurs <= 0) kurs = 1.1m;
            return kurs;
        }

        /// <summary>
        /// legt den Artikel auf dem Marktplatz an
        /// </summary>
        /// <param name="artikel"> die zu nutzenden Artikeldaten</param>
        /// <param name="onSuccess"> die Funktion die aufgerufen wird wenn alles erfolgreich war </param>
        /// <param name="onError"> die Funktion die aufgerufen wird wenn ein Fehler in der Verarbeitung aufgetreten ist </param>
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Validation errors are collected rather than returned one by one, so a single call
            // can report stock policy, shop assignment, the daily upload limit and ingredient hits
            // together; any collected error stops the method before the token check and before any
            // API call.
            List<ItemError> errors = new List<ItemError>();
            if (_shopSettings.OnlyArticleWithoutStockPolicy && artikel.StockPolicy)
            {
                errors.Add(ItemError.Artikel.Allgemeines.StockPolicyNotAllowed);
            }

            // A ShopInsteadOfTrigger above zero restricts uploads to articles assigned to that
            // Wawi shop id; an article with an empty Shops list fails the check as well, because
            // All is true on an empty sequence.
            if (ShopSettings.ShopInsteadOfTrigger > 0)
            {
                if (artikel.Shops.All(artikelshop => artikelshop.WawiId != ShopSettings.ShopInsteadOfTrigger))
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop);
                }
            }

            // The deleted-objects record for the once-per-day rule is keyed by the article's
            // WawiId with SubWawiArtId -1.
            var uArtikel = new UArtikel { WawiArtId = artikel.WawiId, SubWawiArtId = -1 };
            // When no upload is recorded for the last day, one is inserted at once, before the
            // ingredient checks and the API call, so an upload that later fails still counts as
            // the day's upload.
            if (UDeletedObjects.WasUploadedOnLastDay(Unicorn, Shop, uArtikel))
            {
                errors.Add(ItemError.Sonstiges.Kommunikation.ArtikelMaxUploadOncePerDay);
            }
            else
            {
                UDeletedObjects.InsertManually(Unicorn, Shop, uArtikel);
            }

            try
            {
                // hasError lets the three attribute lists be skipped after the first hit, so the
                // ingredient error is added only once.
                bool hasError = false;
                if (ContainsNotAllowedIngredient(artikel.Name) || ContainsNotAllowedIngredient(artikel.KurzBeschreibung) || ContainsNotAllowedIngredient(artikel.Beschreibung))
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNotAllowedIngredient);
                    hasError = true;
                }

                // Titles and values are tested only when they have content; ArtikelAttribute,
                // ArtikelMerkmale and EigeneFelder are checked in that order and each loop stops
                // at its first hit.
                if (artikel.ArtikelAttribute != null && !hasError)
                {
                    foreach (ArtikelAttribut attribute in artikel.ArtikelAttribute)
                    {
                        if (TextUtils.HasContent(attribute.Titel) && ContainsNotAllowedIngredient(attribute.Titel) ||
                            TextUtils.HasContent(attribute.Wert) && ContainsNotAllowedIngredient(attribute.Wert))
                        {
                            errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNotAllowedIngredient);
                            hasError = true;
                            break;
                        }
                    }
                }

                if (artikel.ArtikelMerkmale != null && !hasError)
                {
                    foreach (ArtikelAttribut attribute in artikel.ArtikelMerkmale)
                    {
                        if (TextUtils.HasContent(attribute.Titel) && ContainsNotAllowedIngredient(attribute.Titel) ||
                            TextUtils.HasContent(attribute.Wert) && ContainsNotAllowedIngredient(attribute.Wert))
                        {
                            errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNotAllowedIngredient);
                            hasError = true;
                            break;
                        }
                    }
                }

                if (artikel.EigeneFelder != null && !hasError)
                {
                    foreach (ArtikelAttribut attribute in artikel.EigeneFelder)
                    {
                        if (TextUtils.HasContent(attribute.Titel) && ContainsNotAllowedIngredient(attribute.Titel) ||
                            TextUtils.HasContent(attribute.Wert) && ContainsNotAllowedIngredient(attribute.Wert))
                        {
                            errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNotAllowedIngredient);
                            hasError = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure inside the checks is only logged; the article then goes on as if no
                // ingredient had matched.
                Log.Warning(ex, Shop);
            }

            if (errors.Count > 0)
            {
                onError.Invoke(errors);
                return;
            }

            // The token is checked only after validation passed, so rejected articles never touch
            // the token or session.
            CheckToken();

            ArtikelSettings artikelSettings = SettingsConnector.LoadSettings(Unicorn, Shop, artikel);
            List<ZahlungsartEinstellung> aktivZahlungsarten = new List<ZahlungsartEinstellung>();
            // For each supported kind except Abholung, a matching shop setting replaces a fresh
            // default; if several settings match, the last one wins. An active PayPal is kept only
            // when Option1 has content.
            foreach (Zahlungsart zahlungsart in SupportedZahlungsarten)
            {
                if (zahlungsart != Zahlungsart.Abholung)
                {
                    ZahlungsartEinstellung ezart = new ZahlungsartEinstellung(zahlungsart);
                    foreach (ZahlungsartEinstellung einstellung in ShopSettings.ZahlungsartEinstellungen)
                    {
                        if (einstellung.Zahlungsart == zahlungsart)
                            ezart = einstellung;
                    }

                    if (ezart.Aktiv)
                    {
                        if (zahlungsart != Zahlungsart.PayPal || TextUtils.HasContent(ezart.Option1))
                        {
                            aktivZahlungsarten.Add(ezart);
                        }
                    }
                }
            }

            // The overview list of kinds is written only when at least two kinds are active; with
            // a single kind only the kind-specific hints below appear.
            string zahlungsarten = string.Empty;
            if (aktivZahlungsarten.Count > 1)
            {
                zahlungsarten += "<u><b>Wir unterstützen folgende Zahlungsarten:</b></u><br><br>";
                zahlungsarten += "<ul>";
                foreach (ZahlungsartEinstellung zahlungsart in aktivZahlungsarten)
                {
                    zahlungsarten += $"<li>{zahlungsart.MarktplatzDescription}</li>";
                }
                zahlungsarten += "</ul><br><br>";
            }

            if (aktivZahlungsarten.Any(za => za.Zahlungsart == Zahlungsart.Überweisung))
            {
                zahlungsarten += "<u><b>Hinweise zur Zahlung per <i>Überweisung (Vorkasse)</i>:</b></u><br><br>";
                // In euro-notice mode the converted amount is printed. Example with rate 1.1:
                // Preise[EURO] of 55 prints 55.00 CHF = 50.00 EUR; Preise[USDOLLAR] of 50 gives
                // euroPreis 55 and prints the same line. FinalPreis is set to the first of the two
                // figures.
                if (_shopSettings.HinweisZahlungInEuro)
                {
                    zahlungsarten += "Die Zahlung ist in <b>EURO</b> auszuführen.<br>";
                    try
                    {
                        // Same reduced-price rule as GetArticleInformationParameter: the reduction
                        // counts only when it is at least 0.01 and more than 0.01 below Preis.
                        // Example: Preis 20.00 with PreisReduziert 19.99 uses the regular prices,
                        // 19.98 uses the reduced ones. If the reduced branch is taken but
                        // PreiseReduziert holds neither currency, no amount is printed and
                        // FinalPreis is left as it was.
                        if (artikel.PreisReduziert >= 0.01m && artikel.PreisReduziert < artikel.Preis - 0.01m)
                        {
                            if (artikel.PreiseReduziert.ContainsKey(Waehrung.EURO))
                            {
                                // The rate, with its 1.1 fallback, is the one the price calculation uses,
                                // so the text and the listed price agree when no rate is configured.
                                decimal kurs = GetEuroKurs(Unicorn);
                                decimal euroPreis = artikel.PreiseReduziert[Waehrung.EURO];
                                decimal usdPreis = euroPreis / kurs;
                                zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                                zahlungsarten += $"Bitte überweisen Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                                artikel.FinalPreis = euroPreis;
                            }
                            else if (artikel.PreiseReduziert.ContainsKey(Waehrung.USDOLLAR))
                            {
                                decimal kurs = GetEuroKurs(Unicorn);
                                decimal euroPreis = artikel.PreiseReduziert[Waehrung.USDOLLAR] * kurs;
                                decimal usdPreis = artikel.PreiseReduziert[Waehrung.USDOLLAR];
                                zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                                zahlungsarten += $"Bitte überweisen Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                                artikel.FinalPreis = euroPreis;
                            }
                        }
                        else if (artikel.Preise.ContainsKey(Waehrung.EURO))
                        {
                            decimal kurs = GetEuroKurs(Unicorn);
                            decimal euroPreis = artikel.Preise[Waehrung.EURO];
                            decimal usdPreis = euroPreis / kurs;
                            zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                            zahlungsarten += $"Bitte überweisen Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                            artikel.FinalPreis = euroPreis;
                        }
                        else if (artikel.Preise.ContainsKey(Waehrung.USDOLLAR))
                        {
                            decimal kurs = GetEuroKurs(Unicorn);
                            decimal euroPreis = artikel.Preise[Waehrung.USDOLLAR] * kurs;
                            decimal usdPreis = artikel.Preise[Waehrung.USDOLLAR];
                            zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                            zahlungsarten += $"Bitte überweisen Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                            artikel.FinalPreis = euroPreis;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                    // The transfer fee note is added only in euro-notice mode; the bank details
                    // line after it is added in either mode.
                    zahlungsarten += "Bei Banküberweisungen nach Deutschland fallen ggf. Gebühren für den Transfer an, die der Käufer trägt.<br>";
                }
                zahlungsarten += "Sie erhalten unsere aktuelle Bankverbindung in der Abschluss-E-Mail von ricardo.ch.<br><br>";
            }

            // Repeats the transfer block's price selection and arithmetic with sending wording;
            // when both kinds are active FinalPreis is assigned the same value a second time.
            if (aktivZahlungsarten.Any(za => za.Zahlungsart == Zahlungsart.PayPal))
            {
                zahlungsarten += "<u><b>Hinweise zur Zahlung per <i>PayPal</i>:</b></u><br><br>";
                if (_shopSettings.HinweisZahlungInEuro)
                {
                    zahlungsarten += "Die Zahlung ist in <b>EURO</b> auszuführen.<br>";
                    try
                    {
                        if (artikel.PreisReduziert >= 0.01m && artikel.PreisReduziert < artikel.Preis - 0.01m)
                        {
                            if (artikel.PreiseReduziert.ContainsKey(Waehrung.EURO))
                            {
                                decimal kurs = GetEuroKurs(Unicorn);
                                decimal euroPreis = artikel.PreiseReduziert[Waehrung.EURO];
                                decimal usdPreis = euroPreis / kurs;
                                zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                                zahlungsarten += $"Bitte senden Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                                artikel.FinalPreis = euroPreis;
                            }
                            else if (artikel.PreiseReduziert.ContainsKey(Waehrung.USDOLLAR))
                            {
                                decimal kurs = GetEuroKurs(Unicorn);
                                decimal euroPreis = artikel.PreiseReduziert[Waehrung.USDOLLAR] * kurs;
                                decimal usdPreis = artikel.PreiseReduziert[Waehrung.USDOLLAR];
                                zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                                zahlungsarten += $"Bitte senden Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                                artikel.FinalPreis = euroPreis;
                            }
                        }
                        else if (artikel.Preise.ContainsKey(Waehrung.EURO))
                        {
                            decimal kurs = GetEuroKurs(Unicorn);
                            decimal euroPreis = artikel.Preise[Waehrung.EURO];
                            decimal usdPreis = euroPreis / kurs;
                            zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                            zahlungsarten += $"Bitte senden Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                            artikel.FinalPreis = euroPreis;
                        }
                        else if (artikel.Preise.ContainsKey(Waehrung.USDOLLAR))
                        {
                            decimal kurs = GetEuroKurs(Unicorn);
                            decimal euroPreis = artikel.Preise[Waehrung.USDOLLAR] * kurs;
                            decimal usdPreis = artikel.Preise[Waehrung.USDOLLAR];
                            zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                            zahlungsarten += $"Bitte senden Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                            artikel.FinalPreis = euroPreis;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                }
                zahlungsarten += "Sie erhalten unsere aktuelle PayPal-Adresse in der Abschluss-E-Mail von ricardo.ch.<br>"; 
            }

            #region InsertArticleParameter
            // Titles are limited to 40 characters and subtitles to 60. When the short description
            // is empty or equals the placeholder from Constants.KurzBeschreibungFolgt, a name
            // longer than 40 that TextUtils.Split returns as exactly three non-empty parts gives
            // title part0+part1 and subtitle part1+part2, so the middle part appears in both;
            // otherwise the subtitle is the stripped short description.
            string artiklename = HtmlUtils.StripHtml(HtmlUtils.ExtractBody(artikel.Name));
            string subArtiklename = string.Empty;
            if (!TextUtils.HasContent(artikel.KurzBeschreibung) || (artikel.KurzBeschreibung.Equals(Constants.KurzBeschreibungFolgt())))
            {
                if (artiklename.Length > 40)
                {
                    List<string> splitName = TextUtils.Split(artiklename, 40, Points.Chardichlisch);
                    if (splitName.Count == 3)
                    {
                        if (TextUtils.HasContent(splitName[0]) && TextUtils.HasContent(splitName[1]) && TextUtils.HasContent(splitName[2]))
                        {
                            artiklename = splitName[0] + splitName[1];
                            subArtiklename = splitName[1] + splitName[2];
                        }
                    }
                }
            }
            if (!TextUtils.HasContent(subArtiklename))
            {
                subArtiklename = HtmlUtils.StripHtml(HtmlUtils.ExtractBody(artikel.KurzBeschreibung));
            }
            artiklename = TextUtils.Cut(artiklename, 40, Points.Chardichlisch);
            subArtiklename = TextUtils.Cut(subArtiklename, 60, Points.Chardichlisch);

            // Price, quantity, deliveries and payment ids come from GetArticleInformationParameter
            // and pictures from GetArticlePictureParameters; the descriptions are attached
            // afterwards because the payment text still depends on the deliveries computed here.
            InsertArticleParameter insertArticleParameter = new InsertArticleParameter
            {
                ArticleInformation = GetArticleInformationParameter(_shopSettings, Unicorn, Shop, artikel, artikelSettings, artikel.PortalId, aktivZahlungsarten),
                BrandingArticleDetails = null,
                Pictures = GetArticlePictureParameters(artikel).ToArray()
            };
            #endregion InsertArticleParameter

            if (insertArticleParameter != null)
            {
                // A delivery with DeliveryId 0 comes from settings whose RicardoDeliveryId
                // converts to 0; if any such delivery exists, VersandGemaessBeschreibung is
                // appended once to the payment text.
                if (TextUtils.HasContent(_shopSettings.VersandGemaessBeschreibung) && insertArticleParameter.ArticleInformation != null && (insertArticleParameter.ArticleInformation.Deliveries != null && insertArticleParameter.ArticleInformation.Deliveries.Length > 0))
                {
                    foreach (ArticleDeliveryParameter delivery in insertArticleParameter.ArticleInformation.Deliveries)
                    {
                        if (delivery.DeliveryId == 0)
                        {
                            zahlungsarten += _shopSettings.VersandGemaessBeschreibung;

                            break;
                        }
                    }
                }

                // The description is the article text, a br element, the global delivery notes
                // and, when present, the Zustand Beschreibung attribute; it is HTML-decoded and
                // then cut to 65000 characters.
                string description = artikel.Beschreibung + "<br>" + _shopSettings.RicardoGlobalDeliveryNotes;
                if (TextUtils.HasContent(artikel.FindAttribute("Zustand Beschreibung"), true))
                    description += "<br>" + artikel.FindAttribute("Zustand Beschreibung");

                description = TextUtils.Cut(WebUtility.HtmlDecode(description), 65000, Points.Drei);

                // The function attributes lieferbedingungen and garantie override the global
                // delivery and warranty notes, which in turn override fixed German fallback texts;
                // the payment text is cut to 5000 characters.
                insertArticleParameter.Descriptions = new[]
                {
                    new ArticleDescriptionParameter
                    {
                        ArticleDescription = description,
                        ArticleSubtitle = TextUtils.Cut(subArtiklename, 60, Points.Drei),
                        ArticleTitle = TextUtils.Cut(artiklename, 40, Points.Drei),
                        DeliveryDescription = ((Dictionary<string, string>)artikel.FunktionsAttribute).Get("lieferbedingungen",
                            TextUtils.HasContent(_shopSettings.RicardoGlobalDeliveryNotes) ? _shopSettings.RicardoGlobalDeliveryNotes : "keine gesonderten Informationen zur Lieferung"),
                        LanguageId = LanguageCode.SwitzerlandDe,
                        PaymentDescription = TextUtils.Cut(zahlungsarten, 5000, Points.Drei),
                        WarrantyDescription = ((Dictionary<string, string>)artikel.FunktionsAttribute).Get("garantie", TextUtils.HasContent(_shopSettings.RicardoGlobalWarrantyNotes) ? _shopSettings.RicardoGlobalWarrantyNotes : "keine Garantie"),
                    }
                };
            }

            string error = string.Empty;
            try
            {
                // A fresh antiforgery key is fetched right before the insert; if fetching fails,
                // GetAntiforgeryToken returns Guid.Empty and the insert is still attempted with
                // it.
                insertArticleParameter.AntiforgeryToken = GetAntiforgeryToken();
                InsertArticleResult newArticleResult = _shopHelper.InsertArticle(insertArticleParameter);

                // A null result is reported as a missing API answer, and the session is neither
                // extended nor saved.
                if (newArticleResult == null)
                {
                    onError.Invoke(ItemError.Sonstiges.Kommunikation.ApiAnswerResponseStateMissing.ToList());

                    return;
                }

                // The session expiry is extended and saved only after a successful insert.
                _shopHelper.UpdateSessionExpiration();
                _shopHelper.Save(Unicorn, Shop);
                // The marketplace article id is handed to onSuccess as the new ShopId.
                onSuccess.Invoke(newArticleResult.ArticleId.ToString());
            }
            catch (FaultException fex)
            {
                // Known codes are reported through HandleKnownErrorCode inside the catch; only an
                // unknown code fills error, which the finally block reports as a single Upload
                // Error.
                int errorCode = HandleFaultException(fex);
                if (!HandleKnownErrorCode(onError, errorCode))
                {
                    error = fex.Message;
                    if (fex.InnerException != null && fex.InnerException.Message.HasContent())
                        error = error + " || InnerException: " + fex.InnerException.Message;
                }
            }
            catch (RichardoHelperJsonException jex)
            {
                // Codes are handled in order. CustomerErrors code 1 marks uploads as suppressed
                // through SetSuppressedByApiDailyLimit and returns at once, but the finally block
                // still runs and reports any text appended for earlier codes in the loop.
                string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";

                foreach (var errorCode in jex.JsonError.ErrorCodes)
                {
                    if (jex.JsonError.ErrorCodesType == "CustomerErrors" && errorCode.Key == 1)
                    {
                        UArtikel.SetSuppressedByApiDailyLimit(Unicorn, Shop, 2);
                        onError.Invoke(ItemError.Sonstiges.Kommunikation.DailyApiLimitProductsReached.ToList());
                        return;
                    }

                    if (!HandleKnownErrorCode(onError, errorCode.Key))
                    {
                        error += $"ErrorCode:{errorCode.Key} {errorCode.Value}{Environment.NewLine}";
                    }
                }

                if (!String.IsNullOrWhiteSpace(error))
                {
                    error = errorCodeType + Environment.NewLine + error;
                }
            }
            catch (Exception ex)
            {
                // A wrapped fault is unwrapped and handled like the direct FaultException path;
                // any other exception reports the inner message when it has content, else its own
                // message.
                if (ex.InnerException is FaultException innerFaultException)
                {
                    int errorCode = HandleFaultException(innerFaultException);
                    if (!HandleKnownErrorCode(onError, errorCode))
                    {
                        error = innerFaultException.Message;
                        if (innerFaultException.InnerException != null && innerFaultException.InnerException.Message.HasContent())
                            error += " || InnerException: " + innerFaultException.InnerException.Message;
                    }
                }
                else
                {
                    error = ex.InnerException != null && ex.InnerException.Message.HasContent() ? ex.InnerException.Message : ex.Message;
                }
            }
            finally
            {
                // error is non-empty only for failures not yet reported, so this adds at most one
                // onError call to any known-code callbacks made above.
                if (!String.IsNullOrEmpty(error))
                {
                    Log.Warning("Exception on AddArtikel: " + error, Shop, insertArticleParameter);
                    onError.Invoke(new ItemError("Upload Error: " + error, false).ToList());
                }
            }
        }

        /// <summary>
        /// Chooses between a stock-only update, a full update and skipping. A record whose stored
        /// Bestand differs from the capped quantity triggers a stock-only update that keeps the
        /// stored price. When stock matches and price hysteria is on, small price moves are
        /// skipped. Every other case, including an article with no stored record, runs a full
        /// SetArtikel.
        /// </summary>
        public override void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Der Artikel kann auch von ricardo geloescht worden sein,
            // deshalb komplettsync damit er ggf. neu erstellt wird
            // Artikel erstmal holen, um zu pruefen ob eh der gleiche Lagerbestand etc. ist, 
            // meist gibt es nur aenderungen am Preis, dann bringt dieser Check eine 3 stellige anzahl API calls / Tag
            UArtikel uartikel = UArtikel.GetFromShopId(Unicorn, Shop, artikel);
            if (uartikel != null)
            {
                // Same quantity rule as GetArticleInformationParameter: Lagerbestand 1500 becomes
                // 999, and zero or negative becomes 1, so a stored 1 matches an article that is
                // out of stock.
                decimal tempMenge = artikel.Lagerbestand < 999 ? artikel.Lagerbestand : 999;
                if (tempMenge <= decimal.Zero)
                {
                    tempMenge = 1;
                }
                //bei Menge von 0 werden die Artikel spaeter beendet und dies macht hier auch wenig sinn

                if (uartikel.Bestand != tempMenge)
                {
                    SetArtikel(artikel, onSuccess, onError, true, true);
                    return;
                }

                // The band check needs a stored FinalPreis of at least 0.01; with hysteria off or
                // no stored price the method falls through to a full update.
                if (_shopSettings.ConsiderPriceHysteria && ((float)uartikel.FinalPreis) >= 0.01)
                {
                    ArtikelSettings artikelSettings = SettingsConnector.LoadSettings(Unicorn, Shop, artikel);

                    List<ZahlungsartEinstellung> aktivZahlungsarten = new List<ZahlungsartEinstellung>();
                    foreach (Zahlungsart zahlungsart in SupportedZahlungsarten)
                    {
                        if (zahlungsart != Zahlungsart.Abholung)
                        {
                            ZahlungsartEinstellung ezart = new ZahlungsartEinstellung(zahlungsart);
                            foreach (ZahlungsartEinstellung einstellung in ShopSettings.ZahlungsartEinstellungen)
                            {
                                if (einstellung.Zahlungsart == zahlungsart)
                                    ezart = einstellung;
                            }

                            if (ezart.Aktiv)
                            {
                                if (zahlungsart != Zahlungsart.PayPal || TextUtils.HasContent(ezart.Option1))
                                {
                                    aktivZahlungsarten.Add(ezart);
                                }
                            }
                        }
                    }

                    // The candidate price is computed exactly as a full update would set
                    // BuyNowPrice, including currency conversion and rounding; a missing result,
                    // or 0.01 or less, forces the full update.
                    decimal maybeNewPrice = GetArticleInformationParameter(_shopSettings, Unicorn, Shop, artikel, artikelSettings, artikel.PortalId, aktivZahlungsarten)?.BuyNowPrice ?? 0m;
                    if (((float)maybeNewPrice) <= 0.01)
                    {
                        SetArtikel(artikel, onSuccess, onError);
                        return; // Abbruch.
                    }

                    float newPriceFloat = ((float)maybeNewPrice);
                    float oldPriceMinusAbsoluteChangeFloat = ((float)uartikel.FinalPreis) - hysteriaAbsolute; // Grenzwert für absolute Änderung nach unten angelegen
                    float oldPricetMinusRelativeChangeFloat = ((float)uartikel.FinalPreis) * (1f - hysteriaPercent / 100f); // Grenzwert für relative Änderung nach unten anlegen
                    // Example with stored price 100: lower limits 99 and 98 give 99, upper limits
                    // 101 and 102 give 101. With stored 20: lower 19 and 19.6 give 19.6, upper 21
                    // and 20.4 give 20.4. The larger lower limit and the smaller upper limit are
                    // taken, so the tighter band always applies.
                    float absoluteDownLimitFloat = oldPriceMinusAbsoluteChangeFloat > oldPricetMinusRelativeChangeFloat ? oldPriceMinusAbsoluteChangeFloat : oldPricetMinusRelativeChangeFloat; // größerer Wert der unteren Grenzen als tatsächliche untere Grenze nutzen

                    float newPricePlusAbsoluteChangeFloat = ((float)uartikel.FinalPreis) + hysteriaAbsolute; // Grenzwert für absolute Änderung nach oben anlegen
                    float newPrichePlusRelativeChangeFloat = ((float)uartikel.FinalPreis) * (1f + hysteriaPercent / 100f); // Grenzwert für relative Änderung nach oben anlegen
                    float absoluteUpperLimitFloat = newPricePlusAbsoluteChangeFloat < newPrichePlusRelativeChangeFloat ? newPricePlusAbsoluteChangeFloat : newPrichePlusRelativeChangeFloat; // kleineren Wert der oberen Grenzen als tatsächliche obere Grenze nutzen

                    // The comparison is done in float; a price outside the band counts as a real
                    // change and goes through a full update.
                    if (newPriceFloat < absoluteDownLimitFloat || newPriceFloat > absoluteUpperLimitFloat)
                    {
                        SetArtikel(artikel, onSuccess, onError); // mach update
                        return;
                    }
                    else
                    {
                        // A skip still reports success with the existing ShopId, so the caller
                        // treats the article as synchronised.
                        Log.Info($"Skip article, because only change was pricing and hysteria was enabled (minLimit: {absoluteDownLimitFloat}, maxLimit: {absoluteUpperLimitFloat}, currentPrice: {newPriceFloat}) for article: {artikel}");
                        onSuccess.Invoke(artikel.ShopId);
                        return; // Abbruch.
                    }
                }
            }

            SetArtikel(artikel, onSuccess, onError);
        }

        /// <summary>
        /// Updates a listed article. allowRetry permits closing and relisting when the update is
        /// refused with code 81 or 83; justStockUpdate keeps the stored FinalPreis as the price.
        /// Unlike AddArtikel, the ingredient checks return on the first hit instead of collecting
        /// errors.
        /// </summary>
        public void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError, bool allowRetry, bool justStockUpdate)
        {
            // An article not assigned to the ShopInsteadOfTrigger shop is rejected before any
            // other work.
            if (ShopSettings.ShopInsteadOfTrigger > 0)
            {
                if (artikel.Shops.All(artikelshop => artikelshop.WawiId != ShopSettings.ShopInsteadOfTrigger))
                {
                    onError.Invoke(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.ToList());
                    return; // Abbruch. nicht aktiv
                }
            }

            try
            {
                if (ContainsNotAllowedIngredient(artikel.Name) || ContainsNotAllowedIngredient(artikel.KurzBeschreibung) || ContainsNotAllowedIngredient(artikel.Beschreibung))
                {
                    onError.Invoke(ItemError.Artikel.Allgemeines.ArticleHasNotAllowedIngredient.ToList());
                    return; // Abbruch. Artikel weist nicht erlaubte Stoffe auf.
                }

                if (artikel.ArtikelAttribute != null)
                {
                    foreach (ArtikelAttribut attribute in artikel.ArtikelAttribute)
                    {
                        if (attribute.Titel.HasContent() && ContainsNotAllowedIngredient(attribute.Titel) ||
                            attribute.Wert.HasContent() && ContainsNotAllowedIngredient(attribute.Wert))
                        {
                            onError.Invoke(ItemError.Artikel.Allgemeines.ArticleHasNotAllowedIngredient.ToList());
                            return; // Abbruch. Artikel weist nicht erlaubte Stoffe auf.
                        }
                    }
                }

                if (artikel.ArtikelMerkmale != null)
                {
                    foreach (ArtikelAttribut attribute in artikel.ArtikelMerkmale)
                    {
                        if (attribute.Titel.HasContent() && ContainsNotAllowedIngredient(attribute.Titel) ||
                            attribute.Wert.HasContent() && ContainsNotAllowedIngredient(attribute.Wert))
                        {
                            onError.Invoke(ItemError.Artikel.Allgemeines.ArticleHasNotAllowedIngredient.ToList());
                            return; // Abbruch. Artikel weist nicht erlaubte Stoffe auf.
                        }
                    }
                }

                if (artikel.EigeneFelder != null)
                {
                    foreach (ArtikelAttribut attribute in artikel.EigeneFelder)
                    {
                        if (attribute.Titel.HasContent() && ContainsNotAllowedIngredient(attribute.Titel) ||
                            attribute.Wert.HasContent() && ContainsNotAllowedIngredient(attribute.Wert))
                        {
                            onError.Invoke(ItemError.Artikel.Allgemeines.ArticleHasNotAllowedIngredient.ToList());
                            return; // Abbruch. Artikel weist nicht erlaubte Stoffe auf.
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure inside the checks is only logged and the update continues.
                Log.Warning(ex, Shop);
            }

            // The token is checked after validation and before the payment text, because the text
            // may query exchange rates and the update follows.
            CheckToken();

            ArtikelSettings artikelSettings = SettingsConnector.LoadSettings(Unicorn, Shop, artikel);

            List<ZahlungsartEinstellung> aktivZahlungsarten = new List<ZahlungsartEinstellung>();
            foreach (Zahlungsart zahlungsart in SupportedZahlungsarten)
            {
                if (zahlungsart != Zahlungsart.Abholung)
                {
                    ZahlungsartEinstellung ezart = new ZahlungsartEinstellung(zahlungsart);
                    foreach (ZahlungsartEinstellung einstellung in ShopSettings.ZahlungsartEinstellungen)
                    {
                        if (einstellung.Zahlungsart == zahlungsart)
                            ezart = einstellung;
                    }

                    if (ezart.Aktiv)
                    {
                        if (zahlungsart != Zahlungsart.PayPal || TextUtils.HasContent(ezart.Option1))
                        {
                            aktivZahlungsarten.Add(ezart);
                        }
                    }
                }
            }

            string zahlungsarten = string.Empty;
            if (aktivZahlungsarten.Count > 1)
            {
                zahlungsarten += "<u><b>Wir unterstützen folgende Zahlungsarten:</b></u><br><br>";
                zahlungsarten += "<ul>";
                foreach (ZahlungsartEinstellung zahlungsart in aktivZahlungsarten)
                {
                    zahlungsarten += $"<li>{zahlungsart.MarktplatzDescription}</li>";
                }
                zahlungsarten += "</ul><br><br>";
            }

            #region set after upload Payment Infos
            // The text differs from AddArtikel's: the transfer heading has no Vorkasse, and the
            // closing lines add that payment is due before shipping.
            if (aktivZahlungsarten.Any(za => za.Zahlungsart == Zahlungsart.Überweisung))
            {
                zahlungsarten += "<u><b>Hinweise zur Zahlung per <i>Überweisung</i>:</b></u><br><br>";
                if (_shopSettings.HinweisZahlungInEuro)
                {
                    zahlungsarten += "Die Zahlung ist in <b>EURO</b> auszuführen.<br>";
                    try
                    {
                        if (artikel.PreisReduziert >= 0.01m && artikel.PreisReduziert < artikel.Preis - 0.01m)
                        {
                            if (artikel.PreiseReduziert.ContainsKey(Waehrung.EURO))
                            {
                                decimal kurs = GetEuroKurs(Unicorn);
                                decimal euroPreis = artikel.PreiseReduziert[Waehrung.EURO];
                                decimal usdPreis = euroPreis / kurs;
                                zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                                zahlungsarten += $"Bitte überweisen Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                                artikel.FinalPreis = euroPreis;
                            }
                            else if (artikel.PreiseReduziert.ContainsKey(Waehrung.USDOLLAR))
                            {
                                decimal kurs = GetEuroKurs(Unicorn);
                                decimal euroPreis = artikel.PreiseReduziert[Waehrung.USDOLLAR] * kurs;
                                decimal usdPreis = artikel.PreiseReduziert[Waehrung.USDOLLAR];
                                zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                                zahlungsarten += $"Bitte überweisen Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                                artikel.FinalPreis = euroPreis;
                            }
                        }
                        else if (artikel.Preise.ContainsKey(Waehrung.EURO))
                        {
                            decimal kurs = GetEuroKurs(Unicorn);
                            decimal euroPreis = artikel.Preise[Waehrung.EURO];
                            decimal usdPreis = euroPreis / kurs;
                            zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                            zahlungsarten += $"Bitte überweisen Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                            artikel.FinalPreis = euroPreis;
                        }
                        else if (artikel.Preise.ContainsKey(Waehrung.USDOLLAR))
                        {
                            decimal kurs = GetEuroKurs(Unicorn);
                            decimal euroPreis = artikel.Preise[Waehrung.USDOLLAR] * kurs;
                            decimal usdPreis = artikel.Preise[Waehrung.USDOLLAR];
                            zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                            zahlungsarten += $"Bitte überweisen Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                            artikel.FinalPreis = euroPreis;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                    zahlungsarten += "Bei Banküberweisungen nach Deutschland fallen ggf. Gebühren für den Transfer an, die der Käufer trägt.<br>";
                }
                zahlungsarten += "Sie erhalten unsere aktuelle Bankverbindung in der Abschluss-E-Mail von ricardo.ch.<br>Die Überweisung ist im Voraus (d.h. vor Versand der Ware) zu tätigen.<br><br>";
            }

            if (aktivZahlungsarten.Any(za => za.Zahlungsart == Zahlungsart.PayPal))
            {
                zahlungsarten += "<u><b>Hinweise zur Zahlung per <i>PayPal</i>:</b></u><br><br>";
                if (_shopSettings.HinweisZahlungInEuro)
                {
                    zahlungsarten += "Die Zahlung ist in <b>EURO</b> auszuführen.<br>";
                    try
                    {
                        if (artikel.PreisReduziert >= 0.01m && artikel.PreisReduziert < artikel.Preis - 0.01m)
                        {
                            if (artikel.PreiseReduziert.ContainsKey(Waehrung.EURO))
                            {
                                decimal kurs = GetEuroKurs(Unicorn);
                                decimal euroPreis = artikel.PreiseReduziert[Waehrung.EURO];
                                decimal usdPreis = euroPreis / kurs;
                                zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                                zahlungsarten += $"Bitte senden Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                                artikel.FinalPreis = euroPreis;
                            }
                            else if (artikel.PreiseReduziert.ContainsKey(Waehrung.USDOLLAR))
                            {
                                decimal kurs = GetEuroKurs(Unicorn);
                                decimal euroPreis = artikel.PreiseReduziert[Waehrung.USDOLLAR] * kurs;
                                decimal usdPreis = artikel.PreiseReduziert[Waehrung.USDOLLAR];
                                zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                                zahlungsarten += $"Bitte senden Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                                artikel.FinalPreis = euroPreis;
                            }
                        }
                        else if (artikel.Preise.ContainsKey(Waehrung.EURO))
                        {
                            decimal kurs = GetEuroKurs(Unicorn);
                            decimal euroPreis = artikel.Preise[Waehrung.EURO];
                            decimal usdPreis = euroPreis / kurs;
                            zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                            zahlungsarten += $"Bitte senden Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                            artikel.FinalPreis = euroPreis;
                        }
                        else if (artikel.Preise.ContainsKey(Waehrung.USDOLLAR))
                        {
                            decimal kurs = GetEuroKurs(Unicorn);
                            decimal euroPreis = artikel.Preise[Waehrung.USDOLLAR] * kurs;
                            decimal usdPreis = artikel.Preise[Waehrung.USDOLLAR];
                            zahlungsarten += $"Der Umrechnungskurs beträgt: {kurs:0.0000}, d.h. {euroPreis:0.00} CHF = {usdPreis:0.00} EUR.<br>";
                            zahlungsarten += $"Bitte senden Sie {usdPreis:0.00} EUR pro Artikel zzgl. evtl. anfallender Versandkosten.<br>";
                            artikel.FinalPreis = euroPreis;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                }
                zahlungsarten += "Sie erhalten unsere aktuelle PayPal-Adresse in der Abschluss-E-Mail von ricardo.ch.<br>Die Bezahlung ist im Voraus (d.h. vor Versand der Ware) zu tätigen.<br><br>";
            }
            #endregion


            // For a stock-only update FinalPreis is reset from the stored record after the payment
            // text assigned it, so GetArticleInformationParameter keeps the listed price; without
            // a stored record the value from the payment text remains.
            if (justStockUpdate)
            {
                var uartikel = UArtikel.GetFromShopId(Unicorn, Shop, artikel);
                if (uartikel != null)
                {
                    artikel.FinalPreis = uartikel.FinalPreis;
                }
            }

            #region forUpdateOnly
            // Title and subtitle follow the same split and cut rules as in AddArtikel, so an
            // update sends the same texts an upload would.
            string artiklename = HtmlUtils.StripHtml(HtmlUtils.ExtractBody(artikel.Name));
            string subArtiklename = string.Empty;
            if (!TextUtils.HasContent(artikel.KurzBeschreibung) || (artikel.KurzBeschreibung.Equals(Constants.KurzBeschreibungFolgt())))
            {
                if (artiklename.Length > 40)
                {
                    List<string> splitName = TextUtils.Split(artiklename, 40, Points.Chardichlisch);
                    if (splitName.Count == 3)
                    {
                        if (TextUtils.HasContent(splitName[0]) && TextUtils.HasContent(splitName[1]) && TextUtils.HasContent(splitName[2]))
                        {
                            artiklename = splitName[0] + splitName[1];
                            subArtiklename = splitName[1] + splitName[2];
                        }
                    }
                }
            }
            if (!TextUtils.HasContent(subArtiklename))
            {
                subArtiklename = HtmlUtils.StripHtml(HtmlUtils.ExtractBody(artikel.KurzBeschreibung));
            }
            artiklename = TextUtils.Cut(artiklename, 40, Points.Chardichlisch);
            subArtiklename = TextUtils.Cut(subArtiklename, 60, Points.Chardichlisch);

            // ArticleId is parsed from ShopId and falls back to 0 when ShopId is not a number; the
            // update parameter carries no pictures.
            UpdateArticleParameter updateArticleParameter = new UpdateArticleParameter
            {
                ArticleId = TextUtils.CatchParseErrors(artikel.ShopId, int.Parse, 0),
                ArticleInformation = GetArticleInformationParameter(_shopSettings, Unicorn, Shop, artikel, artikelSettings, artikel.PortalId, aktivZahlungsarten, justStockUpdate),
                BrandingArticleDetails = null,
            };
            #endregion UpdateArticleParameter

            if (updateArticleParameter != null)
            {
                if (TextUtils.HasContent(_shopSettings.VersandGemaessBeschreibung) && updateArticleParameter.ArticleInformation != null && (updateArticleParameter.ArticleInformation.Deliveries != null && updateArticleParameter.ArticleInformation.Deliveries.Length > 0))
                {
                    foreach (ArticleDeliveryParameter delivery in updateArticleParameter.ArticleInformation.Deliveries)
                    {
                        if (delivery.DeliveryId == 0)
                        {
                            zahlungsarten += _shopSettings.VersandGemaessBeschreibung;

                            break;
                        }
                    }
                }

                string description = artikel.Beschreibung + "<br>" + _shopSettings.RicardoGlobalDeliveryNotes;
                if (TextUtils.HasContent(artikel.FindAttribute("Zustand Beschreibung"), true))
                    description += "<br>" + artikel.FindAttribute("Zustand Beschreibung");

                description = TextUtils.Cut(WebUtility.HtmlDecode(description), 65000, Points.Drei);

                updateArticleParameter.Descriptions = new[]
                {
                    new ArticleDescriptionParameter
                    {
                        ArticleDescription =  description,
                        ArticleSubtitle = TextUtils.Cut(subArtiklename, 60, Points.Drei),
                        ArticleTitle = TextUtils.Cut(artiklename, 40, Points.Drei),
                        DeliveryDescription = ((Dictionary<string, string>)artikel.FunktionsAttribute).Get("lieferbedingungen",
                            TextUtils.HasContent(_shopSettings.RicardoGlobalDeliveryNotes) ? _shopSettings.RicardoGlobalDeliveryNotes : "keine gesonderten Informationen zur Lieferung"),
                        LanguageId = LanguageCode.SwitzerlandDe,
                        PaymentDescription = TextUtils.Cut(zahlungsarten, 5000, Points.Drei),
                        WarrantyDescription = ((Dictionary<string, string>)artikel.FunktionsAttribute).Get("garantie", TextUtils.HasContent(_shopSettings.RicardoGlobalWarrantyNotes) ? _shopSettings.RicardoGlobalWarrantyNotes : "keine Garantie")
                    }
                };
            }

            try
            {
                // As in AddArtikel, a Guid.Empty key from a failed fetch is still sent.
                updateArticleParameter.AntiforgeryToken = GetAntiforgeryToken();
                UpdateArticleResult updateArticleResult = _shopHelper.UpdateArticle(updateArticleParameter);

                if (updateArticleResult == null)
                {
                    onError.Invoke(ItemError.Sonstiges.Kommunikation.ApiAnswerResponseStateMissing.ToList());

                    return;
                }
                _shopHelper.UpdateSessionExpiration();
                _shopHelper.Save(Unicorn, Shop);
                // onSuccess gets null because the article keeps its id.
                onSuccess.Invoke(null);
            }
            // A JSON answer refusing a higher quantity (81) or price (83) takes this path too, so
            // it is relisted as a fault with these codes is.
            catch (Exception updateException) when (updateException is FaultException
                || updateException is RichardoHelperJsonException jex && jex.JsonError.ErrorCodesType == "ArticleErrors" && jex.JsonError.ErrorCodes.Any(e => e.Key == 81 || e.Key == 83))
            {
                // fex is null on the JSON path, but that path only carries 81 or 83, so the
                // default branch that reads fex.Message is reached only with a real
                // FaultException.
                FaultException fex = updateException as FaultException;
                int errorCode = fex != null ? HandleFaultException(fex) : ((RichardoHelperJsonException)updateException).JsonError.ErrorCodes.First(e => e.Key == 81 || e.Key == 83).Key;
                string errorMessage = errorCode.ToString();

                bool needesRelist = false;
                // 81 and 83 are the two refusals that lead to relisting; any other code is
                // reported here, through HandleKnownErrorCode when known, and the method returns.
                switch (errorCode)
                {
                    case 81:
                        errorMessage = "QuantityCantIncrease";
                        needesRelist = true;
                        break;

                    case 83:
                        errorMessage = "PriceCantIncrease";
                        needesRelist = true;
                        break;
                    default:
                        if (!HandleKnownErrorCode(onError, errorCode))
                        {
                            onError.Invoke(new ItemError("SetArtikel Error: " + fex.Message + (fex.InnerException != null && fex.InnerException.Message.HasContent() ? " || InnerException: " + fex.InnerException.Message : string.Empty), false).ToList());
                        }
                        return;
                }

                if (needesRelist && allowRetry)
                {
                    // With relisting disabled in the settings the refusal is reported as a generic
                    // unknown error and the listing stays as it was.
                    if (!_shopSettings.AllowRelistOnFailure)
                    {
                        onError.Invoke(new ItemError("unknown", false).ToList());
                        return;
                    }

                    // ERROR 81 QuantityCantIncrease
                    // ERROR 83 PriceCantIncrease

                    bool succ = false;
                    // newId and succ are captured by the callbacks below; DeleteArtikel invokes
                    // its callbacks before it returns, so both values are already set when they
                    // are read after the call.
                    string newId = artikel.ShopId;
                    // Closes the listing, waits 10 s and asks GetArtikel whether it is gone; if it
                    // is still found, waits another 60 s and asks once more. Only when the lookup
                    // returns null is the article added again: its new id replaces ShopId and
                    // UArtikel.Success clears stored errors. If the add fails, ShopId is cleared
                    // and the UArtikel record is deleted.
                    DeleteArtikel(artikel, delSuccess =>
                                           {
                                               Thread.Sleep(10000);
                                               if (GetArtikel(artikel, false) == null)
                                               {
                                                   AddArtikel(artikel, addSucess =>
                                                                       {
                                                                           newId = addSucess;
                                                                           artikel.ShopId = addSucess;
                                                                           //release any previous stored errors
                                                                           UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Add);
                                                                           succ = true;
                                                                       },
                                                                 error =>
                                                                 {
                                                                     artikel.ShopId = null;
                                                                     UArtikel.Delete(Unicorn, Shop, artikel);
                                                                 }
                                                          );
                                                   return;
                                               }

                                               Thread.Sleep(60000);
                                               if (GetArtikel(artikel, false) == null)
                                               {
                                                   AddArtikel(artikel, addSucess =>
                                                                       {
                                                                           newId = addSucess;
                                                                           artikel.ShopId = addSucess;
                                                                           //release any previous stored errors
                                                                           UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Add);
                                                                           succ = true;
                                                                       },
                                                                 error =>
                                                                 {
                                                                     artikel.ShopId = null;
                                                                     UArtikel.Delete(Unicorn, Shop, artikel);
                                                                 }
                                                          );
                                                   return;
                                               }

                                               // The listing was still found after both waits, so
                                               // relisting is abandoned and the caller gets the
                                               // generic unknown error below.
                                               Log.Warning($"Cant delete article on ricardo, reason for deleting was errorcode: {errorCode}", Shop);
                                               succ = false;
                                           },
                                     error =>
                                     {
                                         // A close that fails with ArticleNotFound is treated like
                                         // a successful close and goes through the same wait,
                                         // check and add sequence; any other close error is only
                                         // logged.
                                         if (error.Any(er => er == ItemError.Artikel.Allgemeines.ArticleNotFound))
                                         {
                                             Thread.Sleep(10000);
                                             if (GetArtikel(artikel, false) == null)
                                             {
                                                 AddArtikel(artikel, addSucess =>
                                                                     {
                                                                         newId = addSucess;
                                                                         artikel.ShopId = addSucess;
                                                                         //release any previous stored errors
                                                                         UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Add);
                                                                         succ = true;
                                                                     },
                                                               error2 =>
                                                               {
                                                                   artikel.ShopId = null;
                                                                   UArtikel.Delete(Unicorn, Shop, artikel);
                                                               }
                                                        );
                                                 return;
                                             }

                                             Thread.Sleep(60000);
                                             if (GetArtikel(artikel, false) == null)
                                             {
                                                 AddArtikel(artikel, addSucess =>
                                                                     {
                                                                         newId = addSucess;
                                                                         artikel.ShopId = addSucess;
                                                                         //release any previous stored errors
                                                                         UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Add);
                                                                         succ = true;
                                                                     },
                                                               error2 =>
                                                               {
                                                                   artikel.ShopId = null;
                                                                   UArtikel.Delete(Unicorn, Shop, artikel);
                                                               }
                                                        );
                                                 return;
                                             }

                                             Log.Warning($"Cant delete article on ricardo, reason for deleting was errorcode: {errorCode}", Shop);
                                             succ = false;
                                         }
                                         else
                                         {
                                             // The error list is logged through its ToString, and
                                             // a failure of the logging itself is swallowed.
                                             try
                                             {
                                                 Log.Warning(error.ToString(), Shop);
                                             }
                                             catch
                                             {
                                                 // ignore
                                             }
                                         }
                                     }
                                );

                    // On success the record is stored under the new id with ActionValue.Add and a
                    // fresh hash, and the caller's onSuccess runs with null.
                    if (succ)
                    {
                        artikel.ShopId = newId;
                        UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Add);
                        onSuccess.Invoke(null);
                        UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Add);
                        return;
                    }

                    // Any relist that did not end in a successful add ends here, whether the close
                    // or the add failed or the listing stayed visible.
                    onError.Invoke(new ItemError("unknown", false).ToList());
                    return;
                }

                // Reached only for 81 or 83 with allowRetry false, since every other case has
                // returned above; the message is then QuantityCantIncrease or PriceCantIncrease.
                if (!allowRetry || !needesRelist)
                {
                    onError.Invoke(new ItemError(errorMessage, false).ToList());
                }
            }
            catch (RichardoHelperJsonException jex)
            {
                // Unknown codes are collected into one list and reported together, while known
                // codes are reported one by one through HandleKnownErrorCode.
                string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";
                List<ItemError> errorCodes = new List<ItemError>();

                bool needsRelist = false;

                foreach (var errorCode in jex.JsonError.ErrorCodes)
                {
                    if (jex.JsonError.ErrorCodesType == "CustomerErrors" && errorCode.Key == 1)
                    {
                        UArtikel.SetSuppressedByApiDailyLimit(Unicorn, Shop, 2);
                        onError.Invoke(ItemError.Sonstiges.Kommunikation.DailyApiLimitProductsReached.ToList());
                        return;
                    }
                    else if (jex.JsonError.ErrorCodesType == "ArticleErrors")
                    {
                        // 81 and 83 are taken by the catch above, which relists; needsRelist
                        // is not read here.
                        if (errorCode.Key == 81 || errorCode.Key == 83)
                        {
                            needsRelist = true;
                        }
                    }

                    if (!HandleKnownErrorCode(onError, errorCode.Key))
                    {
                        errorCodes.Add(new ItemError($"{errorCodeType} errorCode {errorCode.Key} {errorCode.Value}", true));
                    }
                }

                if (errorCodes.Count > 0)
                {
                    onError.Invoke(errorCodes);
                }
            }
            catch (Exception ex)
            {
                // A wrapped fault still goes through HandleFaultException so token renewal and ban
                // handling take effect; the ItemError is built from the outer exception in both
                // branches.
                if (ex.InnerException is FaultException innerFaultException)
                {
                    int errorCode = HandleFaultException(innerFaultException);
                    if (!HandleKnownErrorCode(onError, errorCode))
                    {
                        Log.Warning("Exception on SetArtikel: " + innerFaultException.Message + (innerFaultException.InnerException != null && innerFaultException.InnerException.Message.HasContent() ? " || InnerException: " + innerFaultException.InnerException.Message : string.Empty), Shop, updateArticleParameter);
                        onError.Invoke(new ItemError(ex, false).ToList());
                    }
                }
                else
                {
                    string error = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                    Log.Warning("Exception on SetArtikel: " + error, Shop, updateArticleParameter);
                    onError.Invoke(new ItemError(ex, false).ToList());
                }
            }
        }

        /// <summary>
        /// The interface entry point: a full update with relisting allowed and the price recomputed
        /// from the article.
        /// </summary>
        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            SetArtikel(artikel, onSuccess, onError, true, false);
        }

        /// <summary>
        /// Builds everything about a listing except texts and pictures. Price priority: the stored
        /// FinalPreis for a stock-only update, then the reduced price, then the regular price; each
        /// of the last two tries the EURO price, then the USDOLLAR price times GetEuroKurs, then
        /// the base price converted from the Wawi default currency.
        /// </summary>
        private ArticleInformationParameter GetArticleInformationParameter(RicardoShopSettings ricardoSettings, DatabaseConnector unicorn,
            UShop shop, Artikel artikel, ArtikelSettings artikelSettings, string portalkatId, List<ZahlungsartEinstellung> aktivZahlungsarten, bool justStockUpdate = false)
        {
            decimal preis;

            byte availabilityId = 0;
            try
            {
                // Delivery days map to availability ids: 0 to 1 give 0, 2 to 5 give 1, 6 to 10
                // give 2, 11 to 15 give 3, 16 to 30 give 4, and anything else, negatives included,
                // gives 5.
                switch (artikel.Lieferzeit)
                {
                    case 0:
                    case 1:
                        availabilityId = 0;
                        break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        availabilityId = 1;
                        break;
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                        availabilityId = 2;
                        break;
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                        availabilityId = 3;
                        break;
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 28:
                    case 29:
                    case 30:
                        availabilityId = 4;
                        break;
                    default:
                        availabilityId = 5;
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            byte condition = 1;


            // neu maps to 0; reconditioned, the refurbished kinds, überholt,
            // non_functional_with_protective_Seal and defekt map to 3; Used to 4; slightly_used to
            // 5; other and any unlisted value to 1.
            switch (artikel.Condition)
            {
                case Draderel.Common.Enums.Condition.neu:
                    condition = 0;
                    break;
                case Draderel.Common.Enums.Condition.reconditioned:
                case Draderel.Common.Enums.Condition.refurbished_professionally:
                case Draderel.Common.Enums.Condition.refurbished_manufacturer:
                case Draderel.Common.Enums.Condition.überholt:
                case Draderel.Common.Enums.Condition.non_functional_with_protective_Seal:
                case Draderel.Common.Enums.Condition.defekt:
                    condition = 3;
                    break;
                case Draderel.Common.Enums.Condition.Used:
                    condition = 4;
                    break;
                case Draderel.Common.Enums.Condition.slightly_used:
                    condition = 5;
                    break;
                case Draderel.Common.Enums.Condition.other:
                default:
                    condition = 1;
                    break;
            }

            // FinalPreis above 0.01 is used only for stock-only updates, where SetArtikel has set
            // it from the stored record.
            if (justStockUpdate && artikel.FinalPreis > 0.01m)
            {
                preis = artikel.FinalPreis;
            }
            else if (artikel.PreisReduziert >= 0.01m && artikel.PreisReduziert < artikel.Preis - 0.01m)
            {
                // Starts from the base reduced price and replaces it with a currency-specific one
                // when present; the EURO entry is used unconverted.
                preis = artikel.PreisReduziert;

                if (artikel.PreiseReduziert.ContainsKey(Waehrung.EURO))
                {
                    preis = artikel.PreiseReduziert[Waehrung.EURO];
                }
                else if (artikel.PreiseReduziert.ContainsKey(Waehrung.USDOLLAR))
                {
                    decimal usdToEurExchangeRate = GetEuroKurs(unicorn);
                    preis = artikel.PreiseReduziert[Waehrung.USDOLLAR];
                    preis *= Convert.ToDecimal(usdToEurExchangeRate);
                }
                else // Default Waehrung
                {
                    // The default currency is USDOLLAR unless the Wawi default currency can be
                    // read and mapped from its EAMapping; a lookup failure is logged and USDOLLAR
                    // kept.
                    Waehrung defaultWaehrung = Waehrung.USDOLLAR;
                    try
                    {
                        DatabaseConnector.DoWith(wawi =>
                                                 {
                                                     if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
                                                     {
                                                         Draderel.Wawi.JTL.Table.TWaehrung currency = Draderel.Wawi.JTL.Table.TWaehrung.GetDefault(wawi);
                                                         if (currency != null)
                                                             defaultWaehrung = WaehrungsUtil.MapFromIso(currency.EAMapping);
                                                     }
                                                     else
                                                     {
                                                         Draderel.Wawi.JTL.NewTable.TWaehrung currency = Draderel.Wawi.JTL.NewTable.TWaehrung.GetDefault(wawi);
                                                         if (currency != null)
                                                             defaultWaehrung = WaehrungsUtil.MapFromIso(currency.EAMapping);
                                                     }
                                                 }, ShopSettings.JtlAccess);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }

                    // A EURO default leaves the price unchanged. A default that is neither EURO
                    // nor USDOLLAR is first passed through ConvertToEuro; then every non-EURO
                    // default goes through Converter.Convert with EURO as target and USDOLLAR as
                    // source.
                    if (defaultWaehrung != Waehrung.EURO)
                    {
                        if (defaultWaehrung != Waehrung.USDOLLAR)
                        {
                            DatabaseConnector.DoWith(wawi => { preis = Addon.Currency.Converter.ConvertToEuro(unicorn, preis, defaultWaehrung, wawi, shop); }, ShopSettings.JtlAccess);
                        }

                        preis = Addon.Currency.Converter.Convert(unicorn, preis, Waehrung.EURO, Wawi, shop, quelle: Waehrung.USDOLLAR);
                    }
                }
            }
            else
            {
                // The same three-step lookup, applied to the regular prices.
                preis = artikel.Preis;
                if (artikel.Preise.ContainsKey(Waehrung.EURO))
                {
                    preis = artikel.Preise[Waehrung.EURO];
                }
                else if (artikel.Preise.ContainsKey(Waehrung.USDOLLAR))
                {
                    decimal usdToEurExchangeRate = GetEuroKurs(unicorn);
                    preis = artikel.Preise[Waehrung.USDOLLAR];
                    preis *= Convert.ToDecimal(usdToEurExchangeRate);
                }
                else // Default Waehrung
                {
                    Waehrung defaultWaehrung = Waehrung.USDOLLAR;
                    try
                    {
                        DatabaseConnector.DoWith(wawi =>
                                                 {
                                                     if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
                                                     {
                                                         Draderel.Wawi.JTL.Table.TWaehrung currency = Draderel.Wawi.JTL.Table.TWaehrung.GetDefault(wawi);
                                                         if (currency != null)
                                                             defaultWaehrung = WaehrungsUtil.MapFromIso(currency.EAMapping);
                                                     }
                                                     else
                                                     {
                                                         Draderel.Wawi.JTL.NewTable.TWaehrung currency = Draderel.Wawi.JTL.NewTable.TWaehrung.GetDefault(wawi);
                                                         if (currency != null)
                                                             defaultWaehrung = WaehrungsUtil.MapFromIso(currency.EAMapping);
                                                     }
                                                 }, ShopSettings.JtlAccess);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }

                    if (defaultWaehrung != Waehrung.EURO)
                    {
                        if (defaultWaehrung != Waehrung.USDOLLAR)
                        {
                            DatabaseConnector.DoWith(wawi => { preis = Addon.Currency.Converter.ConvertToEuro(unicorn, preis, defaultWaehrung, wawi, shop); }, ShopSettings.JtlAccess);
                        }

                        preis = Addon.Currency.Converter.Convert(unicorn, preis, Waehrung.EURO, Wawi, shop, quelle: Waehrung.USDOLLAR);
                    }
                }
            }

            // Rounds to two decimals with midpoints away from zero, for example 12.345 to 12.35,
            // and then applies MathUtils.Rappenrundung to the result.
            preis = MathUtils.Rappenrundung(Math.Round(Convert.ToDecimal(preis), 2, MidpointRounding.AwayFromZero));

            // Quantity is capped at 999 and raised to 1 when zero or negative; SetArtikelQuick
            // compares the stored stock with this same value, so both rules have to change
            // together.
            decimal tempMenge = artikel.Lagerbestand < 999 ? artikel.Lagerbestand : 999;
            if (tempMenge <= decimal.Zero)
            {
                tempMenge = 1;
            }

            // ArticleDuration is clamped to the range 1440 to 14400 and Increment is fixed at 1.
            // Deliveries are computed from the rounded final price, so free-shipping thresholds
            // see the listed amount. CategoryId falls back to 70002 when portalkatId does not
            // parse, StartDate is sent only when ErscheinungsDatum lies more than 31 minutes
            // ahead, and WarrantyId is 0 when a garantie attribute or global warranty notes exist,
            // else 1.
            ArticleInformationParameter articleInfo =
                new ArticleInformationParameter
                {
                    ArticleConditionId = condition,
                    ArticleDuration = (ricardoSettings.ArticleDuration < 1440
                            ? 1440
                            : ((int)ricardoSettings.ArticleDuration > 14400 ? 14400 : (int)ricardoSettings.ArticleDuration)),
                    AvailabilityId = availabilityId,
                    BuyNowPrice = preis,
                    Increment = Convert.ToDecimal(1.0),
                    Deliveries = GetArticleDeliveryParameters(Convert.ToDouble(preis), unicorn, shop, artikel, artikelSettings, ShopSettings, MarketplaceSettings).ToArray(),
                    InitialQuantity = (short)tempMenge,
                    InternalReferences = new List<ArticleInternalReferenceParameter>
                    {
                        new ArticleInternalReferenceParameter
                        {
                            // This SellerSpecific reference holds the WawiId; GetArtikel filters
                            // open articles by it, and CreateBestellungsList parses it back into
                            // ArtikelNummer and WawiId.
                            InternalReferenceTypeId = InternalReferenceType.SellerSpecific,
                            InternalReferenceValue = artikel.WawiId.ToString()
                        }
                    }.ToArray(),
                    IsCustomerTemplate = false,
                    IsRelistSoldOut = true,
                    MainPictureId = 1,
                    CategoryId = TextUtils.CatchParseErrors(portalkatId, int.Parse, 70002),
                    StartDate = artikel.ErscheinungsDatum > DateTime.Now.AddMinutes(31) ? artikel.ErscheinungsDatum : null,
                    WarrantyId = ((Dictionary<string, string>)artikel.FunktionsAttribute).ContainsKey("garantie") ? (byte)0 : TextUtils.HasContent(ricardoSettings.RicardoGlobalWarrantyNotes) ? (byte)0 : (byte)1,
                };

            List<byte> paymentConditionIds = new List<byte>();
            List<int> paymentMethodIds = new List<int>();

            // With more than one active kind: if none is Kreditkarte or SalariumPayment, only
            // AgainstUPU and Email are sent; with exactly two including such a kind, each kind is
            // mapped on its own; with three or more including one, the fixed set IBAN,
            // BankMessage, UPU and Email is sent.
            if (aktivZahlungsarten.Count > 1)
            {
                bool hasPayPalOrSaleriumPaymentEnabled = false;
                foreach (ZahlungsartEinstellung zahlungsart in aktivZahlungsarten)
                {
                    var zart = zahlungsart.Zahlungsart;
                    if (zart == Zahlungsart.Kreditkarte || zart == Zahlungsart.SalariumPayment)
                    {
                        hasPayPalOrSaleriumPaymentEnabled = true;
                    }
                }

                if (!hasPayPalOrSaleriumPaymentEnabled)
                {
                    if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstUPU))
                        paymentConditionIds.Add((byte)PaymentCondition.AgainstUPU);

                    if (!paymentMethodIds.Contains((int)PaymentMethod.Email))
                        paymentMethodIds.Add((int)PaymentMethod.Email);
                }
                else if (aktivZahlungsarten.Count == 2)
                {
                    // Example: [Überweisung, SalariumPayment] gives conditions [AgainstIBAN] and
                    // methods [DirectTransferToMerchant, BankMessage]; the Contains checks keep
                    // each id once.
                    foreach (ZahlungsartEinstellung zahlungsart in aktivZahlungsarten)
                    {
                        var zart = zahlungsart.Zahlungsart;
                        switch (zart)
                        {
                            case Zahlungsart.Überweisung:
                                if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstIBAN))
                                    paymentConditionIds.Add((byte)PaymentCondition.AgainstIBAN);

                                if (!paymentMethodIds.Contains((int)PaymentMethod.DirectTransferToMerchant))
                                    paymentMethodIds.Add((int)PaymentMethod.DirectTransferToMerchant);
                                break;
                            case Zahlungsart.MoneyOrder:
                                if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstUPU))
                                    paymentConditionIds.Add((byte)PaymentCondition.AgainstUPU);

                                if (!paymentMethodIds.Contains((int)PaymentMethod.Email))
                                    paymentMethodIds.Add((int)PaymentMethod.Email);
                                break;
                            case Zahlungsart.PayPal:
                                if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstUPU))
                                    paymentConditionIds.Add((byte)PaymentCondition.AgainstUPU);

                                if (!paymentMethodIds.Contains((int)PaymentMethod.Email))
                                    paymentMethodIds.Add((int)PaymentMethod.Email);
                                break;
                            case Zahlungsart.PayPalPlus:
                                if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstPayPal))
                                    paymentConditionIds.Add((byte)PaymentCondition.AgainstPayPal);

                                if (!paymentMethodIds.Contains((int)PaymentMethod.IntegratedPayPal))
                                    paymentMethodIds.Add((int)PaymentMethod.IntegratedPayPal);
                                break;
                            case Zahlungsart.Kreditkarte:
                            case Zahlungsart.SalariumPayment:
                                if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstIBAN))
                                    paymentConditionIds.Add((byte)PaymentCondition.AgainstIBAN);

                                if (!paymentMethodIds.Contains((int)PaymentMethod.BankMessage))
                                    paymentMethodIds.Add((int)PaymentMethod.BankMessage);
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstIBAN))
                        paymentConditionIds.Add((byte)PaymentCondition.AgainstIBAN);

                    if (!paymentMethodIds.Contains((int)PaymentMethod.BankMessage))
                        paymentMethodIds.Add((int)PaymentMethod.BankMessage);

                    if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstUPU))
                        paymentConditionIds.Add((byte)PaymentCondition.AgainstUPU);

                    if (!paymentMethodIds.Contains((int)PaymentMethod.Email))
                        paymentMethodIds.Add((int)PaymentMethod.Email);
                }

            }
            else
            {
                // With zero or one active kind the per-kind mapping applies directly; an empty
                // list falls through to the defaults below.
                foreach (ZahlungsartEinstellung zahlungsart in aktivZahlungsarten)
                {
                    var zart = zahlungsart.Zahlungsart;
                    switch (zart)
                    {
                        case Zahlungsart.Überweisung:
                            if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstIBAN))
                                paymentConditionIds.Add((byte)PaymentCondition.AgainstIBAN);

                            if (!paymentMethodIds.Contains((int)PaymentMethod.DirectTransferToMerchant))
                                paymentMethodIds.Add((int)PaymentMethod.DirectTransferToMerchant);
                            break;
                        case Zahlungsart.MoneyOrder:
                            if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstUPU))
                                paymentConditionIds.Add((byte)PaymentCondition.AgainstUPU);

                            if (!paymentMethodIds.Contains((int)PaymentMethod.Email))
                                paymentMethodIds.Add((int)PaymentMethod.Email);
                            break;
                        case Zahlungsart.PayPal:
                            if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstUPU))
                                paymentConditionIds.Add((byte)PaymentCondition.AgainstUPU);

                            if (!paymentMethodIds.Contains((int)PaymentMethod.Email))
                                paymentMethodIds.Add((int)PaymentMethod.Email);
                            break;
                        case Zahlungsart.PayPalPlus:
                            if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstPayPal))
                                paymentConditionIds.Add((byte)PaymentCondition.AgainstPayPal);

                            if (!paymentMethodIds.Contains((int)PaymentMethod.IntegratedPayPal))
                                paymentMethodIds.Add((int)PaymentMethod.IntegratedPayPal);
                            break;
                        case Zahlungsart.Kreditkarte:
                        case Zahlungsart.SalariumPayment:
                            if (!paymentConditionIds.Contains((byte)PaymentCondition.AgainstIBAN))
                                paymentConditionIds.Add((byte)PaymentCondition.AgainstIBAN);

                            if (!paymentMethodIds.Contains((int)PaymentMethod.BankMessage))
                                paymentMethodIds.Add((int)PaymentMethod.BankMessage);
                            break;
                        default:
                            break;
                    }
                }
            }

            // When nothing was mapped, AgainstIBAN and DirectTransferToMerchant are used, so both
            // arrays always hold at least one id.
            if (paymentConditionIds.Count == 0)
                paymentConditionIds.Add((byte)PaymentCondition.AgainstIBAN);

            if (paymentMethodIds.Count == 0)
                paymentMethodIds.Add((int)PaymentMethod.DirectTransferToMerchant);

            articleInfo.PaymentConditionIds = paymentConditionIds.ToArray();
            articleInfo.PaymentMethodIds = paymentMethodIds.ToArray();

            return articleInfo;
        }

        /// <summary>
        /// Builds delivery options in up to four stages, each used only when the earlier ones
        /// produced none: the article's own VersandkostenGroup, a shipping group chosen by function
        /// attribute or shipping-class mapping, the settings loaded for WawiId -1, and finally a
        /// single free option with DeliveryId 10. In every settings stage a price at or above
        /// ShippingCostFree makes the cost 0.
        /// </summary>
        private static List<ArticleDeliveryParameter> GetArticleDeliveryParameters(double finalPreis, DatabaseConnector unicorn, UShop shop, Artikel artikel, ArtikelSettings artikelSettings, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings)
        {
            List<ArticleDeliveryParameter> ArticleDeliveryParameterList = new List<ArticleDeliveryParameter>();

            // An exception in this stage ends its loop silently; entries added before it are kept.
            try
            {
                foreach (var pair in artikelSettings.VersandkostenGroup)
                {
                    double tempVersandkosten = pair.Value;
                    // Example with ShippingCostFree 50: a price of 49.99 keeps the group cost,
                    // while 50.00 or more makes it free; IsApproximatelyEqual lets a double that
                    // lands just below 50 still count.
                    if (finalPreis > artikelSettings.ShippingCostFree || MathUtils.IsApproximatelyEqual(finalPreis, artikelSettings.ShippingCostFree))
                    {
                        tempVersandkosten = 0d;
                    }
                    // IsDeliveryFree is true only for a positive id with zero cost; with id 0 the
                    // cost is forced to zero but the option is not flagged free.
                    var deliveryId = Convert.ToInt32(artikelSettings.RicardoDeliveryId);
                    ArticleDeliveryParameter articleDeliveryParameter = new ArticleDeliveryParameter()
                    {
                        DeliveryCost = deliveryId > 0 ? Convert.ToDecimal(tempVersandkosten) : decimal.Zero,
                        DeliveryId = deliveryId,
                        IsDeliveryFree = deliveryId > 0 && tempVersandkosten <= 0d,
                        DeliveryPackageSizeId = null,
                        IsCumulativeShipping = artikelSettings.RicardoCumulativeShipping
                    };

                    ArticleDeliveryParameterList.Add(articleDeliveryParameter);
                }
            }
            catch
            {

            }

            if (ArticleDeliveryParameterList.Count == 0)
            {
                // Stage two runs when a versandgruppe or versandkostengruppe attribute exists, or
                // when either shipping-class mapping yields a number below 6. The group number is
                // taken from versandgruppe, else versandkostengruppe, else the shop mapping, else
                // the marketplace mapping, else 6.
                if (((Dictionary<string, string>)artikel.FunktionsAttribute).ContainsKey("versandgruppe") ||
                    ((Dictionary<string, string>)artikel.FunktionsAttribute).ContainsKey("versandkostengruppe") ||
                    Convert.ToInt32(((Dictionary<long, string>)shopSettings.VersandKlassenMapping).Get(artikel.VersandKlasse, "6")) < 6 ||
                    Convert.ToInt32(((Dictionary<long, string>)marketplaceSettings.VersandKlassenMapping).Get(artikel.VersandKlasse, "6")) < 6)
                {
                    try
                    {
                        // The group number is negated into a pseudo WawiId whose settings hold
                        // that group's costs. Example: versandgruppe 3 gives -3 and is loaded
                        // below, while 6 gives -6, outside -5 to -1, so nothing is added. A
                        // non-numeric value throws here and is logged at verbose level.
                        long wawiId = -1 * Convert.ToInt32(((Dictionary<string, string>)artikel.FunktionsAttribute).Get(
                               "versandgruppe",
                               ((Dictionary<string, string>)artikel.FunktionsAttribute).Get(
                                   "versandkostengruppe",
                                   ((Dictionary<long, string>)shopSettings.VersandKlassenMapping).Get(artikel.VersandKlasse,
                                       ((Dictionary<long, string>)marketplaceSettings.VersandKlassenMapping).Get(artikel.VersandKlasse, "6")))));
                        Artikel tempArtikel = new Artikel();
                        tempArtikel.WawiId = wawiId;

                        if (tempArtikel.WawiId >= -5 && tempArtikel.WawiId < 0)
                        {
                            ArtikelSettings versendKostenSettings = SettingsConnector.LoadSettings(unicorn, shop, tempArtikel);
                            foreach(var pair in versendKostenSettings.VersandkostenGroup)
                            {
                                try
                                {
                                    double tempVersandkosten = pair.Value;
                                    if (finalPreis > versendKostenSettings.ShippingCostFree || MathUtils.IsApproximatelyEqual(finalPreis, versendKostenSettings.ShippingCostFree))
                                    {
                                        tempVersandkosten = 0d;
                                    }
                                    var deliveryId = Convert.ToInt32(versendKostenSettings.RicardoDeliveryId);
                                    // IsCumulativeShipping still comes from the article's own
                                    // settings, not from the group's settings; the same holds in
                                    // stage three.
                                    ArticleDeliveryParameter articleDeliveryParameter = new ArticleDeliveryParameter()
                                    {
                                        DeliveryCost = deliveryId > 0 ? Convert.ToDecimal(tempVersandkosten) : decimal.Zero,
                                        DeliveryId = deliveryId,
                                        IsDeliveryFree = deliveryId > 0 && tempVersandkosten <= 0d,
                                        DeliveryPackageSizeId = null,
                                        IsCumulativeShipping = artikelSettings.RicardoCumulativeShipping
                                    };

                                    ArticleDeliveryParameterList.Add(articleDeliveryParameter);
                                }
                                catch 
                                {
                                    Log.Verbose("Funktrionsattribut mit diesen Versandkosten war schon vorhanden und hat höhere Priorität: {0}", pair.Key);
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        Draderel.Common.Logging.Log.Verbose(ex);
                    }
                }


            }
            if (ArticleDeliveryParameterList.Count == 0)
            {
                // Stage three loads the settings stored for WawiId -1, with the same free-shipping
                // rule.
                Artikel tempArikel = new Artikel();
                tempArikel.WawiId = -1;
                Artikel artikelWawiIdMinusEins = tempArikel;

                ArtikelSettings artikelSettingsWawiIdMinusEins = SettingsConnector.LoadSettings(unicorn, shop, artikelWawiIdMinusEins);
                foreach (var pair in artikelSettingsWawiIdMinusEins.VersandkostenGroup)
                {
                    try
                    {
                        double tempVersandkosten = pair.Value;
                        if (finalPreis > artikelSettingsWawiIdMinusEins.ShippingCostFree || MathUtils.IsApproximatelyEqual(finalPreis, artikelSettingsWawiIdMinusEins.ShippingCostFree))
                        {
                            tempVersandkosten = 0d;
                        }
                        var deliveryId = Convert.ToInt32(artikelSettingsWawiIdMinusEins.RicardoDeliveryId);
                        ArticleDeliveryParameter articleDeliveryParameter = new ArticleDeliveryParameter()
                        {
                            DeliveryCost = deliveryId > 0 ? Convert.ToDecimal(tempVersandkosten) : decimal.Zero,
                            DeliveryId = deliveryId,
                            IsDeliveryFree = deliveryId > 0 && tempVersandkosten <= 0d,
                            DeliveryPackageSizeId = null,
                            IsCumulativeShipping = artikelSettings.RicardoCumulativeShipping
                        };

                        ArticleDeliveryParameterList.Add(articleDeliveryParameter);
                    }
                    catch
                    {
                        Log.Verbose("Versandkosten waren schon vorhanden und hatten höhere Priorität: {0}", pair.Key);
                    }
                }
            }
            if (ArticleDeliveryParameterList.Count == 0)
            {
                // Last resort so the listing always carries at least one delivery: DeliveryId 10,
                // free, not cumulative.
                ArticleDeliveryParameter articleDeliveryParameter = new ArticleDeliveryParameter()
                {
                    DeliveryCost = decimal.Zero,
                    DeliveryId = 10,
                    IsDeliveryFree = true,
                    DeliveryPackageSizeId = null,
                    IsCumulativeShipping = false
                };
                ArticleDeliveryParameterList.Add(articleDeliveryParameter);
            }

            return ArticleDeliveryParameterList;
        }

        /// <summary>
        /// Collects up to ten pictures in the given order, sorted first when AppSettings.SortImages
        /// is set. A picture is used only when JtlConnector.HasImage accepts it and its bytes are
        /// present. Duplicates are skipped by hash: the file hash, else an MD5 of the URL, else an
        /// MD5 of the WawiId.
        /// </summary>
        private List<ArticlePictureParameter> GetArticlePictureParameters(Artikel artikel)
        {
            List<ArticlePictureParameter> articlePictureParameterList = new List<ArticlePictureParameter>();

            // Counts accepted pictures despite its name; the loop condition stops adding once it
            // reaches 10.
            short longestSide = 0;
            List<string> addedMediaHash = new List<string>();
            if (AppSettings.SortImages)
            {
                artikel.ArtikelBilder = TArtikelBildContent.SortImages(Wawi, Shop, ShopSettings, artikel.ArtikelBilder, artikel);
            }
            foreach (ArtikelBild picture in artikel.ArtikelBilder)
            {
                if (JtlConnector.HasImage(Wawi, Shop, artikel, picture) && longestSide < 10 && picture.Image != null)
                {
                    string hash = string.Empty;

                    if (picture.Image != null && picture.Image.Length > 0)
                    {
                        hash = MediaUploadTask.GetFileHash(picture.Image);
                    }

                    if (!hash.HasContent() && picture.Url.HasContent())
                    {
                        hash = HashUtils.CalculateMd5Hash(picture.Url);
                    }

                    if (!hash.HasContent())
                    {
                        hash = HashUtils.CalculateMd5Hash(picture.WawiId.ToString());
                    }

                    // A hash is recorded only after its picture is accepted, so a duplicate of a
                    // picture rejected for its format is tried again.
                    if (hash.HasContent() && addedMediaHash.Contains(hash))
                    {
                        Log.Info("Bild was already uploaded.");
                        continue;
                    }

                    // Pictures longer than 524288 bytes are replaced by ResizeByDataSize's result;
                    // smaller ones are sent unchanged.
                    ImageResizer imageResizer = new ImageResizer(picture, 524288);
                    long length = Convert.ToInt64(picture.Image.Length);
                    ArtikelBild newImage = picture;

                    if (length > 524288)
                    {
                        newImage = imageResizer.ResizeByDataSize();
                    }

                    PictureExtension pictureExtension = default(PictureExtension);

                    bool hasFormatAllowed = false;
                    switch (newImage.ToFile().Type)
                    {
                        case MediaFileType.PNG:
                            pictureExtension = PictureExtension.png;
                            hasFormatAllowed = true;
                            break;
                        case MediaFileType.JPG:
                            pictureExtension = PictureExtension.jpg;
                            hasFormatAllowed = true;
                            break;
                        case MediaFileType.GIF:
                            pictureExtension = PictureExtension.gif;
                            hasFormatAllowed = true;
                            break;
                    }
                    if (hasFormatAllowed)
                    {
                        // Only PNG, JPG and GIF results get here; PictureIndex is 1-based and
                        // consecutive over accepted pictures, since it uses the list count before
                        // the add.
                        ArticlePictureParameter articlePictureParameter = new ArticlePictureParameter()
                        {
                            PictureBytes = newImage.Image,
                            PictureIndex = (articlePictureParameterList.Count + 1),
                            PictureExtension = pictureExtension
                        };
                        articlePictureParameterList.Add(articlePictureParameter);
                        longestSide++;
                        try
                        {
                            if (hash.HasContent() && !addedMediaHash.Contains(hash))
                            {
                                addedMediaHash.Add(hash);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, Shop);
                        }
                    }
                }
            }

            return articlePictureParameterList;
        }

        /// <summary>
        /// löscht den angegebenen Artikel vom Marktplatz
        /// </summary>
        /// <param name="artikel"> die zu nutzenden Artikeldaten </param>
        /// <param name="onSuccess"> die Funktion die aufgerufen wird wenn alles erfolgreich war </param>
        /// <param name="onError"> die Funktion die aufgerufen wird wenn ein Fehler in der Verarbeitung aufgetreten ist </param>
        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Closes the listing. Codes 65 and 106, from a fault or from an ArticleErrors JSON
            // answer, become ArticleNotFound, which the relist sequence in SetArtikel treats like
            // a successful close.
            try
            {
                // ShopId must be an integer; otherwise int.Parse throws and the outer catch logs
                // the message.
                CloseArticleParameter closeArticleParameter = new CloseArticleParameter() { ArticleId = int.Parse(artikel.ShopId) };
                CloseArticleResult closeArticleResult = null;

                try
                {
                    closeArticleParameter.AntiforgeryToken = GetAntiforgeryToken();
                    closeArticleResult = _shopHelper.CloseArticle(closeArticleParameter);
                    _shopHelper.UpdateSessionExpiration();
                    _shopHelper.Save(Unicorn, Shop);
                    onSuccess.Invoke(null);
                }
                catch (FaultException fex)
                {
                    // Only 65 and 106 are mapped here; HandleFaultException has already logged the
                    // fault and run its token and ban handling.
                    int errorCode = HandleFaultException(fex);
                    if (errorCode == 65 || errorCode == 106)
                    {
                        onError.Invoke(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                        return;
                    }
                }
                catch (RichardoHelperJsonException jex)
                {
                    string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";
                    List<ItemError> errorCodes = new List<ItemError>();

                    foreach (var errorCode in jex.JsonError.ErrorCodes)
                    {
                        if (jex.JsonError.ErrorCodesType == "CustomerErrors" && errorCode.Key == 1)
                        {
                            UArtikel.SetSuppressedByApiDailyLimit(Unicorn, Shop, 2);
                            onError.Invoke(ItemError.Sonstiges.Kommunikation.DailyApiLimitProductsReached.ToList());
                            return;
                        }
                        else if (jex.JsonError.ErrorCodesType == "ArticleErrors")
                        {
                            if (errorCode.Key == 65 || errorCode.Key == 106)
                            {
                                onError.Invoke(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                                return;
                            }
                        }

                        if (!HandleKnownErrorCode(onError, errorCode.Key))
                        {
                            errorCodes.Add(new ItemError($"{errorCodeType} errorCode {errorCode.Key} {errorCode.Value}", true));
                        }
                    }

                    if (errorCodes.Count > 0)
                    {
                        onError.Invoke(errorCodes);
                    }
                }
                catch (Exception ex)
                {
                    // For a wrapped exception HandleFaultException runs inside DoCatched for its
                    // side effects; the as-cast passes null when the inner exception is not a
                    // fault.
                    if (ex.InnerException != null)
                    {
                        ExceptionUtils.DoCatched(() => HandleFaultException(ex.InnerException as FaultException));
                    }

                    var exception = ex.InnerException ?? ex;
                    Log.Warning("Exception on DeleteArtikel: " + exception.Message, Shop, closeArticleResult);
                    onError.Invoke(new ItemError(exception, false).ToList());
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Exception on DeleteArtikel: " + ex.Message, Shop, String.Empty);
            }
        }

        /// <summary>
        /// liefert den aktuellen Artikel von Markplatz
        /// </summary>
        public override Artikel GetArtikel(Artikel artikel, bool getForCheckIfAddIsNeedet = false)
        {
            // Returns a new Artikel carrying only the ShopId of the first open listing, sorted by
            // end date ascending, or null when none is found or a call fails. A non-zero WawiId is
            // matched against the SellerSpecific reference set at upload; otherwise the title,
            // built as in AddArtikel, is used as filter.
            GetOpenArticlesParameter getOpenArticlesParameter = null;
            try
            {
                if (artikel.WawiId != 0)
                {
                    getOpenArticlesParameter = new GetOpenArticlesParameter
                    {
                        InternalReferenceFilter = artikel.WawiId.ToString(),
                        AscendingSort = true,
                        PageSize = int.MaxValue,
                        PageNumber = 0,
                        SortBy = OpenArticlesSortBy.SortByEndDate
                    };
                }
                else
                {
                    string artiklename = HtmlUtils.StripHtml(HtmlUtils.ExtractBody(artikel.Name));
                    if (!TextUtils.HasContent(artikel.KurzBeschreibung) || (artikel.KurzBeschreibung.Equals(Constants.KurzBeschreibungFolgt())))
                    {
                        if (artiklename.Length > 40)
                        {
                            List<string> splitName = TextUtils.Split(artiklename, 40, Points.Chardichlisch);
                            if (splitName.Count == 3)
                            {
                                if (TextUtils.HasContent(splitName[0]) && TextUtils.HasContent(splitName[1]) && TextUtils.HasContent(splitName[2]))
                                {
                                    artiklename = splitName[0] + splitName[1];
                                }
                            }
                        }
                    }
                    artiklename = TextUtils.Cut(artiklename, 40, Points.Chardichlisch);

                    getOpenArticlesParameter = new GetOpenArticlesParameter
                    {
                        ArticleTitleFilter = artiklename,
                        AscendingSort = true,
                        PageSize = int.MaxValue,
                        PageNumber = 0,
                        SortBy = OpenArticlesSortBy.SortByEndDate
                    };
                }

                // The token is checked only after the filter is built, right before the lookup
                // call.
                CheckToken();

                Log.ReleaseVerbose("Get article ...");
                GetOpenArticlesResult openArticleResult = _shopHelper.GetOpenArticles(getOpenArticlesParameter);
                Log.ReleaseVerbose("... article get!");
                _shopHelper.UpdateSessionExpiration();
                _shopHelper.Save(Unicorn, Shop);

                // Only the first listing is used; any further matches are ignored.
                if (openArticleResult != null && (openArticleResult.OpenArticles != null) && (openArticleResult.OpenArticles.Length > 0))
                {
                    Artikel artik = new Artikel();
                    artik.ShopId = openArticleResult.OpenArticles[0].ArticleId.ToString();

                    return artik;
                }

                // When nothing matches a negative WawiId, the caller's artikel is changed to the
                // positive id and searched once more; example: -42 is searched again as 42. The
                // positive search cannot recurse further.
                if (artikel.WawiId < 0)
                {
                    artikel.WawiId = artikel.WawiId * -1;
                    return GetArtikel(artikel, false);
                }
            }
            catch (FaultException fex)
            {
                Log.ReleaseVerbose("... faultException on get open articles:");
                HandleFaultException(fex);
            }
            catch (RichardoHelperJsonException jex)
            {
                string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";
                string error = string.Empty;

                foreach (var errorCode in jex.JsonError.ErrorCodes)
                {
                    error += $"ErrorCode:{errorCode.Key} {errorCode.Value}{Environment.NewLine}";
                }

                if (!String.IsNullOrWhiteSpace(error))
                {
                    error = errorCodeType + Environment.NewLine + error;
                }

                Log.ReleaseVerbose("... richardoHelperJsonException on get open articles:");
                Log.Warning(error, Shop);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    ExceptionUtils.DoCatched(() => HandleFaultException(ex.InnerException as FaultException));
                }

                var exception = ex.InnerException ?? ex;
                Log.Warning("Exception on GetOpenArticles: " + exception.Message + ", args " + getOpenArticlesParameter, Shop);
            }

            // Every failure also ends here, so null means either not found or lookup failed; the
            // relist sequence in SetArtikel reads null as the listing being gone.
            return null;
        }

        /// <summary>
        /// Lists all seller articles and passes each id to onArtikel inside
        /// ExceptionUtils.DoCatched; the articles carry nothing but ShopId.
        /// </summary>
        public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
        {
            GetAllSellerArticlesParameter getAllSellerArticlesParameter = null;
            try
            {
                CheckToken();
                // ArticlesTypes is a one-element array holding the enum's default value.
                getAllSellerArticlesParameter = new GetAllSellerArticlesParameter
                {
                    ArticlesTypes = new ArticlesTypes[1]
                };

                Log.ReleaseVerbose("Get all articles ...");
                GetAllSellerArticlesResult getAllSellerArticlesResult = _shopHelper.GetAllSellerArticles(getAllSellerArticlesParameter);
                Log.ReleaseVerbose("... all articles get!");
                _shopHelper.UpdateSessionExpiration();
                _shopHelper.Save(Unicorn, Shop);

                if (getAllSellerArticlesResult != null)
                {
                    if ((getAllSellerArticlesResult.Articles != null) && (getAllSellerArticlesResult.Articles.Length > 0))
                    {
                        foreach (ShortArticleInfoResult result in getAllSellerArticlesResult.Articles)
                        {
                            ExceptionUtils.DoCatched(() => onArtikel(new Artikel { ShopId = result.ArticleId.ToString() }));
                        }
                    }
                }
            }
            catch (FaultException fex)
            {
                Log.ReleaseVerbose("... faultException on get all articles:");
                HandleFaultException(fex);
            }
            catch (RichardoHelperJsonException jex)
            {
                string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";
                string error = string.Empty;

                foreach (var errorCode in jex.JsonError.ErrorCodes)
                {
                    error += $"ErrorCode:{errorCode.Key} {errorCode.Value}{Environment.NewLine}";
                }

                if (!String.IsNullOrWhiteSpace(error))
                {
                    error = errorCodeType + Environment.NewLine + error;
                }

                Log.ReleaseVerbose("... richardoHelperJsonException on get open articles:");
                Log.Warning(error, Shop);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    ExceptionUtils.DoCatched(() => HandleFaultException(ex.InnerException as FaultException));
                }

                var exception = ex.InnerException ?? ex;
                Log.Warning($"Exception on GetAllSellerArticles: {exception.Message}", Shop, getAllSellerArticlesParameter);
            }
        }

        /// <summary>
        /// liefert alle Bestellungen von Markplatz
        /// </summary>
        /// <returns>Liste der Bestellungen</returns>
        public override List<Bestellung> Bestellungen
        {
            // Reads sold articles whose end date lies within the last BestellungZeitraum days and
            // converts each through CreateBestellungsList; an article that fails is logged and
            // skipped, the rest still come back.
            get
            {
                List<Bestellung> bestellungen = new List<Bestellung>();
                GetSoldArticlesParameter getSoldArticlesParameter = null;
                // Unlike the upload paths Abholung is not excluded here, which matters for the
                // single-kind Zahlungsart rule in CreateBestellungsList.
                List<Zahlungsart> aktivZahlungsarten = new List<Zahlungsart>();
                foreach (Zahlungsart zahlungsart in SupportedZahlungsarten)
                {
                    ZahlungsartEinstellung ezart = new ZahlungsartEinstellung(zahlungsart);
                    foreach (ZahlungsartEinstellung einstellung in ShopSettings.ZahlungsartEinstellungen)
                    {
                        if (einstellung.Zahlungsart == zahlungsart)
                            ezart = einstellung;
                    }

                    if (ezart.Aktiv)
                    {
                        if (zahlungsart != Zahlungsart.PayPal || TextUtils.HasContent(ezart.Option1))
                        {
                            aktivZahlungsarten.Add(zahlungsart);
                        }
                    }
                }

                try
                {
                    CheckToken();
                    // IsCompletedTransaction false and PageSize int.MaxValue ask for all matching
                    // transactions in one page.
                    getSoldArticlesParameter = new GetSoldArticlesParameter
                    {
                        ArticleTypeFilter = ArticleTypeFilter.All,
                        IsCompletedTransaction = false,
                        MinimumEndDate = DateTime.Now.AddDays(-ShopSettings.BestellungZeitraum),
                        SortBy = SoldArticlesSortBy.SortByEndDate,
                        PageSize = int.MaxValue
                    };

                    Log.ReleaseVerbose("Get bestellung ...");
                    GetSoldArticlesResult getSoldArticlesResult = _shopHelper.GetSoldArticles(getSoldArticlesParameter);
                    Log.ReleaseVerbose("... bestellung get!");
                    _shopHelper.UpdateSessionExpiration();
                    _shopHelper.Save(Unicorn, Shop);

                    if (getSoldArticlesResult != null)
                    {
                        if ((getSoldArticlesResult.SoldArticles != null) && (getSoldArticlesResult.SoldArticles.Length > 0))
                        {
                            int count = 1;
                            foreach (SoldArticleResult soldArticleResult in getSoldArticlesResult.SoldArticles)
                            {
                                try
                                {
                                    Log.ReleaseVerbose("Check bestellung {0} of {1}", count++, getSoldArticlesResult.SoldArticles.Length);
                                }
                                catch
                                {
                                    // ignore
                                }
                                try
                                {
                                    // One sold article may yield several orders when order
                                    // splitting applies, hence AddRange.
                                    var list = CreateBestellungsList(soldArticleResult, aktivZahlungsarten);
                                    if (list != null && list.Count > 0)
                                    {
                                        bestellungen.AddRange(list);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning(ex, Shop);
                                }
                            }
                        }
                    }
                }
                catch (FaultException fex)
                {
                    Log.ReleaseVerbose("... faultException on get bestellung:");
                    HandleFaultException(fex);
                }
                catch (RichardoHelperJsonException jex)
                {
                    string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";
                    string error = string.Empty;

                    foreach (var errorCode in jex.JsonError.ErrorCodes)
                    {
                        error += $"ErrorCode:{errorCode.Key} {errorCode.Value}{Environment.NewLine}";
                    }

                    if (!String.IsNullOrWhiteSpace(error))
                    {
                        error = errorCodeType + Environment.NewLine + error;
                    }

                    Log.ReleaseVerbose("... richardoHelperJsonException on get open articles:");
                    Log.Warning(error, Shop);
                }
                catch (Exception ex)
                {
                    if (ex.InnerException != null)
                    {
                        ExceptionUtils.DoCatched(() => HandleFaultException(ex.InnerException as FaultException));
                    }

                    var exception = ex.InnerException ?? ex;
                    Log.Warning("Exception on GetBestellungen: " + exception.Message + ", args " + getSoldArticlesParameter, Shop);
                }

                return bestellungen;
            }
        }

        /// <summary>
        /// Same query as Bestellungen over the given number of days, keeping only transactions
        /// marked cancelled; CreateBestellung supplies the first order of each list.
        /// </summary>
        public override List<Storno> GetStorno(int days)
        {
            List<Storno> stornos = new List<Storno>();
            GetSoldArticlesParameter getSoldArticlesParameter = null;
            List<Zahlungsart> aktivZahlungsarten = new List<Zahlungsart>();
            foreach (Zahlungsart zahlungsart in SupportedZahlungsarten)
            {
                ZahlungsartEinstellung ezart = new ZahlungsartEinstellung(zahlungsart);
                foreach (ZahlungsartEinstellung einstellung in ShopSettings.ZahlungsartEinstellungen)
                {
                    if (einstellung.Zahlungsart == zahlungsart)
                        ezart = einstellung;
                }

                if (ezart.Aktiv)
                {
                    if (zahlungsart != Zahlungsart.PayPal || TextUtils.HasContent(ezart.Option1))
                    {
                        aktivZahlungsarten.Add(zahlungsart);
                    }
                }
            }

            try
            {
                CheckToken();
                getSoldArticlesParameter = new GetSoldArticlesParameter
                {
                    ArticleTypeFilter = ArticleTypeFilter.All,
                    IsCompletedTransaction = false,
                    MinimumEndDate = DateTime.Now.AddDays(-days),
                    SortBy = SoldArticlesSortBy.SortByEndDate,
                    PageSize = int.MaxValue
                };

                GetSoldArticlesResult getSoldArticlesResult = _shopHelper.GetSoldArticles(getSoldArticlesParameter);
                _shopHelper.UpdateSessionExpiration();
                _shopHelper.Save(Unicorn, Shop);

                // A null result or SoldArticles throws here and lands in the generic catch, which
                // logs it and returns the list collected so far.
                foreach (SoldArticleResult soldArticleResult in getSoldArticlesResult.SoldArticles)
                {
                    if (soldArticleResult.Transaction.IsTransactionCancelled)
                        stornos.Add(new Storno(CreateBestellung(soldArticleResult, aktivZahlungsarten), StornoReason.CancelledByCustomer));
                }
            }
            catch (FaultException fex)
            {
                HandleFaultException(fex);
            }
            catch (RichardoHelperJsonException jex)
            {
                string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";
                string error = string.Empty;

                foreach (var errorCode in jex.JsonError.ErrorCodes)
                {
                    error += $"ErrorCode:{errorCode.Key} {errorCode.Value}{Environment.NewLine}";
                }

                if (!String.IsNullOrWhiteSpace(error))
                {
                    error = errorCodeType + Environment.NewLine + error;
                }

                Log.ReleaseVerbose("... richardoHelperJsonException on get open articles:");
                Log.Warning(error, Shop);
            }
            catch (Exception ex)
            {
                var exception = ex.InnerException ?? ex;
                Log.Warning("Exception on Storno: " + exception.Message, Shop, getSoldArticlesParameter);
            }

            return stornos;
        }

        #region Hilfsfunktionen
        /// <summary>
        /// Maps the buyer's country code to Land; null, values below 2 and unlisted codes fall back
        /// to CH, and 37 and 38 both map to GF.
        /// </summary>
        private static Land ConvertLand(int? code)
        {
            if (!code.HasValue || code < 2)
            { return Land.CH; }

            switch (code)
            {
                case 2:
                    return Land.CH;

                case 3:
                    return Land.FR;

                case 4:
                    return Land.DE;

                case 5:
                    return Land.GB;

                case 6:
                    return Land.IT;

                case 7:
                    return Land.ES;

                case 8:
                    return Land.AT;

                case 9:
                    return Land.BE;

                case 10:
                    return Land.CA;

                case 11:
                    return Land.CZ;

                case 12:
                    return Land.DK;

                case 13:
                    return Land.FI;

                case 14:
                    return Land.GR;

                case 15:
                    return Land.HU;

                case 16:
                    return Land.IE;

                case 18:
                    return Land.LU;

                case 19:
                    return Land.NL;

                case 20:
                    return Land.NO;

                case 21:
                    return Land.PL;

                case 22:
                    return Land.PT;

                case 23:
                    return Land.SK;

                case 25:
                    return Land.SE;

                case 26:
                    return Land.US;

                case 27:
                    return Land.AR;

                case 28:
                    return Land.PE;

                case 29:
                    return Land.CL;

                case 30:
                    return Land.PY;

                case 31:
                    return Land.BR;

                case 32:
                    return Land.BO;

                case 33:
                    return Land.VE;

                case 34:
                    return Land.EC;

                case 35:
                    return Land.UY;

                case 36:
                    return Land.SR;

                case 37:
                    return Land.GF;

                case 38:
                    return Land.GF;

                case 39:
                    return Land.CO;

                case 40:
                    return Land.CN;

                case 41:
                    return Land.JP;

                case 43:
                    return Land.HR;

                case 44:
                    return Land.RO;

                case 45:
                    return Land.BG;

                case 46:
                    return Land.MX;

                case 47:
                    return Land.AF;

                case 48:
                    return Land.ZA;

                case 49:
                    return Land.AL;

                default:
                    return Land.CH;
            }
        }

        /// <summary>
        /// The order of checks sets precedence: cancelled, then completed or payment received (both
        /// Bezahlt), then sent. A paid and sent transaction therefore maps to Bezahlt, not
        /// Versendet.
        /// </summary>
        private static Status MapStatus(SoldArticleResult soldArticleResult)
        {
            if (soldArticleResult.Transaction.IsTransactionCancelled)
            {
                return Status.Storniert;
            }

            if (soldArticleResult.Transaction.IsTransactionCompleted)
            {
                return Status.Bezahlt;
            }

            if (soldArticleResult.Transaction.IsPaymentReceived)
            {
                return Status.Bezahlt;
            }

            if (soldArticleResult.Transaction.IsArticleSent)
            {
                return Status.Versendet;
            }

            return Status.Offen;
        }

        /// <summary>
        /// Returns the first entry; with a split order that is the first clone, ShopId suffix _2,
        /// because CreateBestellungsList appends the main order last.
        /// </summary>
        private Bestellung CreateBestellung(SoldArticleResult soldArticleResult, List<Zahlungsart> aktivZahlungsarten)
        {
            var list = CreateBestellungsList(soldArticleResult, aktivZahlungsarten);
            if (list == null || list.Count == 0)
            {
                return null;
            }
            else
            {
                return list[0];
            }
        }

        /// <summary>
        /// Builds one order per sold article, or several when splitting applies. Totals start from
        /// marketplace amounts: delivery cost plus quantity times winning bid, else buy-now price,
        /// else 0; example: delivery 9, quantity 2, buy-now 20 gives 49. In euro-notice mode the
        /// line price is replaced by the stored FinalPreis, shipping is divided by the rate, and
        /// Gesamtkosten is recomputed at the end.
        /// </summary>
        private List<Bestellung> CreateBestellungsList(SoldArticleResult soldArticleResult, List<Zahlungsart> aktivZahlungsarten)
        {
            List<Bestellung> newList = new List<Bestellung>();
            // Buyer.
            BuyerInformationResult buyer = soldArticleResult.Transaction.Buyer;

            // Zahlungsart is taken from the active kinds only when exactly one is active;
            // otherwise Abholung is set.
            Bestellung bestellung = new Bestellung
            {
                Shop = Shop.Convert(),
                ShopId = soldArticleResult.Transaction.BidId.ToString(),
                Versandkosten = Convert.ToDecimal(soldArticleResult.DeliveryCost),
                Gesamtkosten = Convert.ToDecimal(soldArticleResult.DeliveryCost + (soldArticleResult.Transaction.BuyerQuantity * (soldArticleResult.WinningBidPrice ?? (soldArticleResult.BuyNowPrice ?? 0m)))),
                Zahlungsart = aktivZahlungsarten.Count == 1 ? aktivZahlungsarten[0] : Zahlungsart.Abholung,
                Bestelldatum = soldArticleResult.EndDate,
                Waehrung = Waehrung.EURO,
                Kunde = new Kunde
                {
                    Kundennummer = buyer.BuyerId.ToString(),
                    Benutzername = buyer.NickName,
                    Firma = buyer.CompanyName ?? string.Empty,
                    Vorname = buyer.FirstName ?? string.Empty,
                    Nachname = buyer.LastName ?? string.Empty,
                    Email = buyer.Email,
                    Mobil = buyer.Mobile ?? string.Empty,
                    Telefon = buyer.Phone ?? string.Empty,
                    Adresse = new Adresse
                    {
                        Hausnummer = buyer.Addresses.StreetNumber,
                        Straße = buyer.Addresses.Address1,
                        Anmerkung = (buyer.Addresses.Address2 + " " + buyer.Addresses.PostalBox),
                        PLZ = buyer.Addresses.ZipCode,
                        Ort = buyer.Addresses.City,
                        Land = ConvertLand(buyer.Addresses.Country)
                    }
                }
            };

            // The paid flag is taken from the marketplace only when ZahlungUebernehmen is on and
            // Kreditkarte or SalariumPayment is active.
            if (ShopSettings.ZahlungUebernehmen)
            {
                if (aktivZahlungsarten.Contains(Zahlungsart.Kreditkarte) ||
                    aktivZahlungsarten.Contains(Zahlungsart.SalariumPayment))
                {
                    bestellung.Bezahlt = soldArticleResult.Transaction.IsPaymentReceived;
                }
            }

            bestellung.BestellStatus = MapStatus(soldArticleResult);

            // preis keeps the marketplace line total before any FinalPreis replacement; it feeds
            // OriginalGesamtkosten further down.
            decimal preis = 0;

            Artikel besArtikel = new Artikel
            {
                ShopId = soldArticleResult.ArticleId.ToString(),
                Name = soldArticleResult.ArticleTitle,
                Preis = (soldArticleResult.WinningBidPrice ?? soldArticleResult.BuyNowPrice ?? 0),
                Menge = (decimal)soldArticleResult.Transaction.BuyerQuantity,
                GesamtPreis = (decimal)soldArticleResult.Transaction.BuyerQuantity * (soldArticleResult.WinningBidPrice ?? soldArticleResult.BuyNowPrice ?? 0),
                ErscheinungsDatum = soldArticleResult.StartDate,
                MwSt = Steuer.NoMwSt
            };

            try
            {
                preis = preis + besArtikel.GesamtPreis;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            // The first internal reference is the WawiId written at upload; it becomes
            // ArtikelNummer as text and WawiId when it parses as an integer.
            if (soldArticleResult.ArticleInternalReferences != null && soldArticleResult.ArticleInternalReferences.Length > 0 && soldArticleResult.ArticleInternalReferences[0].InternalReferenceValue.HasContent())
            {
                besArtikel.ArtikelNummer = soldArticleResult.ArticleInternalReferences[0].InternalReferenceValue;
            }

            Int32 artikelNummer;

            if (soldArticleResult.ArticleInternalReferences != null && soldArticleResult.ArticleInternalReferences.Length > 0 && Int32.TryParse(soldArticleResult.ArticleInternalReferences[0].InternalReferenceValue, out artikelNummer))
            {
                besArtikel.WawiId = artikelNummer;
            }

            var besVakoArtikel = new VakoArtikel(besArtikel, ShopSettings.InheritAttributeToParent) { ShopId = besArtikel.ShopId };

            decimal finalpreis = 0;
            // A variant record is tried first: when found, the variant is attached and its stored
            // FinalPreis read; otherwise the article record is updated from ShopId and its
            // FinalPreis read.
            if (UVariant.UpdateFromShopIdAndParent(Unicorn, Shop, besVakoArtikel))
            {
                besArtikel.VakoArtikel.Add(besVakoArtikel);
                finalpreis = UVariant.GetFinalPreis(Unicorn, Shop, besVakoArtikel);
            }
            else
            {
                UArtikel.UpdateFromShopId(Unicorn, Shop, besArtikel);
                finalpreis = UArtikel.GetFinalPreis(Unicorn, Shop, besVakoArtikel);
            }

            try
            {
                // In euro-notice mode a stored FinalPreis above 0.01 replaces the line price and
                // the order currency is set to USDOLLAR.
                if (_shopSettings.HinweisZahlungInEuro && finalpreis > 0.01m)
                {
                    besArtikel.Preis = finalpreis;
                    besArtikel.GesamtPreis = besArtikel.Menge * finalpreis;
                    bestellung.Waehrung = Waehrung.USDOLLAR;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            // Splitting applies only when RicardoOrderSplit is on and Gesamtkosten, shipping
            // included, reaches RicardoSplitValueLimit; otherwise the single line is added
            // unchanged.
            if (_shopSettings.RicardoOrderSplit)
            {
                if (bestellung.Gesamtkosten >= Convert.ToDecimal(_shopSettings.RicardoSplitValueLimit))
                {
                    // orderLimit is the number of units that fit under RicardoSplitValueLimit.
                    // Example: limit 100 and price 30 give 3; with quantity 10 and
                    // RicardoSplitAmountLimit 5, 10/3 is about 3.33, below 5, so the main order
                    // keeps 3 and clones get 3, 3 and 1. A price of 0 throws on the division, and
                    // a quotient above 32767 throws in Convert.ToInt16.
                    int orderLimit = Convert.ToInt16(Math.Floor(Convert.ToDecimal(_shopSettings.RicardoSplitValueLimit) / besArtikel.Preis));
                    if ((orderLimit > 0) && ((besArtikel.Menge / orderLimit) < _shopSettings.RicardoSplitAmountLimit))
                    {
                        int splits = 1;

                        Artikel neuerArtikel = new Artikel
                        {
                            ShopId = besArtikel.ShopId,
                            Name = besArtikel.Name,
                            Preis = besArtikel.Preis,
                            Menge = orderLimit,
                            GesamtPreis = besArtikel.Preis * orderLimit,
                            ErscheinungsDatum = besArtikel.ErscheinungsDatum,
                            MwSt = Steuer.NoMwSt,
                            WawiId = besArtikel.WawiId,
                            VakoArtikel = besArtikel.VakoArtikel
                        };
                        besArtikel.Menge = besArtikel.Menge - orderLimit;
                        bestellung.Artikel.Add(neuerArtikel);

                        while (besArtikel.Menge > 0)
                        {
                            // Clones carry no shipping, and their total is just their line total;
                            // OriginalWaehrung and the divided shipping are set on the main order
                            // after the clones have been made.
                            Bestellung curBestellung = bestellung.Clone();
                            curBestellung.Artikel.Clear();
                            curBestellung.Versandkosten = 0;

                            decimal tempMenge = besArtikel.Menge > orderLimit ? orderLimit : besArtikel.Menge;

                            Artikel tempArtikel = new Artikel
                            {
                                ShopId = besArtikel.ShopId,
                                Name = besArtikel.Name,
                                Preis = besArtikel.Preis,
                                Menge = tempMenge,
                                GesamtPreis = besArtikel.Preis * tempMenge,
                                ErscheinungsDatum = besArtikel.ErscheinungsDatum,
                                MwSt = Steuer.NoMwSt,
                                WawiId = besArtikel.WawiId,
                                VakoArtikel = besArtikel.VakoArtikel
                            };

                            curBestellung.Artikel.Add(tempArtikel);
                            besArtikel.Menge = besArtikel.Menge - tempMenge;
                            // Each clone's ShopId is the cloned order's bid id plus a running
                            // suffix starting at _2, so the ids stay distinct from the main
                            // order's.
                            curBestellung.ShopId = string.Format("{0}_{1}", curBestellung.ShopId, ++splits);
                            curBestellung.Gesamtkosten = tempArtikel.GesamtPreis;

                            newList.Add(curBestellung);
                        }
                    }
                    else
                    {
                        bestellung.Artikel.Add(besArtikel);
                    }
                }
                else
                {
                    bestellung.Artikel.Add(besArtikel);
                }
            }
            else
            {
                bestellung.Artikel.Add(besArtikel);
            }

            try
            {
                if (_shopSettings.HinweisZahlungInEuro)
                {
                    bestellung.OriginalWaehrung = Waehrung.EURO;
                    bestellung.OriginalGesamtkosten = preis + bestellung.Versandkosten;
                    // In Euro-notice mode the shipping is divided by the configured rate, with
                    // the same 1.1 fallback used elsewhere. The original total keeps the undivided
                    // marketplace amount.
                    decimal kurs = GetEuroKurs(Unicorn);
                    bestellung.Versandkosten = bestellung.Versandkosten / kurs;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            // Recomputed from shipping and the first article line only; with a split that line is
            // the chunk kept on the main order.
            bestellung.Gesamtkosten = Convert.ToDecimal(bestellung.Versandkosten + bestellung.Artikel[0].GesamtPreis);

            newList.Add(bestellung);

            return newList;
        }

        /// <summary>
        /// Marks one bid as shipped, leaving its paid status alone through PaidStatus.None;
        /// info.Bestellung.ShopId must convert to an int bid id.
        /// </summary>
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            // Without delivery-note info, or without shipping info in the first entry, the method
            // returns without calling either callback.
            if (info.LieferscheinVersandInfos.Count == 0)
                return;

            if (info.LieferscheinVersandInfos[0].VersandInfos.Count == 0)
                return;

            SetSellerTransactionsParameter setSellerTransactionsParameter = new SetSellerTransactionsParameter();
            string error = string.Empty;

            try
            {
                CheckToken();
                setSellerTransactionsParameter.BidIds = new[]
                {
                    Convert.ToInt32(info.Bestellung.ShopId)
                };
                // None leaves the paid status unchanged, so only the shipped flag is set.
                setSellerTransactionsParameter.PaidStatus = PaidStatus.None;

                setSellerTransactionsParameter.ShippedStatus = ShippedStatus.Shipped;

                Log.ReleaseVerbose("Set versendet ...");
                _shopHelper.SetSellerTransactions(setSellerTransactionsParameter);
                Log.ReleaseVerbose("... versendet set!");
                _shopHelper.UpdateSessionExpiration();
                _shopHelper.Save(Unicorn, Shop);

                onSuccess.Invoke(null);
            }
            catch (FaultException fex)
            {
                int errorCode = HandleFaultException(fex);
                if (!HandleKnownErrorCode(onError, errorCode))
                {
                    error = fex.Message;
                    if (fex.InnerException != null && fex.InnerException.Message.HasContent())
                        error = error + " || InnerException: " + fex.InnerException.Message;
                }
            }
            catch (RichardoHelperJsonException jex)
            {
                string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";

                foreach (var errorCode in jex.JsonError.ErrorCodes)
                {
                    if (!HandleKnownErrorCode(onError, errorCode.Key))
                    {
                        error += $"ErrorCode:{errorCode.Key} {errorCode.Value}{Environment.NewLine}";
                    }
                }

                if (!String.IsNullOrWhiteSpace(error))
                {
                    error = errorCodeType + Environment.NewLine + error;
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException is FaultException innerFaultException)
                {
                    int errorCode = HandleFaultException(innerFaultException);
                    if (!HandleKnownErrorCode(onError, errorCode))
                    {
                        error = innerFaultException.Message;
                        if (innerFaultException.InnerException != null && innerFaultException.InnerException.Message.HasContent())
                            error += " || InnerException: " + innerFaultException.InnerException.Message;
                    }
                }
                else
                {
                    error = ex.InnerException != null && ex.InnerException.Message.HasContent() ? ex.InnerException.Message : ex.Message;
                }
            }
            finally
            {
                if (!String.IsNullOrEmpty(error))
                {
                    Log.Warning("Exception on SetVersendet: " + error, Shop, setSellerTransactionsParameter);
                    onError.Invoke(new ItemError("Versendet Error: " + error, false).ToList());
                }
            }
        }

        /// <summary>
        /// Mirrors SetVersendet with PaidStatus.Paid and ShippedStatus.None; the reported error
        /// text carries no prefix here.
        /// </summary>
        public override void SetBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            SetSellerTransactionsParameter setSellerTransactionsParameter = new SetSellerTransactionsParameter();
            string error = string.Empty;

            try
            {
                CheckToken();
                setSellerTransactionsParameter.BidIds = new[]
                                                        {
                                                            Convert.ToInt32(info.Bestellung.ShopId)
                                                        };
                setSellerTransactionsParameter.PaidStatus = PaidStatus.Paid;

                setSellerTransactionsParameter.ShippedStatus = ShippedStatus.None;

                Log.ReleaseVerbose("Set bezahlt ...");
                _shopHelper.SetSellerTransactions(setSellerTransactionsParameter);
                Log.ReleaseVerbose("... bezahlt set!");
                _shopHelper.UpdateSessionExpiration();
                _shopHelper.Save(Unicorn, Shop);

                onSuccess.Invoke(null);
            }
            catch (FaultException fex)
            {
                int errorCode = HandleFaultException(fex);
                if (!HandleKnownErrorCode(onError, errorCode))
                {
                    error = fex.Message;
                    if (fex.InnerException != null && fex.InnerException.Message.HasContent())
                        error = error + " || InnerException: " + fex.InnerException.Message;
                }
            }
            catch (RichardoHelperJsonException jex)
            {
                string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";

                foreach (var errorCode in jex.JsonError.ErrorCodes)
                {
                    if (!HandleKnownErrorCode(onError, errorCode.Key))
                    {
                        error += $"ErrorCode:{errorCode.Key} {errorCode.Value}{Environment.NewLine}";
                    }
                }

                if (!String.IsNullOrWhiteSpace(error))
                {
                    error = errorCodeType + Environment.NewLine + error;
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException is FaultException innerFaultException)
                {
                    int errorCode = HandleFaultException(innerFaultException);
                    if (!HandleKnownErrorCode(onError, errorCode))
                    {
                        error = innerFaultException.Message;
                        if (innerFaultException.InnerException != null && innerFaultException.InnerException.Message.HasContent())
                            error += " || InnerException: " + innerFaultException.InnerException.Message;
                    }
                }
                else
                {
                    error = ex.InnerException != null && ex.InnerException.Message.HasContent() ? ex.InnerException.Message : ex.Message;
                }
            }
            finally
            {
                if (!String.IsNullOrEmpty(error))
                {
                    Log.Warning("Exception on SetBezahlt: " + error, Shop, setSellerTransactionsParameter);
                    onError.Invoke(new ItemError(error, false).ToList());
                }
            }
        }

        /// <summary>
        /// Sends one positive rating per article line, using the stripped feedback text as comment.
        /// onSuccess or onError runs once per article, so an order with several lines produces
        /// several callbacks.
        /// </summary>
        public override void SetFeedback(Bestellung bestellung, string feedback, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            foreach (var artikel in bestellung.Artikel)
            {
                InsertRatingParameter insertRatingParameter = new InsertRatingParameter();
                string error = string.Empty;

                try
                {
                    CheckToken();
                    insertRatingParameter.Comment = HtmlUtils.StripHtml(feedback);
                    insertRatingParameter.RatingMark = RatingMark.Positive;
                    insertRatingParameter.ArticleId = TextUtils.CatchParseErrors(artikel.ShopId, int.Parse, 0);
                    insertRatingParameter.ToCustomerId = TextUtils.CatchParseErrors(bestellung.Kunde.MarktplatzKundennummer, int.Parse, 0);

                    Log.ReleaseVerbose("Set feedback for:");
                    Log.ReleaseVerbose("customer id: {0}", TextUtils.CatchParseErrors(bestellung.Kunde.MarktplatzKundennummer, int.Parse, 0));
                    Log.ReleaseVerbose("article id: {0}", TextUtils.CatchParseErrors(artikel.ShopId, int.Parse, 0));
                    Log.ReleaseVerbose("comment: {0}", HtmlUtils.StripHtml(feedback));
                    // The call is skipped when the comment is empty or an id does not parse to a
                    // positive number; the finally block still invokes onSuccess for that article.
                    if (TextUtils.HasContent(insertRatingParameter.Comment) && insertRatingParameter.ArticleId > 0 && insertRatingParameter.ToCustomerId > 0)
                    {
                        insertRatingParameter.AntiforgeryToken = GetAntiforgeryToken();
                        Log.ReleaseVerbose("Set feedback ...");
                        _shopHelper.InsertRating(insertRatingParameter);
                        Log.ReleaseVerbose("... feedback set!");
                        _shopHelper.UpdateSessionExpiration();
                        _shopHelper.Save(Unicorn, Shop);
                    }
                }
                catch (FaultException fex)
                {
                    int errorCode = HandleFaultException(fex);
                    if (!HandleKnownErrorCode(onError, errorCode))
                    {
                        error = fex.Message;
                        if (fex.InnerException != null && fex.InnerException.Message.HasContent())
                            error = error + " || InnerException: " + fex.InnerException.Message;
                    }
                }
                catch (RichardoHelperJsonException jex)
                {
                    string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";

                    foreach (var errorCode in jex.JsonError.ErrorCodes)
                    {
                        if (!HandleKnownErrorCode(onError, errorCode.Key))
                        {
                            error += $"ErrorCode:{errorCode.Key} {errorCode.Value}{Environment.NewLine}";
                        }
                    }

                    if (!String.IsNullOrWhiteSpace(error))
                    {
                        error = errorCodeType + Environment.NewLine + error;
                    }
                }
                catch (Exception ex)
                {
                    if (ex.InnerException is FaultException innerFaultException)
                    {
                        int errorCode = HandleFaultException(innerFaultException);
                        if (!HandleKnownErrorCode(onError, errorCode))
                        {
                            error = innerFaultException.Message;
                            if (innerFaultException.InnerException != null && innerFaultException.InnerException.Message.HasContent())
                                error += " || InnerException: " + innerFaultException.InnerException.Message;
                        }
                    }
                    else
                    {
                        error = ex.InnerException != null && ex.InnerException.Message.HasContent() ? ex.InnerException.Message : ex.Message;
                    }
                }
                finally
                {
                    if (!String.IsNullOrEmpty(error))
                    {
                        Log.Warning("Exception on SetFeedback: " + error, Shop, insertRatingParameter);
                        onError.Invoke(new ItemError(error, false).ToList());
                    }
                    else
                    {
                        onSuccess.Invoke(null);
                    }
                }
            }
        }

        /// <summary>
        /// Prüft ob das Token noch gültig ist, sonst wird eins angefordert.
        /// </summary>
        private void CheckToken(bool handleError = true)
        {
            // Reloads the helper state, then requests a new token when the token has expired and
            // again when the session has expired, so both conditions can cause two logins.
            // Failures are only logged, so callers carry on with whatever token is stored.
            try
            {
                lock (tokenLock)
                {
                    _shopHelper.Load(Unicorn, Shop);
                    if (_shopHelper.IsTokenExpired())
                    {
                        Log.Info("Ricardo token expired, get new token");
                        GetNewToken();
                    }

                    if (_shopHelper.IsSessionExpired())
                    {
                        Log.Info("Ricardo session is expired, refreshing token");
                        GetNewToken();
                    }

                    _shopHelper.Save(Unicorn, Shop);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Returns Guid.Empty when the key cannot be fetched; faults pass through
        /// HandleFaultException and other errors are logged.
        /// </summary>
        private Guid GetAntiforgeryToken()
        {
            Guid key = Guid.Empty;
            try
            {
                key = _shopHelper.GetAntiforgeryTokenKey();
            }
            catch (FaultException fex)
            {
                HandleFaultException(fex);
            }
            catch (RichardoHelperJsonException jex)
            {
                string errorCodeType = $"ErrorCodesType {jex.JsonError.ErrorCodesType}";
                string error = string.Empty;

                foreach (var errorCode in jex.JsonError.ErrorCodes)
                {
                    error += $"ErrorCode:{errorCode.Key} {errorCode.Value}{Environment.NewLine}";
                }

                if (!String.IsNullOrWhiteSpace(error))
                {
                    error = errorCodeType + Environment.NewLine + error;
                }

                Log.Warning(error, Shop);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    ExceptionUtils.DoCatched(() => HandleFaultException(ex.InnerException as FaultException));
                }

                Log.Warning("Exception on CreateAntiforgeryToken: {0}", Shop, ex.Message);
            }
            return key;
        }

        /// <summary>
        /// Full login: fetch a temporary credential, post the account's nick, password and that
        /// credential, each value encoded with Serialize, then wait 3 s and exchange the credential
        /// for a token. The answer must contain success and must not contain false, compared
        /// case-insensitively; otherwise the method returns false with the stored token unchanged.
        /// </summary>
        private bool GetNewToken()
        {
            Log.ReleaseVerbose("Check token ...");
            lock (getNewTokenLock)
            {
                _shopHelper.Load(Unicorn, Shop);
                TemporaryCredentialResult temporaryToken = _shopHelper.GetTemporaryToken();

                if (temporaryToken == null)
                {
                    Log.Warning("tempToken was null !!!", Shop);
                    return false;
                }

                Dictionary<string, object> values = new Dictionary<string, object>()
                {
                    { "CustomerNick", _shopHelper.Username },
                    { "CustomerPassword", _shopHelper.Password },
                    { "Token", temporaryToken.TemporaryCredentialKey },
                    { "CountryId", 2 },
                };

                string result = string.Empty;
                try
                {
                    result = HttpUtils.Post("https://www.ricardo.ch/apiconnect/login/saveinfo/saveinfo", values, Serialize);
                }
                catch (Exception ex)
                {
                    Log.Warning("Konnte Token nicht erneuern. {0}", Shop, ex.Message);
                }

                // A failed post leaves result empty, which fails this same test.
                if (!result.ToLower().Contains("success") || result.ToLower().Contains("false"))
                {
                    Log.Warning("Konnte Token nicht erneuern. Kennwort falsch ?", Shop);
                    return false;
                }

                Thread.Sleep(3000);

                TokenCredentialResult tokenCredentialResult = _shopHelper.GenerateToken(temporaryToken);
                _shopHelper.SetTokenToRicardoAccess(tokenCredentialResult);

                // The new expiry and an extended session expiry are saved at once, so other
                // instances that reload from Unicorn see the new token.
                _shopHelper.TokenExpirationDate = tokenCredentialResult.TokenExpirationDate;
                _shopHelper.UpdateSessionExpiration();
                _shopHelper.Save(Unicorn, Shop);
                Log.ReleaseVerbose("... Token checked!");
                return TextUtils.HasContent(tokenCredentialResult);
            }
        }

        /// <summary>
        /// Refreshes the current token credential, stores its new expiry and session duration, then
        /// waits 5 s. Each failure type is logged in its own way and yields false; a FaultException
        /// reaches HandleFaultException only when handleError is true.
        /// </summary>
        private bool RefreshToken(bool handleError = true)
        {
            bool refreshed = false;
            lock (refreshTokenLock)
            {
                _shopHelper.Load(Unicorn, Shop);
                try
                {
                    Log.ReleaseVerbose("start refreshing token");
                    var result = _shopHelper.RefreshTokenCredential(new RefreshTokenCredentialParameter { TokenCredentialKey = _shopHelper.CurrentToken });
                    _shopHelper.TokenExpirationDate = result.TokenCredential.TokenExpirationDate;
                    _shopHelper.SessionDuration = result.TokenCredential.SessionDuration;
                    _shopHelper.UpdateSessionExpiration();
                    Log.ReleaseVerbose("finished refreshing token");

                    refreshed = true;
                    Thread.Sleep(5000);
                }
                catch (MessageSecurityException ex)
                {
                    Exception inner = ex.InnerException;
                    if (inner == null)
                    {
                        Log.ReleaseVerbose("Unknown MessageSecurityException : {0}", ex.Message);
                        return false;
                    }

                    // The inner message decides what is logged: wrong password, token that cannot
                    // be refreshed, or unknown.
                    if (inner.Message.Contains("CheckPasswordWrongPassword"))
                    {
                        Log.Warning("Incorrect partnership informations", Shop);
                    }
                    else if (inner.Message.Contains("TokenError"))
                    {
                        Log.ReleaseVerbose("Token cannot be refreshed. Maybe its session is still valid ?");
                    }
                    else
                    {
                        Log.ReleaseVerbose("Unknown MessageSecurityException : {0}", ex.Message);
                    }

                    refreshed = false;
                }
                catch (WebException ex)
                {
                    Log.Warning("Unknown Exception 1: {0}", Shop, ex.Message);
                    HttpWebResponse response = ex.Response as HttpWebResponse;

                    if (response != null)
                    {
                        Log.Warning("Statuscode : {0}", Shop, response.StatusCode);
                        Log.Warning("StatusDescription : {0}", Shop, response.StatusDescription);
                    }

                    refreshed = false;
                }
                catch (FaultException fex)
                {
                    if (handleError)
                    {
                        HandleFaultException(fex);
                    }

                    refreshed = false;
                }
                catch (Exception ex)
                {
                    Log.Warning("Unknown Exception 3: {0}", Shop, ex.Message);
                    if (ex.InnerException != null)
                    {
                        Log.Warning("InnerException : {0}", Shop, ex.InnerException.Message);
                    }

                    refreshed = false;
                }
                _shopHelper.Save(Unicorn, Shop);
            }

            return refreshed;
        }

        /// <summary>
        /// Logs the fault, extracts a numeric error code from its detail (-1 when none is found)
        /// and acts on it: code 8 expires the token and runs CheckToken, code 18 or a reason
        /// containing banned deactivates the shop and its sync flags. A message containing
        /// sessionexpired requests a new token, and one containing credit, card or paymentoption
        /// deactivates Kreditkarte and SalariumPayment. Each part runs in its own try, so a failing
        /// step does not stop the others.
        /// </summary>
        private int HandleFaultException(FaultException fex)
        {
            int errorCode = -1;
            try
            {
                Log.Warning("Message: {0}", Shop, fex.Message + (fex.InnerException != null && fex.InnerException.Message.HasContent() ? " || InnerException: " + fex.InnerException.Message : string.Empty));
                Log.Warning("Fault: {0}", Shop, fex.Code.Name);
                Log.Warning("Action: {0}", Shop, fex.Action);
                Log.Warning("Reason: {0}", Shop, fex.Reason);
                XmlElement xmlError = fex.CreateMessageFault().GetDetail<XmlElement>();

                if (xmlError.InnerXml.HasContent())
                {
                    Log.Warning("Detail: {0}", Shop, xmlError.InnerXml);
                }

                try
                {
                    if (xmlError.InnerXml.Contains("<a:Key>"))
                    {
                        // Takes 20 characters from the opening a:Key element and cuts at its
                        // closing element. Example: the text starting with the a:Key element
                        // holding 81 is reduced to 81. A missing element or a detail too short for
                        // 20 characters throws, the throw is swallowed, and the code stays -1 for
                        // the next attempt.
                        var pos = xmlError.InnerXml.Substring(xmlError.InnerXml.IndexOf("<a:Key>"), 20);
                        pos = pos.Replace("<a:Key>", string.Empty);
                        pos = pos.Substring(0, pos.IndexOf("</a:Key>"));
                        pos = pos.Trim();
                        errorCode = TextUtils.CatchParseErrors(pos, int.Parse, -1);
                    }
                }
                catch
                {

                }

                try
                {
                    // The fallbacks try the unprefixed Key element and then the lower-case key
                    // element, each only while no code has been found.
                    if (errorCode < 0)
                    {
                        var pos = xmlError.InnerXml.Substring(xmlError.InnerXml.IndexOf("<Key>"), 20);
                        pos = pos.Replace("<Key>", string.Empty);
                        pos = pos.Substring(0, pos.IndexOf("</Key>"));
                        pos = pos.Trim();
                        errorCode = TextUtils.CatchParseErrors(pos, int.Parse, -1);
                    }
                }
                catch
                {

                }

                try
                {
                    if (errorCode < 0)
                    {
                        var pos = xmlError.InnerXml.Substring(xmlError.InnerXml.IndexOf("<key>"), 20);
                        pos = pos.Replace("<key>", string.Empty);
                        pos = pos.Substring(0, pos.IndexOf("</key>"));
                        pos = pos.Trim();
                        errorCode = TextUtils.CatchParseErrors(pos, int.Parse, -1);
                    }
                }
                catch
                {

                }



                Log.Warning("Error Code: {0}", Shop, errorCode);

                // Setting the expiry one minute in the past makes the CheckToken call right after
                // it fetch a new token.
                if (errorCode == 8)
                {
                    Log.Warning("Token is exceedet, flag token for renewal", Shop);
                    _shopHelper.TokenExpirationDate = DateTime.Now.AddMinutes(-1);
                    _shopHelper.Save();
                    CheckToken(false);
                }

                // A ban expires both token and session, switches off the shop and its article,
                // category and order sync, and saves the settings so the change outlives this
                // instance.
                if (errorCode == 18 || (fex.Reason != null && fex.Reason.ToString().HasContent() && fex.Reason.ToString().ToLower().Contains("banned")))
                {
                    Log.Warning("Ricardo has banned this shop", Shop);
                    _shopHelper.SessionExpirationDate = DateTime.Now.AddMinutes(-1);
                    _shopHelper.TokenExpirationDate = DateTime.Now.AddMinutes(-1);
                    _shopHelper.Save();
                    ShopSettings.ShopAktiv = false;
                    ShopSettings.SyncArtikel = false;
                    ShopSettings.SyncKategorien = false;
                    ShopSettings.SyncBestellungen = false;
                    SettingsConnector.SaveSettings(Unicorn, nameof(RicardoConnector), Shop, ShopSettings, true);
                }
            }
            catch
            {
                // ignore
            }

            try
            {
                // GetNewToken's result only decides which message is logged; the session expiry is
                // extended in either case.
                if (fex.Message.ToLower().Contains("sessionexpired"))
                {
                    if (GetNewToken())
                    {
                        Log.Info("Session was exceedet, successfully refresehd session");
                    }
                    else
                    {
                        Log.Info("Session is not exceedet, not need to create new session");
                    }
                }

                _shopHelper.UpdateSessionExpiration();
            }
            catch
            {
                // ignore
            }

            try
            {
                if (fex.Message.ToLower().Contains("credit") ||
                    fex.Message.ToLower().Contains("card") ||
                    fex.Message.ToLower().Contains("paymentoption"))
                {
                    // Every matching entry is switched off, and the whole settings object is saved
                    // again after each one.
                    for (int zai = 0; zai < ShopSettings.ZahlungsartEinstellungen.Count; zai++)
                    {
                        ZahlungsartEinstellung zaei = ShopSettings.ZahlungsartEinstellungen[zai];

                        bool dosave = false;

                        if (zaei.Zahlungsart == Zahlungsart.Kreditkarte || zaei.Zahlungsart == Zahlungsart.SalariumPayment)
                        {
                            zaei.Aktiv = false;
                            dosave = true;
                        }

                        if (dosave)
                        {
                            SettingsConnector.SaveSettings(Unicorn, nameof(RicardoConnector), Shop, ShopSettings, true);
                        }
                    }
                }
            }
            catch
            {
                // ignore
            }

            return errorCode;
        }

        /// <summary>
        /// Returns true after reporting a known code through onError, false otherwise; callers
        /// build their own message only on false, so a known code is not reported twice.
        /// </summary>
        private static bool HandleKnownErrorCode(Action<List<ItemError>> onError, int errorCode)
        {
            if (errorCode == 65 || errorCode == 106)
            {
                onError.Invoke(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                return true;
            }
            //kategory not found
            if (errorCode == 3
                || errorCode == 7)
            {
                onError.Invoke(ItemError.Artikel.Allgemeines.PortalCategoryNotFound.ToList());
                return true;
            }

            if (errorCode == 10)
            {
                onError.Invoke(ItemError.Artikel.Preise.PriceTooHigh.ToList());
                return true;
            }

            //unknown category
            if (errorCode == 5)
            {
                onError.Invoke(ItemError.Kategorien.UnknownCategoryKategorien.ToList());
                return true;
            }
            //kategory cant have sub categorys
            if (errorCode == 13)
            {
                onError.Invoke(ItemError.Artikel.Allgemeines.PortalCategoryMustBeEndpoint.ToList());
                return true;
            }
            //kategory not allowed
            if (errorCode == 12 || errorCode == 14)
            {
                onError.Invoke(ItemError.Artikel.Allgemeines.PortalCategoryNotAllowed.ToList());
                return true;
            }
            //artikel braucht einen namen
            if (errorCode == 16)
            {
                onError.Invoke(ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                return true;
            }
            //artikel braucht eine beschreibung
            if (errorCode == 17)
            {
                onError.Invoke(ItemError.Artikel.Allgemeines.ArticleHasNoDescription.ToList());
                return true;
            }
            //Ricardo hats gebannt!
            if (errorCode == 18)
            {
                onError.Invoke(ItemError.Sonstiges.Authentifizierung.MerchantIsBlocked.ToList());
                return true;
            }
            //picture too big
            if (errorCode == 45)
            {
                onError.Invoke(ItemError.Artikel.Bilder.PictureSizeIsToBig.ToList());
                return true;
            }
            //too many pictures
            if (errorCode == 48)
            {
                onError.Invoke(ItemError.Artikel.Bilder.TooMuchPictures.ToList());
                return true;
            }
            //some unknown article errors
            if (errorCode == 58 || errorCode == 59)
            {
                onError.Invoke(ItemError.Artikel.Allgemeines.UnknownArticleAllgemeines.ToList());
                return true;
            }
            //credit limit overshoot
            if (errorCode == 63)
            {
                onError.Invoke(ItemError.Sonstiges.Kommunikation.CreditLimitExceedet.ToList());
                return true;
            }

            return false;
        }
        #endregion

        #region Berechtigung
        /// <summary>
        /// Bilder and Kurzbeschreibung are returned as the required base fields; the article and
        /// category checks below return empty lists.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>
            {
                ArtikelBaseFields.Bilder,
                ArtikelBaseFields.Kurzbeschreibung
            };
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>();
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }
        #endregion

        /// <summary>
        /// Encodes the form values posted by GetNewToken. Strings lose control characters, are
        /// URL-encoded with Encoding.Default and passed through HtmlUtils.FixEncode; bool becomes 1
        /// or 0; DateTime uses yyyy-MM-dd HH:mm:ss. Float, double and decimal get two decimals with
        /// any comma replaced by a dot, so 3.5 under a comma culture gives 3.50. Enums become their
        /// numeric value, null stays null, and anything else uses ToString.
        /// </summary>
        public static string Serialize(object value)
        {
            if (value == null)
                return null;
            if (value is string)
                return HtmlUtils.FixEncode(HttpUtility.UrlEncode(HtmlUtils.StripControlCharacters((string)value), Encoding.Default));
            if (value is bool)
                return ((bool)value) ? "1" : "0";
            if (value is DateTime)
                return string.Format("{0:yyyy-MM-dd HH:mm:ss}", value);
            if (value is float)
                return string.Format("{0:0.00}", value).Replace(',', '.');
            if (value is double)
                return string.Format("{0:0.00}", value).Replace(',', '.');
            if (value is decimal)
                return string.Format("{0:0.00}", value).Replace(',', '.');
            // ToInt64 yields the enum's underlying number; the culture passed in does not change
            // it.
            if (value.GetType().IsEnum && value.GetType().IsEnum)
                return ((IConvertible)value).ToInt64(Thread.CurrentThread.CurrentCulture).ToString();
            return value.ToString();
        }
    }
}
