using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Draderel.Utils;
using Xunit;

namespace Backend.Tests.Utils
{
    public class FtpTests
    {
        [Fact]
        public void A_failed_ftp_upload_of_a_file_is_not_taken_for_done()
        {
            // Port 0 lets the system pick a free port. Stopping the listener leaves that port
            // closed, so the upload's connection is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var file = Path.GetTempFileName();
            try
            {
                Assert.ThrowsAny<Exception>(() => Ftp.Upload("127.0.0.1", "backup", "secret", closedPort, true, file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
