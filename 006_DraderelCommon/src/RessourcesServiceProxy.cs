/*
 * Manages one Windows service per instance. Its service and display names are derived from an
 * instance folder name and passed to ServiceInstaller for install, start, stop, status and
 * uninstall. The parameterless overloads use the current InstanceName, and Install points the
 * service at FileName under the local path.
 */
using System.IO;
using Draderel.Utils;


namespace Draderel.Common
{
	public static class RessourcesServiceProxy
	{
		public const string ServiceName = "draderelressources";
		public const string DisplayName = "unicorn 2 ressources";
		public const string FileName = "RessourcesService.exe";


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
			Install(Path.Combine(UnicornEnvironment.LocalPath, FileName), UnicornInstance.InstanceName);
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
			ServiceState status = GetStatus(instanceFolder);
			// Running, StartPending and ContinuePending count as running; every other state counts
			// as not running.
			if(status == ServiceState.Running || status == ServiceState.StartPending || status == ServiceState.ContinuePending)
			{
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

		
		public static void Deinstall(string instanceFolder)
		{
			ServiceInstaller.Uninstall(GetServiceName(instanceFolder));
		}
		
		
		private static string GetServiceName(string instanceFolder)
		{
			// Instance folder main gives the service name 'draderelressources main'; every
			// operation derives the name this way, so it reaches the service that Install created
			// for that folder.
			return "draderelressources " + instanceFolder;
		}
		
		
		private static string GetDisplayName(string instanceFolder)
		{
			return "unicorn 2 ressources " + instanceFolder;
		}
	}
}
