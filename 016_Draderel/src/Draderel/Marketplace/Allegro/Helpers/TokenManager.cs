/*
 * Obtains and refreshes OAuth tokens for the Allegro REST API through the device-code flow, with
 * every host switched between sandbox and production by one constant.
 * AuthoriseApplicationOfTypeDeviceFlow posts the client id to the device endpoint, opens the
 * returned verification page in the browser, then lets AskServerForToken poll the token endpoint
 * until a token arrives or the server reports a final error. Both requests go through SendRequest
 * and Post and carry a Basic header built from the client credentials. The Token property is the
 * shared state: the device flow sets it, and RefreshToken reads its refresh data, so a device
 * authorisation must succeed before any refresh.
 */
#region Imports

using System;
using System.Threading.Tasks;
using Marketplace_Allegro.Models.Response;

#endregion

namespace Draderel.Marketplace.Allegro.Helpers
{
    internal class TokenManager
    {
        #region Fields

        /// <summary>
        /// Each URL below is derived from this compile-time switch, so flipping it moves the
        /// authorisation, token and API hosts together.
        /// </summary>
        private const bool UseSandbox = true;
        private const string Url = UseSandbox ? "allegro.pl.allegrosandbox.pl" : "allegro.pl";
        internal const string ApiUrl =
            UseSandbox ? "https://api.allegro.pl.allegrosandbox.pl" : "https://api.allegro.pl";

        private const string BaseUrl = UseSandbox ? "https://allegro.pl.allegrosandbox.pl" : "https://allegro.pl";

        private const string AuthDeviceUrl = BaseUrl + "/auth/oauth/device";
        /// <summary>
        /// The grant type is the URL-encoded device-code grant URN; the device code is concatenated
        /// straight onto the end, so device_code must stay the last parameter.
        /// </summary>
        private const string TokenAuthLink = BaseUrl + "/auth/oauth/token?grant_type=urn%3Aietf%3Aparams%3Aoauth%3Agrant-type%3Adevice_code&device_code=";
       /// <summary>
       /// Ends with '&amp;' so that Token.RefreshHeader can be appended as the remaining query
       /// parameters.
       /// </summary>
       internal const string TokenRefreshLink = BaseUrl + "/auth/oauth/token?grant_type=refresh_token&";

        private const string ClientId = UseSandbox ? "<sandbox-client-id>" : "<client-id>";
        private const string ClientSecret = UseSandbox ? "<sandbox-client-secret>" : "<client-secret>";
        
        #endregion

        #region Properties

        /// <summary>
        /// Null until the device flow succeeds; RefreshToken dereferences it, so calling
        /// RefreshToken first throws a NullReferenceException.
        /// </summary>
        internal Token Token { get; set; }

        #endregion

        #region Methods

        public TokenManager()
        {
        }


        /// <summary>
        /// Returns true only when polling produced a token. If the device request fails,
        /// dataForAuthorizationCallBack gets (null, false) and the result is false. If the request
        /// succeeds but polling ends without a token, neither callback runs and the result is still
        /// false.
        /// </summary>
        public async Task<bool> AuthoriseApplicationOfTypeDeviceFlow(
            DataAuthorisationApplicationDelegate dataForAuthorizationCallBack,
            TokenDelegate tokenCallback)
        {
            var result = false;
            var answer = await AuthoriseApplicationOfTypeDeviceFlowAsync(ClientId, ClientSecret);

            if (answer.ResultOk)
            {
                var authorisationData = DeserializeJson<AuthorisationData>(answer.Stream);
                Uri verificationUri;
                // Only absolute http or https URIs are handed to the shell; other schemes and
                // relative strings are skipped, and polling starts either way.
                if (Uri.TryCreate(authorisationData.VerificationUriComplete, UriKind.Absolute, out verificationUri)
                    && (verificationUri.Scheme == Uri.UriSchemeHttps || verificationUri.Scheme == Uri.UriSchemeHttp))
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = verificationUri.AbsoluteUri,
                        UseShellExecute = true
                    });
                }
                
                this.Token = await AskServerForToken(
                        ClientId, ClientSecret, authorisationData);

