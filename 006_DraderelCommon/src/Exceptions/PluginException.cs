using System;

namespace Draderel.Common.Exceptions
{
    /// <summary>
    /// Base of the exceptions a plugin (marketplace, licence, ...) raises on a failure of its own.
    /// </summary>
    [Serializable]
    public class PluginException : Exception
    {
        public PluginException(string message) : base(message)
        {
        }

        public PluginException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
