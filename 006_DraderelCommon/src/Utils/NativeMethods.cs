using System;
using System.Runtime.InteropServices;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Calls into Windows system libraries.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Moves the pages of the process out of its working set (psapi.dll).
        /// </summary>
        [DllImport("psapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool EmptyWorkingSet(IntPtr processHandle);
    }
}
