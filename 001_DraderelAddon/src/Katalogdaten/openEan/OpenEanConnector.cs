/*
 * Enriches article data from an external EAN lookup service and writes the results back to the
 * Wawi database. OnCreate reads the connector's settings and at most once a day stamps the shop
 * settings with a new last-check time. Apply is then called per article: it skips articles whose
 * stored last-update date is still within the configured interval, and otherwise queries the
 * service by EAN, or by article name when no EAN exists. VerarbeiteResponse fills the in-memory
 * article from the response and stores today's date as a Wawi attribute. SendToWawi then persists
 * the article fields, the manufacturer and the attributes.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using TAttribut = Draderel.Wawi.JTL.Table.TAttribut;

namespace Draderel.Addon.Katalogdaten.openEan
{
    public class OpenEanConnector : KatalogDatenConnector
    {
        /// <summary>
        /// Stays false until OnCreate sets it, so Apply does nothing on an instance whose OnCreate
        /// has not run.
        /// </summary>
        public bool openEanActive;
        /// <summary>
        /// Defaults to five days back, so a shop with no stored last-check value is eligible for
        /// lookups on its first run.
        /// </summary>
        public DateTime openEanLastCheck = DateTime.Now.AddDays(-5);
        /// <summary>
        /// Interval name matched in HasProduktDatenblatt in German or English; OnCreate falls back
        /// to "month" when the setting is null.
        /// </summary>
        private string updateIntervall;
        private const string userID = "YOUR_OPENEAN_QUERY_ID";
        /// <summary>
        /// Name of the per-article Wawi attribute that holds the date of the last lookup, in
        /// dd.MM.yyyy format.
        /// </summary>
        private const string AttributLastUse = "unicorn|Katalogdaten|last update O";
        private bool DEBUG;

        public OpenEanConnector(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
        {
        }

        public override void OnCreate(DatabaseConnector wawi, DatabaseConnector unicorn)
        {
            base.OnCreate(wawi, unicorn);
            // DEBUG also forces the lookups on, regardless of the shop's catalogue-data setting.
            openEanActive = DEBUG || Settings.Katalogdaten;
            updateIntervall = Settings.OpenEanUpdateIntervall ?? "month";
            var data = Settings.OpenEanLastCheck;
            if (data.HasContent())
            {
                // The stored value is written with DateTime.ToString() below, and both that call
                // and this parse use the current culture.
                openEanLastCheck = DateTime.Parse(data);
            }
            if (openEanActive)
            {
                // Only the saved settings get the new time, while the openEanLastCheck field keeps
                // the old value, so this run still performs lookups. Example: a check stored 3
                // days ago lets Apply proceed now and saves the current time. An OnCreate within
                // the next 24 hours then reads that time, and Apply returns immediately.
                if (openEanLastCheck <= DateTime.Now.AddDays(-1))
                {
                    var shopSettings = ShopSettings.Load(unicorn, Shop);
                    shopSettings.OpenEanLastCheck = DateTime.Now.ToString();
                    SettingsConnector.SaveSettings(unicorn, nameof(OpenEanConnector), Shop, shopSettings);
                }
            }
            if (DEBUG)
            {
                openEanLastCheck = DateTime.Now.AddDays(-5);
            }
        }

        public override void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Common.Artikel artikel)
        {
            // Requires both the active flag and a last check more than one day old.
            if (!openEanActive || !(openEanLastCheck < DateTime.Now.AddDays(-1)))
            {
                return;
            }
            // An article whose last-update attribute is still within the interval gets no request
            // at all.
            if (HasProduktDatenblatt(wawi, artikel))
            {
            }
            else if (artikel.Ean.HasContent())
            {
                Log.Info(string.Format("Get openEAN Data for Artikel: {0} / EAN: {1}", artikel.Name, artikel.Ean));
                var data = Request(artikel.Ean);
                // Any non-OK result leaves the article untouched and writes nothing.
                if (data.Success == SuccessValue.OK)
                {
                    VerarbeiteResponse(wawi, artikel, data);
                    SendToWawi(wawi, artikel);
                    return;
                }
            }
            else
            {
                Log.Info(string.Format("Get openEAN Data for Artikel: {0}", artikel.Name));
                var dataEAn = RequestEan(artikel.Name);
                if (dataEAn.Success == SuccessValue.OK)
                {
                    // The name search returns a different response type, so its Success and Result
                    // are copied into an OpenEanResponse so that VerarbeiteResponse can process
                    // it.
                    var data = new OpenEanResponse
                    {
                        Success = dataEAn.Success,
                        Result = dataEAn.Result
                    };
                    VerarbeiteResponse(wawi, artikel, data);
                    SendToWawi(wawi, artikel);
                }
            }
        }

        /// <summary>
        /// Mutates the passed article in memory: only empty name, manufacturer, ASIN, EAN and
        /// description are filled, while attributes and search terms are added. The only database
        /// write here is the last-update attribute, saved before SendToWawi runs.
        /// </summary>
        private static void VerarbeiteResponse(DatabaseConnector wawi, Common.Artikel artikel, OpenEanResponse openEanResponse)
        {
            if (!artikel.Hersteller.Name.HasContent())
            {
                artikel.Hersteller.Name = openEanResponse.Result.Hersteller ?? string.Empty;
                Log.Info("got new hersteller data for {0}: {1}", artikel.Name, openEanResponse.Result.Hersteller);
            }
            if (!artikel.Name.HasContent())
            {
                // Prefers the detailed name over the short name.
                artikel.Name = openEanResponse.Result.Detailname ?? openEanResponse.Result.Name ?? string.Empty;
                Log.Info("got new name data for {0}: {1}", artikel.Name, openEanResponse.Result.Detailname ?? openEanResponse.Result.Name);
            }
            if (!artikel.Asin.HasContent())
            {
                artikel.Asin = openEanResponse.Result.ASIN;
                Log.Info("got new asin data for {0}: {1}", artikel.Name, openEanResponse.Result.ASIN);
            }
            if (!artikel.Ean.HasContent())
            {
                artikel.Ean = openEanResponse.Result.EAN;
                Log.Info("got ean for {0}: {1}", artikel.Name, openEanResponse.Result.EAN);
            }

            if (!artikel.Beschreibung.HasContent())
            {
                artikel.Beschreibung = openEanResponse.Result.Beschreibung;
                Log.Info("got new description data for {0}: {1}", artikel.Name, openEanResponse.Result.Beschreibung);
            }
            else if (
                !(TextUtils.ConvertUmlaute(HtmlUtils.ConvertSonderzeichen(
                        artikel.Beschreibung.ToLower().Trim())).Contains(
                        TextUtils.ConvertUmlaute(HtmlUtils.ConvertSonderzeichen((
                                                                                    openEanResponse.Result
                                                                                        .Beschreibung ?? string.Empty)
                            .ToLower().Trim())))))
            {
                artikel.Beschreibung = artikel.Beschreibung + "<br><br>" + openEanResponse.Result.Beschreibung;
                Log.Info("updated description data for {0}: {1}", artikel.Name, openEanResponse.Result.Beschreibung);
            }
            // Each returned attribute is stored as a flag with value "ja", and an exception from
            // Add skips only that attribute.
            foreach (var eigenschaft in openEanResponse.Result.Attribute)
            {
                var attribut = new Common.ArtikelAttribut
                {
                    Titel = eigenschaft,
                    Wert = "ja"
                };
                try
                {
                    artikel.ArtikelAttribute.Add(attribut);
                    Log.Info("got new attribute data for {0}: {1}", artikel.Name, eigenschaft);
                }
                catch (Exception)
                {
                }
            }
            if (openEanResponse.Result.Kategorie.HasContent())
            {
                // Commas are removed and the text is appended space-separated. Example: search
                // terms "tasse" plus category "Haushalt, Küche" become "tasse Haushalt Küche".
                artikel.Suchbegriffe += (artikel.Suchbegriffe.HasContent()
                    ? " " + openEanResponse.Result.Kategorie.Replace(",", string.Empty)
                    : openEanResponse.Result.Kategorie.Replace(",", string.Empty));
            }
            if (openEanResponse.Result.SubKategorie.HasContent())
            {
                artikel.Suchbegriffe += (artikel.Suchbegriffe.HasContent()
                    ? " " + openEanResponse.Result.SubKategorie.Replace(",", string.Empty)
                    : openEanResponse.Result.SubKategorie.Replace(",", string.Empty));
            }
            var attributLastUpdate = TArtikelAttribute.GetByArtikelIdName(wawi, artikel.WawiId, AttributLastUse) ?? TArtikelAttribute.Build(artikel.WawiId, AttributLastUse);
            // This must match the dd.MM.yyyy format that HasProduktDatenblatt parses, or every
            // later check returns false and the article is queried again.
            attributLastUpdate.Value = DateTime.Now.ToString("dd.MM.yyyy");
            TArtikelAttribute.Save(wawi, attributLastUpdate);
        }

        /// <summary>
        /// Each database step catches its own exception and logs it as a warning, so a failure in
        /// one part does not stop the later manufacturer and attribute steps.
        /// </summary>
        private void SendToWawi(DatabaseConnector wawi, Common.Artikel artikel)
        {
            TArtikel wawiArtikel = null;
            try
            {
                wawiArtikel = TArtikel.GetById(wawi, artikel.WawiId, false);
            }
            catch (Exception ex)
            {
                Log.Warning(ex.Message);
            }

            if (wawiArtikel != null)
            {
                // Updates the first existing description row or builds a new one for the article.
                var beschreibung = TArtikelBeschreibung.GetFirstByArtikelId(wawi, wawiArtikel.Id) ??
                                   TArtikelBeschreibung.Build(wawiArtikel.Id);

                beschreibung.Name = artikel.Name;
                beschreibung.Beschreibung = artikel.Beschreibung;
                wawiArtikel.Barcode = artikel.Ean;
                wawiArtikel.Suchbegriffe = artikel.Suchbegriffe;
                wawiArtikel.ASIN = artikel.Asin;
                wawiArtikel.Mod = DateTime.Now;
                try
                {
                    TArtikel.Save(wawi, wawiArtikel);
                    TArtikelBeschreibung.Save(wawi, beschreibung);
                    TLog.ArticleChanged(wawi, Shop, artikel, "(Katalogdaten)");
                }
                catch (Exception ex)
                {
                    Log.Warning(ex.Message);
                }
            }

            // Creates a manufacturer record by name only when none with that name exists yet.
            if (artikel.Hersteller?.Name.HasContent() == true &&
                !THersteller.ExistsByName(wawi, artikel.Hersteller.Name))
            {
                var hersteller = THersteller.Build(artikel.Hersteller.Name);
                THersteller.Save(wawi, hersteller);
            }
            foreach (var attribut in artikel.ArtikelAttribute)
            {
                // Truncates titles to 44 characters in place on the article's own attribute
                // objects, and the lookup below uses the truncated title.
                attribut.Titel = (attribut.Titel.Length > 44 ? attribut.Titel.Substring(0, 44) : attribut.Titel);
                var wawiAttribute = new TAttribut();
                try
                {
                    wawiAttribute = wawi.Select<TAttribut>()
                        .Where(TAttribut.Columns.Artikel, artikel.WawiId)
                        .Where(TAttribut.Columns.Name, attribut.Titel)
                        .ExecuteFirst();
                }
                catch (Exception ex)
                {
                    Log.Warning(ex.Message);
                }
                // No attribute with this title exists for the article: a new text row is saved and
                // read back by the Id present on it after saving. Only when that read returns a
                // row is an attribute created that points to it through Text.
                if (wawiAttribute == null)
                {
                    var textAttr = new TTextattr { Value = attribut.Wert };
                    try
                    {
                        wawi.Save(textAttr);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex.Message);
                    }
                    var textAttrSelect = new TTextattr();
                    try
                    {
                        textAttrSelect = wawi.Select<TTextattr>()
                            .Where(TTextattr.Columns.ID, textAttr.Id)
                            .ExecuteFirst();
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex.Message);
                    }
                    if (textAttrSelect != null)
                    {
                        var newAttr = new TAttribut
                        {
                            Artikel = artikel.WawiId,
                            Name = attribut.Titel,
                            Text = textAttrSelect.Id
                        };
                        try
                        {
                            wawi.Save(newAttr);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex.Message);
                        }
                    }
                }
                else
                {
                    var textAttr = new TTextattr();
                    try
                    {
                        textAttr = wawi.Select<TTextattr>()
                            .Where(TTextattr.Columns.ID, wawiAttribute.Text)
                            .ExecuteFirst();
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex.Message);
                    }
                    if (textAttr != null)
                    {
                        // Updates the existing text row in place, and on success continues with
                        // the next attribute.
                        textAttr.Value = attribut.Wert;
                        try
                        {
                            wawi.Save(textAttr);
                            continue;
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex.Message);
                        }
                    }
                    // Reached when the linked text row is missing or could not be saved: a new
                    // text row is created, and the existing attribute is repointed to it with
                    // String set to 0.
                    var newTextAttr = new TTextattr {Value = attribut.Wert};
                    try
                    {
                        wawi.Save(newTextAttr);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex.Message);
                    }
                    var textAttrSelect = new TTextattr();
                    try
                    {
                        textAttrSelect = wawi.Select<TTextattr>()
                            .Where(TTextattr.Columns.ID, newTextAttr.Id)
                            .ExecuteFirst();
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex.Message);
                    }
                    if (textAttrSelect != null)
                    {
                        wawiAttribute.Text = textAttrSelect.Id;
                        wawiAttribute.String = 0;
                        try
                        {
                            wawi.Save(wawiAttribute);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true while the last-update date plus the interval is still at or after now. A
        /// missing or unparsable date, or an unknown interval name, returns false, which lets a
        /// lookup happen. Example: with "week" and a last update 20 days ago, 20 exceeds 7, so the
        /// result is false.
        /// </summary>
        private bool HasProduktDatenblatt(DatabaseConnector wawi, Common.Artikel artikel)
        {
            var attributLastUpdate = TArtikelAttribute.GetByArtikelIdName(wawi, artikel.WawiId, AttributLastUse);
            if (attributLastUpdate?.Value == null)
                return false;
            if (!DateTime.TryParseExact(attributLastUpdate.Value, "dd.MM.yyyy", null, System.Globalization.DateTimeStyles.None, out var val))
                return false;
            switch (updateIntervall.ToLower())
            {
                // Once any valid last-update date exists, these settings never fetch again.
                case "einmalig":
                case "never":
                    return true;
                case "täglich":
                case "day":
                    return val.AddDays(1) >= DateTime.Now;
                case "wöchentlich":
                case "week":
                    return val.AddDays(7) >= DateTime.Now;
                case "monatlich":
                case "month":
                    return val.AddMonths(1) >= DateTime.Now;
                case "jährlich":
                case "year":
                    return val.AddYears(1) >= DateTime.Now;
            }
            return false;
        }

        private OpenEanResponse Request(string ean)
        {
            // The response is decoded as ISO-8859-1 and parsed by the OpenEanResponse constructor.
            var response = HttpUtils.Get(
                $"http://openean.kaufkauf.net/?ean={ean}&cmd=query&queryid={userID}", System.Text.Encoding.GetEncoding("ISO-8859-1"));

            return new OpenEanResponse(response);
        }

        private OpenEanResponseEan RequestEan(string artikel)
        {
            // The name has its control characters stripped and is URL-encoded with the system
            // default encoding before FixEncode runs, and the reply is read as ISO-8859-1.
            var response =
                HttpUtils.Get(
                    $"http://www.opengtindb.org/rev.php?queryid={userID}&cmd=search&product={HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(HtmlUtils.StripControlCharacters(artikel), System.Text.Encoding.Default))}", System.Text.Encoding.GetEncoding("ISO-8859-1"));

            return new OpenEanResponseEan(response);
        }
    }
}
