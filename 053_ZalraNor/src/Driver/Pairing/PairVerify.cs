/*
 * Runs the accessory side of pair verify in two steps that must come in order. HandleM1 makes a
 * Curve25519 key pair, computes the shared secret with the controller's ephemeral key and signs
 * both public keys plus the accessory identifier with the long-term key stored by PairSetup. It
 * sends that signature encrypted under an HKDF session key. HandleM3 decrypts the controller's
 * reply and finds the paired user by identifier. It checks the controller's signature against the
 * stored long-term public key, then derives one transport key for each direction. Failures set
 * IsError and return a state 4 error.
 */
using System.Security.Cryptography;
using System.Text;
using AronParker.Hkdf;
using ZalraNor.Common;
using ZalraNor.Driver.Common;
using ZalraNor.Driver.Enums;
using NaCl.Core;
using NSec.Cryptography;
using Rebex.Security.Cryptography;
using BOSCommon.Log;
using System.Numerics;
using BOSCommon.Log.Data;

namespace ZalraNor.Driver.Pairing;

internal class PairVerify
{
    /// <summary>
    /// Both keys are set only after HandleM3 succeeds; on any error path they stay null.
    /// </summary>
    public byte[] AccessoryToControllerKey;
    public byte[] ControllerToAccessoryKey;
    public User User;
    /// <summary>
    /// Serves as this class's failure flag, taking the place of PairSetup's CloseConnection.
    /// HandleM3 sets it; HandleM1 never does.
    /// </summary>
    public bool IsError;

    private readonly Endpoints mEndpoints;
    /// <summary>
    /// Holds state that HandleM1 sets and HandleM3 needs: the shared secret for the transport keys,
    /// the session key for decryption, and both public keys for rebuilding the signed data.
    /// </summary>
    private byte[] mSharedSecret;
    private byte[] mSessionKey;
    private byte[] mCurvePublicKey;
    private byte[] mIosDeviceCurve25519PublicKey;

    public PairVerify(Endpoints endpoints)
    {
        mEndpoints = endpoints;
        IsError = false;
    }
    
