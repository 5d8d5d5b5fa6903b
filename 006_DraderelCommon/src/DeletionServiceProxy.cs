/*
 * Manages the service of the deletion executable for one instance folder. Every call turns the
 * folder into a service name by appending it to a fixed prefix, then hands that name to
 * ServiceInstaller to install, query, start, stop or uninstall the service. Overloads without a
 * folder use UnicornInstance.InstanceName, so a process works on its own instance unless it is
 * given another folder.
 */
namespace Draderel.Common
{
    public static class DeletionServiceProxy
    {
        public const string ServiceName = "dradereldeletion";
        public const string DisplayName = "unicorn 2 deletion";
        public const string FileName = "DeletionService.exe";

        #region Installation

        public static bool IsInstalled()
        {
            return IsInstalled(UnicornInstance.InstanceName);
        }

        public static bool IsInstalled(string instanceFolder)
        {
            return ServiceInstaller.ServiceIsInstalled(GetServiceName(instanceFolder));
        }

        public static void Install()
        {
            // Path.Combine puts the executable under UnicornEnvironment.LocalPath, so for instance
            // "main" the service "dradereldeletion main" is registered for
            // LocalPath\DeletionService.exe.
            Install(System.IO.Path.Combine(Draderel.Utils.UnicornEnvironment.LocalPath, FileName), UnicornInstance.InstanceName);
        }

        public static void Install(string path, string instanceFolder)
        {
            // The same folder builds both names, so instance "main" gets the display name "unicorn
            // 2 deletion main" next to the service name from GetServiceName.
            ServiceInstaller.InstallAndStart(GetServiceName(instanceFolder), GetDisplayName(instanceFolder), path);
        }

        #endregion

        public static bool IsRunning()
        {
            return IsRunning(UnicornInstance.InstanceName);
        }

        public static bool IsRunning(string instanceFolder)
        {
            // A service that is still starting or resuming already counts as running here, and
            // every other state gives false.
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

        /// <summary>
        /// Only the service whose name carries this folder is removed, and the services of other
        /// instances differ in the suffix, so they stay.
        /// </summary>
        public static void Deinstall(string instanceFolder)
        {
            ServiceInstaller.Uninstall(GetServiceName(instanceFolder));
        }

        /// <summary>
        /// The instance folder is appended after a space, so instance "main" maps to
        /// "dradereldeletion main". Changing ServiceName means services installed under the old
        /// prefix are no longer found.
        /// </summary>
        private static string GetServiceName(string instanceFolder)
        {
            return ServiceName + " " + instanceFolder;
        }

        /// <summary>
        /// Within this class the display name is only passed at install, and every later lookup
        /// goes through GetServiceName.
        /// </summary>
        private static string GetDisplayName(string instanceFolder)
        {
            return DisplayName + " " + instanceFolder;
        }
    }
}
