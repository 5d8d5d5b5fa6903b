using Draderel.Utils;

namespace Draderel.Common
{
    /// <summary>
    /// Controls the Wawi service of one instance. Overloads without a folder argument use the
    /// current UnicornInstance.InstanceName.
    /// </summary>
    public static class WawiServiceProxy
    {
        public const string ServiceName = "draderelwawi";
        public const string DisplayName = "unicorn 2 wawi";
        public const string FileName = "WawiService.exe";

        public static bool IsInstalled()
        {
            return IsInstalled(UnicornInstance.InstanceName);
        }

        public static bool IsInstalled(string instanceFolder)
        {
            return ServiceInstaller.ServiceIsInstalled(GetServiceName(instanceFolder));
        }

        /// <summary>
        /// Expects WawiService.exe in UnicornEnvironment.LocalPath and registers it for the
        /// current instance.
        /// </summary>
        public static void Install()
        {
            Install(System.IO.Path.Combine(UnicornEnvironment.LocalPath, FileName), UnicornInstance.InstanceName);
        }

        public static void Install(string path, string instanceFolder)
        {
            ServiceInstaller.InstallAndStart(GetServiceName(instanceFolder), GetDisplayName(instanceFolder), path);
        }

        public static bool IsRunning()
        {
            return IsRunning(UnicornInstance.InstanceName);
        }

        /// <summary>
        /// Start and continue pending count as running, so a service that is still coming up is not
        /// started twice.
        /// </summary>
        public static bool IsRunning(string instanceFolder)
        {
            ServiceState status = GetStatus(instanceFolder);

            // check if it is already running or starting
            return status == ServiceState.Running ||
                status == ServiceState.StartPending ||
                status == ServiceState.ContinuePending;
        }

        public static ServiceState GetStatus()
        {
            return GetStatus(UnicornInstance.InstanceName);
        }

        public static ServiceState GetStatus(string instanceFolder)
        {
            return ServiceInstaller.GetServiceStatus(GetServiceName(instanceFolder));
        }

        public static void Start()
        {
            Start(UnicornInstance.InstanceName);
        }

        public static void Stop()
        {
            Stop(UnicornInstance.InstanceName);
        }

        public static void Start(string instanceFolder)
        {
            ServiceInstaller.StartService(GetServiceName(instanceFolder));
        }

        public static void Stop(string instanceFolder)
        {
            ServiceInstaller.StopService(GetServiceName(instanceFolder));
        }

        public static void Deinstall(string instanceFolder)
        {
            ServiceInstaller.Uninstall(GetServiceName(instanceFolder));
        }

        /// <summary>
        /// Instance "main" gives "draderelwawi main", so several instances on one machine keep
        /// separate services. Renaming the prefix hides services already installed.
        /// </summary>
        private static string GetServiceName(string instanceFolder)
        {
            return ServiceName + " " + instanceFolder;
        }

        private static string GetDisplayName(string instanceFolder)
        {
            return DisplayName + " " + instanceFolder;
        }
    }
}
