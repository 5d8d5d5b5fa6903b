using System;
using System.Net;

using Draderel.Utils;

namespace Draderel.Common.Upload
{
    public class UploadClient : WebClient
    {
        private readonly string _user;

        public UploadClient(string user = "")
        {
            _user = user;
        }

        /// <summary>
        /// Every request made through WebClient passes here, so uploads share the proxy, timeout
        /// and connection settings of ApiRequest.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri uri)
        {
            // The cast throws InvalidCastException for non-HTTP schemes such as file or ftp, so
            // only HTTP(S) addresses are usable with this client.
            HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(uri);
            if (request == null)
            {
                return null;
            }

            request.Proxy = ProxyUtils.DefaultProxy;
            request.Timeout = ApiRequest.Timeout;
            request.ServicePoint.Expect100Continue = ApiRequest.Expect100Continue;   // Using 100-Continue behavior to determine when to send large messages.
            request.ServicePoint.UseNagleAlgorithm = ApiRequest.UseNagleAlgorithm;   // Allowing the socket to send large blocks of data.
            request.ServicePoint.ConnectionLimit = ApiRequest.ParallelConnectionLimit;        // Allowing 'enough' parallel connections.
            // ServicePoint is shared by all requests to the same host, so these values also affect
            // other clients talking to it.
            request.ServicePoint.ConnectionLeaseTimeout = ApiRequest.Timeout;    // Force the connection to close after this time.
            request.ServicePoint.MaxIdleTime = ApiRequest.Timeout;  // Also kill connections that are idle.
            // The default empty user keeps the standard user agent; a null user reaches HasContent
            // here.
            if (_user.HasContent())
            {
                // Only for identification purposes, no further reason or usage
                request.UserAgent = $"unicorn 2, User: {_user}";
            }
            return request;
        }
    }
}
