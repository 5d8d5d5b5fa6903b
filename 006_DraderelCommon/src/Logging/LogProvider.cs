/*
 * Base class for log sinks. Handle rejects null, returns unchanged any message this same provider
 * produced through its own Logger, and otherwise delegates to the subclass's OnHandle. A subclass
 * returns the message to let later providers see it, or null to stop a LoggerGroup. The exclusion
 * and masking lists are shared with subclasses.
 */
using System;
using Draderel.Common.Utils;

namespace Draderel.Common.Logging
{
    public abstract class LogProvider
    {
        protected readonly Logger MyLogger;

        protected LogProvider(bool writeLive = false)
        {
            MyLogger = new Logger(Log.Provider, this, writeLive);
        }

        /// <summary>
        /// RaygunProvider matches these as case-insensitive substrings and does not send a matching
        /// message.
        /// </summary>
        protected static readonly string[] ExclusionContainingMessages = new string[]
        {
            "notImplemented",
            "not Implemented",
            "waitingTask",
            "waiting Task",
            "geschlossen",
            "uploading portal id",
            "connectionString-Eigenschaft",
            "Could not save task status",
            "was not very effective",
            "Successfully aborted thread",
            "Found inactive Task",
            "required field body.carrier_code is missing",
            "MissingActionCall",
            "Produktdaten wurden hochgeladen",
            "warte auf Freischaltung",
            "Anfragen an die Otto API",
            "asynchronen Prozess",
            "The process is currently in progress",
            "currently in progress",
        };
        protected static readonly string[] ExclusionExactMessages = new string[]
        {
            "null",
        };

        protected static readonly string[] StringsToHide = new string[]
        {
            "&api_key1=",
            "&api_key2=",
            "&kdnr="
            ,"api_key1"
            ,"api_key2"
            ,"kdnr",
        };
        protected abstract LogMessage OnHandle(LogMessage logMessage, bool writeLive = false);

        public LogMessage Handle(LogMessage message, bool writeLive = false)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }
            // A message whose Source is this provider came from its own MyLogger, so it is
            // returned as is instead of entering OnHandle again.
            if (message.Source == this)
            {
                return message;
            }
            try
            {
                return OnHandle(message, writeLive);
            }
            catch (Exception e)
            {
                // A failure is reported only for messages without a source, so an error while
                // handling a provider-produced message creates no further error entries. The
                // original message is then returned, so the chain continues.
                if (message.Source == null)
                {
                    MyLogger.Error("Exception in {0}.OnHandle: {1}", GetType().Name, e);
                }
            }
            return message;
        }
    }
}
