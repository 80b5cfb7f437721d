/*
 * The controller's side of the HomeKit accessory protocol, as a phone speaks it to an accessory: pair setup
 * (SRP-6a with the setup code, then an exchange of Ed25519 long-term keys), pair verify (X25519, then the
 * session keys), and HTTP requests over the encrypted session. The crypto is BouncyCastle's, independent of
 * the bridge's own.
 */
using System.Net.Sockets;
using System.Text;
using Org.BouncyCastle.Crypto.Agreement.Srp;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;

namespace HomeKitController
{
    /// <summary>One HTTP (or EVENT) message from the accessory.</summary>
    public class HapResponse
    {
        public string StatusLine { get; set; }
        public int Status { get; set; }
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body { get; set; } = new byte[0];
        public string Text => Encoding.UTF8.GetString(Body);
        public Dictionary<byte, byte[]> Tlv => HapController.DecodeTlv(Body);
    }

    public class HapController : IDisposable
    {
        public const byte State = 6, Method = 0, Identifier = 1, Salt = 2, PublicKey = 3, Proof = 4, EncryptedData = 5, Error = 7, Signature = 10;

        private readonly string mHost;
        private readonly int mPort;
        private TcpClient mClient;
        private NetworkStream mStream;
        private byte[] mReadKey, mWriteKey;
        private ulong mReadCounter, mWriteCounter;
        private readonly Queue<byte> mPlain = new Queue<byte>();

        public HapController(string host, int port)
        {
            mHost = host;
            mPort = port;
            PairingId = Guid.NewGuid().ToString().ToUpperInvariant();
            LongTermKey = new Ed25519PrivateKeyParameters(new SecureRandom()).GetEncoded();
        }

        /// <summary>The controller's pairing identifier and Ed25519 long-term secret key.</summary>
        public string PairingId { get; set; }
        public byte[] LongTermKey { get; set; }

        /// <summary>The accessory's pairing identifier and long-term public key, known after pair setup.</summary>
        public string AccessoryPairingId { get; set; }
        public byte[] AccessoryLongTermPublicKey { get; set; }

        #region Pair setup

        /// <summary>Pair setup M1: opens a connection and asks for the salt and the accessory's SRP public key (M2).</summary>
        public HapResponse SetupStart()
        {
            Connect();
            return Post("/pair-setup", Tlv(State, 1, Method, 0));
        }

