using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;

namespace DorroFen.ClientDevices
{
    [Serializable, NodeInfo(
        DisplayName = "Windows Client",
        Icon = "WindowsClient.svg",
        Info = "Windows client device.",
        Description = "Windows Client node represents a PC running the client for Windows.",
        Parents = "DorroFen.User, DorroFen")]
    public class WindowsClient : ClientDevice
    {
        public WindowsClient() { }

        public WindowsClient(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }
    }
}
