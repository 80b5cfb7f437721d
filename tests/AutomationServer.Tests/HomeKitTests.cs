using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSServer;
using HomeKitController;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Xunit;
using ZalraNor;

namespace AutomationServer.Tests
{
    /// <summary>A node with the values that the HomeKit light bulb in the tests points at.</summary>
    [Serializable]
    public class Lamp : NodeBase
    {
        public Lamp() { }
        public Lamp(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        [NodeValue] public bool On { get; set; }
        [NodeValue] public int Brightness { get; set; } = 40;
    }

    /// <summary>A node with the lock state that the HomeKit lock mechanism in the tests points at.</summary>
    [Serializable]
    public class DoorLock : NodeBase
    {
        public DoorLock() { }
        public DoorLock(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        [NodeValue] public int State { get; set; } = 1;
    }

    /// <summary>
    /// The HomeKit bridge (053) in the server stand-in: a light bulb accessory pointing at a Lamp node, and the
    /// controller stand-in on 127.0.0.1 playing the phone.
    /// </summary>
    [Collection("BOSUrls")] // one server in the process at a time (Instance.BOSServerInstance)
    public class HomeKitTests : IDisposable
    {
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "homekit-" + Guid.NewGuid().ToString("N"));
        private readonly int mPort = FreePort();
        private BOSServerMain mServer;

        public HomeKitTests()
        {
            Directory.CreateDirectory(mFolder);
            File.WriteAllText(Path.Combine(mFolder, "BOSServer.json"), @"{ ""StateFile"": ""tree.json"", ""Tree"": {
                ""Name"": ""Project"", ""Type"": ""DorroFen.EmptyNode, DorroFen"", ""Nodes"": [
                { ""Name"": ""Lamp"", ""Type"": ""AutomationServer.Tests.Lamp, AutomationServer.Tests"" },
                { ""Name"": ""Lock"", ""Type"": ""AutomationServer.Tests.DoorLock, AutomationServer.Tests"" },
                { ""Name"": ""HomeKit"", ""Type"": ""ZalraNor.HomeKit, ZalraNor"", ""Nodes"": [
                  { ""Name"": ""Endpoints"", ""Type"": ""ZalraNor.Endpoints, ZalraNor"", ""Settings"": { ""Enabled"": true, ""Port"": " + mPort + @" }, ""Nodes"": [
                    { ""Name"": ""Ceiling Light"", ""Type"": ""ZalraNor.Devices.LightBulb, ZalraNor"", ""Settings"": {
                      ""OnReference"": { ""ValueReference"": { ""ObjectName"": ""Lamp"", ""PropertyName"": ""On"" } },
                      ""BrightnessReference"": { ""ValueReference"": { ""ObjectName"": ""Lamp"", ""PropertyName"": ""Brightness"" } } } },
                    { ""Name"": ""Front Door"", ""Type"": ""ZalraNor.Devices.LockMechanism, ZalraNor"", ""Settings"": {
                      ""LockCurrentStateReference"": { ""ValueReference"": { ""ObjectName"": ""Lock"", ""PropertyName"": ""State"" } },
                      ""LockTargetStateReference"": { ""ValueReference"": { ""ObjectName"": ""Lock"", ""PropertyName"": ""State"" } } } } ] } ] } ] } }");
            StartServer();
        }

        public void Dispose() => mServer?.Stop();

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private void StartServer()
        {
            mServer = new BOSServerMain(Path.Combine(mFolder, "BOSServer.json"));
            mServer.Start();
        }

        private Endpoints Endpoints => (Endpoints)mServer.MainNode.GetObject("HomeKit\\Endpoints");
        private NodeHost LampHost => mServer.MainNode.GetNode("Lamp");

        private HapController PairedController()
        {
            var controller = new HapController("127.0.0.1", mPort);
            Assert.Equal(6, controller.Pair(() => Endpoints.Password).Tlv[HapController.State][0]);
            Assert.Equal(200, controller.PairVerify().Status);
            return controller;
        }

        [Fact]
        public void PairSetupStartAnswersSaltAndSrpKeyAndShowsTheSetupCode()
        {
            using var controller = new HapController("127.0.0.1", mPort);
            var m2 = controller.SetupStart();

            Assert.Equal(200, m2.Status);
            Assert.Equal(new byte[] { 2 }, m2.Tlv[HapController.State]);
            Assert.Equal(16, m2.Tlv[HapController.Salt].Length);
            Assert.Equal(384, m2.Tlv[HapController.PublicKey].Length);
            Assert.Matches(@"^\d{3}-\d{2}-\d{3}$", Endpoints.Password);
        }

