/*
 * Checks that UpdateManager offers a newer release and reads the installer URL. A local HTTP
 * listener on a background thread answers one request with a Version/URL body, and the manager is
 * built with the product version stamped on the assembly holding ThumbnailCleaner.
 */
using System.Diagnostics;
using System.Net;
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
            int port;
            HttpListener responder = AuthenticationServiceTests.StartResponder(out port);
            Thread server = new Thread(() =>
            {
                // GetContext blocks until a request arrives, so this thread answers only the first
                // request.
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
                // The ten-second timeout keeps the test from hanging if no request ever comes.
                server.Join(10000);
                responder.Close();
            }
        }
    }
}
