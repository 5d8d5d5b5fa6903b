/*
 * Reports whether a process named Draderel.exe exists, using a WMI query. Any query failure
 * returns false, the same result as when no such process runs.
 */
using System.Management;

namespace Draderel.Common
{
    public static class GUIUtils
    {
        public static bool IsGuiRunning()
        {
            var searcher = new ManagementObjectSearcher($"SELECT ProcessId FROM Win32_Process WHERE Name='Draderel.exe'");

            try
            {
                return searcher.Get().Count > 0;
            }
            catch { } // Not running as local admin

            return false;
        }
    }
}