        /// <summary>
        /// Pair setup M1 to M6 with the setup code that the accessory shows after M1. Returns the accessory's
        /// last answer: M6 when paired (the accessory's keys are then kept), otherwise the error (M2/M4/M6 with Error).
        /// </summary>
        public HapResponse Pair(Func<string> setupCode)
        {
            try
            {
                var m2 = SetupStart().Tlv;
                if (m2.ContainsKey(Error)) return Last;

                var group = Srp6StandardGroups.rfc5054_3072;
                var srp = new Srp6Client();
                srp.Init(group, new Sha512Digest(), new SecureRandom());
                var salt = m2[Salt];
                var a = srp.GenerateClientCredentials(salt, Encoding.UTF8.GetBytes("Pair-Setup"), Encoding.UTF8.GetBytes(setupCode()));
                var b = new BigInteger(1, m2[PublicKey]);
                var s = srp.CalculateSecret(b);
                int length = (group.N.BitLength + 7) / 8;
                var key = Sha512(BigIntegers.AsUnsignedByteArray(length, s));
                var hashN = Sha512(group.N.ToByteArrayUnsigned());
                var hashG = Sha512(group.G.ToByteArrayUnsigned());
                for (int i = 0; i < hashN.Length; i++) hashN[i] ^= hashG[i];
                var padA = BigIntegers.AsUnsignedByteArray(length, a);
                var proof = Sha512(hashN, Sha512(Encoding.UTF8.GetBytes("Pair-Setup")), salt, padA, BigIntegers.AsUnsignedByteArray(length, b), key);

                var m4 = Post("/pair-setup", Tlv(State, 3, PublicKey, padA, Proof, proof)).Tlv;
                if (m4.ContainsKey(Error)) return Last;
                if (!Arrays.FixedTimeEquals(Sha512(padA, proof, key), m4[Proof]))
                    throw new InvalidDataException("The accessory's SRP proof does not match.");

                var encryptionKey = Hkdf(key, "Pair-Setup-Encrypt-Salt", "Pair-Setup-Encrypt-Info");
                var id = Encoding.ASCII.GetBytes(PairingId);
                var ltpk = new Ed25519PrivateKeyParameters(LongTermKey, 0).GeneratePublicKey().GetEncoded();
                var deviceX = Hkdf(key, "Pair-Setup-Controller-Sign-Salt", "Pair-Setup-Controller-Sign-Info");
                var subTlv = Tlv(Identifier, id, PublicKey, ltpk, Signature, Sign(Concat(deviceX, id, ltpk)));
                var m6 = Post("/pair-setup", Tlv(State, 5, EncryptedData, Seal(encryptionKey, "PS-Msg05", subTlv))).Tlv;
                if (m6.ContainsKey(Error)) return Last;

                var accessory = DecodeTlv(Open(encryptionKey, "PS-Msg06", m6[EncryptedData]));
                var accessoryX = Hkdf(key, "Pair-Setup-Accessory-Sign-Salt", "Pair-Setup-Accessory-Sign-Info");
                if (!Verify(accessory[PublicKey], Concat(accessoryX, accessory[Identifier], accessory[PublicKey]), accessory[Signature]))
                    throw new InvalidDataException("The accessory's signature does not match.");
                AccessoryPairingId = Encoding.ASCII.GetString(accessory[Identifier]);
                AccessoryLongTermPublicKey = accessory[PublicKey];
                return Last;
            }
            finally
            {
                Close();
            }
        }

        #endregion

        #region Pair verify and session

        /// <summary>
        /// Pair verify M1 to M4 on a new connection. Returns the accessory's last answer (M4, or the error);
        /// after M4 without error, Request speaks over the encrypted session.
        /// </summary>
        public HapResponse PairVerify()
        {
            Connect();
            var curveKey = new X25519PrivateKeyParameters(new SecureRandom());
            var curvePublic = curveKey.GeneratePublicKey().GetEncoded();
            var m2 = Post("/pair-verify", Tlv(State, 1, PublicKey, curvePublic)).Tlv;
            if (m2.ContainsKey(Error)) return Last;

            var accessoryCurve = m2[PublicKey];
            var shared = new byte[32];
            curveKey.GenerateSecret(new X25519PublicKeyParameters(accessoryCurve, 0), shared, 0);
            var sessionKey = Hkdf(shared, "Pair-Verify-Encrypt-Salt", "Pair-Verify-Encrypt-Info");
            var accessory = DecodeTlv(Open(sessionKey, "PV-Msg02", m2[EncryptedData]));
            if (AccessoryLongTermPublicKey != null &&
                !Verify(AccessoryLongTermPublicKey, Concat(accessoryCurve, accessory[Identifier], curvePublic), accessory[Signature]))
                throw new InvalidDataException("The accessory's signature does not match.");

            var id = Encoding.ASCII.GetBytes(PairingId);
            var subTlv = Tlv(Identifier, id, Signature, Sign(Concat(curvePublic, id, accessoryCurve)));
            var m4 = Post("/pair-verify", Tlv(State, 3, EncryptedData, Seal(sessionKey, "PV-Msg03", subTlv))).Tlv;
            if (m4.ContainsKey(Error)) return Last;

            mReadKey = Hkdf(shared, "Control-Salt", "Control-Read-Encryption-Key");
            mWriteKey = Hkdf(shared, "Control-Salt", "Control-Write-Encryption-Key");
            mReadCounter = mWriteCounter = 0;
            return Last;
        }

        /// <summary>An HTTP request over the encrypted session, and the accessory's answer.</summary>
        public HapResponse Request(string method, string path, string body = null, string contentType = "application/hap+json") =>
            Request(method, path, body == null ? null : Encoding.UTF8.GetBytes(body), contentType);

