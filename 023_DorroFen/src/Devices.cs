/*
 * Defines the system folder node for devices and their input/output data. It creates no subnodes
 * or settings of its own, and its OnInit only calls the base.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Runtime.Serialization;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "Devices", Icon = "Devices.svg", Info = "Contains devices and input/output data.", FolderNode = true, SystemNode = true)]
    public class Devices : NodeBase
    {
        public Devices()
        {
        }

        public Devices(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }


        protected override void OnInit()
        {
            base.OnInit();
        }
    }
}