        [Fact]
        public void PairedControllerReadsTheAccessoryListAlsoAfterARestart()
        {
            using var controller = PairedController();
            var accessories = JObject.Parse(controller.Request("GET", "/accessories").Text)["accessories"];
            Assert.Equal(new[] { "3E", "A2" }, accessories[0]["services"].Select(s => (string)s["type"]));
            var bulb = accessories.Single(a => (int)a["aid"] == 2)["services"].Single(s => (string)s["type"] == "43");
            Assert.False((bool)bulb["characteristics"].Single(c => (string)c["type"] == "25")["value"]);
            Assert.Equal(40, (int)bulb["characteristics"].Single(c => (string)c["type"] == "8")["value"]);
            var lockState = accessories.SelectMany(a => a["services"]).Single(s => (string)s["type"] == "45")["characteristics"].Single(c => (string)c["type"] == "1D");
            Assert.Equal(("uint8", 1), ((string)lockState["format"], (int)lockState["value"]));

            controller.Close();
            mServer.Stop();
            StartServer();                                                            // from the saved tree
            Assert.False(controller.PairVerify().Tlv.ContainsKey(HapController.Error));
            Assert.Equal(200, controller.Request("GET", "/accessories").Status);
        }

        [Fact]
        public void PairingRefusesAWrongCodeAnUnknownControllerAndASecondSetup()
        {
            using var controller = new HapController("127.0.0.1", mPort);
            var m4 = controller.Pair(() => "000-00-001");
            Assert.Equal(new byte[] { 4 }, m4.Tlv[HapController.State]);
            Assert.Equal(new byte[] { 2 }, m4.Tlv[HapController.Error]);          // authentication
            Assert.Equal(1, Endpoints.FailedAuthAttempts);
            Assert.False(Endpoints.Paired);

            using var paired = PairedController();
            Assert.Equal(2, controller.PairVerify().Tlv[HapController.Error][0]);  // a controller that did not pair
            Thread.Sleep(1500);                                                       // the setup connection is seen closed
            var again = controller.SetupStart();
            Assert.Equal(403, again.Status);
            Assert.Equal(new byte[] { 6 }, again.Tlv[HapController.Error]);        // unavailable: already paired
        }

        [Fact]
        public void APairSetupRequestWithoutStateDoesNotLeaveLaterSetupsBusy()
        {
            using (var client = new TcpClient("127.0.0.1", mPort) { ReceiveTimeout = 10000 })
            {
                var request = Encoding.ASCII.GetBytes("POST /pair-setup HTTP/1.1\r\nContent-Type: application/pairing+tlv8\r\nContent-Length: 3\r\n\r\n")
                    .Concat(HapController.Tlv(HapController.Method, 0)).ToArray();              // no State item
                client.GetStream().Write(request, 0, request.Length);
                Assert.Equal(0, client.GetStream().Read(new byte[16], 0, 16));              // the accessory closes the connection
            }

            using var controller = new HapController("127.0.0.1", mPort);
            Assert.Equal(200, controller.SetupStart().Status);                              // not 403, Error 07 (busy)
        }

        [Fact]
        public void WritesReachTheReferencedValueAndChangesComeBackAsEvents()
        {
            using var controller = PairedController();

            Assert.Equal(204, controller.Request("PUT", "/characteristics", "{\"characteristics\":[{\"aid\":2,\"iid\":9,\"value\":1}]}").Status);
            Assert.True((bool)LampHost.GetValue("On"));

            LampHost.SetValue("Brightness", 150);
            var read = controller.Request("GET", "/characteristics?id=2.10,2.99");
            Assert.Equal(207, read.Status);
            var items = JObject.Parse(read.Text)["characteristics"];
            Assert.Equal(100, (int)items[0]["value"]);                                // clamped to the maximum
            Assert.Equal(-70409, (int)items[1]["status"]);                            // no such characteristic

            Assert.Equal(204, controller.Request("PUT", "/characteristics", "{\"characteristics\":[{\"aid\":2,\"iid\":10,\"ev\":true}]}").Status);
            LampHost.SetValue("Brightness", 70);
            LampHost.ForcePropertyChange("Brightness");
            var message = controller.ReadMessage();
            Assert.StartsWith("EVENT/1.0", message.StatusLine);
            Assert.Equal(70, (int)JObject.Parse(message.Text)["characteristics"][0]["value"]);
        }

        [Fact]
        public void AFrameArrivingInTwoPiecesIsReadWhole()
        {
            using var paired = PairedController();
            var relay = new TcpListener(IPAddress.Loopback, 0);                      // hands each write of the phone on in two writes
            relay.Start();
            Task.Run(() =>
            {
                using var phone = relay.AcceptTcpClient();
                using var accessory = new TcpClient("127.0.0.1", mPort);
                Task.Run(() => { try { accessory.GetStream().CopyTo(phone.GetStream()); } catch (Exception) { } });
                var buffer = new byte[4096];
                try
                {
                    for (int n; (n = phone.GetStream().Read(buffer, 0, buffer.Length)) > 0;)
                    {
                        accessory.GetStream().Write(buffer, 0, n / 2);
                        Thread.Sleep(300);
                        accessory.GetStream().Write(buffer, n / 2, n - n / 2);
                    }
                }
                catch (Exception) { }
            });
            using var controller = new HapController("127.0.0.1", ((IPEndPoint)relay.LocalEndpoint).Port)
            {
                PairingId = paired.PairingId, LongTermKey = paired.LongTermKey,
                AccessoryPairingId = paired.AccessoryPairingId, AccessoryLongTermPublicKey = paired.AccessoryLongTermPublicKey
            };
            try
            {
                Assert.Equal(200, controller.PairVerify().Status);
                Assert.Equal(200, controller.Request("GET", "/accessories").Status);
            }
            finally
            {
                relay.Stop();
            }
        }