        public HapResponse Request(string method, string path, byte[] body, string contentType)
        {
            var header = $"{method} {path} HTTP/1.1\r\nHost: {mHost}:{mPort}\r\n" +
                         (body == null ? "" : $"Content-Type: {contentType}\r\nContent-Length: {body.Length}\r\n") + "\r\n";
            var plain = Concat(Encoding.ASCII.GetBytes(header), body ?? new byte[0]);
            var length = new[] { (byte)plain.Length, (byte)(plain.Length >> 8) };
            var sealedFrame = Seal(mWriteKey, Nonce(mWriteCounter++), plain, length);
            mStream.Write(Concat(length, sealedFrame), 0, length.Length + sealedFrame.Length);
            return ReadMessage();
        }

        /// <summary>The next message of the session: the answer to a request, or an event (EVENT/1.0).</summary>
        public HapResponse ReadMessage(int timeoutMs = 10000)
        {
            mClient.ReceiveTimeout = timeoutMs;
            return Last = ReadHttp(ReadSessionByte);
        }

        private int ReadSessionByte()
        {
            if (mPlain.Count == 0)
            {
                var length = ReadExactly(2);
                var frame = ReadExactly(length[0] | length[1] << 8);
                var tag = ReadExactly(16);
                foreach (var b in Open(mReadKey, Nonce(mReadCounter++), Concat(frame, tag), length)) mPlain.Enqueue(b);
            }
            return mPlain.Dequeue();
        }

        #endregion

        #region Connection and HTTP

        public HapResponse Last { get; private set; }

        private void Connect()
        {
            Close();
            mClient = new TcpClient(mHost, mPort) { ReceiveTimeout = 10000 };
            mStream = mClient.GetStream();
            mReadKey = mWriteKey = null;
            mPlain.Clear();
        }

        public void Close()
        {
            mStream?.Dispose();
            mClient?.Close();
            mClient = null;
            mStream = null;
        }

        public void Dispose() => Close();

        private HapResponse Post(string path, byte[] tlv)
        {
            var header = $"POST {path} HTTP/1.1\r\nHost: {mHost}:{mPort}\r\nContent-Type: application/pairing+tlv8\r\nContent-Length: {tlv.Length}\r\n\r\n";
            var request = Concat(Encoding.ASCII.GetBytes(header), tlv);
            mStream.Write(request, 0, request.Length);
            return Last = ReadHttp(mStream.ReadByte);
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = mStream.Read(buffer, read, count - read);
                if (n <= 0) throw new EndOfStreamException("The accessory closed the connection.");
                read += n;
            }
            return buffer;
        }

        private static HapResponse ReadHttp(Func<int> readByte)
        {
            string ReadLine()
            {
                var line = new StringBuilder();
                for (int c = readByte(); c != '\n'; c = readByte())
                {
                    if (c < 0) throw new EndOfStreamException("The accessory closed the connection.");
                    if (c != '\r') line.Append((char)c);
                }
                return line.ToString();
            }

            var response = new HapResponse { StatusLine = ReadLine() };
            response.Status = int.Parse(response.StatusLine.Split(' ')[1]);
            for (var line = ReadLine(); line.Length > 0; line = ReadLine())
            {
                var colon = line.IndexOf(':');
                response.Headers[line.Substring(0, colon)] = line.Substring(colon + 1).Trim();
            }
            var body = new List<byte>();
            if (response.Headers.TryGetValue("Transfer-Encoding", out var encoding) && encoding == "chunked")
            {
                for (int size = Convert.ToInt32(ReadLine(), 16); size > 0; size = Convert.ToInt32(ReadLine(), 16))
                {
                    for (int i = 0; i < size; i++) body.Add((byte)readByte());
                    ReadLine();
                }
                ReadLine();
            }
            else if (response.Headers.TryGetValue("Content-Length", out var contentLength))
            {
                for (int i = int.Parse(contentLength); i > 0; i--) body.Add((byte)readByte());
            }
            response.Body = body.ToArray();
            return response;
        }

