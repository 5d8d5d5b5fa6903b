using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Backend.Tests.Marketplace
{
    /// <summary>Answers FTP on 127.0.0.1 as far as FtpWebRequest's ListDirectory and DownloadFile go: lists the given files and serves them by name.</summary>
    internal sealed class LocalFtpServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS pick a free port, so parallel tests get different ports; Port reports
        /// the one chosen.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly IDictionary<string, string> _files;

        public int Port { get; }

        public LocalFtpServer(IDictionary<string, string> files)
        {
            _files = files;
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            // Accepting runs on a background task so the constructor returns at once, and each
            // client is served on its own task.
            Task.Run(() =>
            {
                try
                {
                    // Dispose stops the listener, which makes AcceptTcpClient throw and ends this
                    // loop; the two exceptions are swallowed so the task ends quietly.
                    while (true)
                    {
                        var client = _listener.AcceptTcpClient();
                        Task.Run(() => Serve(client));
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            });
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                // Set by PASV, so NLST and RETR need a PASV before them.
                TcpListener data = null;
                writer.WriteLine("220 ready");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var command = line.Split(' ')[0].ToUpperInvariant();
                    // The argument is everything after the first space; a bare command gives an
                    // empty argument.
                    var argument = line.Length > command.Length ? line.Substring(command.Length + 1) : string.Empty;
                    switch (command)
                    {
                        case "USER": writer.WriteLine("331 password"); break;
                        case "PASS": writer.WriteLine("230 logged in"); break;
                        case "PWD": writer.WriteLine("257 \"/\""); break;
                        case "CWD": writer.WriteLine("250 ok"); break;
                        case "TYPE": writer.WriteLine("200 ok"); break;
                        case "PASV":
                            data = new TcpListener(IPAddress.Loopback, 0);
                            data.Start();
                            var port = ((IPEndPoint)data.LocalEndpoint).Port;
                            // The passive reply splits the port into two bytes: port 50000 gives
                            // 195,80 (195 × 256 + 80).
                            writer.WriteLine($"227 passive (127,0,0,1,{port / 256},{port % 256})");
                            break;
                        case "NLST":
                        case "RETR":
                            // Only the last path segment names the file, so any directory prefix
                            // from the client is dropped.
                            var name = argument.Split('/').Last();
                            // NLST ignores its argument and lists every key, one per
                            // CRLF-terminated line.
                            if (command == "RETR" && !_files.ContainsKey(name))
                            {
                                writer.WriteLine("550 not found");
                                break;
                            }
                            writer.WriteLine("150 sending");
                            // Disposing the data connection tells the client the listing or file
                            // has ended; 226 is sent only after that.
                            using (var connection = data.AcceptTcpClient())
                            {
                                var bytes = Encoding.UTF8.GetBytes(command == "NLST" ? string.Concat(_files.Keys.Select(key => key + "\r\n")) : _files[name]);
                                connection.GetStream().Write(bytes, 0, bytes.Length);
                            }
                            // Each PASV opens a fresh listener, so this one is stopped after its
                            // single transfer.
                            data.Stop();
                            writer.WriteLine("226 done");
                            break;
                        case "QUIT": writer.WriteLine("221 bye"); return;
                        default: writer.WriteLine("502 not handled"); break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the control listener is stopped; sessions already accepted run until the client
        /// quits or disconnects.
        /// </summary>
        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
