using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace RenriLia.GC100
{
    /// <summary>An infrared output of a GC100: its commands are nodes below it.</summary>
    [Serializable]
    [NodeInfo(DisplayName = "IR Device", Icon = "IR.svg", Parents = "DorroFen.Devices, DorroFen; DorroFen.DevicesFolder, DorroFen")]
    public class IRDevice : NodeBase
    {
        public IRDevice()
        {
        }

        protected IRDevice(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Address")]
        public string Address { get; set; }

        [NodeSetting(DisplayName = "Connector", Description = "Module:port of the IR output, e.g. 1:1.")]
        public string Connector { get; set; } = "1:1";
    }
}

namespace RenriLia.GC100.Commands
{
    /// <summary>An infrared command of a device: its code in GC100 form (sendir parameters).</summary>
    [Serializable]
    [NodeInfo(DisplayName = "IR Command", Icon = "IRCommand.svg", Parents = "RenriLia.GC100.IRDevice, RenriLia.GC100")]
    public class IRDeviceCommand : NodeBase
    {
        public IRDeviceCommand()
        {
        }

        protected IRDeviceCommand(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Code")]
        public string Code { get; set; }
    }
}
