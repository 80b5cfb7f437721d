/*
 * Creates XML-RPC proxies for firmware and unicast operations on one device, defaulting to ports
 * 19003 and 19002.
 */
using System.Net;
using lanleLor.Ip.IPRS30.Interfaces;

namespace lanleLor.Ip.Communication
{
    public interface IOperationsFactory
    {
        IFirmwareOperations CreateFirmwareOperationsXmlRpcProxy(IPAddress ipAddress, ushort port = 19003);
        IUnicastOperations CreateUnicastOperationsXmlRpcProxy(IPAddress ipAddress, ushort port = 19002);
    }
}
