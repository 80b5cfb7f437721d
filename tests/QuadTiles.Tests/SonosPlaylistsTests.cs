using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using beldalio;
using Xunit;

namespace QuadTiles.Tests
{
    /// <summary>
    /// The player model's (015) favourites from the audio controller, served over HTTPS by a local
    /// listener with the self-signed certificate Data/controller.pfx (CN=127.0.0.1).
    /// </summary>
    public class SonosPlaylistsTests
    {
        private const string Favourites = "{\"version\":2,\"mappings\":[{\"number\":1,\"unmute\":true,\"source\":{\"type\":\"radio\",\"name\":\"News\"}}]}";

        /// <summary>Answers each HTTPS request with the favourites, until the listener is stopped.</summary>
        private static void Serve(TcpListener listener, X509Certificate2 certificate)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch (Exception) { return; }
                using (client)
                {
                    try
                    {
                        var ssl = new SslStream(client.GetStream());
                        ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                        var reader = new StreamReader(ssl);
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        var answer = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " +
                            Favourites.Length + "\r\nConnection: close\r\n\r\n" + Favourites);
                        ssl.Write(answer, 0, answer.Length);
                        ssl.Flush();
                    }
                    catch (Exception) { }
                }
            }
        }

        [Fact]
        public void FavouritesAreReadFromTheControllerWhileOtherRequestsStillCheckCertificates()
        {
            var certificate = new X509Certificate2(Path.Combine(Path.GetDirectoryName(typeof(SonosPlaylistsTests).Assembly.Location), "Data", "controller.pfx"), "test");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = Task.Run(() => Serve(listener, certificate));
            try
            {
                string address = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
                Type type = typeof(Sonos_Favorits).Assembly.GetType("beldalio.SonosPlaylists");
                object playlists = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { address }, null);

                var favourites = (Sonos_Favorits)type.GetMethod("GetPresetFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(playlists, new object[] { 1 });

                Assert.Equal(2, favourites.version);
                Assert.Equal("News", Assert.Single(favourites.mappings).source.name);

                // Any other HTTPS request of the program still refuses the unknown certificate.
                var request = (HttpWebRequest)WebRequest.Create("https://" + address + "/other");
                request.Timeout = 10000;
                var refused = Assert.Throws<WebException>(() => request.GetResponse().Dispose());
                Assert.Equal(WebExceptionStatus.TrustFailure, refused.Status);
            }
            finally
            {
                listener.Stop();
                server.Wait(10000);
            }
        }
    }
}
