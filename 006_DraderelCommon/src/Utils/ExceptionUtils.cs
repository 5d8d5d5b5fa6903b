/*
 * Runs delegates and absorbs or repeats their exceptions. Retry repeats a call up to a number of
 * attempts, TryAndHandle runs several actions and passes each failure to a handler, and the
 * DoCatched variants swallow exceptions, optionally logging them at a chosen level or reporting
 * the outcome as ResultFlags. UnhandledExceptionHelper handles a few specific exception types: it
 * repairs a stored setting, sends a warning mail or probes network reachability, and returns a
 * result or a message text. None of the methods keeps state between calls.
 */
#region Usings

using System;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using static Draderel.Utils.Mailer;

#endregion

// ReSharper disable once CheckNamespace

namespace Draderel.Common.Utils
{
    public static class ExceptionUtils
    {

        #region Methods

        /// <summary>
        /// Runs action with the zero-based attempt index for at most max attempts. Every exception
        /// counts as one worth retrying.
        /// </summary>
        public static void Retry(Action<int> action, int max, int sleepTime = 0)
        {
            Retry(action, max, sleepTime, e => true);
        }

        /// <summary>
        /// retry decides for each exception whether to try again; when it returns false the
        /// exception is rethrown at once.
        /// </summary>
        public static void Retry(Action<int> action, int max, int sleepTime, Func<Exception, bool> retry)
        {
            RetryInternal(action, 0, max, sleepTime, retry);
        }

        /// <summary>
        /// Recursive: each failed attempt calls again with count + 1, so the stack depth grows with
        /// the number of attempts.
        /// </summary>
        private static void RetryInternal(Action<int> action, int count, int max, int sleepTime,
            Func<Exception, bool> retry)
        {
            try
            {
                action(count);
            }
            catch (Exception e)
            {
                // With max 3 the attempts are 0, 1 and 2, and the third failure is rethrown; a max
                // of 0 or 1 still gives one attempt. The predicate is not asked after the last
                // attempt. The bare throw keeps the original stack trace.
                if (count + 1 >= max || !retry(e)) throw;
                // The pause grows with the attempt index: with sleepTime 100, the pauses after
                // attempts 0, 1 and 2 are 0, 100 and 200 ms.
                if (sleepTime > 0) Thread.Sleep(count * sleepTime);
                RetryInternal(action, count + 1, max, sleepTime, retry);
            }
        }

        /// <summary>
        /// Same attempt rule as the void Retry, returning the value of the first attempt that
        /// succeeds.
        /// </summary>
        public static T Retry<T>(Func<int, T> action, int max, int sleepTime = 0)
        {
            return Retry<T>(action, max, sleepTime, e => true);
        }

        public static T Retry<T>(Func<int, T> action, int max, int sleepTime, Func<Exception, bool> retry)
        {
            return RetryInternal<T>(action, 0, max, sleepTime, retry);
        }

        private static T RetryInternal<T>(Func<int, T> action, int count, int max, int sleepTime,
            Func<Exception, bool> retry)
        {
            try
            {
                return action(count);
            }
            catch (Exception e)
            {
                if (count + 1 >= max || !retry(e)) throw;
                // Unlike the void version, waits a fixed sleepTime after every failed attempt:
                // with 100 every retry waits 100 ms.
                if (sleepTime > 0) Thread.Sleep(sleepTime);
                return RetryInternal(action, count + 1, max, sleepTime, retry);
            }
        }

        /// <summary>
        /// Runs the actions in order, hands each failure to exceptionHandler and goes on with the
        /// next action.
        /// </summary>
        public static void TryAndHandle(Action<Exception> exceptionHandler, params Action[] actions)
        {
            foreach (Action action in actions)
            {
                try
                {
                    action();
                }
                catch (ThreadInterruptedException)
                {
                    // Thread interruption and abort pass through and end the loop, so stopping the
                    // thread is not turned into a handler call.
                    throw;
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    // If the handler itself throws, the remaining actions are not run.
                    exceptionHandler(e);
                }
            }
        }

