/*
 * Wraps the Windows service manager for the programs' services. Lookups go through Find, which
 * scans ServiceController.GetServices by name, ignoring case, and returns null when the service is
 * missing or the manager cannot be queried, so callers treat both as "not installed". Creating and
 * deleting run sc.exe as a hidden child process, while starting and stopping use the found
 * ServiceController and block until the target state is reached. InstallAndStart and Uninstall
 * chain these steps, so either can be called whether or not the service already exists.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using Draderel.Common.Logging;

namespace Draderel.Common
{
    /// <summary>
    /// Installs, starts, stops and removes the programs' Windows services through the service
    /// manager (sc.exe for install and removal, ServiceController for the rest). Where no service
    /// manager answers, a service counts as not found.
    /// </summary>
    public static partial class ServiceInstaller
    {
        /// <summary>
        /// Limit for both state waits, where WaitForStatus throws a
        /// System.ServiceProcess.TimeoutException once it passes, and for the wait on sc.exe to
        /// exit.
        /// </summary>
        private static readonly TimeSpan WaitTime = TimeSpan.FromSeconds(30);

        public static bool ServiceIsInstalled(string serviceName)
        {
            return GetServiceStatus(serviceName) != ServiceState.NotFound;
        }

        public static ServiceState GetServiceStatus(string serviceName)
        {
            try
            {
                using (var controller = Find(serviceName))
                {
                    // The status is carried over by its number, so ServiceState's values must line
                    // up with ServiceControllerStatus (Running is 4, Stopped is 1).
                    return controller == null ? ServiceState.NotFound : (ServiceState)(int)controller.Status;
                }
            }
            catch (Exception e)
            {
                // Any failure while reading the status counts as not found instead of reaching the
                // caller.
                Log.Verbose(e);
                return ServiceState.NotFound;
            }
        }

        /// <summary>
        /// Installs the program at path as an automatically starting service and starts it.
        /// </summary>
        public static void InstallAndStart(string serviceName, string displayName, string path)
        {
            if (!ServiceIsInstalled(serviceName))
            {
                // sc.exe needs a space after each "name=", and the path is wrapped in escaped
                // quotes so one like C:\Program Files\x.exe stays one argument instead of
                // splitting at the space.
                RunSc($"create \"{serviceName}\" binPath= \"\\\"{path}\\\"\" DisplayName= \"{displayName}\" start= auto");
            }
            StartService(serviceName);
        }

        public static void Uninstall(string serviceName)
        {
            // Stopping first means sc deletes a service that is no longer running; when the
            // service is missing, StopService returns at once and only sc's delete runs.
            StopService(serviceName);
            RunSc($"delete \"{serviceName}\"");
        }

        public static void StartService(string serviceName)
        {
            using (var controller = Find(serviceName))
            {
                if (controller == null || controller.Status == ServiceControllerStatus.Running)
                {
                    return;
                }
                controller.Start();
                controller.WaitForStatus(ServiceControllerStatus.Running, WaitTime);
            }
        }

        public static void StopService(string serviceName)
        {
            using (var controller = Find(serviceName))
            {
                if (controller == null || controller.Status == ServiceControllerStatus.Stopped)
                {
                    return;
                }
                controller.Stop();
                controller.WaitForStatus(ServiceControllerStatus.Stopped, WaitTime);
            }
        }

        /// <summary>
        /// The service, or null when it is not installed or no service manager answers.
        /// </summary>
        private static ServiceController Find(string serviceName)
        {
            try
            {
                return ServiceController.GetServices().FirstOrDefault(s => string.Equals(s.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception e)
            {
                Log.Verbose(e);
                return null;
            }
        }

        private static void RunSc(string arguments)
        {
            var startInfo = new ProcessStartInfo("sc.exe", arguments)
            {
                CreateNoWindow = true,
                UseShellExecute = false
            };
            using (var process = Process.Start(startInfo))
            {
                process?.WaitForExit((int)WaitTime.TotalMilliseconds);
            }
        }
    }
}
