/*
 * Defines a folder node for grouping devices. Its Parents list allows it under the Devices node or
 * inside another DevicesFolder, so folders can be nested.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Runtime.Serialization;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "Devices", Icon = "DeviceFolder.svg", Info = "Contains devices and input/output data.", Parents = "DorroFen.Devices, DorroFen; DorroFen.DevicesFolder, DorroFen", FolderNode = true)]
    public class DevicesFolder : NodeBase
    {
        public DevicesFolder()
        {
        }

        public DevicesFolder(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }
    }
}
