/*
 * Builds and mails a daily error report about articles that keep failing to sync, using the
 * application settings for the on/off switch, the threshold, the recipients and the last-sent
 * time. DoWork gathers flagged articles for every active shop into two per-shop maps: known error
 * codes, and free-text messages for articles without a positive code. It moves each collected
 * article's flag from Error to ExportFailed. It builds a plain-text report and uploads it, then
 * builds an HTML report with one tab per shop that links to the plain version, and uploads that
 * too. Only when both uploads return a URL is a mail with the HTML link sent; a successful send
 * records the new last-sent time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Scheduler task whose work is all in DoWork; the report builders below are static and get
    /// every piece of state they need as a parameter.
    /// </summary>
    public class TaskSendReport : Task
    {
        #region Attribute
        /// <summary>
        /// Passed as the caller name to every settings save made by this task.
        /// </summary>
        private const String CurrentTaskName = "TaskSendReport";
        /// <summary> Fehler die in Berichten ignoriert werden sollen </summary>
        private static readonly List<String> ErrorAusschluesse = new List<String>
        {
            // Undefinierte Fehler
            "unerwarteter fehler", "unknown error", "unknown exception", "unknown", "unbekannt", "unerwartet", "fehler", "error", "exception",
            // Bekannte Datenbank Fehler
            "could not read", "database", "tartikel", "tvariant", "tkategorie", "tmapping"
        };
        private const String PFADHTMLDIRECTORIES = "../../../";
        #endregion

        /// <summary> Methode zum Ausführen des Tasks (muss überschrieben werden, Basisklasse Task) </summary>
        protected override Int32 DoWork()
        {
            // Runs the whole report inside one unicorn connection and always returns 0; any
            // exception except a thread abort leaves this method unhandled.
            try
            {
                Log.Method();

                // Every early return inside this lambda ends the run quietly, with no report and
                // no change to MailLastSent.
                DatabaseConnector.DoWithUnicorn(unicorn =>
                {
                    ApplicationSettings appSettings = ApplicationSettings.Load(unicorn);
                    // The report is opt-in, so nothing is read or flagged while it is switched
                    // off.
                    if (!appSettings.MailWarningActive)
                        return;
                    DateTime lastChecked = appSettings.MailLastSent;
                    // Runs at most about once a day: the report is skipped while the last send is
                    // later than now minus one day plus five minutes. For example, a send 23h50m
                    // ago is later than 23h55m ago, so the run stops; a send 23h57m ago lets it
                    // continue.
                    if (lastChecked >= DateTime.Now.AddDays(-1).AddMinutes(5))
                        return;

                    Log.Info("Error-reporting is active");

                    // Licence data is read once here and reused in the plain report, the HTML
                    // report, the mail subject and the mail body.
                    String kundennummer = String.Empty;
                    String licence = String.Empty;
                    String company = String.Empty;
                    String owner = String.Empty;
                    // The licence connection is disposed at the end of this block, so every
                    // licence value needed later is copied into locals first.
                    using (DatabaseConnector marconiCrud = new DatabaseConnector(new LicenceLogin()))
                    {
                        kundennummer = Lic.GetKdNr(marconiCrud);
                        licence = Lic.GetLicence(marconiCrud);
                        company = Lic.GetFirma(marconiCrud);
                        owner = Lic.GetInhaber(marconiCrud);
                        // With no report address configured, the licence e-mail is used and saved
                        // to the settings; a failed save is caught and does not stop the run.
                        if (appSettings.MailWarningMail.IsNullOrEmpty())
                        {
                            appSettings.MailWarningMail = Lic.GetEMail(marconiCrud);
                            ExceptionUtils.DoCatched(() => ApplicationSettings.Save(unicorn, appSettings, CurrentTaskName, true));
                        }
                    }
                    // Only checks for an '@'. When the address is still empty or has none, error
                    // reporting is switched off and saved, so it stays off until the user sets an
                    // address and turns it back on.
                    if (appSettings.MailWarningMail.IsNullOrEmpty() || !appSettings.MailWarningMail.Contains("@"))
                    {
                        Log.Warning("Mail is missing or invalid for error-reporting. Abort action now, please set mail and reactivate error-reporting!");
                        appSettings.MailWarningActive = false;
                        ExceptionUtils.DoCatched(() => ApplicationSettings.Save(unicorn, appSettings, CurrentTaskName, true));
                        return;
                    }

                    // Both maps are keyed by shop, and a shop is added only when it has at least
                    // one entry. Known errors group articles by positive error code; unknown
                    // errors map each article to its message text.
                    Dictionary<UShop, Dictionary<Int64, List<UArtikel>>> globalKnownErrors = new Dictionary<UShop, Dictionary<Int64, List<UArtikel>>>();
                    Dictionary<UShop, Dictionary<UArtikel, String>> globalUnknownErrors = new Dictionary<UShop, Dictionary<UArtikel, String>>();
                    // This same list drives collection and both report loops, so shops appear in
                    // the same order in the plain and the HTML report.
                    List<UShop> shops = UShop.GetShops(unicorn, false);
                    foreach (UShop uShop in shops)
                        try
                        {
                            // Shops that are inactive or do not sync articles are skipped. An
                            // ArgumentException for a shop is swallowed without logging; any other
                            // exception is logged, and the loop moves on to the next shop.
                            ShopSettings shopSettings = ShopSettings.Load(unicorn, uShop);
                            if (!shopSettings.ShopAktiv || !shopSettings.SyncArtikel)
                                continue;

                            Log.Info("Collecting errors for error-reporting for shop: {0}({1})", uShop.Id, shopSettings.ShopName);
                            // The wawi connection opened here is not used inside the lambda; all
                            // reads and flag changes below go through the unicorn connection.
                            DatabaseConnector.DoWithWawi(unicorn, uShop, wawi =>
                            {
                                Dictionary<Int64, List<UArtikel>> knownErrorCodes = new Dictionary<Int64, List<UArtikel>>();
                                Dictionary<UArtikel, String> unknownErrorCodes = new Dictionary<UArtikel, String>();
                                // Only articles whose error count has reached the threshold are
                                // reported: with a threshold of 3, an article with ErrorCount 2 is
                                // left alone, while one with 3 is collected and re-flagged.
                                Int64 treshold = appSettings.MailWarningTreshold;
                                foreach (UArtikel uArtikel in UArtikel.WithFlag(unicorn, uShop, ArtikelFlag.Error, false, -1))
                                    if (treshold <= uArtikel.ErrorCount)
                                    {
                                        // One article can sit under several error codes and can
                                        // also appear in the unknown map. A code of 0 or below
                                        // stands for an error with no lookup code, so the
                                        // article's message is used instead.
                                        foreach (Int64 errorCode in uArtikel.ErrorCodes)
                                            if (errorCode > 0)
                                            {
                                                if (!knownErrorCodes.ContainsKey(errorCode))
                                                    knownErrorCodes.Add(errorCode, new List<UArtikel>());
                                                knownErrorCodes[errorCode].Add(uArtikel);
                                            }
                                            else
                                            {
                                                String message = uArtikel.Message;
                                                // Empty messages are dropped, and so are messages
                                                // that ContainsAny matches against
                                                // ErrorAusschluesse, ignoring case. The map is keyed
                                                // by article, so several non-positive codes on one
                                                // article still give a single entry.
                                                if (message.HasContent() && !message.ContainsAny(ErrorAusschluesse, StringComparison.OrdinalIgnoreCase))
                                                    unknownErrorCodes[uArtikel] = message;
                                            }
                                        // Every article at or above the threshold is re-flagged
                                        // from Error to ExportFailed, whether or not it produced a
                                        // report entry, and before any report is uploaded or sent.
                                        // The flag change stays in place even if the run later
                                        // stops.
                                        Artikel artikel = new Artikel { LastCheck = uArtikel.LastCheck, WawiId = uArtikel.WawiArtId };
                                        UArtikel.ReplaceFlag(unicorn, uShop, artikel, ArtikelFlag.Error, ArtikelFlag.ExportFailed, null);
                                    }
                                // Empty maps are never stored, which lets the report builders
                                // treat a missing key and an empty map the same way.
                                if (0 < knownErrorCodes.Count)
                                    globalKnownErrors.Add(uShop, knownErrorCodes);
                                if (0 < unknownErrorCodes.Count)
                                    globalUnknownErrors.Add(uShop, unknownErrorCodes);
                            });
                        }
                        catch (ArgumentException) { }
                        catch (Exception ex)
                        {
                            Log.Error("Inner error during error-reporting");
                            Log.Error(ex);
                        }

                    // This counts shop entries in the two maps, not articles or codes. One shop
                    // with both known and unknown errors adds 2.
                    Int32 errorCount = globalKnownErrors.Count + globalUnknownErrors.Count;
                    Log.Info("Error-reporting found {0} errors", errorCount);
                    if (errorCount == 0)
                        return;

                    Log.Info("Error-reporting is generating report");
                    // Header for the plain report; the per-shop sections from GeneratePlainBody
                    // are appended below it.
                    StringBuilder report = new StringBuilder();
                    report.AppendLine("unicorn 2 - Fehlerbericht");
                    report.AppendLine("für " + company + ", KdNr: " + kundennummer + ", Inhaber: " + owner);
                    report.AppendLine(String.Format("Erstelldatum: {0:dd.MM.yyyy} um {1:HH:mm} Uhr", DateTime.Now, DateTime.Now));
                    report.AppendLine("");
                    // The count above can be non-zero while every section comes back empty, for
                    // example when no error code can be looked up or no article can be loaded.
                    // This flag catches that case.
                    Boolean plainBodyHasErrors = false;
                    foreach (UShop uShop in shops)
                    {
                        String body = GeneratePlainBody(unicorn, uShop, globalKnownErrors, globalUnknownErrors);
                        if (body.HasContent())
                        {
                            report.Append(body);
                            plainBodyHasErrors = true;
                        }
                    }
                    if (!plainBodyHasErrors)
                    {
                        Log.Info("No error (with message) were found");
                        return;
                    }
                    // The plain text is passed through TextUtils.ConvertUmlaute and then encoded
                    // as UTF-8 for upload.
                    String plainBody = report.ToString();
                    plainBody = TextUtils.ConvertUmlaute(plainBody);
                    String urlPlain = String.Empty;
                    // The success callback stores the URL in urlPlain and the error callback only
                    // logs. The code checks urlPlain right after OnCreate returns, so an empty
                    // value ends the run and no HTML report is built.
                    new MediaUploadTask(new MediaFile(MediaFileType.URLPLAIN, Encoding.UTF8.GetBytes(plainBody), null, 0, 0), licence, PictureFileSize.Undefined,
                        url => urlPlain = url,
                        e =>
                        {
                            Log.Warning("Error on uploading plain report");
                            Log.Warning(e);
                        }).OnCreate();

                    if (urlPlain.IsNullOrEmpty())
                        return;

                    // GenerateHtmlBody fills this list as a side effect with the ids of shops that
                    // get a tab pane. GenerateHtmlHeader reads it later, so the body loop has to
                    // run first.
                    List<Int64> errorShops = new List<Int64>();
                    String htmlBody = String.Empty;
                    // Stays true until the first shop returns a non-empty pane; that pane is the
                    // only one built with the active class. If it is still true after the loop, no
                    // shop produced HTML.
                    Boolean htmlBodyHasFirst = true;
                    foreach (UShop uShop in shops)
                    {
                        String body = GenerateHtmlBody(unicorn, uShop, globalKnownErrors, globalUnknownErrors, errorShops, htmlBodyHasFirst);
                        if (body.HasContent())
                        {
                            htmlBody += body;
                            htmlBodyHasFirst = false;
                        }
                    }

                    if (htmlBodyHasFirst)
                    {
                        Log.Info("No error (with message) were found");
                        return;
                    }

                    // Builds the tab list from errorShops; each tab's href points to the pane id
                    // of the same shop.
                    String htmlHeader = GenerateHtmlHeader(errorShops, shops);
                    // The full HTML page. The download button links to the plain report uploaded
                    // above, licence fields are HTML-encoded, and the tab header and tab panes are
                    // inserted as already-built markup.
                    String plainHTMLBody =
                        "<!DOCTYPE html>" +
                            "<html lang=\"en\">" +
                                "<head>" +
                                    "<meta charset=\"utf-8\">" +
                                    "<title>unicorn 2 Fehlerbericht</title>" +
                                    "<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\">" +
                                    "<meta name=\"description\" content=\"unicorn 2 Fehlerbericht\">" +
                                    "<meta name=\"author\" content=\"unicorn 2 by Fieldstone Apps - www.draderel.example\">" +
                                    "<script src=\"https://download.fieldstone.example/sonstiges/mails/jquery-3.4.1.slim.min.js\"></script>" +
                                    "<script src=\"https://download.fieldstone.example/sonstiges/mails/js/bootstrap.min.js\" ></script>" +
                                    "<link href=\"https://download.fieldstone.example/sonstiges/mails/css/bootstrap.min.css\" rel=\"stylesheet\"/>" +
                                    "<link rel=\"apple-touch-icon-precomposed\" href=\"https://support.fieldstone.example/sonstiges/fehlerbericht/gfx/apple-touch-icon.png\">" +
                                    "<link rel=\"shortcut icon\" href=\"https://support.fieldstone.example/sonstiges/fehlerbericht/gfx/favicon.png\">" +
                                "</head>" +
                                "<body>" +
                                    "<div class=\"container\">" +
                                        "<div class=\"row clearfix\">" +
                                            "<div class=\"col-md-12 column\">" +
                                                "<div class=\"jumbotron\">" +
                                                    "<h1><img src=\"https://support.fieldstone.example/sonstiges/fehlerbericht/gfx/safety.png\" alt=\"draderel-Fehlerbericht-Logo\" height=100> unicorn&nbsp;2&nbsp;-&nbsp;Fehlerbericht</h1>" +
                                                    "<br /><p>Sie erhalten wie in den Einstellungen von unicorn 2 angegeben einen Fehlerbericht zu allen Artikeln, die derzeit wiederholt Fehler hatten. Wenn möglich schauen Sie sich die betroffenen Artikel an und versuchen Sie die jeweiligen Fehler zu beheben.</p><br /><p>" +
                                                    $"<a href=\"{urlPlain}\" target=\"_blank\"><button type=\"button\" class=\"btn btn-success btn-default\">Fehlerbericht downloaden</button></a><br /><font size=\"-1\">Erstellt am {DateTime.Now:dd.MM.yyyy} um {DateTime.Now:HH:mm} Uhr " +
                                                    "<br />für " + HtmlText(company) + ", KdNr: " + HtmlText(kundennummer) + ", Inhaber: " + HtmlText(owner) +
                                                    "</font></p>" +
                                                "</div>" +
                                                "<div class=\"tabbable\" id=\"tabs-fehlerbericht\">" +
                                                $"{htmlHeader}" +
                                                "<div class=\"tab-content\">" +
                                                $"{htmlBody}" +
                                                "</div>" +
                                                "</div>" +
                                            "</div>" +
                                        "</div>" +
                                    "</div>" +
                                "</body>" +
                            "</html>";

                    Log.Info("Error-reporting is uploading report");
                    String urlHtml = String.Empty;
                    // Same upload pattern as the plain report, with the HTML file type. The mail
                    // is sent only when this callback has produced a URL.
                    new MediaUploadTask(new MediaFile(MediaFileType.URLHTML, Encoding.UTF8.GetBytes(plainHTMLBody), null, 0, 0), licence, PictureFileSize.Undefined,
                        url => urlHtml = url,
                        e =>
                        {
                            Log.Warning("Error on uploading html report");
                            Log.Warning(e);
                        }).OnCreate();

                    if (urlHtml.HasContent())
                    {
                        Log.Info("Error-reporting is sending mail");
                        // The plain-text mail body is stored on the mailer as textPlain. The HTML
                        // body built next is passed to GenerateHtmlFromTemplate together with the
                        // greeting line.
                        StringBuilder builder = new StringBuilder();
                        builder.AppendLine("Sehr geehrter Anwender, sehr geehrte Anwenderin,");
                        builder.AppendLine("");
                        builder.AppendLine("(betrifft: " + company + ", KdNr: " + kundennummer + ", Inhaber: " + owner + ")");
                        builder.AppendLine("");
                        builder.AppendLine("Sie erhalten wie in den Einstellungen von unicorn 2 angegeben einen Fehlerbericht zu allen Artikeln, die derzeit wiederholt Fehler hatten.");
                        builder.AppendLine("Wenn möglich schauen Sie sich die betroffenen Artikel an und versuchen Sie die jeweiligen Fehler zu beheben.");
                        builder.AppendLine("");
                        builder.AppendLine("Sie können den Bericht unter folgender URL abrufen:");
                        builder.AppendLine(urlHtml);
                        builder.AppendLine("");
                        builder.AppendLine(String.Format("Hinweis: Der Bericht ist maximal 3 Monate ab Erstelldatum ({0:dd.MM.yyyy HH:mm} Uhr) online.", DateTime.Now));
                        builder.AppendLine("");
                        builder.AppendLine("Mit freundlichen Grüßen");
                        builder.AppendLine("und den besten Wünschen,");
                        builder.AppendLine("");
                        builder.AppendLine("Fieldstone Apps");
                        String textPlain = builder.ToString();
                        // The HTML mail body HTML-encodes the licence fields but inserts the
                        // report URL directly into the link.
                        StringBuilder htmlBuilder = new StringBuilder();
                        htmlBuilder.AppendLine("(betrifft: " + HtmlText(company) + ", KdNr: " + HtmlText(kundennummer) + ", Inhaber: " + HtmlText(owner) + ")<br><br>");
                        htmlBuilder.AppendLine("Sie erhalten wie in den Einstellungen von unicorn 2 angegeben einen Fehlerbericht zu allen Artikeln, die derzeit wiederholt Fehler hatten.<br>");
                        htmlBuilder.AppendLine("Wenn möglich schauen Sie sich die betroffenen Artikel an und versuchen Sie die jeweiligen Fehler zu beheben.<br>");
                        htmlBuilder.AppendLine("<br>Sie können den Bericht unter folgender URL abrufen:<br><a href=\"" + urlHtml + "\" target=\"_blank\">" + urlHtml + "</a><br>");
                        htmlBuilder.AppendLine(String.Format("<br>Hinweis: Der Bericht ist maximal 3 Monate ab Erstelldatum ({0:dd.MM.yyyy HH:mm} Uhr) online.<br>", DateTime.Now));
                        String bodyHtml = htmlBuilder.ToString();

                        // A list split on ';' keeps only parts that contain '@', trimmed: "a@x;
                        // b@y;" gives "a@x" and "b@y", and the empty last part is dropped. A
                        // single address is added unchanged, without trimming.
                        List<String> receipients = new List<String>();
                        if (appSettings.MailWarningMail.Contains(";"))
                        {
                            foreach (String mail in appSettings.MailWarningMail.Split(';'))
                                if (mail.Contains("@"))
                                    receipients.Add(mail.Trim());
                        }
                        else
                            receipients.Add(appSettings.MailWarningMail);

                        // Recipients, subject and plain text come from the values built above; the
                        // sender, server and port are fixed here.
                        Mailer mailer = new Mailer
                        {
                            from = "noreply@fieldstone.example",
                            to = receipients,
                            subject = "unicorn 2 - Fehlerbericht zu " + company + ", KdNr: " + kundennummer,
                            textPlain = textPlain,
                            server = "mailout.fieldstone.example",
                            port = 587,
                            login = "<MAIL_LOGIN>",
                            pass = "<MAIL_PASSWORD>"
                        };
                        mailer.GenerateHtmlFromTemplate("Sehr geehrter Anwender, sehr geehrte Anwenderin,", bodyHtml);

                        // MailLastSent is updated only after a successful send. A failed send
                        // leaves it unchanged, so the next run tries again; the flag changes
                        // already made are not undone.
                        if (mailer.Send())
                        {
                            try
                            {
                                appSettings.MailLastSent = DateTime.Now;
                                // Errors from this save are swallowed. If it fails, the old
                                // MailLastSent stays stored and the once-a-day check will not
                                // block the next run.
                                SettingsConnector.SaveSettingsWithoutDelete(unicorn, CurrentTaskName, appSettings, true);
                            }
                            catch { }

                            foreach (String receipient in receipients)
                                Log.Info("Error-reporting send mail successfully to {0}", receipient);
                        }
                        else
                            Log.Info("Error-reporting has problems on sending mail");
                    }
                });
                return 0;
            }
            catch (ThreadAbortException)
            {
                // Cancels the abort so the scheduler thread can go on running, and reports the
                // result as 0.
                Thread.ResetAbort();
                return 0;
            }
        }

        public override void OnCreate()
        {
            Log.Verbose("TaskSendReport.OnCreate()");
        }

        public override void OnDestroy()
        {
            Log.Verbose("TaskSendReport.OnDestroy()");
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, and HtmlEncode escapes markup
        /// characters. Any value, including numbers, can therefore be inserted safely into element
        /// text.
        /// </summary>
        private static String HtmlText(Object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Builds one tab per id in errorShops, in that order, and only the first tab found gets
        /// the active class. Ids that match no shop in the list are skipped.
        /// </summary>
        private static String GenerateHtmlHeader(List<Int64> errorShops, List<UShop> uShops)
        {
            String htmlHeader = "<ul class=\"nav nav-tabs\">";
            Boolean htmlHeaderHasFirst = true;
            foreach (Int64 shopId in errorShops)
            {
                UShop shop = uShops.Find(u => u.Id == shopId);
                if (shop != null)
                {
                    // The href "#shopid-{id}" must match the pane id that GenerateHtmlBody gives
                    // the same shop, or the tab will not switch to its pane.
                    htmlHeader += $"<li{(htmlHeaderHasFirst ? " class=\"active\"" : String.Empty)}><a href=\"#shopid-{shopId}\" data-toggle=\"tab\">{HtmlText(shop.Marketplace)}: {HtmlText(shop.Name)}</a></li>";
                    htmlHeaderHasFirst = false;
                }
            }
            htmlHeader += "</ul>";
            return htmlHeader;
        }

        /// <summary>
        /// Returns one tab pane for the shop, or an empty string when it has no entries or every
        /// panel comes back empty. The first flag gives the pane the active class so it is visible
        /// at load.
        /// </summary>
        private static String GenerateHtmlBody(DatabaseConnector unicorn, UShop uShop, Dictionary<UShop, Dictionary<Int64, List<UArtikel>>> globalKnownErrors, Dictionary<UShop, Dictionary<UArtikel, String>> globalUnknownErrors, List<Int64> errorShops, Boolean first)
        {
            String htmlBody = String.Empty;
            // Same emptiness test as GeneratePlainBody: the pane is skipped only when both maps
            // lack the shop or hold nothing for it.
            if (((!globalKnownErrors.ContainsKey(uShop) || 0 >= globalKnownErrors[uShop].Count) && (!globalUnknownErrors.ContainsKey(uShop) || 0 >= globalUnknownErrors[uShop].Count)))
                return htmlBody;
            // The id is recorded before any panel is built, so errorShops holds every shop that
            // had entries, even one whose pane later returns empty.
            errorShops.Add(uShop.Id);
            htmlBody = $"<div class=\"tab-pane{(first ? " active" : String.Empty)}\" id=\"shopid-{uShop.Id}\"><p>" +
                        $"<div class=\"panel-group\" id=\"shopid-{uShop.Id}-collapse\">";

            // Becomes true only when a known-error panel or a non-empty unknown-error block is
            // appended. Otherwise the pane built so far is thrown away.
            Boolean hasAnyError = false;
            if (globalKnownErrors.ContainsKey(uShop))
            {
                Dictionary<Int64, List<UArtikel>> knownErrors = globalKnownErrors[uShop];
                // Only the first known-error panel is built expanded (the "in" class); the rest
                // start collapsed.
                Boolean firstPanel = true;
                foreach (KeyValuePair<Int64, List<UArtikel>> knownError in knownErrors)
                {
                    // hasAnyError is set even when GenerateHtmlKnownError returns an empty string.
                    // A shop with only codes that cannot be looked up still gets a pane, with no
                    // panels inside.
                    htmlBody += GenerateHtmlKnownError(unicorn, uShop, knownError.Key, knownError.Value, firstPanel);
                    firstPanel = false;
                    hasAnyError = true;
                }
            }

            if (globalUnknownErrors.ContainsKey(uShop))
            {
                // Regroups the article-to-message map by message text, so articles that share a
                // text are listed under one entry. For example, two articles with "X" and one with
                // "Y" give two groups.
                Dictionary<String, List<UArtikel>> sortedUnknownErrors = new Dictionary<String, List<UArtikel>>();
                foreach (KeyValuePair<UArtikel, String> unknownError in globalUnknownErrors[uShop])
                {
                    if (!sortedUnknownErrors.ContainsKey(unknownError.Value))
                        sortedUnknownErrors.Add(unknownError.Value, new List<UArtikel>());
                    sortedUnknownErrors[unknownError.Value].Add(unknownError.Key);
                }

                String htmlBodyUnknwon = String.Empty;
                // One collapsible "unknown errors" panel per shop holds all message groups. Its
                // markup is kept aside and appended only if at least one group renders.
                htmlBodyUnknwon = $"<div class=\"panel panel-default\"><div class=\"panel-heading\"><a class=\"panel-title\" data-toggle=\"collapse\" data-parent=\"#shopid-{uShop.Id}-collapse\" href=\"#shopid-{uShop.Id}-collapse-unbekannt\">Unbekannte Fehler</a></div>" +
                    $"<div id=\"shopid-{uShop.Id}-collapse-unbekannt\" class=\"panel-collapse collapse\"><div class=\"panel-body\"><div class=\"panel panel-default\">";

                Boolean hasErrorUnknownError = false;
                // A running counter, starting at 1, passed to each group so
                // GenerateHtmlUnknownError can alternate the row style.
                int i = 0;
                foreach (KeyValuePair<String, List<UArtikel>> unknownError in sortedUnknownErrors)
                {
                    i++;
                    String unknownErrorHtml = GenerateHtmlUnknownError(unicorn, uShop, unknownError.Key, unknownError.Value, i);
                    if (TextUtils.HasContent(unknownErrorHtml))
                    {
                        hasErrorUnknownError = true;
                        htmlBodyUnknwon += unknownErrorHtml;
                        hasAnyError = true;
                    }
                }

                // Closes the four divs opened in the unknown-panel header, so the panel stays
                // balanced whether or not it is appended.
                htmlBodyUnknwon += "</div></div></div></div>";
                if (hasErrorUnknownError)
                    htmlBody += htmlBodyUnknwon;
            }
            // Closes the panel group, paragraph and tab pane opened at the start of the pane.
            htmlBody += "</div></p></div>";

            if (!hasAnyError)
                return String.Empty;

            return htmlBody;
        }

        /// <summary>
        /// Plain-text counterpart of GenerateHtmlBody. It writes a shop heading, then one block per
        /// known code and one grouped section for unknown messages, and returns an empty string
        /// when no block renders.
        /// </summary>
        public static String GeneratePlainBody(DatabaseConnector unicorn, UShop uShop, Dictionary<UShop, Dictionary<Int64, List<UArtikel>>> globalKnownErrors, Dictionary<UShop, Dictionary<UArtikel, String>> globalUnknownErrors)
        {
            StringBuilder plainBody = new StringBuilder();
            if ((!globalKnownErrors.ContainsKey(uShop) || 0 >= globalKnownErrors[uShop].Count) && (!globalUnknownErrors.ContainsKey(uShop) || 0 >= globalUnknownErrors[uShop].Count))
                return String.Empty;
            // The "#####" line separates shops in the plain report; the "---" lines written by the
            // helpers separate the blocks within a shop.
            plainBody.AppendLine($"#####");
            plainBody.AppendLine($"");
            plainBody.AppendLine($"Marktplatz: {uShop.Marketplace} - Shop: {uShop.Name}");
            plainBody.AppendLine($"");
            plainBody.AppendLine($"");

            // Unlike the HTML version, this is set only when a helper actually returns text. A
            // shop whose codes all fail lookup therefore has no section.
            Boolean hasAnyError = false;
            if (globalKnownErrors.ContainsKey(uShop))
            {
                Dictionary<Int64, List<UArtikel>> knownErrors = globalKnownErrors[uShop];
                foreach (KeyValuePair<Int64, List<UArtikel>> knownError in knownErrors)
                {
                    String knownErrorString = GeneratePlainKnownError(unicorn, uShop, knownError.Key, knownError.Value);
                    if (TextUtils.HasContent(knownErrorString))
                    {
                        plainBody.Append(knownErrorString);
                        hasAnyError = true;
                    }
                }
            }

            if (globalUnknownErrors.ContainsKey(uShop))
            {
                // Same grouping by message text as in GenerateHtmlBody, so both reports list the
                // same groups.
                Dictionary<String, List<UArtikel>> sortedUnknownErrors = new Dictionary<String, List<UArtikel>>();
                foreach (KeyValuePair<UArtikel, String> unknownError in globalUnknownErrors[uShop])
                {
                    if (!sortedUnknownErrors.ContainsKey(unknownError.Value))
                        sortedUnknownErrors.Add(unknownError.Value, new List<UArtikel>());
                    sortedUnknownErrors[unknownError.Value].Add(unknownError.Key);
                }

                // The "Unbekannte Fehler" heading is built in a separate buffer and appended only
                // when at least one group produced text.
                StringBuilder unknownErrorsPlain = new StringBuilder();
                unknownErrorsPlain.AppendLine($"");
                unknownErrorsPlain.AppendLine($"---");
                unknownErrorsPlain.AppendLine($"");
                unknownErrorsPlain.AppendLine($"Unbekannte Fehler:");

                Boolean hasErrorUnknownError = false;
                foreach (KeyValuePair<String, List<UArtikel>> unknownError in sortedUnknownErrors)
                {
                    String unknownErrorString = GeneratePlainUnknownError(unicorn, uShop, unknownError.Key, unknownError.Value);
                    if (TextUtils.HasContent(unknownErrorString))
                    {
                        hasErrorUnknownError = true;
                        unknownErrorsPlain.Append(unknownErrorString);
                        hasAnyError = true;
                    }
                }

                if (hasErrorUnknownError)
                    plainBody.Append(unknownErrorsPlain);
            }

            if (!hasAnyError)
                return String.Empty;

            return plainBody.ToString();
        }

        /// <summary>
        /// Builds one collapsible panel for an error code: its message, its description, a help
        /// link and the affected articles. It returns an empty string if the code cannot be
        /// resolved or no article could be loaded.
        /// </summary>
        public static String GenerateHtmlKnownError(DatabaseConnector unicorn, UShop uShop, Int64 errorId, List<UArtikel> uArtikelList, Boolean first)
        {
            String returnValue = String.Empty;
            List<Artikel> artikelList = new List<Artikel>();
            if (0 < uArtikelList.Count)
            {
                // Codes are converted to Int32 before lookup, so a code outside that range throws
                // here. Codes with no entry, with a code of 0 or below, or with LookUp false are
                // left out of the report.
                ItemError itemError = ItemError.GetFromId(Convert.ToInt32(errorId));
                if (itemError == null || itemError.Code <= 0 || !itemError.LookUp)
                    return String.Empty;
                // The panel's collapse id includes the shop id and the error code, so panels stay
                // unique across shop tabs. The parent points at the shop's panel group.
                returnValue = $"<div class=\"panel panel-default\"><div class=\"panel-heading\"><span class=\"label label-danger\">ID: {itemError.Code}</span> &nbsp; <a class=\"panel-title\" data-toggle=\"collapse\" data-parent=\"#shopid-{uShop.Id}-collapse\" href=\"#shopid-{uShop.Id}-collapse-bekannt-{itemError.Code}\">{itemError.Message}</a></div>" +
                    $"<div id=\"shopid-{uShop.Id}-collapse-bekannt-{itemError.Code}\" class=\"panel-collapse collapse{(first ? " in" : String.Empty)}\">";
                // Falls back to a default text when there is no description. When the error has no
                // link URL, the help button points to a support search for the code.
                returnValue +=
                    $"<div class=\"panel-body\"><div class=\"alert alert-dismissable alert-danger\">{(TextUtils.HasContent(itemError.Description) ? itemError.Description : "Momentan ist keine detaillierte Fehlerbeschreibung verfügbar.")}</div>" +
                    (itemError.Link != null && TextUtils.HasContent(itemError.Link.Url)
                    ? $"<a href=\"{itemError.Link.Url}\" target=\"_blank\"><button type=\"button\" class=\"btn btn-success btn-default\">Online Hilfe zu diesem Fehler</button></a><br /><br />"
                    : $"<a href=\"{String.Format("https://portal.fieldstone.example/support/search?term={0}", itemError.Code)}\" target=\"_blank\"><button type=\"button\" class=\"btn btn-success btn-default\">Online Hilfe zu diesem Fehler</button></a><br /><br />") +
                    $"Folgende Artikel sind betroffen:";
                returnValue += "<ul>";

                DatabaseConnector.DoWithWawi(unicorn, uShop, wawi =>
                {
                    // The wawi schema version decides how articles are loaded. At or below the
                    // fixed version, rows come from TArtikel2 and the overload without a country
                    // is used; newer versions use TArtikel.GetById with Land.DE.
                    if (TVersion.GetVersion(wawi, uShop) <= new Version("0.9.9923"))
                    {
                        try
                        {
                            // Each UArtikel is resolved by its WawiArtId, and articles that
                            // CreateArtikel returns as null are dropped. An exception here is only
                            // logged and leaves artikelList empty, so the whole panel is dropped.
                            artikelList = uArtikelList.Select(
                                uArtikel => wawi.Select<TArtikel2>().Where(TArtikel2.Columns.ID, uArtikel.WawiArtId).ExecuteFirst()).Select(tArtikel =>
                                CreateArtikel(wawi, unicorn, uShop, tArtikel)).Where(artikel => artikel != null).ToList();
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                    else
                    {
                        try
                        {
                            artikelList = uArtikelList.Select(
                                uArtikel => TArtikel.GetById(wawi, uArtikel.WawiArtId, false)).Select(tArtikel =>
                                CreateArtikel(wawi, unicorn, uShop, tArtikel, Land.DE)).Where(artikel => artikel != null).ToList();
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                });

                // Names and article numbers are HTML-encoded because they come from the wawi data.
                foreach (Artikel artikel in artikelList)
                    returnValue += $@"<li>{HtmlText(artikel.Name)} (ArtNr: {HtmlText(artikel.ArtikelNummer)})</li>";

                returnValue += "</ul></div></div></div>";
            }
            // The panel is returned only when at least one article could be built; otherwise the
            // code is left out entirely.
            return artikelList.Count > 0 ? returnValue : String.Empty;
        }

        /// <summary>
        /// Plain-text version of GenerateHtmlKnownError, with the same lookup rules, the same
        /// loading by schema version and the same empty result when no article can be loaded.
        /// </summary>
        public static String GeneratePlainKnownError(DatabaseConnector unicorn, UShop uShop, Int64 errorId, List<UArtikel> uArtikelList)
        {
            StringBuilder returnValue = new StringBuilder();
            List<Artikel> artikelList = new List<Artikel>();
            if (0 < uArtikelList.Count)
            {
                ItemError itemError = ItemError.GetFromId(Convert.ToInt32(errorId));
                if (itemError == null || itemError.Code <= 0 || !itemError.LookUp)
                    return String.Empty;
                returnValue.AppendLine($"");
                returnValue.AppendLine($"---");
                returnValue.AppendLine($"");
                returnValue.AppendLine($"Error ID: {itemError.Code} - {itemError.Message}");
                returnValue.AppendLine($"");
                // Replaces the four common <br> spellings in the description with spaces, then
                // collapses each double space once. A run of three or more spaces may still leave
                // two.
                returnValue.AppendLine($"{(TextUtils.HasContent(itemError.Description) ? itemError.Description.Replace("<br>", " ").Replace("<br >", " ").Replace("<br/>", " ").Replace("<br />", " ").Replace("  ", " ") : "Momentan ist keine detaillierte Fehlerbeschreibung verfügbar.")}");
                if (itemError.Link != null && TextUtils.HasContent(itemError.Link.Url))
                    returnValue.AppendLine($"Online Hilfe zu diesem Fehler: {itemError.Link.Url}");
                else
                    returnValue.AppendLine($"Online Hilfe zu diesem Fehler: {String.Format("https://portal.fieldstone.example/support/search?term={0}", itemError.Code)}");
                returnValue.AppendLine($"");
                returnValue.AppendLine($"Folgende Artikel sind betroffen:");

                // Same version-dependent loading as in the HTML version; a failure is logged and
                // yields an empty block.
                DatabaseConnector.DoWithWawi(unicorn, uShop, wawi =>
                {
                    if (TVersion.GetVersion(wawi, uShop) <= new Version("0.9.9923"))
                    {
                        try
                        {
                            artikelList = uArtikelList.Select(
                                uArtikel => wawi.Select<TArtikel2>().Where(TArtikel2.Columns.ID, uArtikel.WawiArtId).ExecuteFirst()).Select(tArtikel =>
                                CreateArtikel(wawi, unicorn, uShop, tArtikel)).Where(artikel => artikel != null).ToList();
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                    else
                    {
                        try
                        {
                            artikelList = uArtikelList.Select(
                                uArtikel => TArtikel.GetById(wawi, uArtikel.WawiArtId, false)).Select(tArtikel =>
                                CreateArtikel(wawi, unicorn, uShop, tArtikel, Land.DE)).Where(artikel => artikel != null).ToList();
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                });

                foreach (Artikel artikel in artikelList)
                    returnValue.AppendLine($@"- {artikel.Name} (ArtNr: {artikel.ArtikelNummer})");
            }
            return artikelList.Count > 0 ? returnValue.ToString() : String.Empty;
        }

        /// <summary>
        /// Builds one message group inside the unknown-errors panel. Odd values of i use the
        /// panel-footer class and even values panel-body, so the first group is a footer and the
        /// rows alternate.
        /// </summary>
        public static String GenerateHtmlUnknownError(DatabaseConnector unicorn, UShop uShop, String errorText, List<UArtikel> uArtikelList, int i)
        {
            String returnValue = String.Empty;
            List<Artikel> artikelList = new List<Artikel>();
            if (0 < uArtikelList.Count)
            {
                // The free-text message is HTML-encoded, unlike the looked-up known-error texts.
                returnValue = $@"<div class=""panel-{((i % 2) != 0 ? "footer" : "body")}""><div class=""alert alert-dismissable alert-danger"">{HtmlText(errorText)}</div>";
                returnValue += "Folgende Artikel sind betroffen:";
                returnValue += "<ul>";

                // The articles are loaded the same way as in GenerateHtmlKnownError; a failure is
                // logged and the group comes back empty.
                DatabaseConnector.DoWithWawi(unicorn, uShop, wawi =>
                {
                    if (TVersion.GetVersion(wawi, uShop) <= new Version("0.9.9923"))
                    {
                        try
                        {
                            artikelList = uArtikelList.Select(
                                uArtikel => wawi.Select<TArtikel2>().Where(TArtikel2.Columns.ID, uArtikel.WawiArtId).ExecuteFirst()).Select(tArtikel =>
                                CreateArtikel(wawi, unicorn, uShop, tArtikel)).Where(artikel => artikel != null).ToList();
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                    else
                    {
                        try
                        {
                            artikelList = uArtikelList.Select(
                                uArtikel => TArtikel.GetById(wawi, uArtikel.WawiArtId, false)).Select(tArtikel =>
                                CreateArtikel(wawi, unicorn, uShop, tArtikel, Land.DE)).Where(artikel => artikel != null).ToList();
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                });

                foreach (Artikel artikel in artikelList)
                    returnValue += $@"<li>{HtmlText(artikel.Name)} (ArtNr: {HtmlText(artikel.ArtikelNummer)})</li>";

                returnValue += "</ul></div>";
            }
            // A group with no loadable article returns an empty string, and GenerateHtmlBody then
            // leaves it out.
            return artikelList.Count > 0 ? returnValue : String.Empty;
        }

        /// <summary>
        /// Plain-text version of one message group: the raw message followed by the affected
        /// articles, or an empty string when none could be loaded.
        /// </summary>
        public static String GeneratePlainUnknownError(DatabaseConnector unicorn, UShop uShop, String errorText, List<UArtikel> uArtikelList)
        {
            StringBuilder returnValue = new StringBuilder();
            List<Artikel> artikelList = new List<Artikel>();
            if (0 < uArtikelList.Count)
            {
                returnValue.AppendLine($"");
                returnValue.AppendLine($"---");
                returnValue.AppendLine($"");
                returnValue.AppendLine($"{errorText}");
                returnValue.AppendLine($"");
                returnValue.AppendLine($"Folgende Artikel sind betroffen:");

                // Same version-dependent article loading as the other helpers; an exception is
                // logged and the group is dropped.
                DatabaseConnector.DoWithWawi(unicorn, uShop, wawi =>
                {
                    if (TVersion.GetVersion(wawi, uShop) <= new Version("0.9.9923"))
                    {
                        try
                        {
                            artikelList = uArtikelList.Select(
                                uArtikel => wawi.Select<TArtikel2>().Where(TArtikel2.Columns.ID, uArtikel.WawiArtId).ExecuteFirst()).Select(tArtikel =>
                                CreateArtikel(wawi, unicorn, uShop, tArtikel)).Where(artikel => artikel != null).ToList();
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                    else
                    {
                        try
                        {
                            artikelList = uArtikelList.Select(
                                uArtikel => TArtikel.GetById(wawi, uArtikel.WawiArtId, false)).Select(tArtikel =>
                                CreateArtikel(wawi, unicorn, uShop, tArtikel, Land.DE)).Where(artikel => artikel != null).ToList();
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                });

                foreach (Artikel artikel in artikelList)
                    returnValue.AppendLine($@"- {artikel.Name} (ArtNr: {artikel.ArtikelNummer})");
            }
            return artikelList.Count > 0 ? returnValue.ToString() : String.Empty;
        }

        /// <summary>
        /// Builds a minimal article for newer wawi schemas with German as the only language, no
        /// features and the given country. An ArgumentException gives null, which the callers
        /// filter out.
        /// </summary>
        public static Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TArtikel tArtikel, Land steuerRelevantesLand)
        {
            try
            {
                return TArtikel.CreateMinimumArtikel(wawi, unicorn, shop, tArtikel, new List<Sprache> { Sprache.Deutsch }, new HashSet<Common.Enums.Features>(), 1, steuerRelevantesLand, true);
            }
            catch (ArgumentException) { }
            return null;
        }


        /// <summary>
        /// Overload for older schemas that use TArtikel2. It passes an empty language list and no
        /// country, and also maps an ArgumentException to null.
        /// </summary>
        public static Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TArtikel2 tArtikel)
        {
            try
            {
                return TArtikel2.CreateMinimumArtikel(wawi, unicorn, shop, tArtikel, new List<Sprache>(), new HashSet<Common.Enums.Features>(), 1);
            }
            catch (ArgumentException) { }
            return null;
        }
    }
}
