#region Using Directives

using System;
using System.IO;
using System.Net;
using System.Text;
using Draderel.Common.Logging;
using Draderel.Utils;

#endregion

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Web Request Funktionalitäten
    /// </summary>
    public class MyWebRequest
    {
        private readonly WebRequest request;
        private Stream dataStream;

        /// <summary>
        /// Antwort des Servers
        /// </summary>
        public String Status { get; set; }

        /// <summary>
        /// Erstellt einen neuen Request
        /// </summary>
        /// <param name="url">URL der Ressource</param>
        public MyWebRequest(String url)
        {
            try
            {
                // If the URL is invalid, request stays null. The later steps catch the resulting
                // exception and log it, and GetResponse then returns an empty string.
                this.request = WebRequest.Create(url);
                this.request.Timeout = ApiRequest.Timeout;
                this.request.Proxy = ProxyUtils.DefaultProxy;
            }
            catch (Exception)
            {
                Log.Warning("URL is not valid");
            }
        }

        /// <summary>
        /// Erstellt einen neuen Request mit bestimmter Request-Methode (only Post is allowed)
        /// </summary>
        /// <param name="url">URL der Ressource</param>
        /// <param name="method">Request-Methode (POST)</param>
        public MyWebRequest(String url, String method)
             : this(url)
        {
            // Only the exact, case-sensitive "POST" is accepted. Any other method, even "post",
            // throws, and a null method throws as well.
            if (method.Equals("POST"))
            {
                try
                {
                    this.request.Method = method;
                }
                catch (Exception e)
                {
                    Log.Warning(e.Message);
                }
            }
            else
            {
                throw new Exception("ungültige Request Methode");
            }
        }

        /// <summary>
        /// Erstellt einen neuen Request mit bestimmter Request-Methode (only Post is allowed) und sendet Daten an den Server
        /// </summary>
        /// <param name="url">URL der Ressource</param>
        /// <param name="method">Request-Methode (POST)</param>
        /// <param name="data">Nachricht, die zum Server geschickt wird</param>
        public MyWebRequest(String url, String method, String data)
            : this(url, method)
        {
            String postData = data;
            // This line is outside the try, so a null data argument throws out of the constructor.
            Byte[] byteArray = Encoding.UTF8.GetBytes(postData);
            try
            {
                this.request.ContentType = "application/x-www-form-urlencoded";
                // ContentLength counts bytes, not characters, and must be set before the request
                // stream is opened. "ä" is two bytes in UTF-8.
                this.request.ContentLength = byteArray.Length;
                this.dataStream = this.request.GetRequestStream();
                // Write the data to the request stream
                this.dataStream.Write(byteArray, 0, byteArray.Length);
                this.dataStream.Close();
            }
            catch (Exception e)
            {
                Log.Warning(e.Message);
            }
        }

        /// <summary>
        /// Holt die Antwort vom Server
        /// </summary>
        /// <returns>Antwort vom Server</returns>
        public String GetResponse()
        {
            String response = String.Empty;

            // Get the response

            try
            {
                // Status codes like 404 or 500 make GetResponse throw WebException, so Status
                // stays unset. A non-HTTP response fails the cast the same way.
                WebResponse webresponse = this.request.GetResponse();
                // Display the status.
                this.Status = ((HttpWebResponse)webresponse).StatusDescription;

                // Get the stream containing content returned by the server.
                this.dataStream = webresponse.GetResponseStream();
                if (this.dataStream != null)
                {
                    // Open the stream using a StreamReader for easy access.
                    StreamReader reader = new StreamReader(this.dataStream);
                    // Read the content.
                    response = reader.ReadToEnd();
                    reader.Close();
                    this.dataStream.Close();

                    webresponse.Close();
                }
            }
            catch (Exception e)
            {
                Log.Warning(e.Message);
            }

            // The empty string is returned both on failure and for an empty body.
            return response;
        }
    }
}
