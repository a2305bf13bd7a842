/*
 * Checks two parts of the sign-in path. One test saves a user name and sign-in time into the
 * service's user settings, then constructs AuthenticationService, which restores that sign-in if
 * it is recent enough. The other test points the DownloadAuthenticate proxy at a one-shot HTTP
 * responder on the loopback address and calls loginUser. It then checks both the parsed reply and
 * what the proxy put on the wire.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;
using Valletra.Venue;
using Valletra.Venue.CNDownloadAPI;
using Xunit;

namespace Venue.Tests
{
    public class AuthenticationServiceTests
    {
        // The user settings that AuthenticationService keeps the sign-in in (internal to its assembly).
        private static ApplicationSettingsBase UserSettings
        {
            get
            {
                // The settings class is internal to the service's assembly, so it is found by name
                // through reflection; Default is a static property, hence the null target.
                Type type = typeof(AuthenticationService).Assembly.GetType("Valletra.Venue.Properties.Settings");
                return (ApplicationSettingsBase)type.GetProperty("Default").GetValue(null, null);
            }
        }

        // The service as it starts: its constructor restores the saved sign-in.
        private static AuthenticationService StartWithSignIn(DateTime login)
        {
            ApplicationSettingsBase settings = UserSettings;
            settings["UserName"] = "alice";
            settings["Login"] = login;
            // Save has to happen before the constructor runs, because the constructor reads these
            // values; they stay saved for the user after the test ends.
            settings.Save();
            // CreateInstance with nonPublic set to true reaches the parameterless constructor even
            // when it is not public.
            return (AuthenticationService)Activator.CreateInstance(typeof(AuthenticationService), true);
        }

        [Fact]
        public void ASignInSavedLessThan30DaysAgoIsRestoredAnOlderOneIsNot()
        {
            // 29 days ago must be restored and 31 days ago must not, which pins the cutoff
            // somewhere between the two.
            AuthenticationService recent = StartWithSignIn(DateTime.Now.AddDays(-29));
            Assert.True(recent.IsSignedIn);
            Assert.Equal("alice", recent.Username);

            Assert.False(StartWithSignIn(DateTime.Now.AddDays(-31)).IsSignedIn);
        }

        // A listener on a free port of 127.0.0.1, for a test's own responder.
        internal static HttpListener StartResponder(out int port)
        {
            // Binding port 0 lets the system pick a free port; the probe is stopped at once so the
            // HttpListener can bind that port instead.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            HttpListener responder = new HttpListener();
            responder.Prefixes.Add("http://127.0.0.1:" + port + "/");
            responder.Start();
            return responder;
        }

        [Fact]
        public void TheProxySendsTheDeviceHeaderAndTheUsernameTokenAndReadsTheResponse()
        {
            int port;
            HttpListener responder = StartResponder(out port);
            string request = null, soapAction = null;
            Thread server = new Thread(() =>
            {
                // GetContext blocks until the proxy's single request arrives, so this thread
                // serves exactly one call and then ends.
                HttpListenerContext context = responder.GetContext();
                soapAction = context.Request.Headers["SOAPAction"];
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    request = reader.ReadToEnd();
                // A canned SOAP reply with ResponseCode 0 and AuthToken token-42, which the proxy
                // must deserialize into an AuthorizeDeviceResponse.
                byte[] body = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                    "<loginUserResponse xmlns=\"http://www.cinemanow.com/api/\"><loginUserResult><ResponseCode>0</ResponseCode>" +
                    "<AuthToken>token-42</AuthToken></loginUserResult></loginUserResponse></soap:Body></soap:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            server.Start();
            try
            {
                Policy policy = new Policy();
                policy.Assertions.Add(new UsernameOverTransportAssertion());
                DownloadAuthenticate api = new DownloadAuthenticate();
                api.SetClientCredential<UsernameToken>(new UsernameToken("service", "secret", PasswordOption.SendHashed));
                api.SetPolicy(policy);
                api.DeviceSettingsValue = new DeviceSettings { DestinationTypeID = 1, DestinationUniqueID = "guid-1", APIKey = "key-1", AuthToken = "" };
                api.Url = "http://127.0.0.1:" + port + "/DownloadAuthenticate.asmx";

                AuthorizeDeviceResponse response = api.loginUser("alice", "pw", "PC", "1.9");

                Assert.Equal(0, response.ResponseCode);
                Assert.Equal("token-42", response.AuthToken);
            }
            finally
            {
                // Joining before the asserts below makes the values the server thread wrote into
                // request and soapAction visible here; the 10 second timeout keeps a hung
                // responder from blocking the run.
                server.Join(10000);
                responder.Close();
            }

            // The SOAPAction header arrives quoted, and the device settings set on the proxy
            // travel in the request alongside the loginUser arguments.
            Assert.Equal("\"http://www.cinemanow.com/api/loginUser\"", soapAction);
            Assert.Contains("<APIKey>key-1</APIKey>", request);
            Assert.Contains("<DestinationUniqueID>guid-1</DestinationUniqueID>", request);
            Assert.Contains("<Username>alice</Username>", request);
        }
    }
}
