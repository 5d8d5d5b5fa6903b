using System.Net;
using System.Text;

namespace Draderel.Utils
{
    public static partial class HttpUtils
    {
        /// <summary>
        /// The body of a GET request, read in the given encoding (for servers that answer in another
        /// encoding than UTF-8); empty when the request fails, as the callers take an empty answer
        /// for no answer.
        /// </summary>
        public static string Get(string url, Encoding encoding)
        {
            using (var client = new WebClient { Proxy = ProxyUtils.DefaultProxy, Encoding = encoding })
            {
                try
                {
                    return client.DownloadString(url);
                }
                catch (WebException)
                {
                    return string.Empty;
                }
            }
        }
    }
}
