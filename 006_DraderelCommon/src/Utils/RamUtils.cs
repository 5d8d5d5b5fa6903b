/*
 * Returns the machine's process list as printed by tasklist through cmd, sorted in reverse on the
 * text from character column 58 onward. On any failure it logs a warning and returns an empty
 * string.
 */
#region Usings

using System;
using System.Diagnostics;
using Draderel.Common.Logging;

#endregion

// ReSharper disable once CheckNamespace

namespace Draderel.Common.Utils
{
    public static class RamUtils
    {
        #region Fields, Constants

        private const string CMD = "cmd.exe";
        private const string TASKLIST_COMMAND = "/C tasklist | sort /R /+58";
        private const int TIMEOUT_MILLISECONDS = 10000;

        #endregion

        #region Methods

        public static string GetRamUsages()
        {
            try
            {
                string strOutput = string.Empty;
                var psi = new ProcessStartInfo(CMD, TASKLIST_COMMAND)
                                  {
                                      UseShellExecute = false,
                                      RedirectStandardOutput = true
                                  };
                using (Process process = Process.Start(psi))
                {
                    if (process != null)
                    {
                        // Reads all output before waiting, because a full output pipe would keep
                        // the process from exiting. The wait is capped at 10 seconds, and the text
                        // is returned whether or not the process exited in time.
                        strOutput = process.StandardOutput.ReadToEnd();
                        process.WaitForExit(TIMEOUT_MILLISECONDS);
                    }
                }

                return strOutput;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            return string.Empty;
        }

        #endregion
    }
}
