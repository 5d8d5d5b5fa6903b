using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Draderel.Utils
{
    public static partial class HttpUtils
    {
        /// <summary>
        /// Posts the parameter as JSON (or, with another content type, as its text) with HTTP basic
        /// authentication (user and password; an API key goes in as the user with an empty
        /// password) and the extra headers. Returns the body of the answer; an answer with an error
        /// status returns its body too, so the caller can read the service's error message.
        /// </summary>
        public static string Post(string url, object parameter, string user, string password = "", Encoding encoding = null,
            string contentType = "application/json", Dictionary<string, string> headers = null,
            SecurityProtocolLevel securityProtocol = SecurityProtocolLevel.Default)
        {
            encoding = encoding ?? Encoding.UTF8;
            if (securityProtocol == SecurityProtocolLevel.Tls12)
            {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            var body = parameter as string ?? (contentType != null && contentType.Contains("json") ? JsonConvert.SerializeObject(parameter) : Convert.ToString(parameter));
            using (var client = new WebClient { Proxy = ProxyUtils.DefaultProxy, Encoding = encoding })
            {
                client.Headers[HttpRequestHeader.ContentType] = contentType;
                if (!string.IsNullOrEmpty(user))
                {
                    client.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + (password ?? string.Empty)));
                }
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        client.Headers[header.Key] = header.Value;
                    }
                }
                try
                {
                    return client.UploadString(url, "POST", body);
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    using (var reader = new StreamReader(ex.Response.GetResponseStream(), encoding))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }
    }
}
