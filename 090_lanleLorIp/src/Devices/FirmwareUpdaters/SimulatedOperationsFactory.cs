/*
 * Hands out simulated firmware proxies in place of network ones, and ignores the address argument.
 */
using lanleLor.Ip.Communication;
using lanleLor.Ip.IPRS30.Interfaces;
using System.Net;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    internal class SimulatedOperationsFactory : IIprs3xxOperationsFactory
    {
        #region Public Methods
        public IFirmwareOperations CreateFirmwareOperationsXmlRpcProxy(IPAddress ipAddress)
        {
            return new SimulatedFirmwareOperations();
        }

        public IUnicastOperations CreateUnicastOperationsXmlRpcProxy(IPAddress ipAddress)
        {
            // No unicast proxy is simulated, so callers receive null.
            return null;
        }
        #endregion
    }
}
