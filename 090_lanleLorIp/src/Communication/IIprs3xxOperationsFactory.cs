using lanleLor.Ip.IPRS30.Interfaces;
using System.Net;

namespace lanleLor.Ip.Communication
{
    /// <summary>
    /// Provides objects which implement the available server interfaces.
    /// </summary>
    public interface IIprs3xxOperationsFactory
    {
        #region Methods
        /// <summary>
        /// Creates a new XML RPC proxy interface for IPR firmware update operations.
        /// </summary>
        /// <param name="ipAddress">IP-address the XML-RPC-Client should use to connect to the IPRs firmware update XML-RPC-Server.</param>
        IFirmwareOperations CreateFirmwareOperationsXmlRpcProxy(IPAddress ipAddress);


        /// <summary>
        /// Creates a new XML RPC proxy interface for IPR unicast operations.
        /// </summary>
        /// <param name="ipAddress">IP-address the XML-RPC-Client should use to connect to the IPRs unicast XML-RPC-Server.</param>
        IUnicastOperations CreateUnicastOperationsXmlRpcProxy(IPAddress ipAddress);
        #endregion
    }
}
