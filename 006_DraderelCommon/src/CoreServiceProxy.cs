/*
 * Controls the core Windows service for one instance folder through ServiceInstaller, and exposes
 * thread counts read from the application settings. Every service name is built from the instance
 * folder, so several instances can be installed side by side. Each parameterless overload uses the
 * current UnicornInstance.InstanceName. The thread-count properties cache the settings value for
 * five seconds instead of loading settings on every read.
 */
using System;
using System.IO;
using System.Threading;

namespace Draderel.Common
{
    public static class CoreServiceProxy
    {
        #region Persistent Properties

        /// <summary>
        /// This value is returned until the first successful load. MinThreadCount and
        /// MaxThreadCount are public and mutable, and this getter does not apply them.
        /// </summary>
        private static int _threadCountIntern = 8;
        public static int MinThreadCount = 6;
        public static int MaxThreadCount = 50;
        private static DateTime _threadCountLastCheck;

        public static int ThreadCount
        {
            get
            {
                // The last-check time starts at DateTime.MinValue, so the first read always loads.
                // After that, reads within five seconds return the cached value.
                if (_threadCountLastCheck > DateTime.Now.AddSeconds(-5))
                    return _threadCountIntern;

                // On failure the old value is kept but still stamped as checked, so the next
                // attempt happens five seconds later rather than on every read.
                try { _threadCountIntern = Convert.ToInt32(Settings.ApplicationSettings.Load().ThreadCount); }
                catch (System.Exception e) { Logging.Log.Verbose(e); }
                _threadCountLastCheck = DateTime.Now;
                return _threadCountIntern;
            }
        }

        private static int _uploadThreadCountIntern = 3;
        public static int MinUploadThreadCount = 1;
        public static int MaxUploadThreadCount = 20;
        private static DateTime _uploadThreadCountLastCheck;
        /// <summary>
        /// Uses the same five-second cache as ThreadCount, with a default of 3 until the settings
        /// load.
        /// </summary>
        public static int UploadThreadCount
        {
            get
            {
                if (_uploadThreadCountLastCheck > DateTime.Now.AddSeconds(-5))
                    return _uploadThreadCountIntern;

                try { _uploadThreadCountIntern = Convert.ToInt32(Settings.ApplicationSettings.Load().UploadThreadCount); }
                catch (System.Exception e) { Logging.Log.Verbose(e); }
                _uploadThreadCountLastCheck = DateTime.Now;
                return _uploadThreadCountIntern;
            }
        }
        #endregion

        public const string ServiceName = "draderelcore";
        public const string DisplayName = "unicorn 2 core";
        public const string FileName = "Core.exe";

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
            Install(Path.Combine(Draderel.Utils.UnicornEnvironment.LocalPath, FileName), UnicornInstance.InstanceName);
        }

        public static void Install(string path, string instanceFolder)
        {
            ServiceInstaller.InstallAndStart(GetServiceName(instanceFolder), GetDisplayName(instanceFolder), path);
        }

        public static bool IsRunning()
        {
            return IsRunning(UnicornInstance.InstanceName);
        }

        public static bool IsRunning(string instanceFolder)
        {
            // Pending start and pending continue count as running; any other state returns false.
            switch (GetStatus(instanceFolder))
            {
                case ServiceState.StartPending:
                case ServiceState.Running:
                case ServiceState.ContinuePending:
                    return true;
            }
            return false;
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

        public static void Restart(string instanceFolder)
        {
            Stop(instanceFolder);
            // A fixed 60-second pause with no status polling, so the calling thread blocks for at
            // least a minute.
            Thread.Sleep(60 * 1000);
            Start(instanceFolder);
        }

        public static void Deinstall(string instanceFolder)
        {
            ServiceInstaller.Uninstall(GetServiceName(instanceFolder));
        }

        private static string GetServiceName(string instanceFolder)
        {
            // Example: instance folder "A" gives "draderelcore A".
            return $"{ServiceName} {instanceFolder}";
        }

        private static string GetDisplayName(string instanceFolder)
        {
            return $"{DisplayName} {instanceFolder}";
        }
    }
}
