/*
 * Pass-through provider: it returns every message unchanged, so the chain continues.
 */
namespace Draderel.Common.Logging
{
    public class TicketProvider : LogProvider
    {
        protected override LogMessage OnHandle(LogMessage logMessage, bool writeLive = false)
        {
            return logMessage;
        }
    }
}