        /// <summary>
        /// Returns Success when function returns true, Failure when it returns false and Exception
        /// when it throws; Undefined only seeds the variable. Exception is -1, so all its bits are
        /// set and a bit test for Success or Failure is also true for it.
        /// </summary>
        [DebuggerHidden]
        public static ResultFlags DoCatchedWithResultFlags(
            Func<bool> function,
            bool useLog = false,
            Log.LogLevel logLevel = Log.LogLevel.Warning)
        {
            ResultFlags result = ResultFlags.Undefined;
            try
            {
                result = function() ? ResultFlags.Success : ResultFlags.Failure;
            }
            catch (Exception ex)
            {
                result = ResultFlags.Exception;
                // Lower levels log only the message, while Warning and above pass the whole
                // exception. ReleaseVerbose has no case here, so it and any other level not listed
                // reach the default and throw ArgumentOutOfRangeException out of the catch in
                // place of the original exception.
                if (useLog)
                {
                    switch (logLevel)
                    {
                        case Log.LogLevel.Transaction:
                            Log.Transaction("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Verbose:
                            Log.Verbose("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Update:
                            Log.Update("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Info:
                            Log.Info("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Warning:
                            Log.Warning(ex);
                            break;
                        case Log.LogLevel.Error:
                            Log.Error(ex);
                            break;
                        case Log.LogLevel.Exception:
                            Log.Exception(ex);
                            break;
                        case Log.LogLevel.Wtf:
                            Log.Wtf(ex);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("logLevel", logLevel, null);
                    }
                }
            }
            return result;
        }

        /// <summary>
        ///     normal function.invoke for logging exceptions; logVerbose logs the message at that level
        ///     (e.g. ReleaseVerbose) without useLog
        /// </summary>
        [DebuggerHidden]
        public static void DoCatched(
            Action function,
            bool useLog = false,
            Log.LogLevel logLevel = Log.LogLevel.Warning,
            Log.LogLevel? logVerbose = null)
        {
            try
            {
                function();
            }
            catch (Exception ex)
            {
                // logVerbose takes precedence over logLevel. Example: useLog false with logVerbose
                // Info logs the message through Log.Info, and useLog false without logVerbose logs
                // nothing.
                if (useLog || logVerbose.HasValue)
                {
                    switch (logVerbose ?? logLevel)
                    {
                        case Log.LogLevel.Transaction:
                            Log.Transaction("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Verbose:
                            Log.Verbose("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.ReleaseVerbose:
                            Log.ReleaseVerbose("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Update:
                            Log.Update("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Info:
                            Log.Info("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Warning:
                            Log.Warning(ex);
                            break;
                        case Log.LogLevel.Error:
                            Log.Error(ex);
                            break;
                        case Log.LogLevel.Exception:
                            Log.Exception(ex);
                            break;
                        case Log.LogLevel.Wtf:
                            Log.Wtf(ex);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("logLevel", logLevel, null);
                    }
                }
            }
        }

        /// <summary>
        ///     normal function.invoke for logging exceptions
        /// </summary>
        [DebuggerHidden]
        public static void DoCatched(
            Action function,
            Action finallyFunction,
            bool useLog = false,
            Log.LogLevel logLevel = Log.LogLevel.Warning)
        {
            try
            {
                function();
            }
            catch (Exception ex)
            {
                // Every level logs only the message text here, never the exception object.
                if (useLog)
                {
                    switch (logLevel)
                    {
                        case Log.LogLevel.Transaction:
                            Log.Transaction("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Verbose:
                            Log.Verbose("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Update:
                            Log.Update("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Info:
                            Log.Info("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Warning:
                            Log.Warning("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Error:
                            Log.Error("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Exception:
                            Log.Exception("Exception occured: {0}", ex.Message);
                            break;
                        case Log.LogLevel.Wtf:
                            Log.Wtf("Exception occured: {0}", ex.Message);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("logLevel", logLevel, null);
                    }
                }
            }
            finally
            {
                // Runs after success, after a swallowed exception and also when the default case
                // throws from the catch.
                finallyFunction();
            }
        }

        #endregion

        #region Enums

        [Flags]
        public enum ResultFlags
        {
            Exception = -1,
            Undefined = 0,
            Success = 2,
            Failure = 4
        }

        #endregion

        #region Other

        public static class UnhandledExceptionHelper
        {
            #region Methods

            /// <summary>
            /// Accepts only an InvalidOperationException whose message contains "enumeration" in
            /// any letter case and throws otherwise. It then clears SortImages in the stored
            /// settings and saves them, passing caller along, and returns true when the save
            /// succeeds and false on any failure.
            /// </summary>
            public static bool TryReSaveBadSettings(InvalidOperationException ioex, string caller)
            {
                if (ioex == null)
                {
                    throw new ArgumentNullException("ioex");
                }
                if (!ioex.Message.Contains("enumeration", StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException();
                }

                bool result = false;
                try
                {
                    using (DatabaseConnector connector = new DatabaseConnector(new UnicornLogin()))
                    {
                        ApplicationSettings settings = SettingsConnector.LoadSettings(connector);

                        settings.SortImages = false;

                        SettingsConnector.SaveSettings(connector, caller, settings, true);
                        result = true;
                    }
                }
                catch
                {
                    result = false;
                }
                return result;
            }

            public static string TrySendWarningMail(FileNotFoundException fex)
            {
                if (fex == null)
                {
                    throw new ArgumentNullException("fex");
                }
                // Returned in every case; a failure loading the settings or sending the mail only
                // appends a line. The exception argument is only checked for null.
                string message = "Some files are missing, please update unicorn 2 manually: docs.example/manual-update";
                try
                {
                    ApplicationSettings settings;
                    using (DatabaseConnector connector = new DatabaseConnector(new UnicornLogin()))
                    {
                        settings = SettingsConnector.LoadSettings(connector);
                    }
                    //Send admin mail to update unicorn
                    FertigeMails.SendClrMail(settings.MailWarningMail, string.Empty);
                }
                catch
                {
                    message += Environment.NewLine + "TrySendWarningMail failed";
                }
                return message;
            }

            /// <summary>
            /// Pings a fixed public host up to maxRetries times to tell an unreachable server from
            /// a missing internet connection. A maxRetries above 9 throws; 0 sends no ping, so the
            /// no-connection text is returned.
            /// </summary>
            public static string TryPingGoogle(SocketException sex, byte maxRetries = 4)
            {
                if (sex == null)
                {
                    throw new ArgumentNullException("sex");
                }
                if (maxRetries > 9)
                {
                    throw new ArgumentException();
                }
                string message;
                try
                {
                    int tryd;
                    IPStatus status = IPStatus.Unknown;
                    for (tryd = 1; tryd <= maxRetries; tryd++)
                    {
                        // Reset each round so that an exception from Send counts as a failed
                        // attempt.
                        status = IPStatus.Unknown;
                        try
                        {
                            Ping pingSender = new Ping();
                            // The timeout grows by 200 ms per attempt: with the default of 4, the
                            // pings wait up to 200, 400, 600 and 800 ms.
                            PingReply reply = pingSender.Send("google.de", (tryd * 200));
                            if (reply != null)
                            {
                                status = reply.Status;
                            }
                        }
                        catch
                        {
                        }
                        if (status == IPStatus.Success)
                        {
                            break;
                        }
                    }
                    // The internet answered, so the failure is put on the server, and the text
                    // names the address taken from the exception message along with its socket
                    // error code.
                    if (status == IPStatus.Success)
                    {
                        string ip = "unknown";
                        SocketError? socketErrorCode = null;
                        try
                        {
                            // Keeps only digits and the characters '.', ':', '-', '+' and '?', so
                            // an address with its port survives, joined with any other digits in
                            // the message.
                            ip = System.Text.RegularExpressions.Regex.Replace(sex.Message, @"[^-?\d+\.\:]", string.Empty);
                            socketErrorCode = sex.SocketErrorCode;
                        }
                        catch
                        {
                        }
                        message = "Server was unreachable: IP >" + ip + "<";
                        if (socketErrorCode != null)
                        {
                            message += string.Format(" SocketError >{0}<", socketErrorCode.Value);
                        }
                    }
                    else
                    {
                        message = "No connection to the Internet is currently available.";
                    }
                }
                catch
                {
                    // Any failure outside the ping loop yields this fixed text.
                    message = "TryPingGoogle failed";
                }
                return message;
            }
            #endregion
        }

        #endregion
    }
}
