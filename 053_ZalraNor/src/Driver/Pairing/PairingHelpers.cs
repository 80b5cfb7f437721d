/*
 * Builds a TLV8 pairing error reply with just a State item and an Error item, framed as HTTP/1.1.
 * By default it uses 200 OK and the Authentication error code. Callers pass the state they would
 * have answered with, such as 2, 4 or 6.
 */
using ZalraNor.Driver.Common;
using ZalraNor.Driver.Enums;
using BOSCommon.Node.Common;

namespace ZalraNor.Driver.Pairing;

public static class PairingHelpers
{
    public static byte[] AuthenticationError(byte state, NodeBase nodeBase, HttpStatusCode httpStatusCode = HttpStatusCode.OK200, ErrorCode errorCode = ErrorCode.Authentication)
    {
        var outgoingResponse = new List<byte>();

        outgoingResponse.AddRange(Tlv.Encode(TlvType.State, [state]));
        outgoingResponse.AddRange(Tlv.Encode(TlvType.Error, [((byte)errorCode)]));
        
        return HapHttpFrame.CreateFrame(outgoingResponse, HapContentType.PairingTlv8, httpStatusCode, HttpProtocolVersion.Http11, nodeBase);
    }
}
