/*
 * Produces a system information report by running msinfo32.exe with /nfo into a given folder. It
 * hides the tool's window by polling for the English or German window title.
 * SaveSysInfoInFileAndReturnIt removes any earlier report in the temp folder and runs the export.
 * It then waits a fixed 30 seconds and returns the file's text, or an empty string if the file is
 * not there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using Draderel.Utils;

namespace Draderel.Utils
{
    public class SystemInfo
    {
        public const string DEFAULT_FILENAME = "sysinfo.nfo";
        const string WINDOW_TEXT_ENGLISH = "System Information";
        const string WINDOW_TEXT_GERMAN = "Systeminformationen";

        const int SW_HIDE = 0;

        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(
            string className, // pointer to class name
            string windowText // pointer to window name
            );

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern int ShowWindow(
            int hwnd,     // handle to window
            int command   // show state
            );


        public void GetInfo(string path, string fileName = DEFAULT_FILENAME)
        {
            using(var process = new Process())
            {
                process.StartInfo.FileName = @"msinfo32.exe";
                // The path is quoted so folders with spaces reach msinfo32 as one argument.
                process.StartInfo.Arguments = $@"/nfo ""{Path.Combine(path, fileName)}""";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.EnableRaisingEvents = true;
                process.Start();
                process.BeginOutputReadLine();
                // Close releases this Process object without waiting for or ending msinfo32, which
                // keeps running and writing the file.
                process.Close();
            }

            // give the msinfo32.exe window some time to load and hide the window
            for( int waitTime = 500; waitTime < 5000; waitTime += 500 )
            {
                Thread.Sleep(waitTime);
                int hWnd = FindWindow(null, WINDOW_TEXT_ENGLISH);
                if (hWnd == default(Int32))
                {
                    hWnd = FindWindow(null, WINDOW_TEXT_GERMAN);
                }

                if (hWnd != default(Int32))
                {
                    ShowWindow(hWnd, SW_HIDE);
                    break;
                }
            }
        }

        public static string SaveSysInfoInFileAndReturnIt()
        {
            string filePath = Path.Combine(UnicornEnvironment.TempEnvironmentPath, DEFAULT_FILENAME);
            if (File.Exists(filePath))
            {
                // Deleting first keeps a report from an earlier run from being returned if this
                // export has not finished.
                File.Delete(filePath);
            }

            var sysInfo = new SystemInfo();
            sysInfo.GetInfo(UnicornEnvironment.TempEnvironmentPath);

            // give msinfo32.exe some time to write the file
            Thread.Sleep((int)TimeSpan.FromSeconds(30).TotalMilliseconds);

            if (File.Exists(filePath))
            {
                return File.ReadAllText(filePath);
            }
            else
            {
                return string.Empty; 
            }
        }
    }
}
