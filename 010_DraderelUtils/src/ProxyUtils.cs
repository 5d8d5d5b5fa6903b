using System;
using System.Net;

namespace Draderel.Utils
{
    /// <summary> The proxy that the web requests of every part go through, as set by the core service from its settings. </summary>
    public static partial class ProxyUtils
    {
        private static IWebProxy _defaultProxy = WebRequest.DefaultWebProxy;

        /// <summary> The proxy for web requests; the system's where none is set. </summary>
        public static IWebProxy DefaultProxy
        {
            get => _defaultProxy;
            set => _defaultProxy = value ?? WebRequest.DefaultWebProxy;
        }

        /// <summary> The host of the proxy where one is set by address; null otherwise. </summary>
        public static string Host => ProxyAddress?.Host;

        /// <summary> The port of the proxy where one is set by address; 0 otherwise. </summary>
        public static int Port => ProxyAddress?.Port ?? 0;

        private static Uri ProxyAddress => (_defaultProxy as WebProxy)?.Address;
    }
}
