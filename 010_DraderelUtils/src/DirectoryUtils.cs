using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Draderel.Utils
{
    /// <summary> Folder helpers: creating, deleting, measuring and opening folders to every user. </summary>
    public static partial class DirectoryUtils
    {
        /// <summary> Creates the folder where it is missing (and, with grantAccess, opens it to everyone); true when it exists afterwards. </summary>
        public static bool CreateIfNotExists(string path, bool grantAccess = false)
        {
            try
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                if (grantAccess)
                    GrandFullAccessToEveryone(path);
                return Directory.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary> Deletes the folder where it exists (with its content when recursive); true when it is gone afterwards. </summary>
        public static bool DeleteIfExists(string path, bool recursive = false)
        {
            try
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, recursive);
                return !Directory.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary> The size of all files in the folder and its subfolders, in KB; 0 where it does not exist. </summary>
        public static long GetDirectorySizeInKb(string path)
        {
            if (!Directory.Exists(path))
                return 0;
            return new DirectoryInfo(path).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) / 1024;
        }

        /// <summary> Gives every user full access to the folder, inherited by its content; false where the system refuses. </summary>
        public static bool GrandFullAccessToEveryone(string path)
        {
            try
            {
                var info = new DirectoryInfo(path);
                var security = info.GetAccessControl();
                var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                security.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
                info.SetAccessControl(security);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary> True when the running user can write a file into the folder. </summary>
        public static bool HasPermissions(string path)
        {
            try
            {
                var probe = Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp");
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
}