        [Fact]
        public void ListPairingsPutsASeparatorBetweenTwoPairings()
        {
            const byte Permissions = 0x0B, Separator = 0xFF;
            using var controller = PairedController();
            var add = HapController.Tlv(HapController.State, 1, HapController.Method, 3, HapController.Identifier, Encoding.ASCII.GetBytes("second-controller"),
                HapController.PublicKey, new byte[32], Permissions, 0);
            Assert.Equal(200, controller.Request("POST", "/pairings", add, "application/pairing+tlv8").Status);

            var list = controller.Request("POST", "/pairings", HapController.Tlv(HapController.State, 1, HapController.Method, 5), "application/pairing+tlv8").Body;
            var types = new List<byte>();
            for (var i = 0; i + 1 < list.Length; i += 2 + list[i + 1]) types.Add(list[i]);
            Assert.Equal(new[] { HapController.State, HapController.Identifier, HapController.PublicKey, Permissions,
                Separator, HapController.Identifier, HapController.PublicKey, Permissions }, types);
        }

        [Fact]
        public void CryptoStandInsRoundTripWithBouncyCastle()
        {
            var random = new SecureRandom();
            byte[] key = new byte[32], nonce = new byte[12], plain = Encoding.ASCII.GetBytes("GET /accessories"), aad = { 16, 0 };
            random.NextBytes(key);
            random.NextBytes(nonce);
            var cipher = new NaCl.Core.ChaCha20Poly1305(key);
            byte[] encrypted = new byte[plain.Length], tag = new byte[16], decrypted = new byte[plain.Length];
            cipher.Encrypt(nonce, plain, encrypted, tag, aad);
            Assert.Equal(plain, HapController.Open(key, nonce, encrypted.Concat(tag).ToArray(), aad));
            cipher.Decrypt(nonce, encrypted, tag, decrypted, aad);
            Assert.Equal(plain, decrypted);
            tag[0] ^= 1;
            Assert.Throws<CryptographicException>(() => cipher.Decrypt(nonce, encrypted, tag, decrypted, aad));

            var hkdf = new AronParker.Hkdf.Hkdf(HashAlgorithmName.SHA512);
            var expected = new byte[32];
            var generator = new HkdfBytesGenerator(new Sha512Digest());
            generator.Init(new HkdfParameters(key, Encoding.ASCII.GetBytes("Control-Salt"), Encoding.ASCII.GetBytes("Control-Read-Encryption-Key")));
            generator.GenerateBytes(expected, 0, 32);
            Assert.Equal(expected, hkdf.Expand(hkdf.Extract(key, Encoding.ASCII.GetBytes("Control-Salt")), 32, Encoding.ASCII.GetBytes("Control-Read-Encryption-Key")));

            var curve = new Rebex.Security.Cryptography.Curve25519();
            var other = new X25519PrivateKeyParameters(random);
            var shared = new byte[32];
            other.GenerateSecret(new X25519PublicKeyParameters(curve.GetPublicKey(), 0), shared, 0);
            Assert.Equal(shared, curve.GetSharedSecret(other.GeneratePublicKey().GetEncoded()));

            var ed25519 = NSec.Cryptography.SignatureAlgorithm.Ed25519;
            using var signingKey = NSec.Cryptography.Key.Create(ed25519, new NSec.Cryptography.KeyCreationParameters { ExportPolicy = NSec.Cryptography.KeyExportPolicies.AllowPlaintextExport });
            using var imported = NSec.Cryptography.Key.Import(ed25519, signingKey.Export(NSec.Cryptography.KeyBlobFormat.NSecPrivateKey), NSec.Cryptography.KeyBlobFormat.NSecPrivateKey);
            var publicKey = NSec.Cryptography.PublicKey.Import(ed25519, signingKey.Export(NSec.Cryptography.KeyBlobFormat.RawPublicKey), NSec.Cryptography.KeyBlobFormat.RawPublicKey);
            Assert.True(ed25519.Verify(publicKey, plain, ed25519.Sign(imported, plain)));
            Assert.False(ed25519.Verify(publicKey, key, ed25519.Sign(imported, plain)));
        }
    }
}
