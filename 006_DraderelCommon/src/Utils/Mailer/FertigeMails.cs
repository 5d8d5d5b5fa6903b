using System;
using System.Net.Mail;
using Draderel.Common.Logging;

namespace Draderel.Utils
{
    public partial class Mailer
    {
    /// <summary>
    /// The ready-made warning mails to the merchant. They go out through the SMTP server of the
    /// program's configuration (system.net/mailSettings); without one no mail is sent.
    /// </summary>
    public static class FertigeMails
    {
        private const string Sender = "unicorn2@localhost";

        /// <summary>
        /// Tells that the .NET runtime of the machine keeps failing. to may hold several addresses
        /// separated by ';'; cc may be empty.
        /// </summary>
        public static bool SendClrMail(string to, string cc)
        {
            return Send(to, cc, "unicorn 2 - Problem mit der .NET Laufzeitumgebung",
                "Die .NET Laufzeitumgebung auf dem Rechner von unicorn 2 meldet wiederholt Fehler. Bitte prüfen Sie die Installation des .NET Frameworks und starten Sie den Rechner neu.");
        }

        private static bool Send(string to, string cc, string subject, string body)
        {
            if (!to.HasContent())
            {
                return false;
            }
            try
            {
                using (var message = new MailMessage())
                using (var client = new SmtpClient())
                {
                    message.From = new MailAddress(Sender);
                    foreach (var address in to.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        message.To.Add(address.Trim());
                    }
                    if (cc.HasContent())
                    {
                        foreach (var address in cc.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            message.CC.Add(address.Trim());
                        }
                    }
                    message.Subject = subject;
                    message.Body = body;
                    if (!client.Host.HasContent())
                    {
                        Log.Warning("No SMTP server configured, mail \"{0}\" not sent", subject);
                        return false;
                    }
                    client.Send(message);
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return false;
            }
        }
    }
}
}
