/*
 * Declares the folder node that groups building areas. Its NodeInfo also lists Areas as a parent,
 * and it adds nothing beyond the base node and the serialization constructor.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Runtime.Serialization;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "Areas", Icon = "Areas.svg", Info = "Contains building areas.", Parents = "DorroFen.Areas, DorroFen", FolderNode = true)]
    public class Areas : NodeBase
    {
        public Areas()
        {
        }

        public Areas(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }
    }
}
