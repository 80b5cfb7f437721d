/*
 * Routes Google Smart Home requests to the host node named by the request's GroupName, but only
 * when that node holds a Devices object.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using SollaRex.Common;

namespace SollaRex
{
    [Serializable]
    [NodeInfo(DisplayName = "Google Smart Home",
              Icon = "GoogleSmartHome.svg",
              Info = "Google Smart Home service node.",
              SystemNode = true)]
    public class GoogleSmartHome : NodeBase
    {
        public GoogleSmartHome() { }

        public GoogleSmartHome(SerializationInfo info,
                               StreamingContext ctxt) : base(info, ctxt)
        { }

        public object ProcessRequest(Common.Request request)
        {
            // If the node found holds no Devices object, the as cast and the ?. operator make the
            // method return null instead of throwing.
            Devices node = Host.GetNode(request.GroupName)?.NodeObject as Devices;
            return node?.ProcessRequest(request);
        }
    }
}
