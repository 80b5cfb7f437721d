/*
 * Builds the General folder node, whose initialization keeps hardware-specific child nodes in step
 * with the server's reported hardware type. On each OnInit it creates missing children by loading
 * their types by assembly-qualified name through Reflector. It then removes children that no
 * longer match the hardware, so a building file moved to other hardware loses the stale node. The
 * API child is added whenever it is absent, whatever the hardware.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BOSCommon;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Hardware;
using BOSCommon.Log;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.Object.Namespace;
using DorroFen;
using DorroFen.Helpers;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "General", Icon = "General.svg", Info = "General building settings.", FolderNode = true,
        UnsortedNode = true, SystemNode = true)]
    public class General : NodeBase
    {
        public General()
        {
        }

        public General(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnInit()
        {
            base.OnInit();

            // add hardware nodes depending on the hardware type
            if (Instance.BOSServerInstance.Server.HardwareInfo.HardwareType == HardwareInfo.HardwareTypeEnum.D4i ||
                Instance.BOSServerInstance.Server.HardwareInfo.HardwareType == HardwareInfo.HardwareTypeEnum.D4iv2)
            {
                // Jigsaw is created only if absent, so repeated initializations never add a second
                // one; the new node is then passed to Move with "General" and 0.
                if (Host.GetNode("Jigsaw") == null)
                    Host.AddSubnode("Jigsaw", (NodeBase) Reflector.CreateInstance(Type.GetType("RenriLia.Jigsaw.CYTEZAJigsaw, RenriLia.Jigsaw"))).Move("General", 0);
            }
            // Same add-if-missing pattern for Colibri, limited to ZGW300 hardware.
            if(Instance.BOSServerInstance.Server.HardwareInfo.HardwareType == HardwareInfo.HardwareTypeEnum.ZGW300 &&
                Host.GetNode("Colibri") == null)
            {
                Host.AddSubnode("Colibri", (NodeBase)Reflector.CreateInstance(Type.GetType("RenriLia.Colibri.ZwaveColibri, RenriLia.Colibri"))).Move("General", 0);
            }

            //add API node
            if (Host.GetNode("API") == null)
                Host.AddSubnode("API", (NodeBase) Reflector.CreateInstance(Type.GetType("DorroFen.API, DorroFen")));

            // check if node is present and  hardware is not present 

            var jigsawNode = Host.GetNode("Jigsaw");
            // These lookups run after the additions above, so on matching hardware the nodes just
            // added are found and kept; e.g. on D4iv2 Jigsaw survives, while on ZGW300 an existing
            // Jigsaw is removed.
            var colibriNode = Host.GetNode("Colibri");
            if (jigsawNode != null && Instance.BOSServerInstance.Server.HardwareInfo.HardwareType != HardwareInfo.HardwareTypeEnum.D4i &&
                Instance.BOSServerInstance.Server.HardwareInfo.HardwareType != HardwareInfo.HardwareTypeEnum.D4iv2)
            {
                jigsawNode.Remove();
            }
            if(colibriNode != null && Instance.BOSServerInstance.Server.HardwareInfo.HardwareType != HardwareInfo.HardwareTypeEnum.ZGW300)
            {
                colibriNode.Remove();
            }
        }

        public override void OnConvert()
        {
            base.OnConvert();
        }
    }
}
