using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ValletraCentralFx.Framework;
using ValletraCentralFx.Utils;
using Xunit;

namespace Venue.Tests
{
    public class UpdateManagerTests
    {
        [Fact]
        public void ANewerVersionIsOfferedOverTheVersionTheBuildStampsOnVenue()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            HttpListener responder = new HttpListener();
            responder.Prefixes.Add("http://127.0.0.1:" + port + "/");
            responder.Start();
            Thread server = new Thread(() =>
            {
                HttpListenerContext context = responder.GetContext();
                byte[] body = Encoding.ASCII.GetBytes("Version=99.0.0.0\r\nURL=http://127.0.0.1:" + port + "/setup.exe\r\n");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            server.Start();
            try
            {
                // App.RunCustomUpdate passes the product version of the running Venue.exe.
                string version = FileVersionInfo.GetVersionInfo(typeof(ThumbnailCleaner).Assembly.Location).ProductVersion;
                UpdateManager updateMgr = new UpdateManager("http://127.0.0.1:" + port + "/update", version, null);

                Assert.True(updateMgr.NeedUpdate());
                Assert.Equal("http://127.0.0.1:" + port + "/setup.exe", updateMgr.InstallerUrl);
            }
            finally
            {
                server.Join(10000);
                responder.Close();
            }
        }
    }
}
