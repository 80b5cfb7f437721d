using CookComputing.XmlRpc;

namespace lanleLor.Ip.IPRS30.Interfaces
{
    /// <summary>The notifications a device sends to the tool's HTTP receiver while it updates its firmware.</summary>
    public interface IIprs3NotificationReceiver
    {
        [XmlRpcMethod("fwu.updateEcuFinished")]
        int UpdateEcuFinished(int result);

        [XmlRpcMethod("fwu.setUpdateProcess")]
        int SetUpdateProcess(int sessionId, int action, int step, int totalSteps, int timeout, int statusCode, string description);

        [XmlRpcMethod("fwu.updateIpCpuFinished")]
        int UpdateIpCpuFinished(int result);
    }
}
