using CookComputing.XmlRpc;

namespace lanleLor.Ip.IPRS30.Interfaces
{
    /// <summary>The device's XML-RPC firmware update service (port 19003).</summary>
    public interface IFirmwareOperations : IXmlRpcProxy
    {
        [XmlRpcMethod("fwu.startUpdate")]
        int StartUpdate(int sessionId, string ipAddress, int port);

        [XmlRpcMethod("fwu.transferFile")]
        int TransferFile(int sessiondId, bool endOfTransfer, int seqCount, byte[] data);

        [XmlRpcMethod("fwu.cancelUpdate")]
        int CancelUpdate();

        [XmlRpcMethod("fwu.getLastUpdateLog")]
        string GetLastUpdateLog();

        [XmlRpcMethod("fwu.getEcuFwVersion")]
        int[] GetEcuFwVersion();

        [XmlRpcMethod("fwu.getIpCpuFwVersion")]
        string GetIpCpuFwVersion();
    }
}
