/*
 * Carries one log entry from callers to the log providers. Timestamp, level, caller and text are
 * serialized by Newtonsoft.Json. The exception, marketplace and shop identifiers, shop name and
 * source object are marked JsonIgnore and are only read by providers while handling the message.
 */
namespace Draderel.Common.Logging
{
    using System;

    using Newtonsoft.Json;

    public class LogMessage
    {
        public int Id { get; set; }

        public DateTime TimeStamp { get; set; }

        public Log.LogLevel Level { get; set; }

        public string Class { get; set; }

        public string Method { get; set; }

        public string Thread { get; set; }

        public string Message { get; set; }

        [JsonIgnore]
        public Exception Exception { get; set; }

        [JsonIgnore]
        public long MarketplaceId { get; set; }

        [JsonIgnore]
        public long ShopId { get; set; }

        [JsonIgnore]
        public string ShopName { get; set; }

        [JsonIgnore]
        public object Source { get; set; }

        public LogMessage()
        {
        }

        /// <summary>
        /// Copies each argument to its property. The int marketplaceId and shopId widen into the
        /// long properties, and Id is left at 0.
        /// </summary>
        public LogMessage(DateTime timeStamp, Log.LogLevel level, string clazz, string method, string thread, string message, object source, int marketplaceId, int shopId, string shopName, Exception exception)
        {
            TimeStamp = timeStamp;
            Level = level;
            Class = clazz;
            Method = method;
            Thread = thread;
            Message = message;
            Source = source;
            MarketplaceId = marketplaceId;
            ShopId = shopId;
            ShopName = shopName;
            Exception = exception;
        }
    }
}
