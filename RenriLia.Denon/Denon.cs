using System.Runtime.Serialization;
using BOSCommon.Helpers;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace RenriLia.Denon
{
    /// <summary>A Denon player; it may play together with the other players of its group (Speakers).</summary>
    [Serializable]
    [NodeInfo(DisplayName = "Denon", Icon = "Denon.svg", Parents = "DorroFen.Devices, DorroFen; DorroFen.DevicesFolder, DorroFen")]
    public class Denon : NodeBase
    {
        public Denon()
        {
        }

        protected Denon(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Address")]
        public string Address { get; set; }

        [NodeSetting(DisplayName = "Speakers", Description = "Players that play together with this one.", Editor = "Devices.Denon.SpeakersTypeEditor")]
        public SpeakersGroup Speakers { get; set; } = new SpeakersGroup();
    }
}