        #endregion

        #region TLV8 and crypto

        /// <summary>TLV8: type, length, value; values over 255 bytes go in several items of the same type.</summary>
        public static byte[] Tlv(params object[] items)
        {
            var result = new List<byte>();
            for (int i = 0; i < items.Length; i += 2)
            {
                var type = Convert.ToByte(items[i]);
                var value = items[i + 1] as byte[] ?? new[] { Convert.ToByte(items[i + 1]) };
                int offset = 0;
                do
                {
                    int length = Math.Min(255, value.Length - offset);
                    result.Add(type);
                    result.Add((byte)length);
                    result.AddRange(value.Skip(offset).Take(length));
                    offset += length;
                } while (offset < value.Length);
            }
            return result.ToArray();
        }

        public static Dictionary<byte, byte[]> DecodeTlv(byte[] data)
        {
            var items = new Dictionary<byte, byte[]>();
            for (int i = 0; i + 2 <= data.Length && i + 2 + data[i + 1] <= data.Length; i += 2 + data[i + 1])
            {
                var value = data.Skip(i + 2).Take(data[i + 1]).ToArray();
                items[data[i]] = items.TryGetValue(data[i], out var earlier) ? Concat(earlier, value) : value;
            }
            return items;
        }

        private static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        private static byte[] Sha512(params byte[][] parts)
        {
            var digest = new Sha512Digest();
            foreach (var part in parts) digest.BlockUpdate(part, 0, part.Length);
            var hash = new byte[digest.GetDigestSize()];
            digest.DoFinal(hash, 0);
            return hash;
        }

        private static byte[] Hkdf(byte[] key, string salt, string info)
        {
            var generator = new HkdfBytesGenerator(new Sha512Digest());
            generator.Init(new HkdfParameters(key, Encoding.ASCII.GetBytes(salt), Encoding.ASCII.GetBytes(info)));
            var output = new byte[32];
            generator.GenerateBytes(output, 0, 32);
            return output;
        }

        private static byte[] Nonce(string label) => Concat(new byte[4], Encoding.ASCII.GetBytes(label));

        private static byte[] Nonce(ulong counter) => Concat(new byte[4], BitConverter.GetBytes(counter));

        private static byte[] Seal(byte[] key, string label, byte[] plain) => Seal(key, Nonce(label), plain, null);

        private static byte[] Open(byte[] key, string label, byte[] sealedData) => Open(key, Nonce(label), sealedData, null);

        /// <summary>ChaCha20-Poly1305: the ciphertext followed by the 16-byte tag.</summary>
        public static byte[] Seal(byte[] key, byte[] nonce, byte[] plain, byte[] associatedData) => Aead(true, key, nonce, plain, associatedData);

        public static byte[] Open(byte[] key, byte[] nonce, byte[] sealedData, byte[] associatedData) => Aead(false, key, nonce, sealedData, associatedData);

        private static byte[] Aead(bool encrypt, byte[] key, byte[] nonce, byte[] input, byte[] associatedData)
        {
            var cipher = new ChaCha20Poly1305();
            cipher.Init(encrypt, new AeadParameters(new KeyParameter(key), 128, nonce, associatedData));
            var output = new byte[cipher.GetOutputSize(input.Length)];
            int length = cipher.ProcessBytes(input, 0, input.Length, output, 0);
            cipher.DoFinal(output, length);
            return output;
        }

        private byte[] Sign(byte[] data)
        {
            var signer = new Ed25519Signer();
            signer.Init(true, new Ed25519PrivateKeyParameters(LongTermKey, 0));
            signer.BlockUpdate(data, 0, data.Length);
            return signer.GenerateSignature();
        }

        private static bool Verify(byte[] publicKey, byte[] data, byte[] signature)
        {
            var verifier = new Ed25519Signer();
            verifier.Init(false, new Ed25519PublicKeyParameters(publicKey, 0));
            verifier.BlockUpdate(data, 0, data.Length);
            return verifier.VerifySignature(signature);
        }

        #endregion
    }
}
