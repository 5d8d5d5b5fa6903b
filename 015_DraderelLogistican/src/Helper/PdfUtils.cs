using System;
using System.Diagnostics;

namespace Draderel.Logistican
{
    /// <summary>
    /// Sends a PDF to a printer, the default one or one named: through the print spooler's lp
    /// on Unix, through the shell's print verbs on Windows. Waits until the job is handed over.
    /// </summary>
    public static class PdfUtils
    {
        public static void Print(string pdfPath)
        {
            Print(pdfPath, null);
        }

        public static void Print(string pdfPath, string printer)
        {
            ProcessStartInfo startInfo;
            if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
            {
                startInfo = new ProcessStartInfo("lp", (string.IsNullOrEmpty(printer) ? string.Empty : "-d \"" + printer + "\" ") + "\"" + pdfPath + "\"")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
            }
            else
            {
                startInfo = new ProcessStartInfo(pdfPath)
                {
                    UseShellExecute = true,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    Verb = string.IsNullOrEmpty(printer) ? "print" : "printto",
                    Arguments = string.IsNullOrEmpty(printer) ? string.Empty : "\"" + printer + "\""
                };
            }
            using (var process = Process.Start(startInfo))
            {
                process?.WaitForExit(30000);
            }
        }
    }
}
