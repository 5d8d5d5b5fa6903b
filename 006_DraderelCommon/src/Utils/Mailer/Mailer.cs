using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Mail;
using System.Text;
using Draderel.Common.Logging;

namespace Draderel.Utils
{
    /// <summary>
    /// One mail sent through an SMTP server (server, port, login, pass; STARTTLS). It carries a plain text and, when
    /// set, an HTML text as alternative views. The Generate... methods fill the texts from the mail templates: the
    /// framed HTML mail, and the shipping and cancellation notices to a marketplace customer.
    /// </summary>
    public partial class Mailer
    {
        public string from { get; set; }
        public List<string> to { get; set; } = new List<string>();
        public string subject { get; set; }
        public string textPlain { get; set; }
        public string textHtml { get; set; }
        public string server { get; set; }
        /// <summary>
        /// The default port applies only when none is set. Send always turns on STARTTLS on
        /// whatever port this is, so the server must offer it there or sending fails.
        /// </summary>
        public int port { get; set; } = 25;
        public string login { get; set; }
        public string pass { get; set; }

        /// <summary>Sends the mail; false (logged) when it could not be sent.</summary>
        public bool Send()
        {
            try
            {
                // Both are disposed when the block is left, also when sending throws.
                using (var message = new MailMessage())
                using (var client = new SmtpClient(server, port))
                {
                    // An empty or malformed sender address throws here. Like any other failure in
                    // this block, it ends in false rather than an exception to the caller.
                    message.From = new MailAddress(from);
                    // A null list counts as empty, blank entries are skipped and the rest are
                    // trimmed. With no recipient left the client refuses to send, which again
                    // yields false.
                    foreach (var address in to ?? new List<string>())
                    {
                        if (address.HasContent())
                        {
                            message.To.Add(address.Trim());
                        }
                    }
                    message.Subject = subject;
                    message.SubjectEncoding = Encoding.UTF8;
                    message.BodyEncoding = Encoding.UTF8;
                    // The plain text is always the body, empty when unset. The HTML text goes in
                    // only as an alternative view, and only when it has content.
                    message.Body = textPlain ?? string.Empty;
                    if (textHtml.HasContent())
                    {
                        message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(textHtml, Encoding.UTF8, "text/html"));
                    }
                    client.EnableSsl = true;
                    // Without a login no credentials are set, so the server is used without
                    // authentication.
                    if (login.HasContent())
                    {
                        client.Credentials = new NetworkCredential(login, pass);
                    }
                    client.Send(message);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Callers learn only false; the cause is in the log.
                Log.Warning(e);
                return false;
            }
        }

        /// <summary>The HTML text: the greeting and the given HTML body in the mail frame.</summary>
        public void GenerateHtmlFromTemplate(string greeting, string innerHtml)
        {
            // Only the greeting is encoded here. innerHtml is inserted as it is, so callers must
            // encode every value they put into it, as the Versand and Storno methods do.
            textHtml = "<html><body style=\"font-family: Arial, sans-serif; font-size: 13px\">"
                       + "<p>" + WebUtility.HtmlEncode(greeting ?? string.Empty) + "</p>"
                       + (innerHtml ?? string.Empty)
                       + "<p>Mit freundlichen Grüßen<br />Ihr unicorn 2</p></body></html>";
        }

        /// <summary>
        /// Sets only textPlain. A textHtml still holding content from an earlier mail is sent along
        /// unless GenerateVersandHtml replaces it.
        /// </summary>
        public void GenerateVersandPlain(string name, string orderId, DateTime? orderDate, string marketplace, string trackingNumber, string trackingUrl, string carrier, DateTime? shippingDate)
        {
            // A missing order date leaves an empty gap after "vom". Shipping date, carrier,
            // tracking number and URL each drop out together with their words when absent. Dates
            // take the de-DE form: two-digit day and month, four-digit year, dots between.
            textPlain = $"Hallo {name},\r\n\r\n"
                        + $"Ihre Bestellung {orderId} vom {orderDate?.ToString("dd.MM.yyyy", CultureInfo.GetCultureInfo("de-DE"))} bei {marketplace} wurde"
                        + (shippingDate.HasValue ? $" am {shippingDate.Value.ToString("dd.MM.yyyy", CultureInfo.GetCultureInfo("de-DE"))}" : string.Empty)
                        + (carrier.HasContent() ? $" mit {carrier}" : string.Empty) + " versendet.\r\n"
                        + (trackingNumber.HasContent() ? $"Sendungsnummer: {trackingNumber}\r\n" : string.Empty)
                        + (trackingUrl.HasContent() ? $"Sendungsverfolgung: {trackingUrl}\r\n" : string.Empty)
                        + "\r\nMit freundlichen Grüßen";
        }

        public void GenerateVersandHtml(string name, string orderId, DateTime? orderDate, string marketplace, string trackingNumber, string trackingUrl, string carrier, DateTime? shippingDate)
        {
            // The name is not encoded here because it goes into the greeting, which
            // GenerateHtmlFromTemplate encodes. The URL is encoded for both the href and the link
            // text.
            var body = $"<p>Ihre Bestellung {WebUtility.HtmlEncode(orderId)} vom {orderDate?.ToString("dd.MM.yyyy", CultureInfo.GetCultureInfo("de-DE"))} bei {WebUtility.HtmlEncode(marketplace)} wurde"
                       + (shippingDate.HasValue ? $" am {shippingDate.Value.ToString("dd.MM.yyyy", CultureInfo.GetCultureInfo("de-DE"))}" : string.Empty)
                       + (carrier.HasContent() ? $" mit {WebUtility.HtmlEncode(carrier)}" : string.Empty) + " versendet.</p>"
                       + (trackingNumber.HasContent() ? $"<p>Sendungsnummer: {WebUtility.HtmlEncode(trackingNumber)}</p>" : string.Empty)
                       + (trackingUrl.HasContent() ? $"<p>Sendungsverfolgung: <a href=\"{WebUtility.HtmlEncode(trackingUrl)}\">{WebUtility.HtmlEncode(trackingUrl)}</a></p>" : string.Empty);
            GenerateHtmlFromTemplate($"Hallo {name},", body);
        }

        public void GenerateStornoPlain(string name, string orderId, DateTime? orderDate, string marketplace)
        {
            textPlain = $"Hallo {name},\r\n\r\n"
                        + $"Ihre Bestellung {orderId} vom {orderDate?.ToString("dd.MM.yyyy", CultureInfo.GetCultureInfo("de-DE"))} bei {marketplace} wurde storniert.\r\n"
                        + "\r\nMit freundlichen Grüßen";
        }

        public void GenerateStornoHtml(string name, string orderId, DateTime? orderDate, string marketplace)
        {
            GenerateHtmlFromTemplate($"Hallo {name},",
                $"<p>Ihre Bestellung {WebUtility.HtmlEncode(orderId)} vom {orderDate?.ToString("dd.MM.yyyy", CultureInfo.GetCultureInfo("de-DE"))} bei {WebUtility.HtmlEncode(marketplace)} wurde storniert.</p>");
        }
    }
}
