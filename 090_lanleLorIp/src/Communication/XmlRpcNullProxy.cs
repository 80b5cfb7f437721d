/*
 * A web proxy that reports every host as bypassed, so XML-RPC requests go straight to the device.
 */
using System;
using System.Net;

namespace lanleLor.Ip.Communication
{
    class XmlRpcNullProxy : IWebProxy
    {
        public ICredentials Credentials { get; set; }

        public Uri GetProxy(Uri destination)
        {
            return null;
        }

        public bool IsBypassed(Uri host)
        {
            return true;
        }
    }
}
