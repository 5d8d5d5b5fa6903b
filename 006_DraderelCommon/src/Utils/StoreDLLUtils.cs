/*
 * Copies the embedded msvcr100.dll bytes into local X86/X64 folders, the local install root and
 * the Windows system folder, then registers the system copy with regsvr32. Is64BitOperatingSystem
 * picks the branch: on a 64-bit OS the 64-bit bytes go to System32 and the 32-bit bytes to
 * SysWOW64; otherwise the 32-bit bytes go to System32. Each write and registration runs through
 * ExceptionUtils.DoCatched at warning level, so one failing step is logged and the rest still run.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using Draderel.Common.Logging;
using Draderel.Common.Properties;
using Draderel.Utils;

#endregion

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Speichert Dlls
    /// </summary>
    public static class StoreDLLUtils
    {
        #region Öffentliche Methoden und Funktionen

        /// <summary>
        /// Speichert Dlls in die System32/SysWOW64 Ordner und führt auch regsvr32 aus
        /// </summary>
        public static void Do()
        {
            // Each dictionary maps resource bytes to a target file name and holds exactly one
            // entry.
            Dictionary<byte[], String> msvcr100X86 = new Dictionary<byte[], String>
            {
                { Resources.msvcr100_x32, "msvcr100.dll" }
            };
            Dictionary<byte[], String> msvcr100X64 = new Dictionary<byte[], String>
            {
                { Resources.msvcr100_x64, "msvcr100.dll" }
            };

            // Same content as msvcr100X86; this one is used only in the 32-bit branch.
            Dictionary<byte[], String> msvcr100 = new Dictionary<byte[], String>
            {
                { Resources.msvcr100_x32, "msvcr100.dll" }
            };

            // Derives the Windows folder from the system directory, e.g. "C:\Windows\System32"
            // becomes "c:\windows\", which is later combined with "System32" or "SysWOW64".
            string windowsPath = Environment.SystemDirectory.ToLower().Replace("system32", String.Empty).Replace("syswow64", String.Empty);
            
            if (Is64BitOperatingSystem())
            {
                // check if draderel/X86(X64)-Folders exists
                string windowsDir_X86 = Path.Combine(UnicornEnvironment.LocalPath, "X86");
                // CreateDirectory does nothing if the folder already exists, so repeated runs are
                // fine.
                Directory.CreateDirectory(windowsDir_X86);
                string windowsDir_X64 = Path.Combine(UnicornEnvironment.LocalPath, "X64");
                Directory.CreateDirectory(windowsDir_X64);

                // dlls for X64.
                foreach (KeyValuePair<byte[], String> resource in msvcr100X64)
                {
                    // Both loops write the same file name into UnicornEnvironment.LocalPath; the
                    // X86 loop runs second, so its bytes are the ones left there.
                    ExceptionUtils.DoCatched(() => File.WriteAllBytes(Path.Combine(windowsDir_X64, resource.Value), resource.Key), false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() => File.WriteAllBytes(Path.Combine(UnicornEnvironment.LocalPath, resource.Value), resource.Key), false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() => File.WriteAllBytes(Path.Combine(windowsPath, "System32", resource.Value), resource.Key), false, Log.LogLevel.Warning);
                    // Registers from the same system folder it just wrote to, using the
                    // regsvr32.exe found in that folder.
                    ExceptionUtils.DoCatched(() => RegisterDll(Path.Combine(windowsPath, "System32"), resource.Value), false, Log.LogLevel.Warning);
                }
                foreach (KeyValuePair<byte[], String> resource in msvcr100X86)
                {
                    ExceptionUtils.DoCatched(() => File.WriteAllBytes(Path.Combine(windowsDir_X86, resource.Value), resource.Key), false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() => File.WriteAllBytes(Path.Combine(UnicornEnvironment.LocalPath, resource.Value), resource.Key), false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() => File.WriteAllBytes(Path.Combine(windowsPath, "SysWOW64", resource.Value), resource.Key), false, Log.LogLevel.Warning);
                    // The regsvr32.exe in SysWOW64 is used for the 32-bit copy.
                    ExceptionUtils.DoCatched(() => RegisterDll(Path.Combine(windowsPath, "SysWOW64"), resource.Value), false, Log.LogLevel.Warning);
                }
            }
            else
            {
                // check if draderel/X86-Folder exists
                string windowsDir_X86 = Path.Combine(UnicornEnvironment.LocalPath, "X86");
                Directory.CreateDirectory(windowsDir_X86);

                // dlls for X86.
                foreach (KeyValuePair<byte[], String> resource in msvcr100)
                {
                    ExceptionUtils.DoCatched(() => File.WriteAllBytes(Path.Combine(windowsDir_X86, resource.Value), resource.Key), false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() => File.WriteAllBytes(Path.Combine(UnicornEnvironment.LocalPath, resource.Value), resource.Key), false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() => File.WriteAllBytes(Path.Combine(windowsPath, "System32", resource.Value), resource.Key), false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() => RegisterDll(Path.Combine(windowsPath, "System32"), resource.Value), false, Log.LogLevel.Warning);
                }
            }
        }

        #endregion

        #region Private Methoden und Funktionen

        /// <summary>
        /// Checks, if current process can see a x64 environment
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        private static Boolean Is64BitOperatingSystem()
        {
            // A pointer size of 8 means this process is 64-bit, which can only run on a 64-bit OS.
            if (IntPtr.Size == 8)
            {
                return true;
            }

            Boolean retVal;
            Boolean isWowProcess = false;
            Boolean callResult;

            // A 32-bit process on a 64-bit OS runs under WOW64, which IsWow64Process reports
            // through its out parameter.
            try
            {
                // use IsWow64Win32Procedure (if exists) for checking if wow64
                callResult = NativeMethods.IsWow64Process(NativeMethods.GetCurrentProcess(), out isWowProcess);
            }
            catch
            {
                // functions doesn't exists or whatever. WOW64 get error... no wow64.
                callResult = false;
            }
            
            // All three conditions must hold; if the native call threw or failed, callResult is
            // false and the result is false whatever isWowProcess holds.
            retVal = DoesWin32MethodExist("kernel32.dll", "IsWow64Process") && callResult && isWowProcess;
            return retVal;
        }

        /// <summary>
        /// Checks, if the given method exists in the given dll
        /// </summary>
        /// <param name="moduleName">Name of the dll</param>
        /// <param name="methodName">Name of the method</param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        private static Boolean DoesWin32MethodExist(String moduleName, String methodName)
        {
            try
            {
                // GetModuleHandle returns zero when the module is not loaded in this process.
                IntPtr moduleHandle = NativeMethods.GetModuleHandle(moduleName);

                if (moduleHandle == IntPtr.Zero)
                {
                    return false;
                }

                // GetProcAddress returns zero when the module has no export of that name.
                return NativeMethods.GetProcAddress(moduleHandle, methodName) != IntPtr.Zero;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs regsvr32.exe with /s, which suppresses its message boxes, and passes the bare file
        /// name without the folder; no window is shown and the call blocks in WaitForExit until
        /// regsvr32 ends.
        /// </summary>
        private static void RegisterDll(String path, String filename)
        {
            Process p = new Process
            {
                StartInfo =
                    {
                        FileName = Path.Combine(path, "regsvr32.exe"),
                        Arguments = String.Format("/s \"{0}\"", filename),
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        RedirectStandardOutput = true
                    }
            };
            p.Start();
            p.WaitForExit();
            // The exit code is not read, so a failed registration raises nothing here.
            p.Close();
        }

        #endregion
    }
}
