using System;
using System.Xml.Serialization;

namespace Pellabex.Models.Info
{
    [Serializable]
    [XmlRoot("pairing")]
    public class PairingInfo
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("stringId")]
        public string StringId { get; set; }

        [XmlAttribute("datapointTypeId")]
        public string DatapointTypeId { get; set; }

        /// <summary>
        /// Pairings with a command are not visible in the pairing lists.
        /// They can only be triggerd manually by passing around
        /// that command as a data
        /// </summary>
        [XmlAttribute("command")]
        public string Command { get; set; }

        [XmlAttribute("secret")]
        public bool Secret { get; set; }

        [XmlAttribute("virtual")]
        public bool Virtual { get; set; }

        [XmlAttribute("storable")]
        public bool Storable { get; set; }

        [XmlAttribute("handle")]
        public string Handle { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("deprecation")]
        public string Deprecation { get; set; }

        [XmlIgnore]
        public DatapointTypeInfo DatapointTypeInfo { get; set; }
    }
}