    public byte[] HandleM1(Dictionary<TlvType, List<byte>> tlvs)
    {
        mIosDeviceCurve25519PublicKey = tlvs[TlvType.PublicKey].ToArray();

        var curve25519 = new Curve25519();
        mCurvePublicKey = curve25519.GetPublicKey();
        // The controller derives the same secret from its own private key and mCurvePublicKey,
        // which goes back to it unencrypted in this reply.
        mSharedSecret = curve25519.GetSharedSecret(mIosDeviceCurve25519PublicKey);

        var identifierBytes = Encoding.ASCII.GetBytes(mEndpoints.AccessoryPairingID);
        // The data is signed in this order: accessory public key, then accessory identifier, then
        // controller public key. HandleM3 checks the controller's signature over the reversed key
        // order.
        var accessoryInfo = mCurvePublicKey.Concat(identifierBytes.ToList()).Concat(mIosDeviceCurve25519PublicKey).ToArray();
        
        var ed25519 = SignatureAlgorithm.Ed25519;
        // The stored long-term secret key is read in the NSecPrivateKey format that
        // PairSetup.HandleM5 wrote.
        var sKey = mEndpoints.AccessoryLTSK.ToByteArray();
        var keyBlob = KeyBlobFormat.NSecPrivateKey;
        using var key = Key.Import(ed25519, sKey, keyBlob);
        var accessorySig = ed25519.Sign(key, accessoryInfo);

        var subTlv = new List<byte>();
        subTlv.AddRange(Tlv.Encode(TlvType.Identifier, identifierBytes.ToList()));
        subTlv.AddRange(Tlv.Encode(TlvType.Signature, accessorySig.ToList()));

        var HKDF_SALT = Encoding.ASCII.GetBytes("Pair-Verify-Encrypt-Salt");
        var HKDF_INFO = Encoding.ASCII.GetBytes("Pair-Verify-Encrypt-Info");
            
        var hkdf = new Hkdf(HashAlgorithmName.SHA512);
        var prk = hkdf.Extract(mSharedSecret, HKDF_SALT);
        // A 32-byte ChaCha20-Poly1305 key. It encrypts this reply and decrypts the controller's
        // M3.
        mSessionKey = hkdf.Expand(prk, 32, HKDF_INFO);

        // Four zero bytes in front of the 8-character label make the 12-byte nonce.
        var nonce = Encoding.ASCII.GetBytes("PV-Msg02").ToList();
        nonce.Insert(0, 0);
        nonce.Insert(0, 0);
        nonce.Insert(0, 0);
        nonce.Insert(0, 0);

        var ccp = new NaCl.Core.ChaCha20Poly1305(mSessionKey);

        var encrypted = new byte[subTlv.Count];
        var tag = new byte[16];
        ccp.Encrypt(nonce.ToArray(), subTlv.ToArray(), encrypted, tag, null);
            
        var outBytes2 = new List<byte>();
        outBytes2.AddRange(Tlv.Encode(TlvType.State, [2]));
        outBytes2.AddRange(Tlv.Encode(TlvType.EncryptedData, encrypted.Concat(tag).ToList()));
        // The public key goes outside the encrypted part, because the controller needs it to
        // compute the shared secret before it can decrypt.
        outBytes2.AddRange(Tlv.Encode(TlvType.PublicKey, mCurvePublicKey.ToList()));
            
        return HapHttpFrame.CreateFrame(outBytes2, HapContentType.PairingTlv8, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
    }
    
    public byte[] HandleM3(Dictionary<TlvType, List<byte>> tlvs)
    {
        var nonce = Encoding.ASCII.GetBytes("PV-Msg03").ToList();
        nonce.Insert(0, 0);
        nonce.Insert(0, 0);
        nonce.Insert(0, 0);
        nonce.Insert(0, 0);

        var ccp = new NaCl.Core.ChaCha20Poly1305(mSessionKey);
        byte[] decrypted;
        try
        {
            // The last 16 bytes are the tag. Input too short or missing, or a bad tag, throws and
            // ends in a state 4 error.
            decrypted = new byte[tlvs[TlvType.EncryptedData].Count - 16];
            var tag = tlvs[TlvType.EncryptedData].Skip(tlvs[TlvType.EncryptedData].Count - 16)
                .ToArray();
            var cipher = tlvs[TlvType.EncryptedData]
                .Take(tlvs[TlvType.EncryptedData].Count - 16).ToArray();

            ccp.Decrypt(nonce.ToArray(), cipher, tag, decrypted, null);
        }
        catch (Exception ex)
        {
            mEndpoints.WriteDebug(DebugLogSourceType.Connector, ex.Message);
            IsError = true;
            return PairingHelpers.AuthenticationError(4, mEndpoints);
        }
            
        var data = Tlv.Decode(decrypted.ToList());

        if (!data.ContainsKey(TlvType.Identifier) || !data.ContainsKey(TlvType.Signature))
        {
            mEndpoints.WriteDebug(DebugLogSourceType.Driver, "Identifier or signature is missing.");
            IsError = true;
            return PairingHelpers.AuthenticationError(4, mEndpoints);
        }
            
        // Changes the identifier to dash-free hex, the form PairSetup used to store users. A
        // controller that was never paired gets null.
        var clientDeviceId = BitConverter.ToString(data[TlvType.Identifier].ToArray()).Replace("-", "");
        User = mEndpoints.GetUserByPairingId(clientDeviceId);

        if (User == null)
        {
            mEndpoints.WriteDebug(DebugLogSourceType.Driver, "User is not authenticated.");
            IsError = true;
            return PairingHelpers.AuthenticationError(4, mEndpoints);
        }
            
        // The controller signed its own public key, its identifier and the accessory's public key,
        // in that order.
        var iosDeviceInfo = mIosDeviceCurve25519PublicKey.ToList().Concat(data[TlvType.Identifier]).Concat(mCurvePublicKey).ToArray();
            
        // Checks against the long-term public key saved for this user during pair setup, so only a
        // controller holding the matching private key passes.
        var publicKey = PublicKey.Import(SignatureAlgorithm.Ed25519, User.DeviceLTPK.ToByteArray(), KeyBlobFormat.RawPublicKey);
        var signatureValid = SignatureAlgorithm.Ed25519.Verify(publicKey, iosDeviceInfo, data[TlvType.Signature].ToArray());

        if (!signatureValid)
        {
            mEndpoints.WriteDebug(DebugLogSourceType.Driver, "Signature does not match.");
            IsError = true;
            return PairingHelpers.AuthenticationError(4, mEndpoints);
        }

        var HKDF_SALT = Encoding.ASCII.GetBytes("Control-Salt");
        var HKDF_INFO_CONTROL_READ = Encoding.ASCII.GetBytes("Control-Read-Encryption-Key");
        var HKDF_INFO_CONTROL_WRTE = Encoding.ASCII.GetBytes("Control-Write-Encryption-Key");
            
        var hkdf = new Hkdf(HashAlgorithmName.SHA512);
        // One extract feeds two expansions. The "Read" key becomes accessory-to-controller and the
        // "Write" key becomes controller-to-accessory.
        var prk = hkdf.Extract(mSharedSecret, HKDF_SALT);
        var transportControlRead = hkdf.Expand(prk, 32, HKDF_INFO_CONTROL_READ);
        var transportControlWrite = hkdf.Expand(prk, 32, HKDF_INFO_CONTROL_WRTE);
        
        AccessoryToControllerKey = transportControlRead;
        ControllerToAccessoryKey = transportControlWrite;

        var outBytes4 = new List<byte>();
        outBytes4.AddRange(Tlv.Encode(TlvType.State, [4]));
            
        return HapHttpFrame.CreateFrame(outBytes4, HapContentType.PairingTlv8, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
    }
}
