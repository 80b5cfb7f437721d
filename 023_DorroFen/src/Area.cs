/*
 * Defines a folder node for one building area, placed under Areas. On its first initialisation it
 * gives itself Devices, Tasks and Themes subnodes.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Runtime.Serialization;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "Area", Icon = "Area.svg", Info = "Contains building areas.", Parents = "DorroFen.Areas, DorroFen", FolderNode = true)]
    public class Area : NodeBase
    {
        public Area()
        {
        }

        public Area(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnInit()
        {
            base.OnInit();

            // This runs only while the area has no subnodes, so a loaded area keeps its existing
            // children and none are added twice.
            if (Host.GetNodeCount() == 0)
            {
                Host.AddSubnode("Devices", new Devices());
                Host.AddSubnode("Tasks", new Tasks());
                Host.AddSubnode("Themes", new Themes());
            }
        }
    }
}
