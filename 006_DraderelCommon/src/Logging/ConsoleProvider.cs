/*
 * Writes each log message to the console in a color chosen by its level, then restores the
 * foreground color that was set before, so later console output keeps its usual color.
 */
namespace Draderel.Common.Logging
{
  using System;

  public class ConsoleProvider : LogProvider
    {
        protected override LogMessage OnHandle(LogMessage logMessage, bool writeLive = false)
        {
            // The current color is captured before any change so it can be put back after the
            // write.
            var color = Console.ForegroundColor;
            switch (logMessage.Level)
            {
                // Transaction and Verbose share white, Error and Exception share red, so those
                // pairs look the same on screen.
                case Log.LogLevel.Transaction:
                    Console.ForegroundColor = ConsoleColor.White;
                    break;
                case Log.LogLevel.Verbose:
                    Console.ForegroundColor = ConsoleColor.White;
                    break;
                case Log.LogLevel.Update:
                    Console.ForegroundColor = ConsoleColor.Cyan;
                    break;
                case Log.LogLevel.Info:
                    Console.ForegroundColor = ConsoleColor.Green;
                    break;
                case Log.LogLevel.Warning:
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    break;
                case Log.LogLevel.Error:
                    Console.ForegroundColor = ConsoleColor.Red;
                    break;
                case Log.LogLevel.Exception:
                    Console.ForegroundColor = ConsoleColor.Red;
                    break;
                case Log.LogLevel.Wtf:
                    Console.ForegroundColor = ConsoleColor.Magenta;
                    break;
                // A level outside the listed ones throws before anything is written, and the color
                // has not been changed yet, so nothing needs restoring.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            Console.WriteLine(logMessage.Message);

            Console.ForegroundColor = color;

            return logMessage;
        }

        /// <summary>
        /// Passes false to the base constructor, the same flag Log4NetProvider uses.
        /// </summary>
        public ConsoleProvider() : base(false)
        {
        }
    }
}
