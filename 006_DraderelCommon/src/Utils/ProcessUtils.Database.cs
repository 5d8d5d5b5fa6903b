using System;
using System.ServiceProcess;

namespace Draderel.Common.Utils
{
    public static partial class ProcessUtils
    {
        /// <summary>
        /// Whether the SQL Server of this instance (e.g. "localhost\JTLWAWI") is shutting down or down:
        /// its Windows service (MSSQL$JTLWAWI, or MSSQLSERVER without an instance name) stops or has
        /// stopped. Only a server on this machine can be asked; any other, or a failed look-up, gives false.
        /// </summary>
        public static bool GetDatabaseShutdown(string instance)
        {
            if (string.IsNullOrWhiteSpace(instance) || !DatabaseUtils.IsLocal(instance))
            {
                return false;
            }

            var separator = instance.IndexOf('\\');
            var serviceName = separator >= 0 && separator < instance.Length - 1
                ? "MSSQL$" + instance.Substring(separator + 1).Split(',')[0]
                : "MSSQLSERVER";

            try
            {
                using (var service = new ServiceController(serviceName))
                {
                    var status = service.Status;
                    return status == ServiceControllerStatus.StopPending || status == ServiceControllerStatus.Stopped;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
