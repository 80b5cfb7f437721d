/*
 * Declares the Sources node, an undeletable system node with no settings or behaviour of its own
 * beyond the NodeBase constructors, described as holding web-service connection nodes.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon;

namespace DorroFen
{
    /// <summary>
    /// Represents sources node
    /// </summary>
    [Serializable]
    [NodeInfo(DisplayName = "Sources", Icon = "Sources.svg", Info = "Contains nodes for connecting to web services.", PreventDelete = true, SystemNode = true)]
    public class Sources : NodeBase
    {
        public Sources()
        {
        }

        public Sources(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }
    }
}
