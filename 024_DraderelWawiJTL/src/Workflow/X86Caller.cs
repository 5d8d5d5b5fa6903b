using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Draderel.Wawi.JTL.Workflow
{
    /// <summary>
    /// Runs one method of the 32-bit helper program (X86Wrapper.exe, beside this assembly): the
    /// program gets its key, the class and method name and the arguments on its command line and
    /// ends with exit code 0 when the call went through.
    /// </summary>
    public static class X86Caller
    {
        private const string WrapperFileName = "X86Wrapper.exe";

        /// <summary>
        /// Calls className.methodName with the arguments as strings and waits for the program to
        /// end. A missing program or an exit code other than 0 throws.
        /// </summary>
        public static void Call(string className, string methodName, params object[] args)
        {
            var wrapper = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, WrapperFileName);
            if (!File.Exists(wrapper))
            {
                throw new FileNotFoundException("The x86 wrapper was not found.", wrapper);
            }

            var arguments = new[] { X86Wrapper.Program.X86_CONTAINER_KEY, className, methodName }
                .Concat(args.Select(x => Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty))
                .Select(Quote);
            var onMono = Type.GetType("Mono.Runtime") != null;
            var startInfo = new ProcessStartInfo
            {
                FileName = onMono ? "mono" : wrapper,
                Arguments = (onMono ? Quote(wrapper) + " " : string.Empty) + string.Join(" ", arguments),
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException($"{WrapperFileName} {className}.{methodName} ended with exit code {process.ExitCode}.");
                }
            }
        }

        /// <summary>
        /// Quotes one argument so the command line gives it back unchanged: quotes are escaped,
        /// and backslashes at the end are doubled so they do not escape the closing quote.
        /// </summary>
        private static string Quote(string argument)
        {
            var trimmed = argument.TrimEnd('\\');
            var trailing = argument.Length - trimmed.Length;
            return "\"" + trimmed.Replace("\"", "\\\"") + new string('\\', trailing * 2) + "\"";
        }
    }
}
