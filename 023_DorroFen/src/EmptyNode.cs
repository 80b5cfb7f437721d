using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Runtime.Serialization;

namespace DorroFen
{
    /// <summary>
    /// Empty node can be used for creating categories that do not have its own settings and execution
    /// </summary>
    [Serializable]
    [NodeInfo(DisplayName = "Empty Node", Icon = "Folder.svg", Info = "Empty node")]
    public class EmptyNode : NodeBase
    {
        public EmptyNode()
        {
        }

        public EmptyNode(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }
    }
}
