/*
 * Runs the accessory side of SRP pair setup in three exchanges that share this object's fields, so
 * the calls must come in order: HandleM1 (reply state 2), then HandleM3 (state 4), then HandleM5
 * (state 6). HandleM1 makes a fresh setup code, salt and verifier and sends back the server's
 * public ephemeral. HandleM3 checks the controller's SRP proof and returns the server proof.
 * HandleM5 uses HKDF to turn the SRP session key into a ChaCha20-Poly1305 key and decrypts the
 * controller's identity. It checks that identity's Ed25519 signature, stores the controller as a
 * user and marks the accessory paired. It then makes and stores a new accessory long-term key and
 * returns an encrypted, signed accessory identity.
 */
using System.Security.Cryptography;
using System.Text;
using AronParker.Hkdf;
using ZalraNor.Common;
using ZalraNor.Driver.Common;
using ZalraNor.Driver.Enums;
using NaCl.Core;
using NSec.Cryptography;
using BOSCommon.Log;
using System.Numerics;
using System.Security.Authentication;
using BOSCommon.Log.Data;

namespace ZalraNor.Driver.Pairing;

internal class PairSetup
{
    /// <summary>
    /// Set to true together with each error reply from the three handlers. Nothing in this class
    /// sets it back to false.
    /// </summary>
    public bool CloseConnection;
    private readonly Endpoints mEndpoints;
    /// <summary>
    /// HandleM1 fills the salt, password, verifier, SRP server and ephemeral, and HandleM3 reads
    /// them. HandleM3 sets the session, and HandleM5 reads its key for every HKDF step, so HandleM5
    /// cannot run before a successful HandleM3.
    /// </summary>
    private string mSalt;
    /// <summary>
    /// The same username goes into both the verifier derivation and DeriveSession; if they
    /// differed, no client proof would match.
    /// </summary>
    private const string SrpUserName = "Pair-Setup";
    private string mPassword;
    private string mVerifier;
    private SecureRemotePassword.SrpServer mSrpServer;
    private SecureRemotePassword.SrpEphemeral mServerEphemeral;
    private SecureRemotePassword.SrpSession mSrpSession;

