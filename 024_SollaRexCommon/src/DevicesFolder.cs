/*
 * Folder node for grouping Google Home devices. NodeInfo lets it sit under a Devices node or under
 * another folder, so folders can nest.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace SollaRex
{
    [Serializable]
    [NodeInfo(DisplayName = "Folder", 
              Icon = "Folder.svg", 
              Info = "Folder for Google Home devices.",
              Parents = "SollaRex.Devices, SollaRex; SollaRex.DevicesFolder, SollaRex;",
              FolderNode = true)]
    public class DevicesFolder : NodeBase
    {
        public DevicesFolder() { }

        /// <summary>
        /// Lets the base class restore the node through standard runtime serialization.
        /// </summary>
        public DevicesFolder(SerializationInfo info,
                             StreamingContext context) : base(info, context)
        { }
    }
}
