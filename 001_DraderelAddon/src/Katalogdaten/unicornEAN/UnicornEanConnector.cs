/*
 * Completes ERP articles with data from the unicornEAN catalogue portal. OnCreate reads the shop
 * settings and, when the feature is on and the stored last check is over a day old, saves the
 * current time as the new last check. Apply then queries the portal for each eligible article.
 * VerarbeiteResponse merges the answer into the in-memory article and stamps a per-article
 * last-use date, and SendToWawi writes the names, codes, descriptions, attributes and any missing
 * maker back to the database. That date attribute, written as dd.MM.yyyy and read by
 * HasProduktDatenblatt, keeps an article from being looked up again within the configured
 * interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Draderel.Addon.Katalogdaten.unicornEAN.Communication;
using Draderel.Addon.Katalogdaten.unicornEAN.Response;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using TAttribut = Draderel.Wawi.JTL.Table.TAttribut;

namespace Draderel.Addon.Katalogdaten.unicornEAN
{
    public class UnicornEanConnector : KatalogDatenConnector
    {
        #region Properties

        /// <summary>
        /// Per-article attribute holding the last lookup date in dd.MM.yyyy; VerarbeiteResponse
        /// writes it and HasProduktDatenblatt reads it.
        /// </summary>
        private const string AttributLastUse = "unicorn|Katalogdaten|last update U";

        /// <summary>The catalogue portal; Request posts to its api.php.</summary>
        public static string Url { get; set; } = "http://storage.catalog-provider.example";

        /// <summary>
        /// Passed to Request, which hashes it with the nonce key and uses it to check the answer
        /// key.
        /// </summary>
        private const string ApiKey = "YOUR_API_KEY";

        /// <summary>
        /// Lower-cased before matching; English and German interval names are accepted, and any
        /// other value means a lookup on every eligible run.
        /// </summary>
        private string updateIntervall;

        /// <summary>
        /// This and the next two flags all follow the one Katalogdaten setting read in OnCreate.
        /// </summary>
        public bool unicornEanActive;

        public bool unicornEanActiveDescription;

        public bool unicornEanActiveAttribute;

        /// <summary>
        /// Starts five days back so that, with no stored value, the once-a-day gate in Apply is
        /// open.
        /// </summary>
        public DateTime unicornEanLastCheck = DateTime.Now.AddDays(-5);

        #endregion

        public UnicornEanConnector(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
        {
        }

        public override void OnCreate(DatabaseConnector wawi, DatabaseConnector unicorn)
        {
            base.OnCreate(wawi, unicorn);
            updateIntervall = Settings.UnicornEanUpdateIntervall ?? "month"; // never,day,week,month,year
            unicornEanActive = Settings.Katalogdaten;
            unicornEanActiveDescription = Settings.Katalogdaten;
            unicornEanActiveAttribute = Settings.Katalogdaten;
            var lastCheck = Settings.UnicornEanLastCheck;

            // DateTime.Parse reads the text in the current culture, matching the
            // DateTime.Now.ToString() used to write it.
            if (lastCheck.HasContent(false))
                unicornEanLastCheck = DateTime.Parse(lastCheck);

            // The new time goes only to the saved settings, and the field keeps the old value. So
            // Apply still runs in this pass, and the gate closes once a later OnCreate reads the
            // saved time back.
            if (unicornEanActive && unicornEanLastCheck <= DateTime.Now.AddDays(-1))
            {
                var setting = ShopSettings.Load(unicorn, Shop);
                setting.UnicornEanLastCheck = DateTime.Now.ToString();
                SettingsConnector.SaveSettings(unicorn, typeof(UnicornEanConnector).Name, Shop, setting, false);
            }
        }

        /// <summary>
        /// As the other catalogue add-ons: looks the article up by its EAN (or MPN and maker) at most
        /// once a day and not while its data sheet is current, fills what it lacks from the portal's
        /// answer and writes it to the ERP.
        /// </summary>
        public override void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Common.Artikel artikel)
        {
            // Skips the article when the feature is off, the last check is under a day old, or its
            // data sheet is still within the update interval.
            if (!unicornEanActive || !(unicornEanLastCheck < DateTime.Now.AddDays(-1)) || HasProduktDatenblatt(wawi, artikel))
                return;
            // An EAN or an MPN is needed to look the article up; empty values are dropped from the
            // request by BuildParameters.
            if (!artikel.Ean.HasContent(false) && !artikel.Mpn.HasContent(false))
                return;

            Log.Info("Get unicornEAN Data for Artikel: {0} / EAN: {1}", artikel.Name, artikel.Ean);
            Answer answer = new Request(ApiKey, Url, "post").Send("getEan", new Dictionary<string, string>
            {
                { nameof(Answers.EAN), artikel.Ean }, { nameof(Answers.MPN), artikel.Mpn }, { nameof(Answers.Hersteller), artikel.Hersteller?.Name }
            });
            // A null answer covers failed or rejected requests as well as answers without product
            // data.
            if (answer?.answer == null)
                return;

            VerarbeiteResponse(wawi, artikel, answer.answer);
            SendToWawi(wawi, artikel);
        }

        private bool HasProduktDatenblatt(DatabaseConnector wawi, Common.Artikel artikel)
        {
            var att = TArtikelAttribute.GetByArtikelIdName(wawi, artikel.WawiId, AttributLastUse);
            if (att?.Value == null) return false;

            // A missing or unparsable date counts as no data sheet, so the article is looked up.
            if (!DateTime.TryParseExact(att.Value, "dd.MM.yyyy", null, System.Globalization.DateTimeStyles.None,
                out var lastuse)) return false;

            // The stored date has no time part and counts from midnight. Example: last use 10.03
            // with week stays current until 17.03 00:00 and is looked up again after that; never
            // and einmalig keep it current for good.
            switch (updateIntervall.ToLower())
            {
                case "never":
                case "einmalig":
                    return true;
                case "day":
                case "täglich":
                    return lastuse.AddDays(1) >= DateTime.Now;
                case "week":
                case "wöchentlich":
                    return lastuse.AddDays(7) >= DateTime.Now;
                case "month":
                case "monatlich":
                    return lastuse.AddMonths(1) >= DateTime.Now;
                case "year":
                case "jährlich":
                    return lastuse.AddYears(1) >= DateTime.Now;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Writes the merged article back: the name, the MPN as HAN, the EAN as barcode and the
        /// modification time always, descriptions only when enabled, then each attribute, and
        /// finally a maker row. If the ERP article cannot be loaded, only the maker step runs.
        /// </summary>
        private void SendToWawi(DatabaseConnector wawi, Common.Artikel artikel)
        {
            TArtikel wartikel = null;
            try
            {
                wartikel = TArtikel.GetById(wawi, artikel.WawiId);
            }
            catch (Exception ex)
            {
                Log.Warning(ex.Message);
            }

            if (wartikel != null)
            {
                // Reuses the article's first description row, or builds a new one.
                var beschreibung = TArtikelBeschreibung.GetFirstByArtikelId(wawi, wartikel.Id) ??
                                   TArtikelBeschreibung.Build(wartikel.Id);
                beschreibung.Name = artikel.Name;
                wartikel.HAN = artikel.Mpn;
                wartikel.Barcode = artikel.Ean;
                wartikel.Mod = DateTime.Now;

                if (unicornEanActiveDescription)
                {
                    beschreibung.Beschreibung = artikel.Beschreibung;
                    beschreibung.KurzBeschreibung = artikel.KurzBeschreibung;
                }

                TArtikel.Save(wawi, wartikel);
                TArtikelBeschreibung.Save(wawi, beschreibung);

                TLog.ArticleChanged(wawi, Shop, artikel, "(Katalogdaten)");


                foreach (var attr in artikel.ArtikelAttribute)
                {
                    // Attributes titled exactly "last update U" are written even when attribute
                    // writing is off.
                    if (unicornEanActiveAttribute || attr.Titel.Equals("last update U"))
                    {
                        var att = new TAttribut();
                        try
                        {
                            att = wawi.Select<TAttribut>()
                                .Where(TAttribut.Columns.Artikel, (int) artikel.WawiId)
                                .Where(TAttribut.Columns.Name, attr.Titel).ExecuteFirst();
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex.Message);
                        }

                        // No attribute row yet: a text value row is inserted first so its Id can
                        // go into the new attribute row, and the typed updates below are skipped.
                        if (att == null)
                        {
                            var text = new TTextattr {Value = attr.Wert};
                            wawi.Insert(text);
                            att = new TAttribut
                            {
                                Artikel = artikel.WawiId,
                                Name = attr.Titel,
                                Text = text.Id
                            };
                            wawi.Save(att);
                            continue;
                        }

                        // An existing attribute is updated in each typed value slot whose id is
                        // non-zero, checked in the order string, text, int, float.
                        if (att.String != 0)
                        {
                            var stringAttr = new TString();
                            try
                            {
                                stringAttr = wawi.Select<TString>().Where(TString.Columns.ID, att.String).ExecuteFirst();
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex.Message);
                            }

                            stringAttr.Value = attr.Wert;
                            wawi.Save(stringAttr);
                        }

                        if (att.Text != 0)
                        {
                            var textAttr = new TTextattr();
                            try
                            {
                                textAttr = wawi.Select<TTextattr>().Where(TTextattr.Columns.ID, att.Text).ExecuteFirst();
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex.Message);
                            }

                            textAttr.Value = attr.Wert;
                            wawi.Save(textAttr);
                        }

                        if (att.Int != 0)
                        {
                            var intAttr = new TInt();
                            try
                            {
                                intAttr = wawi.Select<TInt>().Where(TInt.Columns.ID, att.Int).ExecuteFirst();
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex.Message);
                            }

                            // A value that is not an int, e.g. "12 cm", moves the attribute to a
                            // new text row and clears its int link; the text slot was checked
                            // earlier, so that new row is not touched again in this pass.
                            try
                            {
                                intAttr.Value = Convert.ToInt32(attr.Wert);
                                wawi.Save(intAttr);
                            }
                            catch
                            {
                                var text = new TTextattr {Value = attr.Wert};
                                wawi.Save(text);
                                att.Text = text.Id;
                                att.Int = 0;
                                wawi.Save(att);
                            }
                        }

                        if (att.Float != 0)
                        {
                            var floatAttr = new TFloat();
                            try
                            {
                                floatAttr = wawi.Select<TFloat>().Where(TFloat.Columns.ID, att.Float).ExecuteFirst();
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex.Message);
                            }

                            try
                            {
                                floatAttr.Value = (decimal) Convert.ToDouble(attr.Wert);
                                wawi.Save(floatAttr);
                            }
                            catch
                            {
                                var text = new TTextattr {Value = attr.Wert};
                                wawi.Save(text);
                                att.Text = text.Id;
                                att.Float = 0;
                                wawi.Save(att);
                            }
                        }
                    }
                }
            }

            // Runs even when the ERP article could not be loaded, and creates a maker only for a
            // non-empty name not yet stored.
            if (artikel.Hersteller?.Name?.HasContent(false) == true &&
                !THersteller.ExistsByName(wawi, artikel.Hersteller.Name))
            {
                var hersteller = THersteller.Build(artikel.Hersteller.Name);
                THersteller.Save(wawi, hersteller);
            }
        }

        /// <summary>
        /// Merges the answer into the article in memory. Name, maker, MPN and EAN are filled only
        /// where they are empty, descriptions are added or appended, and attributes are set by
        /// title. Finally it stamps the last-use date in the database.
        /// </summary>
        private void VerarbeiteResponse(DatabaseConnector wawi, Common.Artikel artikel, Answers answer)
        {
            if (!artikel.Name.HasContent(false))
            {
                artikel.Name = answer.Produktbezeichnung;
                Log.Info("got new name data for {0}: {1}", artikel.Name, answer.Produktbezeichnung);
            }

            var hersteller = answer.Hersteller;
            // Only the part before the first comma is taken, e.g. "Maker, Town" becomes "Maker".
            if (hersteller != null && hersteller.Contains(","))
                hersteller = hersteller.Substring(0, hersteller.IndexOf(','));

            if (hersteller != null && !artikel.Hersteller.Name.HasContent(false))
            {
                artikel.Hersteller.Name = hersteller;
                Log.Info("got new hersteller data for {0}: {1}", artikel.Name, hersteller);
            }

            if (!artikel.Mpn.HasContent(false))
            {
                artikel.Mpn = answer.MPN;
                Log.Info("got new mpn data for {0}: {1}", artikel.Name, answer.MPN);
            }

            if (!artikel.Ean.HasContent(false))
            {
                artikel.Ean = answer.EAN;
                Log.Info("got ean for {0}: {1}", artikel.Name, answer.EAN);
            }

            if (unicornEanActiveDescription)
            {
                // Texts containing jtl in any case, or siehe or hallo welt exactly as written, are
                // ignored.
                if (answer.Langbeschreibung.HasContent(false)
                    && !answer.Langbeschreibung.ToLower().Contains("jtl")
                    && !answer.Langbeschreibung.Contains("siehe")
                    && !answer.Langbeschreibung.Contains("hallo welt"))
                {
                    if (!artikel.Beschreibung.HasContent(false))
                    {
                        artikel.Beschreibung = answer.Langbeschreibung;
                        Log.Info("got new description data for {0}: {1}", artikel.Name, answer.Langbeschreibung);
                    }
                    else
                    {
                        // An existing text gets the new one appended after two line breaks unless
                        // it already contains it, so repeated lookups do not stack the same text.
                        if (!artikel.Beschreibung.Contains(answer.Langbeschreibung))
                        {
                            artikel.Beschreibung = artikel.Beschreibung + "<br><br>" + answer.Langbeschreibung;
                            Log.Info("updated description data for {0}: {1}", artikel.Name, answer.Langbeschreibung);
                        }
                    }
                }

                if (answer.Kurzbeschreibung.HasContent(false)
                    && !answer.Kurzbeschreibung.ToLower().Contains("jtl")
                    && !answer.Kurzbeschreibung.Contains("siehe")
                    && !answer.Kurzbeschreibung.Contains("hallo welt"))
                {
                    if (!artikel.KurzBeschreibung.HasContent(false))
                    {
                        artikel.KurzBeschreibung = answer.Kurzbeschreibung;
                        Log.Info("got new short description data for {0}: {1}", artikel.Name, answer.Kurzbeschreibung);
                    }
                    else
                    {
                        if (!artikel.KurzBeschreibung.Contains(answer.Kurzbeschreibung))
                        {
                            artikel.KurzBeschreibung = artikel.KurzBeschreibung + "<br><br>" + answer.Kurzbeschreibung;
                            Log.Info("updated short description data for {0}: {1}", artikel.Name,
                                answer.Kurzbeschreibung);
                        }
                    }
                }
            }

            if (answer.Attribute.HasContent(false))
            {
                // The string is read like a query string, e.g. "Farbe=rot&Gewicht=2" gives two
                // attributes. A pair with more than one = keeps only the text up to the second =
                // as value, and items without = are dropped.
                var items = answer.Attribute.Split('&');
                foreach (var item in items)
                {
                    var values = item.Split('=');
                    if (values.Length > 1)
                    {
                        var key = HttpUtility.UrlDecode(values[0]);
                        var value = HttpUtility.UrlDecode(values[1]);

                        var attr = new ArtikelAttribut {Titel = key, Wert = value};

                        // Attributes are merged only when the article already has a list.
                        if (artikel.ArtikelAttribute != null)
                        {
                            try
                            {
                                // FindIndex returns -1 for a new title, so the indexer throws and
                                // the catch appends the attribute; existing titles are updated in
                                // place.
                                var attributeIndex = artikel.ArtikelAttribute.FindIndex(x => x.Titel == key);
                                artikel.ArtikelAttribute[attributeIndex].Wert = value;
                            }
                            catch
                            {
                                artikel.ArtikelAttribute.Add(attr);
                            }
                        }
                    }
                }
            }

            // Today's date in the format HasProduktDatenblatt parses restarts the update interval
            // for this article.
            var att = TArtikelAttribute.GetByArtikelIdName(wawi, artikel.WawiId, AttributLastUse) ?? TArtikelAttribute.Build(artikel.WawiId, AttributLastUse);
            att.Value = DateTime.Now.ToString("dd.MM.yyyy");
            TArtikelAttribute.Save(wawi, att);
        }
    }
}