                if (this.Token != null)
                {
                    tokenCallback(this.Token);
                    result = true;
                }

            }
            else
            {
                dataForAuthorizationCallBack(null, false);
            }

            return result;
        }

        /// <summary>
        /// Blocks on each HTTP call. A non-success status returns without invoking the callback.
        /// The new token goes only to the callback and is not stored in this.Token.
        /// </summary>
        public void RefreshToken(Action<Token> tokenCallback)
        {
            var client = new System.Net.Http.HttpClient();
            client.BaseAddress = new Uri(BaseUrl);
            client.DefaultRequestHeaders.Accept.Add(
                new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
            client.DefaultRequestHeaders.Authorization = System.Net.Http.Headers.AuthenticationHeaderValue.Parse(GetAuthorizationBasicHeader(ClientId, ClientSecret));
            client.DefaultRequestHeaders.AcceptLanguage.Add(new System.Net.Http.Headers.StringWithQualityHeaderValue("en-US"));
            client.DefaultRequestHeaders.AcceptLanguage.Add(new System.Net.Http.Headers.StringWithQualityHeaderValue("pl-PL"));

            // The refresh parameters travel in the query string, so the POST body below is empty.
            var uri = new Uri(TokenRefreshLink+this.Token.RefreshHeader);

            var response = client.PostAsync(uri, new System.Net.Http.StringContent("", System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
            if (!response.IsSuccessStatusCode)
            {
                return;
            }
            var currentToken = DeserializeJson<Token>(response.Content.ReadAsStreamAsync().Result);
            tokenCallback(currentToken);
        }

        #region Private Methods

        private async Task<Answer> AuthoriseApplicationOfTypeDeviceFlowAsync(string clientId,
            string clientSecret)
        {
            var uri = new Uri(AuthDeviceUrl);
            string authorisationHeader = GetAuthorizationBasicHeader(clientId, clientSecret);
            return await SendRequest(uri, authorisationHeader, "application/x-www-form-urlencoded",
                $"client_id={clientId}");
        }
   
        /// <summary>
        /// Joins the id and secret with a colon, UTF-8 encodes the result and Base64-encodes the
        /// bytes; for example id "a" and secret "b" give "a:b" and then "Basic YTpi".
        /// </summary>
        private string GetAuthorizationBasicHeader(string clientId, string clientSecret)
        {
            var authorisationHeaderToEncode = string.Concat(clientId, ":", clientSecret);
            var authorisationHeaderToEncodeInBytes =
                System.Text.Encoding.UTF8.GetBytes(authorisationHeaderToEncode);
            return string.Concat("Basic ",
                Convert.ToBase64String(authorisationHeaderToEncodeInBytes));
        }
   

        private async Task<Token> AskServerForToken(
            string clientId,
            string clientSecret,
            AuthorisationData authorisationData)
        {
            // The polling loop runs on a thread-pool task so that its Thread.Sleep waits do not
            // block the caller's thread.
            return await Task.Run(
                async () =>
                {
                    Token token = null;

                    // Waits five seconds before the first poll, which gives the user time to open
                    // the verification page.
                    System.Threading.Thread.Sleep(5000);
                    var uri = new Uri(TokenAuthLink + authorisationData.DeviceCode);
                    string authorisationHeader = GetAuthorizationBasicHeader(clientId,
                        clientSecret);
                    while (true)
                    {
                        Answer answer = await SendRequest(uri, authorisationHeader,
                            "application/json", "");

                        if (answer.ResultOk)
                        {
                            token = DeserializeJson<Token>(answer.Stream);
                          
                            break;
                        }
                        else
                        {
                            string error;
                            using (var reader = new System.IO.StreamReader(answer.Stream))
                            {
                                error = reader.ReadToEnd();
                            }
                            // Polling goes on only while the error body mentions
                            // authorization_pending or slow_down; any other error leaves the loop
                            // with token still null.
                            if (!error.Contains("authorization_pending") && !error.Contains("slow_down"))
                            {
                                break;
                            }
                            // Interval comes from the device response in seconds, so an Interval
                            // of 5 waits 5000 ms between polls.
                            System.Threading.Thread.Sleep(1000 * authorisationData.Interval);
                        }
                    }

                    return token;
                }
            );
        }

        /// <summary>
        /// allegroHeader becomes the content type of the posted body, not a request header. The
        /// Authorization value is added as a raw string. The returned Answer carries the status
        /// code, the success flag and the body stream, which callers read on both success and
        /// failure.
        /// </summary>
        private async Task<Answer> SendRequest(
          Uri url,
          string authorisationHeader,
          string allegroHeader,
          string data)
        {
            var client = new System.Net.Http.HttpClient();
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Authorization", authorisationHeader);
            client.DefaultRequestHeaders.AcceptLanguage.Add(new System.Net.Http.Headers.StringWithQualityHeaderValue("en-US"));
            System.Net.Http.HttpResponseMessage response =
                await Post(client, url, allegroHeader, data);
            return Answer.Initiation(response.StatusCode, response.IsSuccessStatusCode,
                response.Content.ReadAsStreamAsync().Result);
        }

        private async Task<System.Net.Http.HttpResponseMessage> Post(
            System.Net.Http.HttpClient client,
            Uri url,
            string allegroHeader,
            string data)
        {
            var content = new System.Net.Http.StringContent(data, System.Text.Encoding.UTF8, allegroHeader);
            return await client.PostAsync(url, content);
        }
        /// <summary>
        /// Dates are parsed with the pattern given in the settings. The stream is closed after
        /// reading, so a caller cannot read the same stream again.
        /// </summary>
        public static T DeserializeJson<T>(System.IO.Stream stream)
        {
            var settings = new System.Runtime.Serialization.Json.DataContractJsonSerializerSettings()
            {
                DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("yyyy-MM-dd'T'HH:mm:ss.SSSZ")
            };

            System.Runtime.Serialization.Json.DataContractJsonSerializer jsonSerializer =
                 new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T), settings);
            var data = (T)jsonSerializer.ReadObject(stream);
            stream.Flush();
            stream.Close();
            return data;
        }

        /// <summary>
        /// Returns false and writes the exception to the console when serialisation fails. Unlike
        /// DeserializeJson, it leaves the target stream open.
        /// </summary>
        public static bool SerializeJson<T>(T objectToSerialize, System.IO.Stream streamToSerializeInto)
        {
            var settings = new System.Runtime.Serialization.Json.DataContractJsonSerializerSettings()
            {
                DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("yyyy-MM-dd'T'HH:mm:ss.SSSZ")
            };
            try
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer jsonSerializer =
                 new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T), settings);

                jsonSerializer.WriteObject(streamToSerializeInto, objectToSerialize);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        #endregion

        #endregion
    }
}
