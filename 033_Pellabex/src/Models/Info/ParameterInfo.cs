using System;
using System.Xml.Serialization;

namespace Pellabex.Models.Info
{
    [Serializable]
    [XmlRoot("parameter")]
    public class ParameterInfo
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("stringId")]
        public string StringId { get; set; }

        [XmlAttribute("datapointTypeId")]
        public string DatapointTypeId { get; set; }

        [XmlAttribute("enumDatapointTypeId")]
        public string EnumDatapointTypeId { get; set; }

        [XmlAttribute("handle")]
        public string Handle { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("deprecation")]
        public string Deprecation { get; set; }

        /// <summary>
        /// This is for a scale on the GUI.
        /// The GUI displays the scale in
        /// spaces between numbers
        /// </summary>
        [XmlAttribute("stepWidth")]
        public int StepWidth { get; set; }

        /// <summary>
        /// Indicates the parameter should be
        /// multiplied with this factor for display
        /// </summary>
        [XmlAttribute("factor")]
        public int Factor { get; set; }

        /// <summary>
        /// Is only visible in the Wizard
        /// </summary>
        [XmlAttribute("wizardOnly")]
        public bool WizardOnly { get; set; }

        /// <summary>
        /// The flag ChannelSelector marks a parameter for local or device wide display
        /// </summary>
        [XmlAttribute("channelSelector")]
        public bool ChannelSelector { get; set; }

        [XmlAttribute("deviceChannelSelector")]
        public bool DeviceChannelSelector { get; set; }

        [XmlAttribute("sync")]
        public bool Sync { get; set; }

        [XmlAttribute("accessLevel")]
        public string AccessLevel { get; set; }

        [XmlIgnore]
        public DatapointTypeInfo DatapointTypeInfo { get; set; }
    }
}
