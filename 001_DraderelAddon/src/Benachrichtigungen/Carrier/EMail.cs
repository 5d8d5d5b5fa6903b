using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Settings;
using Draderel.Utils;
using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Addon.Benachrichtigungen.Carrier
{
    public static class EMail
    {
        /// <summary>
        /// Sendet eine Versandbenachrichtigung per E-Mail, mit dem Text und dem Mailserver aus den
        /// Shop-Einstellungen (Platzhalter wie bei der SMS)
        /// </summary>
        /// <param name="sending"></param>
        /// <param name="shop"></param>
        public static bool Send(Sending sending, UShop shop)
        {
            // Both stay empty when no company row is found, so the placeholders for the company's
            // name and web address become empty text.
            var firmaName = String.Empty;
            var firmaUrl = String.Empty;
            ShopSettings settings = null;

            DatabaseConnector.DoWith(unicorn =>
            {
                settings = ShopSettings.Load(unicorn, shop);

                // The Wawi connection opens inside the unicorn one because its access data comes
                // from the settings loaded there.
                DatabaseConnector.DoWith(wawi =>
                {
                    var firma = wawi.Select<TFirma>().Where(TFirma.Columns.ID, settings.JtlAccess.Company).ExecuteFirst();
                    if (firma != null)
                    {
                        firmaName = firma.Name;
                        firmaUrl = firma.WWW;
                    }
                }, settings.JtlAccess);
            }, new UnicornLogin());

            var useHtml = settings.BenachrichtigungEMailUseHtml;
            var template = useHtml ? settings.BenachrichtigungEMailMessageHtml : settings.BenachrichtigungEMailMessagePlain;

            // A missing text throws instead of sending an empty mail. Every failure leaves by an
            // exception, so the method only ever returns true.
            if (!template.HasContent())
            {
                throw new InvalidOperationException("No e-mail text is set for shipping notices.");
            }

            var subject = settings.BenachrichtigungEMailMessageSubject;
            if (!subject.HasContent())
            {
                subject = "Ihre Bestellung [%BESTELLNR%]";
            }

            // A port of 0 or below falls back to 25.
            var port = settings.BenachrichtigungEMailMailPort > 0 ? (int)settings.BenachrichtigungEMailMailPort : 25;

            // MailMessage throws when the sender or the customer's address is empty or malformed.
            using (var message = new MailMessage(settings.BenachrichtigungEMailFrom, sending.Kunde.Email))
            using (var client = new SmtpClient(settings.BenachrichtigungEMailMailServer, port))
            {
                // A subject must be one line, so line breaks from the template become spaces:
                // "Bestellung\r\n4711" gives "Bestellung 4711".
                message.Subject = SMS.generateText(subject, sending, firmaName, firmaUrl).Replace("\r\n", " ").Trim();
                message.Body = SMS.generateText(template, sending, firmaName, firmaUrl);
                message.IsBodyHtml = useHtml;
                message.BodyEncoding = Encoding.UTF8;
                message.SubjectEncoding = Encoding.UTF8;

                // Without a login the server is used without credentials.
                if (settings.BenachrichtigungEMailMailLogin.HasContent())
                {
                    client.Credentials = new NetworkCredential(settings.BenachrichtigungEMailMailLogin, settings.BenachrichtigungEMailMailPass);
                }

                // Port 587 is the submission port, which takes the mail only over STARTTLS.
                client.EnableSsl = port == 587;
                client.Send(message);
            }

            return true;
        }
    }
}
