using System.Runtime.Serialization;
using BOSCommon.Helpers;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace RenriLia.Sonos
{
    /// <summary>A Sonos player; it may play together with the other players of its group (Speakers).</summary>
    [Serializable]
    [NodeInfo(DisplayName = "Sonos", Icon = "Sonos.svg", Parents = "DorroFen.Devices, DorroFen; DorroFen.DevicesFolder, DorroFen")]
    public class Sonos : NodeBase
    {
        public Sonos()
        {
        }

        protected Sonos(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Address")]
        public string Address { get; set; }

        [NodeSetting(DisplayName = "Speakers", Description = "Players that play together with this one.", Editor = "Devices.Sonos.SpeakersTypeEditor")]
        public SpeakersGroup Speakers { get; set; } = new SpeakersGroup();
    }
}
