/*
 * Log sink that sends messages at Exception level or higher to Raygun.Send, as a new exception
 * whose text lists level, class, method and message. An empty message returns null, which stops a
 * LoggerGroup chain. Excluded messages and lower levels pass on unchanged without being sent.
 */
using System;
using System.Text;
using Draderel.Common.Utils;

namespace Draderel.Common.Logging
{
    public class RaygunProvider : LogProvider
    {
        protected override LogMessage OnHandle(LogMessage logMessage, bool writeLive = false)
        {
            if (string.IsNullOrEmpty(logMessage.Message))
            {
                return null;
            }
            if (logMessage.Message.ContainsAny(ExclusionContainingMessages, StringComparison.InvariantCultureIgnoreCase))
            {
                return logMessage;
            }
            if (logMessage.Message.EqualsAny(ExclusionExactMessages, StringComparison.InvariantCultureIgnoreCase))
            {
                return logMessage;
            }
            // Because levels compare by value, only Exception, Wtf and any level declared after
            // them get past this check.
            if (logMessage.Level < Log.LogLevel.Exception) return logMessage;
            if (logMessage.Message.ContainsAny(Raygun.ExcludingMessages, StringComparison.OrdinalIgnoreCase)) return logMessage;

            StringBuilder message = new StringBuilder();
            message.Append("Log");
            message.AppendLine(string.Format("Level: {0}", logMessage.Level));
            message.AppendLine("Class: " + logMessage.Class);
            message.AppendLine("Method: " + logMessage.Method);
            message.AppendLine("Message: " + logMessage.Message);
            Raygun.Send(new Exception(message.ToString()), false);
            return logMessage;
        }
    }
}
