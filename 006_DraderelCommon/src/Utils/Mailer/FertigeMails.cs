/*
 * Builds fixed warning mails and sends them. Each public method only supplies a German subject and
 * body and passes them, with the recipients, to Send, which does every check and the sending. Send
 * returns a short reason string instead of throwing, so callers can log or show why a mail did not
 * go out. No state is shared between calls, and each mail gets its own message and SMTP client.
 */
using System;
using System.Net.Mail;
using Draderel.Common.Logging;

namespace Draderel.Utils
{
    public partial class Mailer
    {
    /// <summary>
    /// The ready-made warning mails to the merchant (to: the warning addresses of the settings, cc:
    /// the licence holder's address; several addresses separated by ';'). They go out through the
    /// SMTP server of the program's configuration (system.net/mailSettings). Each returns null when
    /// the mail was sent, otherwise the reason it was not.
    /// </summary>
    public static partial class FertigeMails
    {
        private const string Sender = "unicorn2@localhost";

        public static string SendClrMail(string to, string cc)
        {
            return Send(to, cc, "unicorn 2 - Problem mit der .NET Laufzeitumgebung",
                "Die .NET Laufzeitumgebung auf dem Rechner von unicorn 2 meldet wiederholt Fehler. Bitte prüfen Sie die Installation des .NET Frameworks und starten Sie den Rechner neu.");
        }

        public static string SendOfflineOrProxyMail(string to, string cc)
        {
            return Send(to, cc, "unicorn 2 - Keine Verbindung zum Internet",
                "unicorn 2 erreicht wiederholt das Internet nicht. Bitte prüfen Sie die Internetverbindung und die Proxy-Einstellungen des Rechners.");
        }

        public static string SendFirewallMail(string to, string cc)
        {
            return Send(to, cc, "unicorn 2 - Verbindung durch Firewall blockiert",
                "Die Verbindungen von unicorn 2 werden wiederholt abgewiesen. Bitte prüfen Sie, ob eine Firewall oder ein Virenscanner die Programme von unicorn 2 blockiert.");
        }

        /// <summary>
        /// Tells that a shop was deactivated because the merchandise system's version does not
        /// fit the installed unicorn 2 version.
        /// </summary>
        public static string SendWawiZuAltMail(string to, string cc, string marketplace, string shopName, object wawiVersion, object installationDate, string uniVersion, string maxUniVersion)
        {
            // The version and date objects are formatted inside the text, so a null one leaves an
            // empty gap rather than failing.
            return Send(to, cc, $"unicorn 2 - Wawi Version unpassend: {marketplace}, Shop: {shopName}",
                $"Der Shop {shopName} (Marktplatz: {marketplace}) wurde deaktiviert, da die Wawi Version {wawiVersion} (installiert am {installationDate}) " +
                $"nicht zu unicorn 2 Version {uniVersion} passt (höchste passende Version: {maxUniVersion}).");
        }

        private static string Send(string to, string cc, string subject, string body)
        {
            // The recipient check comes first, so when to has no content, no message or client is
            // built.
            if (!to.HasContent())
            {
                return "No recipient";
            }
            try
            {
                using (var message = new MailMessage())
                using (var client = new SmtpClient())
                {
                    // SmtpClient takes its host from the configuration, and sending without a host
                    // would throw, so this case gets its own reason and a log entry naming the
                    // subject.
                    if (!client.Host.HasContent())
                    {
                        Log.Warning("No SMTP server configured, mail \"{0}\" not sent", subject);
                        return "No SMTP server configured";
                    }
                    message.From = new MailAddress(Sender);
                    // Both ';' and ',' separate addresses and empty entries are dropped, so
                    // "first; ;second," gives two entries, each trimmed before it is parsed.
                    foreach (var address in to.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        message.To.Add(address.Trim());
                    }
                    // Copies are optional, and an empty cc adds none.
                    if (cc.HasContent())
                    {
                        foreach (var address in cc.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            message.CC.Add(address.Trim());
                        }
                    }
                    message.Subject = subject;
                    message.Body = body;
                    client.Send(message);
                    // null is the success signal for every caller.
                    return null;
                }
            }
            catch (Exception e)
            {
                // Any failure, such as an address that cannot be parsed or a refused connection,
                // is logged and its message returned, so no exception leaves Send.
                Log.Warning(e);
                return e.Message;
            }
        }
    }
}
}
