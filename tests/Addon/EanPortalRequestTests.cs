using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Draderel.Addon.Katalogdaten.unicornEAN.Communication;
using Draderel.Utils;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests.Addon
{
    /// <summary>
    /// The EAN portal's answers, from a listener on this machine that answers as the portal does:
    /// the answer is signed with md5(api_key2 + api key).
    /// </summary>
    public class EanPortalRequestTests : IDisposable
    {
        private const string ApiKey = "portal-test-key";
        private readonly HttpListener listener = new HttpListener();
        private readonly string url;

        public EanPortalRequestTests()
        {
            // Port 0 lets the system pick a free port; the probe is stopped at once so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            url = $"http://localhost:{port}";
            listener.Prefixes.Add(url + "/");
            listener.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Answers exactly one request on a background task; the api_key2 of the form body is
        /// handed to the answer so it can be signed with it.
        /// </summary>
        private void AnswerOnce(Func<string, object> answer)
        {
            Task.Run(() =>
            {
                var context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    body = reader.ReadToEnd();
                }

                var fields = HttpUtility.ParseQueryString(body);
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer(fields["api_key2"])));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            });
        }

        [Fact]
        public void A_signed_answer_is_read_with_its_fields_url_decoded()
        {
            AnswerOnce(apiKey2 => new
            {
                key = HashUtils.CalculateMd5Hash(apiKey2 + ApiKey),
                state = 100,
                answer = new { EAN = "4006381333931", Hersteller = HttpUtility.UrlEncode("Acme & Söhne") }
            });

            var answer = new Request(ApiKey, url, "post").Send("getEan", new Dictionary<string, string> { { "ean", "4006381333931" } });

            Assert.Equal("4006381333931", answer.answer.EAN);
            Assert.Equal("Acme & Söhne", answer.answer.Hersteller);
        }

        [Fact]
        public void An_answer_signed_with_another_key_is_refused()
        {
            AnswerOnce(apiKey2 => new
            {
                key = HashUtils.CalculateMd5Hash(apiKey2 + "another key"),
                state = 100,
                answer = new { EAN = "4006381333931" }
            });

            var request = new Request(ApiKey, url, "post");

            // A signature with another key makes Send return null and leaves answerIsValid false.
            Assert.Null(request.Send("getEan", new Dictionary<string, string> { { "ean", "4006381333931" } }));
            Assert.False(request.answerIsValid);
        }
    }
}
