using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Backend.Tests.Marketplace
{
    /// <summary>Answers requests on 127.0.0.1 with a given status and the given bodies in turn (one request each), and keeps what was last asked.</summary>
    internal sealed class LocalServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Task _serving;

        public string Url { get; }
        public string RequestPath { get; private set; }
        public string RequestQuery { get; private set; }
        public string RequestBody { get; private set; }
        public byte[] RequestData { get; private set; }
        public string Authorization { get; private set; }
        public string SoapAction { get; private set; }

        public LocalServer(int status, string contentType, params string[] answers) : this(status, contentType, answers.Select(answer => (Func<string, string>)(body => answer)).ToArray())
        {
        }

        /// <summary>Answers each request in turn with what its answer makes of the request's body, as a server that signs its answer over what was sent.</summary>
        public LocalServer(int status, string contentType, params Func<string, string>[] answers)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            // Any host: the programs can reach it through their proxy setting too.
            _listener.Prefixes.Add("http://+:" + port + "/");
            _listener.Start();
            _serving = Task.Run(() =>
            {
                foreach (var answer in answers)
                {
                    var context = _listener.GetContext();
                    RequestPath = context.Request.Url.AbsolutePath;
                    RequestQuery = context.Request.Url.Query;
                    Authorization = context.Request.Headers["Authorization"];
                    SoapAction = context.Request.Headers["SOAPAction"];
                    using (var data = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(data);
                        RequestData = data.ToArray();
                    }
                    using (var reader = new StreamReader(new MemoryStream(RequestData), Encoding.UTF8))
                        RequestBody = reader.ReadToEnd();
                    var bytes = Encoding.UTF8.GetBytes(answer(RequestBody));
                    context.Response.StatusCode = status;
                    context.Response.ContentType = contentType;
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            _serving.Wait(TimeSpan.FromSeconds(5));
            _listener.Close();
        }
    }
}
