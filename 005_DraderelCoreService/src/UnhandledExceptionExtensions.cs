using System;
using System.IO;
using System.Net.Sockets;
using Draderel.Common.Logging;
using static Draderel.Common.Utils.ExceptionUtils;

namespace Draderel.Core.Service
{
    /// <summary>
    /// Which kinds of exception a Try... call catches itself (the others reach the caller).
    /// </summary>
    [Flags]
    public enum TryCatchFlags
    {
        None = 0,
        Socket = 1,
        Argument = 2,
        Other = 4,
        All = Socket | Argument | Other
    }

    /// <summary>
    /// The unhandled-exception handler of Main asks the exception itself what to do: these call the
    /// project's UnhandledExceptionHelper for it.
    /// </summary>
    public static class UnhandledExceptionExtensions
    {
        /// <summary>
        /// The result of a connectivity probe for a socket error. Exceptions of the probe of a kind
        /// named in flags come back as text, others are thrown.
        /// </summary>
        public static string TryPingGoogle(this SocketException exception, TryCatchFlags flags = TryCatchFlags.All)
        {
            try
            {
                return UnhandledExceptionHelper.TryPingGoogle(exception);
            }
            catch (SocketException ex) when (flags.HasFlag(TryCatchFlags.Socket))
            {
                Log.Verbose(ex);
                return "TryPingGoogle failed: " + ex.Message;
            }
            catch (ArgumentException ex) when (flags.HasFlag(TryCatchFlags.Argument))
            {
                Log.Verbose(ex);
                return "TryPingGoogle failed: " + ex.Message;
            }
            catch (Exception ex) when (!(ex is SocketException) && !(ex is ArgumentException) && flags.HasFlag(TryCatchFlags.Other))
            {
                Log.Verbose(ex);
                return "TryPingGoogle failed: " + ex.Message;
            }
        }

        public static string TrySendWarningMail(this FileNotFoundException exception)
        {
            return UnhandledExceptionHelper.TrySendWarningMail(exception);
        }

        public static bool TryReSaveBadSettings(this InvalidOperationException exception, string caller)
        {
            return UnhandledExceptionHelper.TryReSaveBadSettings(exception, caller);
        }
    }
}
