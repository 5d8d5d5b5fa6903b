/*
 * Writes timestamped log lines to a file, masking the value after the first "password=" in each
 * message, and logs the AppDomain's unhandled exceptions. Messages logged before Path is set, or
 * after a write fails, go to an in-memory buffer. That buffer is written ahead of the next message
 * once a writer exists. For a SocketException reaching the AppDomain handler, it pings a public
 * host with growing timeouts and logs whether only the server or the whole Internet connection
 * seems to be down.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Net.NetworkInformation;

namespace Draderel.Utils
{
    public class FileLogger : IDisposable
    {
        /// <summary>
        /// Null until Path opens a file, and set back to null when a write fails; Log uses this to
        /// choose between the file and the buffer.
        /// </summary>
        private StreamWriter writer;

        /// <summary>
        /// Holds formatted lines while writer is null; drained into the file on the next successful
        /// Log call.
        /// </summary>
        private readonly StringBuilder builder = new StringBuilder();

        public FileLogger()
        {
            // Registered per instance for the life of the AppDomain.
            AppDomain.CurrentDomain.UnhandledException += (__, args) =>
            {
                // Abort and interrupt exceptions are not logged.
                if (args.ExceptionObject is ThreadAbortException || args.ExceptionObject is ThreadInterruptedException)
                {
                    Thread.ResetAbort();
                    return;
                }

                var innerException = args.ExceptionObject as SocketException;

                if (innerException != null)
                {
                    // Socket failures are logged only as the connectivity summary from
                    // TryPingGoogle, without a stack trace. With four retries the ping loop can
                    // block the handler for roughly two seconds (200+400+600+800 ms timeouts).
                    string message = TryPingGoogle(innerException, 4);
                    Log(message);
                    return;
                }
                    
                var exception = args.ExceptionObject as Exception;

                Log("Unhandled Exception in AppDomain");
                // Exception objects are logged as message, stack trace and full ToString; anything
                // else falls back to the event args' ToString.
                if (exception != null)
                {
                    Log(exception.Message);
                    Log(exception.StackTrace);
                    Log(exception.ToString());
                }
                else
                {
                    Log(args.ToString());
                }
            };
        }

        public string Path
        {
            set
            {
                try
                {
                    // FileMode.Create truncates an existing file. The Log call below first flushes
                    // anything buffered so far, so earlier messages land above the "Opened" line.
                    writer = new StreamWriter(new FileStream(value, FileMode.Create));
                    Log("Opened log file " + value);
                }
                catch (Exception e)
                {
                    // If opening fails, writer keeps its previous value, so with no earlier file
                    // this message goes to the buffer.
                    Log("Error on opening log file " + value + ": " + e.Message);
                }
            }
        }

        public void Log(string msg, params object[] args)
        {
            // msg is a composite format string; braces in it that are not placeholders make
            // string.Format throw.
            Log(string.Format(msg, args));
        }

        public void Log(string msg)
        {
            // mask password in connectionstring
            var pwPos = msg.IndexOf("password=", StringComparison.OrdinalIgnoreCase);
            // Only the first occurrence is found. Example: "Server=x;Password=abc;Db=y" gives
            // pwPart "abc;Db=y". That is cut at the semicolon to "abc", and every "abc" in msg
            // becomes "***".
            if (pwPos >= 0)
            {
                // 9 is the length of "password=", so pwPart starts at the value.
                var pwPart = msg.Substring(pwPos + 9);
                var pwEnd = pwPart.IndexOf(';');
                // A semicolon at index 0 (empty value) is not taken as the end; the search then
                // moves on to a space.
                if (pwEnd > 0)
                {
                    pwPart = pwPart.Substring(0, pwEnd);
                }
                else
                {
                    pwEnd = pwPart.IndexOf(' ');
                    if (pwEnd >= 0)
                    {
                        pwPart = pwPart.Substring(0, pwEnd);
                    }
                    else
                    {
                        // With neither a semicolon nor a space, at most the first 20 characters of
                        // the value are masked.
                        pwEnd = pwPart.Length;
                        if (pwEnd > 20)
                            pwEnd = 20;
                        pwPart = pwPart.Substring(0, pwEnd);
                    }
                }

                // Replace masks every occurrence of the value text anywhere in msg, not just the
                // one after "password=".
                if (pwPart.Length > 0)
                    msg = msg.Replace(pwPart, new string('*', pwPart.Length));
            }

            if (writer != null)
            {
                try
                {
                    // Buffered lines go out before the current one so the file keeps call order.
                    if (builder.Length > 0)
                    {
                        writer.Write(builder);
                        writer.Flush();
                        builder.Clear();
                    }

                    writer.Write("[{0}] {1}\r\n", DateTime.Now, msg);
                    writer.Flush();
                }
                catch (Exception e)
                {
                    // Clearing writer before the recursive call makes that call take the buffer
                    // branch, so the error is buffered instead of failing again in a loop.
                    writer = null;
                    Log("Error on writing to log file :" + e.Message);
                }
            }
            else
            {
                builder.AppendFormat("[{0}] {1}\r\n", DateTime.Now, msg);
            }
        }

        public void Dispose()
        {
            // Disposing closes the file but writer is not cleared, so a later Log call fails the
            // write, reaches the catch branch and switches to the buffer.
            if (writer != null)
            {
                try
                {
                    writer.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Use only in case the Server is unreachable. Will pingGoogle to check if there is any connection at all to the Internet.
        /// </summary>
        /// <param name="maxRetries">The method will try to google.de</param>
        private static string TryPingGoogle(SocketException sex, byte maxRetries = 4)
        {
            // These argument checks sit outside the try, so they throw to the caller instead of
            // returning the fallback text; maxRetries above 9 is rejected.
            if (sex == null)
                throw new ArgumentException();
            if (maxRetries > 9)
                throw new ArgumentException();

            try
            {
                IPStatus theResult = IPStatus.Unknown;
                for (int count = maxRetries, i = 1; i <= count; i++)
                {
                    theResult = IPStatus.Unknown;
                    try
                    {
                        var ping = new System.Net.NetworkInformation.Ping();
                        
                        // Timeout grows by 200 ms per attempt: 200, 400, 600, ... ms. A ping
                        // exception leaves the status Unknown and the loop continues.
                        PingReply reply = ping.Send("google.de", i * 200);
                        
                        if (reply != null)
                        {
                            theResult = reply.Status;
                        }
                    }
                    catch
                    {
                    }

                    if (theResult == IPStatus.Success)
                    {
                        break;
                    }
                }

                // A successful ping means the Internet is reachable, so the socket error is
                // reported as the server being unreachable.
                if (theResult == IPStatus.Success)
                {
                    string ip = "unknown";
                    SocketError? error = null;
                    try
                    {
                        ip = Regex.Replace(sex.Message, @"[^-?\d+\.\:]", string.Empty);
                        error = sex.SocketErrorCode;
                    }
                    catch
                    {
                    }

                    string theMessage = $"Server was unreachable: IP >{ip}<";
                    if (error.HasValue)
                    {
                        theMessage += string.Format(" SocketError >{0}<", error.Value);
                    }

                    return theMessage;
                }

                return "No connection to the Internet is currently available.";
            }
            catch
            {
                // Any unexpected failure in the check becomes a fixed message so the exception
                // handler still logs something.
                return "TryPingGoogle failed";
            }
        }
    }
}
