/*
 * Routes log messages into log4net, which writes them to a size-rolling UTF-8 file under a Log
 * folder of the given path, using a JSON-like record layout. The first instance configures the
 * root log4net hierarchy and keeps a logger in a static field. Later instances reuse that logger,
 * so any path they pass is ignored. OnHandle drops messages below Info unless writeLive is set. It
 * escapes the text, adds a marketplace and shop prefix, and maps each level to a log4net call.
 */
namespace Draderel.Common.Logging
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    using log4net;
    using log4net.Appender;
    using log4net.Core;
    using log4net.Layout;
    using log4net.Repository.Hierarchy;

    public class Log4NetProvider : LogProvider
    {
        /// <summary>
        /// Shared by all instances. It stays null until the first constructor runs Setup, so it
        /// also serves as the one-time setup guard.
        /// </summary>
        private static ILog _logger;

        public Log4NetProvider(string path) : base(false)
        {
            if (_logger == null)
            {
                Setup(path);
                _logger = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
            }
        }

        /// <summary>
        /// Any exception while building the layout or appender is caught and ignored, so the logger
        /// is still created even if no file appender was attached.
        /// </summary>
        private static void Setup(string path)
        {
            try
            {
                var hierarchy = (Hierarchy)LogManager.GetRepository();
                // Each event is rendered as a brace-delimited record followed by a comma. Id is
                // fixed at 0, and Class and Method are always empty strings.
                var patternLayout = new PatternLayout
                {
                    ConversionPattern = "{%newline" + 
                                        "\"Id\": 0,%newline" + 
                                        "\"TimeStamp\": \"%date{yyyy-MM-ddTHH:mm:ss.fff}\",%newline" + 
                                        "\"Level\": \"%level\",%newline" + 
                                        "\"Class\": \"\",%newline" + 
                                        "\"Method\": \"\",%newline" + 
                                        "\"Thread\": \"%thread\",%newline" + 
                                        "\"Message\": \"%message %newline %exception\"%newline}," 
                };
                patternLayout.ActivateOptions();

                // The file name is taken from JsonTxtProvider.GetDatePath for the moment of setup,
                // so it stays the same for the rest of the process. Past 10MB the file rolls over
                // by size, keeping up to five backups.
                var rollingFileAppender = new RollingFileAppender
                {
                  AppendToFile = true,
                  Encoding = Encoding.UTF8,
                  File = Path.Combine(path, "Log", JsonTxtProvider.GetDatePath(DateTime.Now) + ".log"),
                  Layout = patternLayout,
                  MaxSizeRollBackups = 5,
                  MaximumFileSize = "10MB",
                  RollingStyle = RollingFileAppender.RollingMode.Size,
                  StaticLogFileName = true
                };
                rollingFileAppender.ActivateOptions();
                hierarchy.Root.AddAppender(rollingFileAppender);
                // The root accepts every level, so any filtering by level happens in OnHandle.
                hierarchy.Root.Level = Level.All;
                hierarchy.Configured = true;
            }
            catch (Exception) { }
        }

        protected override LogMessage OnHandle(LogMessage logMessage, bool writeLive = false)
        {
            // Levels whose enum value is below Info are skipped unless writeLive is true. For
            // example, a Verbose message with writeLive false returns without logging.
            if (!writeLive && logMessage.Level < Log.LogLevel.Info)
              return logMessage;

            // Backslashes are doubled and double quotes become single quotes so the text fits
            // inside the quoted Message field. When an exception is attached, the text is replaced
            // by a fixed lead-in and the exception is passed to log4net for %exception.
            var message = logMessage.Message.Replace("\\", "\\\\");
            if (logMessage.Exception != null)
                message = "Exception occurred:";
            message = message.Replace('"', '\'');

            // Builds an optional bracketed prefix. MarketplaceId 3, ShopName "A" and ShopId 7 give
            // "[Marketplace: <Marketplaces name for 3> Shop: A (kShopId: 7)] text", while ShopId 7
            // alone gives "[kShopId: 7] text".
            var prefix = string.Empty;
            if (logMessage.MarketplaceId > 0)
                prefix += $"Marketplace: {(Interface.Marketplaces)logMessage.MarketplaceId}";
            if (logMessage.ShopName.HasContent())
            {
                if (prefix.HasContent())
                    prefix += " ";
                prefix += "Shop: " + logMessage.ShopName;
            }
            if (logMessage.ShopId > 0)
            {

                if (prefix.HasContent())
                    prefix += $" (kShopId: {logMessage.ShopId})";
                else
                    prefix += $"kShopId: {logMessage.ShopId}";
            }

            prefix = prefix.Trim();
            if (prefix.HasContent())
                message = "[" + prefix + "] " + message;

            switch (logMessage.Level)
            {
                case Log.LogLevel.Transaction:
                case Log.LogLevel.Verbose:
                    _logger.Debug(message, logMessage.Exception);
                    break;
                case Log.LogLevel.Update:
                    _logger.Info(message, logMessage.Exception);
                    break;
                case Log.LogLevel.Info:
                    _logger.Info(message, logMessage.Exception);
                    break;
                case Log.LogLevel.Warning:
                    _logger.Warn(message, logMessage.Exception);
                    break;
                case Log.LogLevel.Error:
                case Log.LogLevel.Exception:
                    _logger.Error(message, logMessage.Exception);
                    break;
                case Log.LogLevel.Wtf:
                    _logger.Fatal(message, logMessage.Exception);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return logMessage;
        }

        public void Dispose()
        {
        }
    }
}
