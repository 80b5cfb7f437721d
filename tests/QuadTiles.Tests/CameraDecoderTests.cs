using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using dalnetix.Net.Util;
using hs_client_camera.Decoder;
using Xunit;

// one test at a time: Mono's test host has crashed under load when several tests loaded types at once
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuadTiles.Tests
{
    /// <summary>
    /// The camera tile's decoders (001) against a camera served by a local HTTP listener. The
    /// pictures are caught before WPF decodes them (WPF does not run here).
    /// </summary>
    public class CameraDecoderTests
    {
        private const string Realm = "camera";
        private const string Nonce = "5f1c9a";

        private sealed class CapturingMjpegDecoder : MjpegDecoder
        {
            public readonly List<byte[]> Frames = new List<byte[]>();
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();
            public int Wanted = 2;
            public const int ReadSize = BufferSize;

            public CapturingMjpegDecoder(Uri uri, ICredentials credentials) : base(1, uri, credentials) { }

            protected override void ProcessFrame(byte[] buffer)
            {
                lock (Frames)
                {
                    Frames.Add(buffer);
                    if (Frames.Count >= Wanted) Received.Set();
                }
            }
        }

        private sealed class CapturingJpegDecoder : JpegDecoder
        {
            public readonly List<byte[]> Frames = new List<byte[]>();
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();

            public CapturingJpegDecoder(Uri uri) : base(2, uri, null, dalnetix.Security.CertificatePolicy.Default, null, 50) { }

            protected override void ProcessFrame(byte[] buffer)
            {
                lock (Frames)
                {
                    Frames.Add(buffer);
                    if (Frames.Count >= 2) Received.Set();
                }
            }
        }

        /// <summary>
        /// A picture bigger than the decoder's read buffer, so that each part of the stream is one
        /// picture: JPEG start and end markers around a filler that holds neither.
        /// </summary>
        private static byte[] Picture(byte fill, int size = 300000)
        {
            var picture = Enumerable.Repeat(fill, size).ToArray();
            picture[0] = 0xFF; picture[1] = 0xD8;
            picture[size - 2] = 0xFF; picture[size - 1] = 0xD9;
            return picture;
        }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.ASCII.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// True when the request carries a correct digest answer (RFC 2617, qop auth) for user/secret.
        /// </summary>
        private static bool DigestValid(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Digest ")) return false;
            Func<string, string> field = name => Regex.Match(header, name + "=\"?([^\",]*)\"?").Groups[1].Value;
            string ha1 = Md5("user:" + Realm + ":secret");
            string ha2 = Md5("GET:" + field("uri"));
            string expected = Md5(ha1 + ":" + Nonce + ":" + field("nc") + ":" + field("cnonce") + ":auth:" + ha2);
            return field("username") == "user" && field("uri") == request.Url.PathAndQuery && field("response") == expected;
        }

        /// <summary>
        /// Starts a camera on a free local port that answers each request with the handler.
        /// </summary>
        private static HttpListener Camera(Action<HttpListenerContext> handle, out string prefix)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (listener.IsListening) handle(listener.GetContext());
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return listener;
        }

        [Fact]
        public void MjpegDecoderAnswersTheDigestChallengeAndSplitsTheStreamIntoPictures()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var pictures = new[] { Picture(0x11), Picture(0x22), Picture(0x33) };
            var challenged = 0;
            string prefix;
            using (var listener = Camera(context =>
            {
                if (!DigestValid(context.Request))
                {
                    challenged++;
                    context.Response.StatusCode = 401;
                    context.Response.AddHeader("WWW-Authenticate", "Digest realm=\"" + Realm + "\", nonce=\"" + Nonce + "\", algorithm=MD5, qop=\"auth\"");
                    context.Response.Close();
                    return;
                }
                context.Response.ContentType = "multipart/x-mixed-replace; boundary=frame";
                context.Response.SendChunked = true;
                var output = context.Response.OutputStream;
                foreach (var picture in pictures)
                {
                    var head = Encoding.ASCII.GetBytes("--frame\r\nContent-Type: image/jpeg\r\nContent-Length: " + picture.Length + "\r\n\r\n");
                    output.Write(head, 0, head.Length);
                    output.Write(picture, 0, picture.Length);
                    output.Write(new byte[] { 13, 10 }, 0, 2);
                }
                var tail = Encoding.ASCII.GetBytes("--frame\r\n");
                output.Write(tail, 0, tail.Length);
                Thread.Sleep(2000);
                context.Response.Close();
            }, out prefix))
            {

                var uri = new Uri(prefix + "video.mjpg?resolution=640x480");
                // Credentials as the tile makes them for auth-type NTLM: the platform does not answer
                // the digest challenge with them, the decoder's own digest negotiation does.
                var decoder = new CapturingMjpegDecoder(uri, NetUtils.CreateCredentials(uri, "user", "secret", false, "NTLM")) { Wanted = 3 };
                decoder.Start();
                bool received = decoder.Received.Wait(20000);
                decoder.Stop();
                decoder.Wait(5000);
                listener.Stop();

                Assert.True(received, "the decoder delivered " + decoder.Frames.Count + " pictures");
                Assert.True(challenged >= 1);
                for (int i = 0; i < pictures.Length; i++)
                {
                    Assert.Equal(pictures[i], decoder.Frames[i].Take(pictures[i].Length));
                }
            }
        }

        [Fact]
        public void MjpegDecoderFindsABoundaryThatEndsARead()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var head = Encoding.ASCII.GetBytes("--frame\r\nContent-Type: image/jpeg\r\n\r\n");
            // the boundary after the first picture ends the decoder's second read; the second picture is smaller
            var pictures = new[] { Picture(0x11, 2 * CapturingMjpegDecoder.ReadSize - head.Length - 2 - 7), Picture(0x22) };
            string prefix;
            using (var listener = Camera(context =>
            {
                context.Response.ContentType = "multipart/x-mixed-replace; boundary=frame";
                var output = context.Response.OutputStream;
                foreach (var picture in pictures)
                {
                    output.Write(head, 0, head.Length);
                    output.Write(picture, 0, picture.Length);
                    output.Write(new byte[] { 13, 10 }, 0, 2);
                }
                output.Write(head, 0, 9);
                context.Response.Close();
            }, out prefix))
            {
                var decoder = new CapturingMjpegDecoder(new Uri(prefix + "video.mjpg"), null);
                decoder.Start();
                bool received = decoder.Received.Wait(10000);
                decoder.Stop();
                listener.Stop();

                Assert.True(received, "the decoder delivered " + decoder.Frames.Count + " pictures");
                for (int i = 0; i < pictures.Length; i++)
                {
                    Assert.Equal(pictures[i].Concat(new byte[] { 13, 10 }), decoder.Frames[i]);
                }
            }
        }

        [Fact]
        public void JpegDecoderFetchesOnePicturePerRequest()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            int served = 0;
            string prefix;
            using (var listener = Camera(context =>
            {
                var picture = Picture((byte)(0x40 + served++), 2000);
                context.Response.ContentType = "image/jpeg";
                context.Response.OutputStream.Write(picture, 0, picture.Length);
                context.Response.Close();
            }, out prefix))
            {

                var decoder = new CapturingJpegDecoder(new Uri(prefix + "snapshot.jpg"));
                decoder.Start();
                bool received = decoder.Received.Wait(20000);
                decoder.Stop();
                listener.Stop();

                Assert.True(received);
                Assert.Equal(Picture(0x40, 2000), decoder.Frames[0]);
                Assert.Equal(Picture(0x41, 2000), decoder.Frames[1]);
            }
        }
    }
}
