using System;

namespace Draderel.Common.Exceptions.Web
{
    /// <summary>
    /// A plugin failure in the exchange with a web service.
    /// </summary>
    [Serializable]
    public class WebPluginException : PluginException
    {
        public WebPluginException(string message) : base(message)
        {
        }

        public WebPluginException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
