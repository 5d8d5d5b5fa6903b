using System;
using System.Security.Principal;

namespace Draderel.Utils
{
    /// <summary>
    /// Answers questions about the rights of the user the process runs as, from the process's own
    /// Windows identity (under Mono on Unix: root counts as an administrator).
    /// </summary>
    public static class AdminUtils
    {
        /// <summary>
        /// True when the running user is in the built-in Administrators role.
        /// </summary>
        public static bool IsAdministrator()
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// The account name of the running user, e.g. "DOMAIN\user" (on Unix the user name).
        /// </summary>
        public static string GetCurrentWindowsIdentityName()
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return identity.Name;
            }
        }

        /// <summary>
        /// One line naming the application, the user it runs as and whether that user is an
        /// administrator, e.g. "Core runs as root (administrator: True)".
        /// </summary>
        public static string GetIdentityInfo(string app)
        {
            return string.Format("{0} runs as {1} (administrator: {2})", app, GetCurrentWindowsIdentityName(), IsAdministrator());
        }
    }
}
