/*
 * Defines the system node that holds the external interface subnodes: RPC, Alexa, Google Smart
 * Home and HomeKit. OnInit adds whichever of these are missing, judged only by the current subnode
 * count.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Runtime.Serialization;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "API", Icon = "Network.svg", Info = "General system settings.", UnsortedNode = true, SystemNode = true)]
    public class API : NodeBase
    {
        public API()
        {
        }

        public API(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnInit()
        {
            base.OnInit();

            // A node with no subnodes gets all four interfaces in one pass.
            if (Host.GetNodeCount() == 0)
            {
                Host.AddSubnode("RPC", new RPC());
                Host.AddSubnode("Alexa", new ObdaLio.Alexa());
                Host.AddSubnode("Google Smart Home", new SollaRex.GoogleSmartHome());
                Host.AddSubnode("HomeKit", new ZalraNor.HomeKit());
            }

            // These count checks are separate ifs, not else-branches, so they run in sequence. If
            // each AddSubnode raises the count by one, a node loaded with a single subnode gets
            // Google Smart Home, then RPC, then HomeKit, and ends with four.
            if (Host.GetNodeCount() == 1)
            {
                Host.AddSubnode("Google Smart Home", new SollaRex.GoogleSmartHome());
            }

            if (Host.GetNodeCount() == 2)
            {
                Host.AddSubnode("RPC", new RPC());
            }

            if (Host.GetNodeCount() == 3)
            {
                Host.AddSubnode("HomeKit", new ZalraNor.HomeKit());
            }
        }
    }
}
