using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace Draderel.Utils
{
    /// <summary>
    /// The folders the programs run in: the program folder (LocalPath), the installation folder
    /// (EnvironmentPath) and the temporary copy the updater runs from (TempEnvironmentPath).
    /// </summary>
    public static partial class UnicornEnvironment
    {
        /// <summary>
        /// The folder of the running program, without a trailing separator.
        /// </summary>
        public static string LocalPath => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        /// <summary>
        /// The name of the folder of the running program (e.g. "Instanz 1").
        /// </summary>
        public static string LocalFolder => Path.GetFileName(LocalPath);

        /// <summary>
        /// The installation folder: the program folder.
        /// </summary>
        public static string EnvironmentPath => LocalPath;

        /// <summary>
        /// The temporary folder of this installation, created on first use.
        /// </summary>
        public static string TempEnvironmentPath
        {
            get
            {
                var path = Path.Combine(Path.GetTempPath(), "unicorn 2", LocalFolder ?? "unicorn");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>
    /// The proxy all web requests of the programs use (null: direct connection).
    /// </summary>
    public static class ProxyUtils
    {
        public static IWebProxy DefaultProxy { get; set; }

        public static string Host => (DefaultProxy as WebProxy)?.Address?.Host;

        public static int? Port => (DefaultProxy as WebProxy)?.Address?.Port;
    }

    public static class DirectoryUtils
    {
        /// <summary>
        /// Gives everyone full access to the folder (Windows access rules); where the file system
        /// has no such rules nothing is changed.
        /// </summary>
        public static bool GrandFullAccessToEveryone(string path)
        {
            try
            {
                var directory = new DirectoryInfo(path);
                if (!directory.Exists)
                {
                    return false;
                }
                var security = directory.GetAccessControl();
                security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
                directory.SetAccessControl(security);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void CreateIfNotExists(string path, bool grantAccess = false)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            if (grantAccess)
            {
                GrandFullAccessToEveryone(path);
            }
        }

        public static void DeleteIfExists(string path, bool recursive = false)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, recursive);
            }
        }

        public static long GetDirectorySizeInKb(string path)
        {
            if (!Directory.Exists(path))
            {
                return 0;
            }
            return new DirectoryInfo(path).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) / 1024;
        }

        /// <summary>
        /// Whether a file can be written in the folder.
        /// </summary>
        public static bool HasPermissions(string path)
        {
            try
            {
                var probe = Path.Combine(path, Path.GetRandomFileName());
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static class WawiUtils
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// The install folder of the merchandise system (the entry of the installed programs
        /// whose name contains "Wawi"), or null.
        /// </summary>
        public static string GetInstallDirectory()
        {
            foreach (var view in new[] { RegistryView.Registry32, RegistryView.Registry64 })
            {
                try
                {
                    using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                    using (var uninstall = baseKey.OpenSubKey(UninstallKey))
                    {
                        if (uninstall == null)
                        {
                            continue;
                        }
                        foreach (var name in uninstall.GetSubKeyNames())
                        {
                            using (var entry = uninstall.OpenSubKey(name))
                            {
                                var displayName = entry?.GetValue("DisplayName") as string;
                                var location = entry?.GetValue("InstallLocation") as string;
                                if (displayName != null && displayName.IndexOf("Wawi", StringComparison.OrdinalIgnoreCase) >= 0 && location.HasContent())
                                {
                                    return location;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }
    }
}
