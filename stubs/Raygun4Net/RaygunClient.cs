// Stand-in for Mindscape Raygun4Net (RaygunClient), the client of the Raygun crash-report service.
// Plain stand-in: no report leaves this machine; each report is appended as text to
// Raygun4Net/crash-reports.log under the local application data folder.
using System;
using System.IO;
using System.Text;
using Mindscape.Raygun4Net.Messages;

namespace Mindscape.Raygun4Net
{
    public class RaygunClient
    {
        private static readonly object FileLock = new object();

        private readonly string _apiKey;

        public RaygunClient(string apiKey)
        {
            _apiKey = apiKey;
        }

        /// <summary>
        /// The user the reports are sent for.
        /// </summary>
        public RaygunIdentifierMessage UserInfo { get; set; }

        /// <summary>
        /// Where the reports are written.
        /// </summary>
        public static string ReportFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Raygun4Net", "crash-reports.log");

        public void Send(Exception exception)
        {
            if (exception == null)
            {
                return;
            }

            var text = new StringBuilder();
            text.AppendLine($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {exception.GetType().FullName}: {exception.Message}");
            if (UserInfo != null)
            {
                text.AppendLine($"User: {UserInfo.Identifier} {UserInfo.FullName} <{UserInfo.Email}>{(UserInfo.IsAnonymous ? " (anonymous)" : string.Empty)}");
            }
            text.AppendLine(exception.ToString());

            lock (FileLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ReportFile));
                File.AppendAllText(ReportFile, text.ToString());
            }
        }
    }
}
