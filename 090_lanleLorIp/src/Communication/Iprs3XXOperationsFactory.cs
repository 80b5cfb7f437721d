using System;
using System.Net;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Base;
using lanleLor.Base.Logger;
using CookComputing.XmlRpc;

namespace lanleLor.Ip.Communication
{
    public class Iprs3xxOperationsFactory : IOperationsFactory
    {
        private readonly Logger _log = Logger.GetLogger();

        public IFirmwareOperations CreateFirmwareOperationsXmlRpcProxy(IPAddress ipAddress, ushort port = 19003)
        {
            return CreateOperationsXmlRpcProxy<IFirmwareOperations>
                (ipAddress, port);
        }

        public IUnicastOperations CreateUnicastOperationsXmlRpcProxy(IPAddress ipAddress, ushort port = 19002)
        {
            return CreateOperationsXmlRpcProxy<IUnicastOperations>
                (ipAddress, port);
        }

        private T CreateOperationsXmlRpcProxy<T>(IPAddress ipAddress,
            int portNumber) where T : IXmlRpcProxy
        {
            var url = string.Format("http://{0}:{1}/", ipAddress, portNumber);
            T operationsProxy;
            {
                try
                {
                    operationsProxy = XmlRpcProxyGen.Create<T>();
                    operationsProxy.Url = url;
                    // The proxy timeout is in milliseconds, so a single call may block for up to
                    // 100 seconds.
                    operationsProxy.Timeout = 100000;
                    operationsProxy.Proxy = new XmlRpcNullProxy();
                }
                catch (Exception ex)
                {
                    // A creation failure is logged with the interface type and the URL, then
                    // rethrown unchanged.
                    _log.LogError(ex, "Error when creating {0} for {1}", 
                        typeof (T), url);
                    throw;
                }
            }
            return operationsProxy;
        }
    }
}
