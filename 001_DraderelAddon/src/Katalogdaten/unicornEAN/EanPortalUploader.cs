/*
 * Cleans unsynchronised EAN catalogue rows of text that points at the seller, then uploads them to
 * an EAN portal at most once a day, along with new portal assignments. Handle first calls
 * OnCreate, which opens two database connections, records the upload time and builds keyword lists
 * from the firms, shops and mail settings of the wawi database and from fixed marketplace,
 * currency and abbreviation lists. Apply then calls synchronize when the last upload is more than
 * a day old, and synchronize runs each EAN row through filter. filter calls entfernen for every
 * keyword on the long and short descriptions and on each attribute name and value; entfernen drops
 * each sentence-like part that contains the keyword. The vorbereitet flag, shared by these calls,
 * lets vorbereiten expand abbreviations and space out punctuation only once per field, and filter
 * resets it between fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draderel.Addon.Katalogdaten.unicornEAN.Communication;
using Draderel.Addon.Katalogdaten.unicornEAN.Response;
using System.Web;
using Draderel.Utils;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Common.Database;
using System.Text.RegularExpressions;
using Draderel.Wawi.JTL.Table;
using Draderel.Common.Logging;

namespace Draderel.Addon.Katalogdaten.unicornEAN
{
    public class EanPortalUploader
    {
        /// <summary>
        /// Set by vorbereiten and cleared by filter after each field, so entfernen prepares a
        /// field's text at most once, however many keywords it finds. If it stayed set across
        /// fields, the next field would be split without its abbreviations expanded.
        /// </summary>
        private Boolean vorbereitet = false;
        /// <summary>
        /// Starts five days back so that, when no upload time is stored, the one-day checks in
        /// OnCreate and Apply both pass and the first run uploads.
        /// </summary>
        public DateTime eanPortalLastUpload = DateTime.Now.AddDays(-5);
        /// <summary>The EAN portal; Request posts to its api.php.</summary>
        public static string Url { get; set; } = "http://storage.vendor.example";
        /// <summary>
        /// Sent with every Request in synchronize.
        /// </summary>
        private const string ApiKey = "YOUR_API_KEY";
        /// <summary>
        /// The keyword lists below are filled by OnCreate and read by filter; entfernen matches
        /// each entry case-insensitively as a substring.
        /// </summary>
        private List<string> firmennamen = new List<string>();
        private List<string> shopnamen = new List<string>();
        private List<string> marketplaces = new List<string>();
        private List<string> waehrungen = new List<string>();
        private List<string> mails = new List<string>();
        /// <summary>
        /// One list per distinct firm name, holding that firm's non-empty contact and bank fields;
        /// every field is a search term of its own.
        /// </summary>
        private List<List<string>> adressen = new List<List<string>>();
        /// <summary>
        /// Maps each abbreviation to its expansion; vorbereiten writes the expansion over the
        /// abbreviation so its dot is not read as a sentence end.
        /// </summary>
        private Dictionary<string, string> abkuerzungen = new Dictionary<string, string>();
        private UShop shop;
        /// <summary>
        /// Both are opened by OnCreate and disposed by Handle; unicorn holds the settings and the
        /// EAN and portal rows, and wawi supplies firms, shops and mail settings.
        /// </summary>
        private DatabaseConnector wawi, unicorn;

        /// <summary>
        /// Only stores the shop; nothing is opened until OnCreate runs.
        /// </summary>
        public EanPortalUploader(UShop shop)
        {
            this.shop = shop;
        }

        /// <summary>
        /// OnCreate runs first so that the connections and keyword lists exist; its connections are
        /// closed when the upload ends, also when it fails.
        /// </summary>
        public void Handle()
        {
            // The null-conditional disposal covers an OnCreate that fails before one or both
            // connectors exist.
            try
            {
                OnCreate();
                // Runs only if OnCreate completed; an exception from either call reaches the
                // caller after the connections are disposed.
                Apply();
            }
            finally
            {
                wawi?.Dispose();
                unicorn?.Dispose();
            }
        }

        public void OnCreate()
        {
            // The unicorn connection has to exist first: the shop's settings are read through it,
            // and they hold the access data for the wawi connection.
            unicorn = new DatabaseConnector(new UnicornLogin());
            ShopSettings settings = ShopSettings.Load(unicorn, shop);
            wawi = new DatabaseConnector(settings.JtlAccess);

            // A stored time replaces the default; an empty setting leaves the field five days
            // back.
            string eanPortalLastUpload = settings.EanPortalLastUpload;
            if (eanPortalLastUpload.HasContent())
            {
                this.eanPortalLastUpload = DateTime.Parse(eanPortalLastUpload);
            }
            // The new time is stored here, before Apply uploads, while the field keeps the old
            // value so that Apply's identical check still passes. Example: stored yesterday at
            // 08:00 and now 09:00 gives 08:00 plus one day, which is before 09:00, so the time is
            // saved and Apply uploads; at 07:00 neither happens.
            if (this.eanPortalLastUpload.AddDays(1) < DateTime.Now)
            {
                settings.EanPortalLastUpload = DateTime.Now.ToString();
                SettingsConnector.SaveSettings(unicorn, typeof(EanPortalUploader).Name, shop, settings);
            }

            // All three tables are read in full, and their text becomes search terms, so any firm,
            // shop or mail address stored there is removed from uploaded texts.
            List<TFirma> firmen = wawi.Select<TFirma>().Execute();
            List<TShop> shops = wawi.Select<TShop>().Execute();
            List<TEMailEinstellung> mailEinstellungen = wawi.Select<TEMailEinstellung>().Execute();
            foreach (TFirma f in firmen)
            {
                // A firm whose name was already seen contributes neither its name nor its address
                // again.
                if (!this.firmennamen.Contains(f.Name))
                {
                    this.firmennamen.Add(f.Name);
                    List<string> adresse = new List<string>();
                    // Only fields with content become terms, and filter tries them in the order
                    // they are added here.
                    if (f.Strasse.HasContent()) adresse.Add(f.Strasse);
                    if (f.PLZ.HasContent()) adresse.Add(f.PLZ);
                    if (f.Ort.HasContent()) adresse.Add(f.Ort);
                    if (f.Tel.HasContent()) adresse.Add(f.Tel);
                    if (f.Fax.HasContent()) adresse.Add(f.Fax);
                    if (f.EMail.HasContent()) adresse.Add(f.EMail);
                    if (f.KontoInhaber.HasContent()) adresse.Add(f.KontoInhaber);
                    if (f.Land.HasContent()) adresse.Add(f.Land);
                    if (f.Unternehmer.HasContent()) adresse.Add(f.Unternehmer);
                    if (f.USTID.HasContent()) adresse.Add(f.USTID);
                    if (f.SteuerNr.HasContent()) adresse.Add(f.SteuerNr);
                    if (f.WWW.HasContent()) adresse.Add(f.WWW);

                    if (f.Bank.HasContent()) adresse.Add(f.Bank);
                    if (f.BIC.HasContent()) adresse.Add(f.BIC);
                    if (f.BLZ.HasContent()) adresse.Add(f.BLZ);
                    if (f.IBAN.HasContent()) adresse.Add(f.IBAN);
                    if (f.KontoInhaber.HasContent()) adresse.Add(f.KontoInhaber);
                    if (f.KontoNr.HasContent()) adresse.Add(f.KontoNr);
                    if (f.Fusszeile.HasContent()) adresse.Add(f.Fusszeile);
                    // A firm with no filled field adds no list, so adressen can hold fewer lists
                    // than firmennamen holds names.
                    if (adresse.Count > 0) this.adressen.Add(adresse);
                }
            }
            foreach (TShop s in shops)
            {
                // Both the shop name and its web server become terms; a value shared by several
                // shops is added once.
                if (!this.shopnamen.Contains(s.Name)) this.shopnamen.Add(s.Name);
                if (!this.shopnamen.Contains(s.ServerWeb)) this.shopnamen.Add(s.ServerWeb);
            }
            foreach (TEMailEinstellung m in mailEinstellungen)
            {
                // The sender and BCC addresses of every mail setting, each added once.
                if (!this.mails.Contains(m.Absender)) this.mails.Add(m.Absender);
                if (!this.mails.Contains(m.BCC)) this.mails.Add(m.BCC);
            }
            // Parts naming a marketplace are dropped; because matching is by substring, "Ebay"
            // also catches "eBay-Auktion".
            this.marketplaces.Add("Amazon");
            this.marketplaces.Add("Auvito");
            this.marketplaces.Add("Ebay");
            this.marketplaces.Add("Hitmeister");
            this.marketplaces.Add("Hood");
            this.marketplaces.Add("Lafeo");
            this.marketplaces.Add("MeinPaket");
            this.marketplaces.Add("Rakuten");
            this.marketplaces.Add("Ricardo");
            this.marketplaces.Add("Shopgate");
            this.marketplaces.Add("Sportrade");
            this.marketplaces.Add("SumoScout");
            this.marketplaces.Add("Yatego");
            // Currency words and signs make entfernen drop every part that mentions them, which
            // removes sentences that give prices, such as "Nur 5 € pro Stück".
            this.waehrungen.Add("$");
            this.waehrungen.Add("Dollar");
            this.waehrungen.Add("Florint");
            this.waehrungen.Add("Lira");
            this.waehrungen.Add("Peso");
            this.waehrungen.Add("Krone");
            this.waehrungen.Add("Pfund");
            this.waehrungen.Add("Pound");
            this.waehrungen.Add("£");
            this.waehrungen.Add("Leu");
            this.waehrungen.Add("Franc");
            this.waehrungen.Add("Won");
            this.waehrungen.Add("₩");
            this.waehrungen.Add("Yen");
            this.waehrungen.Add("¥");
            this.waehrungen.Add("€");
            this.waehrungen.Add("EUR");
            this.waehrungen.Add("Euro");
            // Dictionary.Add throws on a key that is already present, so a new abbreviation must
            // differ from every key here, and case counts at this point. A second OnCreate on the
            // same instance therefore throws here. Matching in vorbereiten ignores case, so "Bd."
            // also expands "bd.".
            this.abkuerzungen.Add("z.b.", "zum Beispiel");
            this.abkuerzungen.Add("z. b.", "zum Beispiel");
            this.abkuerzungen.Add("zb.", "zum Beispiel");
            this.abkuerzungen.Add("vgl.", "vergleiche");
            this.abkuerzungen.Add("ca.", "circa");
            this.abkuerzungen.Add("usw.", "und so weiter");
            this.abkuerzungen.Add("etc.", "et cetera");
            this.abkuerzungen.Add("u.a.", "unter anderem");
            this.abkuerzungen.Add("u. a.", "unter anderem");
            this.abkuerzungen.Add("s.", "siehe");
            this.abkuerzungen.Add("sp.", "Spalte");
            this.abkuerzungen.Add("o.J.", "ohne Jahresangabe");
            this.abkuerzungen.Add("o.O.", "ohne Ortsangabe");
            this.abkuerzungen.Add("o. J.", "ohne Jahresangabe");
            this.abkuerzungen.Add("o. O.", "ohne Ortsangabe");
            this.abkuerzungen.Add("hrsg. v.", "herausgegeben von");
            this.abkuerzungen.Add("hrsg.v.", "herausgegeben von");
            this.abkuerzungen.Add("ff.", "(die angegebene und die beiden folgenden Seiten)");
            this.abkuerzungen.Add("f.", "(die angegebene und die folgende Seite)");
            this.abkuerzungen.Add("ebd.", "ebenda");
            this.abkuerzungen.Add("d. h.", "das heisst");
            this.abkuerzungen.Add("d.h..", "das heisst");
            this.abkuerzungen.Add("ders.", "derselbe Autor");
            this.abkuerzungen.Add("Bd.", "Band");
            this.abkuerzungen.Add("a. a. O.", "am angegebenen Ort");
            this.abkuerzungen.Add("a.a. O.", "am angegebenen Ort");
            this.abkuerzungen.Add("a.a.O.", "am angegebenen Ort");
            this.abkuerzungen.Add("a. a.O.", "am angegebenen Ort");
            this.abkuerzungen.Add("s.o.", "siehe oben");
            this.abkuerzungen.Add("s. o..", "siehe oben");
            this.abkuerzungen.Add("s.u.", "siehe unten");
            this.abkuerzungen.Add("s. u.", "siehe unten");
            this.abkuerzungen.Add("allg.", "allgemein");
            this.abkuerzungen.Add("ia.", "im Auftrag");
            this.abkuerzungen.Add("i.a.", "im Auftrag");
            this.abkuerzungen.Add("i. a.", "im Auftrag");
            this.abkuerzungen.Add("mfg.", "mit freundlichen Grüßen");
            this.abkuerzungen.Add("m.f.g", "mit freundlichen Grüßen");
            this.abkuerzungen.Add("m. f. g", "mit freundlichen Grüßen");
            this.abkuerzungen.Add("m. f.g", "mit freundlichen Grüßen");
            this.abkuerzungen.Add("m.f. g", "mit freundlichen Grüßen");
            this.abkuerzungen.Add("abb.", "Abbildung");
            this.abkuerzungen.Add("a.g.b", "allgemeine Geschäftsbedingungen");
            this.abkuerzungen.Add("agb.", "allgemeine Geschäftsbedingungen");
            this.abkuerzungen.Add("a. g. b", "allgemeine Geschäftsbedingungen");
            this.abkuerzungen.Add("a.g. b", "allgemeine Geschäftsbedingungen");
            this.abkuerzungen.Add("a. g.b", "allgemeine Geschäftsbedingungen");
            this.abkuerzungen.Add("w.r.b.", "Widerrufsbelehrung");
            this.abkuerzungen.Add("wrb.", "Widerrufsbelehrung");
            this.abkuerzungen.Add("w. r. b.", "Widerrufsbelehrung");
            this.abkuerzungen.Add("w. r.b.", "Widerrufsbelehrung");
            this.abkuerzungen.Add("w.r. b.", "Widerrufsbelehrung");
            this.abkuerzungen.Add("USt.", "Umsatzsteuer");
            this.abkuerzungen.Add("MwSt.", "Mehrwertsteuer");
            this.abkuerzungen.Add("Tel.", "Telefon");
            this.abkuerzungen.Add("Fax.", "Fax");
            this.abkuerzungen.Add("PLZ.", "Postleitzahl");
            this.abkuerzungen.Add("z.Hd.", "zu Händen");
            this.abkuerzungen.Add("BLZ.", "Bankleitzahl");
            this.abkuerzungen.Add("Kto.", "Konto");
            this.abkuerzungen.Add("Nr.", "Nummer");
            this.abkuerzungen.Add("Gr.", "Größe");
            this.abkuerzungen.Add("Abk.", "Abkürzung");
        }

        /// <summary>
        /// entsprechend setzen, damit entfernen funktioniert
        /// Abkürzungen entfernen
        /// Satzzeichen sind ungleich Trennung von Satzteilen
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string vorbereiten(string text)
        {
            // Runs only from entfernen, the first time a field contains a search term. The text it
            // returns replaces the field, so the expansions and added spaces stay in the uploaded
            // text even where nothing is removed.
            foreach(KeyValuePair<string, string> keyValue in abkuerzungen)
            {
                // Expands abbreviations so their dots are not taken as sentence ends; "ca. 5 cm"
                // would otherwise split after "ca". Keys are escaped and replaced
                // case-insensitively only where they begin a word, in the
                // dictionary's enumeration order.
                text = Regex.Replace(text, @"\b" + Regex.Escape(keyValue.Key), keyValue.Value, RegexOptions.IgnoreCase);
            }
            // A dot directly before a tag, CR, LF or backslash gets a space so that it matches the
            // ". " separator in entfernen. "Maße.<br>Farbe" becomes "Maße. <br>Farbe" and splits
            // after the dot, while a dot inside "3.5" stays unsplit.
            text = text.Replace(".<", ". <");
            text = text.Replace(".\r", ". \r");
            text = text.Replace(".\n", ". \n");
            text = text.Replace(".\\", ". \\");

            // Unlike "." and "!", every "?", ":" and ";" outside a tag gets a space after it, so each
            // occurrence becomes a split point; "12:30" turns into "12: 30" and is split there. Inside
            // a tag, and a colon before "//", they stay as they are, so a link's address is kept whole.
            text = Regex.Replace(text, @"\?(?![^<>]*>)", "? ");
            text = text.Replace("?<", "? ");
            text = text.Replace("?<", "? <");
            text = text.Replace("?\r", "? \r");
            text = text.Replace("?\n", "? \n");
            text = text.Replace("?\\", "? \\");

            // Exclamation marks are spaced only before a tag, CR, LF or backslash: "Top!Qualität"
            // stays one part, while "Top! Qualität" already splits.
            text = text.Replace("!<", "! <");
            text = text.Replace("!\r", "! \r");
            text = text.Replace("!\n", "! \n");
            text = text.Replace("!\\", "! \\");

            text = Regex.Replace(text, @":(?!//|[^<>]*>)", ": ");
            text = text.Replace(":<", ": ");
            text = text.Replace(":<", ": <");
            text = text.Replace(":\r", ": \r");
            text = text.Replace(":\n", ": \n");
            text = text.Replace(":\\", ": \\");

            text = Regex.Replace(text, @";(?![^<>]*>)", "; ");
            text = text.Replace(";<", "; ");
            text = text.Replace(";<", "; <");
            text = text.Replace(";\r", "; \r");
            text = text.Replace(";\n", "; \n");
            text = text.Replace(";\\", "; \\");
            // Marks the current field as prepared; filter clears the flag when it moves on to the
            // next field.
            this.vorbereitet = true;
            return text;
        }

        /// <summary>
        /// Uploads once a day: only when the last upload, as OnCreate found it, is more than a day
        /// back.
        /// </summary>
        public void Apply()
        {
            // Reads the time OnCreate loaded and uses its unicorn connection, so OnCreate has to
            // run first, as Handle does.
            if (this.eanPortalLastUpload.AddDays(1) < DateTime.Now)
            {
                synchronize(unicorn);
            }
        }

        /// <summary>
        /// Removes from text every sentence-like part that contains textZuEntfernen, ignoring case,
        /// and returns what is left.
        /// </summary>
        private string entfernen(string textZuEntfernen, string text)
        {
            try
            {
                // A term without content leaves the text alone.
                if(!textZuEntfernen.HasContent()) return text;
                // The test runs on the text as it is, before preparation. If the term is absent,
                // the text comes back unprepared and vorbereitet keeps its value.
                if (text.ToLower().Contains(textZuEntfernen.ToLower()))
                {
                    // Prepares once per field; later terms split the already prepared text.
                    if (!this.vorbereitet)
                    {
                        text = vorbereiten(text);
                    }
                    StringBuilder resultText = new StringBuilder();
                    // The groups make Regex.Split keep each matched separator, so even indices
                    // hold the parts and odd ones the separators. Example, term "shop": "Gute
                    // Qualität. Besuchen Sie unseren Shop. Danke" splits into "Gute Qualität", ".
                    // ", "Besuchen Sie unseren Shop", ". ", "Danke" and yields "Gute Qualität.
                    // Danke".
                    string[] splitted = Regex.Split(text, @"(\. )|(\? )|(\! )|(\: )|(\; )");
                    int j = 0;
                    foreach (string teil in splitted)
                    {
                        // A part is kept only when it does not contain the term as a substring in
                        // any case, so the term "Tel" also drops a part containing "Hotel".
                        if (j % 2 == 0 && !teil.ToLower().Contains(textZuEntfernen.ToLower()))
                        {
                            resultText.Append(teil);
                            try
                            {
                                // A kept part brings its own separator along, and a dropped part
                                // loses its separator. If the last part is dropped, the text ends
                                // with the previous separator: with the term "shop", "A. Shop"
                                // gives "A. ".
                                if (splitted.Length > j + 1 && splitted[(j + 1)] != null && splitted[(j + 1)].HasContent())
                                {
                                    resultText.Append(splitted[(j + 1)]);
                                }
                            }
                            catch { }
                        }
                        j++;
                    }
                    return resultText.ToString();
                }
                return text;
            }
            catch (Exception ex)
            {
                // On any error this term is skipped, and the text is returned as it stood at that
                // point, which may already be its prepared form.
                Log.Verbose(ex);
                return text;
            }
        }

        /// <summary>
        /// Changes the article's descriptions and Attribute in place and returns the same instance.
        /// Each field gets the same term order: firm names, shop names, marketplaces, currencies,
        /// mail addresses, address fields, then fixed words.
        /// </summary>
        private UEAN filter(UEAN artikel)
        {
            //////////////////////////////////////////////////////////
            // LangBeschreibung
            //////////////////////////////////////////////////////////
            foreach (string firmenname in this.firmennamen)
            {
                artikel.Langbeschreibung = entfernen(firmenname, artikel.Langbeschreibung);
            }
            foreach (string shopname in this.shopnamen)
            {
                artikel.Langbeschreibung = entfernen(shopname, artikel.Langbeschreibung);
            }
            foreach (string marketplace in this.marketplaces)
            {
                artikel.Langbeschreibung = entfernen(marketplace, artikel.Langbeschreibung);
            }
            foreach (string waehrung in this.waehrungen)
            {
                artikel.Langbeschreibung = entfernen(waehrung, artikel.Langbeschreibung);
            }
            foreach (string mail in this.mails)
            {
                artikel.Langbeschreibung = entfernen(mail, artikel.Langbeschreibung);
            }
            foreach (List<string> adresse in this.adressen)
            {
                foreach (string teil in adresse)
                {
                    artikel.Langbeschreibung = entfernen(teil, artikel.Langbeschreibung);
                }
            }

            // Fixed words that point at a seller, a shop or a way to make contact; since they
            // match as substrings, "Ort" also matches "Sorte".
            artikel.Langbeschreibung = entfernen("Team", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Shop", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Geschäft", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Ort", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Support", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Hilfe", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("anrufen", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Tel", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Fax", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Mail", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Internet", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("URL", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Web", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Laden", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Messe", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Schaufenster", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("Probe", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("melden", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("rufen", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("schreiben", artikel.Langbeschreibung);
            artikel.Langbeschreibung = entfernen("surfen", artikel.Langbeschreibung);
            // Cleared before the short description so that entfernen prepares that field's text
            // anew.
            this.vorbereitet = false;

            //////////////////////////////////////////////////////////
            // Kurzbeschreibung
            //////////////////////////////////////////////////////////
            foreach (string firmenname in this.firmennamen)
            {
                artikel.Kurzbeschreibung = entfernen(firmenname, artikel.Kurzbeschreibung);
            }
            foreach (string shopname in this.shopnamen)
            {
                artikel.Kurzbeschreibung = entfernen(shopname, artikel.Kurzbeschreibung);
            }
            foreach (string marketplace in this.marketplaces)
            {
                artikel.Kurzbeschreibung = entfernen(marketplace, artikel.Kurzbeschreibung);
            }
            foreach (string waehrung in this.waehrungen)
            {
                artikel.Kurzbeschreibung = entfernen(waehrung, artikel.Kurzbeschreibung);
            }
            foreach (string mail in this.mails)
            {
                artikel.Kurzbeschreibung = entfernen(mail, artikel.Kurzbeschreibung);
            }
            foreach (List<string> adresse in this.adressen)
            {
                foreach (string teil in adresse)
                {
                    artikel.Kurzbeschreibung = entfernen(teil, artikel.Kurzbeschreibung);
                }
            }

            artikel.Kurzbeschreibung = entfernen("Team", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Shop", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Geschäft", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Ort", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Support", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Hilfe", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("anrufen", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Tel", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Fax", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Mail", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Internet", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("URL", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Web", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Laden", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Messe", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Schaufenster", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("Probe", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("melden", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("rufen", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("schreiben", artikel.Kurzbeschreibung);
            artikel.Kurzbeschreibung = entfernen("surfen", artikel.Kurzbeschreibung);
            this.vorbereitet = false;

            //////////////////////////////////////////////////////////
            // URLParameter (Arrtibute)
            //////////////////////////////////////////////////////////

            if (artikel.Attribute != null && artikel.Attribute.Length > 0)
            {
                // Attribute is read as a query string of the form "Name=Wert&Name=Wert", and each
                // pair is filtered on its decoded name and value.
                string[] urlParameter = artikel.Attribute.Split('&');
                StringBuilder neueURLParameter = new StringBuilder();
                foreach (string parameter in urlParameter)
                {
                    string parameterName;
                    string parameterValue;
                    try
                    {
                        // A pair without "=" throws at index 1 and is skipped. With several "=",
                        // only the text between the first and the second is kept, so "a=b=c" gives
                        // the value "b".
                        string[] parameterTeile = parameter.Split('=');
                        parameterName = HttpUtility.UrlDecode(parameterTeile[0]);
                        parameterValue = HttpUtility.UrlDecode(parameterTeile[1]);
                    }
                    catch
                    {
                        continue;
                    }

                    //////////////////////////////////////////////////////////
                    // Suchworte im Parameternamen
                    //////////////////////////////////////////////////////////
                    foreach (string firmenname in this.firmennamen)
                    {
                        parameterName = entfernen(firmenname, parameterName);
                    }
                    foreach (string shopname in this.shopnamen)
                    {
                        parameterName = entfernen(shopname, parameterName);
                    }
                    foreach (string marketplace in this.marketplaces)
                    {
                        parameterName = entfernen(marketplace, parameterName);
                    }
                    foreach (string waehrung in this.waehrungen)
                    {
                        parameterName = entfernen(waehrung, parameterName);
                    }
                    foreach (string mail in this.mails)
                    {
                        parameterName = entfernen(mail, parameterName);
                    }
                    foreach (List<string> adresse in this.adressen)
                    {
                        foreach (string teil in adresse)
                        {
                            parameterName = entfernen(teil, parameterName);
                        }
                    }

                    parameterName = entfernen("Team", parameterName);
                    parameterName = entfernen("Shop", parameterName);
                    parameterName = entfernen("Geschäft", parameterName);
                    parameterName = entfernen("Ort", parameterName);
                    parameterName = entfernen("Support", parameterName);
                    parameterName = entfernen("Hilfe", parameterName);
                    parameterName = entfernen("anrufen", parameterName);
                    parameterName = entfernen("Tel", parameterName);
                    parameterName = entfernen("Fax", parameterName);
                    parameterName = entfernen("Mail", parameterName);
                    parameterName = entfernen("Internet", parameterName);
                    parameterName = entfernen("URL", parameterName);
                    parameterName = entfernen("Web", parameterName);
                    parameterName = entfernen("Laden", parameterName);
                    parameterName = entfernen("Messe", parameterName);
                    parameterName = entfernen("Schaufenster", parameterName);
                    parameterName = entfernen("Probe", parameterName);
                    parameterName = entfernen("melden", parameterName);
                    parameterName = entfernen("rufen", parameterName);
                    parameterName = entfernen("schreiben", parameterName);
                    parameterName = entfernen("surfen", parameterName);
                    // Names and values are also checked for these extra words, which the
                    // descriptions are not checked for; "Versandkosten=4,90" loses its name
                    // through "versand" and is then left out.
                    parameterName = entfernen("tab", parameterName);
                    parameterName = entfernen("ampel", parameterName);
                    parameterName = entfernen("meta", parameterName);
                    parameterName = entfernen("bild", parameterName);
                    parameterName = entfernen("unverkaeuflich", parameterName);
                    parameterName = entfernen("unverkäuflich", parameterName);
                    parameterName = entfernen("versand", parameterName);
                    parameterName = entfernen("gratis", parameterName);
                    parameterName = entfernen("grund", parameterName);
                    parameterName = entfernen("warenkorb", parameterName);
                    parameterName = entfernen("bestell", parameterName);
                    parameterName = entfernen("preis", parameterName);
                    parameterName = entfernen("steuer", parameterName);
                    // Reset before the value is filtered, just as between the two descriptions.
                    this.vorbereitet = false;

                    //////////////////////////////////////////////////////////
                    // Suchworte im Parameterwert
                    //////////////////////////////////////////////////////////
                    foreach (string firmenname in this.firmennamen)
                    {
                        parameterValue = entfernen(firmenname, parameterValue);
                    }
                    foreach (string shopname in this.shopnamen)
                    {
                        parameterValue = entfernen(shopname, parameterValue);
                    }
                    foreach (string marketplace in this.marketplaces)
                    {
                        parameterValue = entfernen(marketplace, parameterValue);
                    }
                    foreach (string waehrung in this.waehrungen)
                    {
                        parameterValue = entfernen(waehrung, parameterValue);
                    }
                    foreach (string mail in this.mails)
                    {
                        parameterValue = entfernen(mail, parameterValue);
                    }
                    foreach (List<string> adresse in this.adressen)
                    {
                        foreach (string teil in adresse)
                        {
                            parameterValue = entfernen(teil, parameterValue);
                        }
                    }

                    parameterValue = entfernen("Team", parameterValue);
                    parameterValue = entfernen("Shop", parameterValue);
                    parameterValue = entfernen("Geschäft", parameterValue);
                    parameterValue = entfernen("Ort", parameterValue);
                    parameterValue = entfernen("Support", parameterValue);
                    parameterValue = entfernen("Hilfe", parameterValue);
                    parameterValue = entfernen("anrufen", parameterValue);
                    parameterValue = entfernen("Tel", parameterValue);
                    parameterValue = entfernen("Fax", parameterValue);
                    parameterValue = entfernen("Mail", parameterValue);
                    parameterValue = entfernen("Internet", parameterValue);
                    parameterValue = entfernen("URL", parameterValue);
                    parameterValue = entfernen("Web", parameterValue);
                    parameterValue = entfernen("Laden", parameterValue);
                    parameterValue = entfernen("Messe", parameterValue);
                    parameterValue = entfernen("Schaufenster", parameterValue);
                    parameterValue = entfernen("Probe", parameterValue);
                    parameterValue = entfernen("melden", parameterValue);
                    parameterValue = entfernen("rufen", parameterValue);
                    parameterValue = entfernen("schreiben", parameterValue);
                    parameterValue = entfernen("surfen", parameterValue);
                    parameterValue = entfernen("tab", parameterValue);
                    parameterValue = entfernen("ampel", parameterValue);
                    parameterValue = entfernen("meta", parameterValue);
                    parameterValue = entfernen("bild", parameterValue);
                    parameterValue = entfernen("unverkaeuflich", parameterValue);
                    parameterValue = entfernen("unverkäuflich", parameterValue);
                    parameterValue = entfernen("versand", parameterValue);
                    parameterValue = entfernen("gratis", parameterValue);
                    parameterValue = entfernen("grund", parameterValue);
                    parameterValue = entfernen("warenkorb", parameterValue);
                    parameterValue = entfernen("bestell", parameterValue);
                    parameterValue = entfernen("preis", parameterValue);
                    parameterValue = entfernen("steuer", parameterValue);
                    this.vorbereitet = false;

                    // A pair survives only when both its name and its value keep some text; a name
                    // or value that forms a single part is emptied by any match.
                    if (parameterName.HasContent() && parameterValue.HasContent())
                    {
                        // Name and value are encoded again after filtering, with control
                        // characters stripped and the system's default encoding, so the rebuilt
                        // pairs need not match the original encoding.
                        string parameterNameEncoded = HtmlUtils.FixEncode(HttpUtility.UrlEncode(HtmlUtils.StripControlCharacters(parameterName), Encoding.Default));
                        string parameterValueEncoded = HtmlUtils.FixEncode(HttpUtility.UrlEncode(HtmlUtils.StripControlCharacters(parameterValue), Encoding.Default));
                        // Pairs are joined with "&" only between entries, so no separator leads or
                        // trails.
                        neueURLParameter.Append((neueURLParameter.Length > 0 ? "&" : String.Empty) + parameterNameEncoded + "=" + parameterValueEncoded);
                    }

                    // Assigned on each pass that reaches this line, while the loop keeps walking
                    // the array split from the original text. If every pair fails to split, this
                    // line never runs and Attribute keeps its original text; if all pairs are
                    // filtered out, Attribute becomes empty.
                    artikel.Attribute = neueURLParameter.ToString();
                }
            }
            return artikel;
        }

        /// <summary>
        /// Sends each unsynchronised EAN row, filtered, and each unsynchronised portal assignment
        /// to the portal, and marks it synchronised once the portal has answered it; the EAN row
        /// keeps the texts as they were sent. A row without an answer waits for the next upload,
        /// and an answer with stop ends this one.
        /// </summary>
        public void synchronize(DatabaseConnector unicorn)
        {
            // The query runs before the loop, so the rows form a fixed list; rows the loop does
            // not reach after a stop stay unsynchronised until the next upload.
            foreach (UEAN ean in unicorn.Select<UEAN>().Where(UEAN.Columns.Sync, TextUtils.EncodeStringBool(false)).Execute())
            {
                // filter changes ean itself, so its return value is not needed, and the request
                // below sends the filtered texts.
                filter(ean);
                // The parameter names come from nameof, so they are the member names "EAN", "MPN",
                // "Hersteller" and so on; renaming a member of UEAN changes what the portal
                // receives.
                Answer answer = new Request(ApiKey, Url, "post").Send("setEan", new Dictionary<string, string>
                {
                    { nameof(UEAN.EAN), ean.EAN }, { nameof(UEAN.MPN), ean.MPN }, { nameof(UEAN.Hersteller), ean.Hersteller },
                    { nameof(UEAN.Produktbezeichnung), ean.Produktbezeichnung }, { nameof(UEAN.Kurzbeschreibung), ean.Kurzbeschreibung },
                    { nameof(UEAN.Langbeschreibung), ean.Langbeschreibung }, { nameof(UEAN.Attribute), ean.Attribute }
                });
                if (answer == null) continue;
                // Set only after an answer and saved right away, so an interruption later in the
                // loop does not send this row again.
                ean.Sync = true;
                unicorn.Update(ean).Execute();
                // Returning here also skips the portal loop below; the row that received the stop
                // is already marked.
                if (answer.stop) return;
            }
            // Reached only when no EAN row received a stop.
            foreach (UPortalNeu portal in unicorn.Select<UPortalNeu>().Where(UPortalNeu.Columns.Sync, false).Execute())
            {
                // The names come from members of Answers, not of UPortalNeu: Ean, PortalId and
                // Marketplace go out as "EAN", "PortalID" and "PortalName".
                Answer answer = new Request(ApiKey, Url, "post").Send("setPortal", new Dictionary<string, string>
                {
                    { nameof(Answers.EAN), portal.Ean }, { nameof(Answers.PortalID), portal.PortalId }, { nameof(Answers.PortalName), portal.Marketplace }
                });
                if (answer == null) continue;
                portal.Sync = true;
                unicorn.Update(portal).Execute();
                // Here a stop ends only the remaining portal rows.
                if (answer.stop) return;
            }
        }
    }
}