    public PairSetup(Endpoints endpoints)
    {
        mEndpoints = endpoints;
        CloseConnection = false;
    }
    public byte[] HandleM1()
    {
        // Once a controller is paired, a new setup attempt gets 403 with Unavailable.
        // SetPaired(true) at the end of HandleM5 turns this check on.
        if (mEndpoints.Paired)
        {
            CloseConnection = true;
            return PairingHelpers.AuthenticationError(2, mEndpoints, HttpStatusCode.Forbidden403, ErrorCode.Unavailable);
        }

        // The check is strict: with 100 failed attempts setup still proceeds, and at 101 the reply
        // is MaxTries. The counter goes up in HandleM3's catch.
        if (mEndpoints.FailedAuthAttempts > 100)
        {
            CloseConnection = true;
            return PairingHelpers.AuthenticationError(2, mEndpoints, HttpStatusCode.Forbidden403, ErrorCode.MaxTries);
        }

        // The accessory picks the password itself, so it uses an SRP client object just to compute
        // the verifier the server side needs.
        var srpClient =
            new SecureRemotePassword.SrpClient(SecureRemotePassword.SrpParameters.Create3072<SHA512>());
        mSrpServer =
            new SecureRemotePassword.SrpServer(SecureRemotePassword.SrpParameters.Create3072<SHA512>());
        mSalt = SecureRemotePassword.SrpInteger.RandomInteger(16).ToHex();
        // A new code is made on every M1, so a code from an earlier, unfinished attempt no longer
        // matches.
        mPassword = SetupCode.GenerateSetupCode();
        var privateKey = srpClient.DerivePrivateKey(mSalt, SrpUserName, mPassword);
        mVerifier = srpClient.DeriveVerifier(privateKey);
        mEndpoints.Password = mPassword;
        mEndpoints.PropertyChanged("Password", mPassword);
        // The ephemeral's secret half is kept for DeriveSession in HandleM3, and its public half
        // goes out in the reply below.
        mServerEphemeral = mSrpServer.GenerateEphemeral(mVerifier);

        var outgoingResponse = new List<byte>();
        outgoingResponse.AddRange(Tlv.Encode(TlvType.State, [2]));
        outgoingResponse.AddRange(Tlv.Encode(TlvType.Salt, mSalt.ToByteArray().ToList()));
        outgoingResponse.AddRange(Tlv.Encode(TlvType.PublicKey, mServerEphemeral.Public.ToByteArray().ToList()));
        
        return HapHttpFrame.CreateFrame(outgoingResponse, HapContentType.PairingTlv8, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
    }
    
    public byte[] HandleM3(Dictionary<TlvType, List<byte>> tlvs)
    {
        try
        {
            // BitConverter output such as "0A-FF" becomes "0AFF" once the dashes are removed,
            // which gives the hex string form the SRP library takes.
            var clientPublicKey = BitConverter.ToString(tlvs[TlvType.PublicKey].ToArray()).Replace("-", "");
            var clientProof = BitConverter.ToString(tlvs[TlvType.Proof].ToArray()).Replace("-", "");
            
            // DeriveSession checks the client proof against the stored verifier and throws on a
            // mismatch. That sends control to the catch, which counts a failed attempt.
            mSrpSession = mSrpServer.DeriveSession(mServerEphemeral.Secret, clientPublicKey, mSalt,
                SrpUserName, mVerifier, clientProof);
        
            List<byte> outgoingResponse = [];
            outgoingResponse.AddRange(Tlv.Encode(TlvType.State, [4]));
            outgoingResponse.AddRange(Tlv.Encode(TlvType.Proof, mSrpSession.Proof.ToByteArray().ToList()));
            
            return HapHttpFrame.CreateFrame(outgoingResponse, HapContentType.PairingTlv8, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
        }
        catch (Exception ex)
        {
            mEndpoints.WriteDebug(DebugLogSourceType.Connector, ex.Message);
            mEndpoints.FailedAuthAttempts++;
            mEndpoints.PropertyChanged("FailedAuthAttempts", mEndpoints.FailedAuthAttempts);
            CloseConnection = true;
            return PairingHelpers.AuthenticationError(4, mEndpoints); 
        }
    }

    public byte[] HandleM5(Dictionary<TlvType, List<byte>> tlvs)
    {
        var SALT = Encoding.ASCII.GetBytes("Pair-Setup-Encrypt-Salt");
        var INFO = Encoding.ASCII.GetBytes("Pair-Setup-Encrypt-Info");
            
        // Extract and then Expand with output length 32 give the 256-bit key ChaCha20-Poly1305
        // needs. The same key decrypts M5 and encrypts M6.
        var hkdf = new Hkdf(HashAlgorithmName.SHA512);
        var prk = hkdf.Extract(mSrpSession.Key.ToByteArray(), SALT);
        var key = hkdf.Expand(prk, 32, INFO);

        // Four zero bytes are put in front of the 8 ASCII characters, which gives the 12-byte
        // nonce the cipher takes.
        var nonce = Encoding.ASCII.GetBytes("PS-Msg05").ToList();
        nonce.Insert(0, 0);
        nonce.Insert(0, 0);
        nonce.Insert(0, 0);
        nonce.Insert(0, 0);

        var ccp = new NaCl.Core.ChaCha20Poly1305(key);
            
        byte[] decrypted;
        try
        {
            // The last 16 bytes are the Poly1305 tag. For example, 100 bytes split into 84 bytes
            // of ciphertext and a 16-byte tag. Input under 16 bytes gives a negative array size,
            // and a missing item or a bad tag also throws; each of these ends in a state 6 error.
            decrypted = new byte[tlvs[TlvType.EncryptedData].Count - 16];
            var tag2 = tlvs[TlvType.EncryptedData].Skip(tlvs[TlvType.EncryptedData].Count - 16).ToArray();
            var cipherS = tlvs[TlvType.EncryptedData].Take(tlvs[TlvType.EncryptedData].Count - 16).ToArray();

            ccp.Decrypt(nonce.ToArray(), cipherS, tag2, decrypted, null);
        }
        catch (Exception ex)
        {
            mEndpoints.WriteDebug(DebugLogSourceType.Connector, ex.Message);
            CloseConnection = true;
            return PairingHelpers.AuthenticationError(6, mEndpoints);
        }
            
        var clientDevice = Tlv.Decode(decrypted.ToList());
            
        var SALT2 = Encoding.ASCII.GetBytes("Pair-Setup-Controller-Sign-Salt");
        var INFO2 = Encoding.ASCII.GetBytes("Pair-Setup-Controller-Sign-Info");
            
        // A second derivation with its own salt and info makes the 32-byte prefix that the
        // controller signed ahead of its identifier and long-term public key.
        var prk2 = hkdf.Extract(mSrpSession.Key.ToByteArray(), SALT2);
        var iosDeviceX = hkdf.Expand(prk2, 32, INFO2);

        var iosDeviceInfo = iosDeviceX.Concat(clientDevice[TlvType.Identifier]).Concat(clientDevice[TlvType.PublicKey]);
        var res = SignatureAlgorithm.Ed25519.Verify(
                PublicKey.Import(SignatureAlgorithm.Ed25519, clientDevice[TlvType.PublicKey].ToArray(), KeyBlobFormat.RawPublicKey),
                iosDeviceInfo.ToArray(), clientDevice[TlvType.Signature].ToArray());

        if (!res)
        {
            mEndpoints.WriteDebug(DebugLogSourceType.Connector, "Signature of the constructed iOSDeviceInfo does not match.");
            CloseConnection = true;
            return PairingHelpers.AuthenticationError(6, mEndpoints);
        }

        // Save the user
        var publicKey = BitConverter.ToString(clientDevice[TlvType.PublicKey].ToArray()).Replace("-","");
        // The identifier and key are stored as dash-free uppercase hex. PairVerify.HandleM3 looks
        // up users with the same hex form of the identifier.
        var pairingId = BitConverter.ToString(clientDevice[TlvType.Identifier].ToArray()).Replace("-", "");
        mEndpoints.AddUser(pairingId, publicKey, true, 0x01);
        mEndpoints.SetPaired(true);

        var ed25519 = SignatureAlgorithm.Ed25519;
        // The private key is exported as plaintext just below, and NSec refuses that unless this
        // export policy is set at creation.
        var ed25519KeyCreationParameters = new KeyCreationParameters
        {
            ExportPolicy = KeyExportPolicies.AllowPlaintextExport
        };
        using var key2 = Key.Create(ed25519, ed25519KeyCreationParameters);
        var device = key2.Export(KeyBlobFormat.RawPublicKey);
                
        // PairVerify.HandleM1 imports this blob in the same NSecPrivateKey format to sign its
        // verify reply.
        mEndpoints.SetAccessoryLTSK(key2.Export(KeyBlobFormat.NSecPrivateKey));

        var SALT3 = Encoding.ASCII.GetBytes("Pair-Setup-Accessory-Sign-Salt");
        var INFO3 = Encoding.ASCII.GetBytes("Pair-Setup-Accessory-Sign-Info");
            
        var prk3 = hkdf.Extract(mSrpSession.Key.ToByteArray(), SALT3);
        var accessoryX = hkdf.Expand(prk3, 32, INFO3);
            
        // The accessory identifier is sent as raw ASCII bytes. The controller identifier above, by
        // contrast, is stored as hex.
        var accessoryId = Encoding.ASCII.GetBytes(mEndpoints.AccessoryPairingID);

        var accessoryInfo = accessoryX.Concat(accessoryId).Concat(device);
        // Signs, with the new private key, the HKDF-derived prefix followed by the accessory
        // identifier and the new public key.
        var accessoryInfoSig = SignatureAlgorithm.Ed25519.Sign(key2, accessoryInfo.ToArray());

        var accessoryInfoSubTLV = new List<byte>();
        accessoryInfoSubTLV.AddRange(Tlv.Encode(TlvType.Identifier, accessoryId.ToList()));
        accessoryInfoSubTLV.AddRange(Tlv.Encode(TlvType.PublicKey, device.ToList()));
        accessoryInfoSubTLV.AddRange(Tlv.Encode(TlvType.Signature, accessoryInfoSig.ToList()));
            
        //M6
        var nonce6 = Encoding.ASCII.GetBytes("PS-Msg06").ToList();
        // Same 12-byte layout as the M5 nonce. Only the different label lets the same key be used
        // again for this message.
        nonce6.Insert(0, 0);
        nonce6.Insert(0, 0);
        nonce6.Insert(0, 0);
        nonce6.Insert(0, 0);

        var encrypted = new byte[accessoryInfoSubTLV.Count];
        var tag = new byte[16];
        // The ciphertext is as long as the plaintext. The 16-byte tag is added after it in the
        // EncryptedData item.
        ccp.Encrypt(nonce6.ToArray(), accessoryInfoSubTLV.ToArray(), encrypted, tag, null);
            
        var outBytes6 = new List<byte>();
        outBytes6.AddRange(Tlv.Encode(TlvType.State, [6]));
        outBytes6.AddRange(Tlv.Encode(TlvType.EncryptedData, encrypted.Concat(tag).ToList()));
            
        return HapHttpFrame.CreateFrame(outBytes6, HapContentType.PairingTlv8, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
    }
}
