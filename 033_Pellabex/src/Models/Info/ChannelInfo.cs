using System;
using System.Xml.Serialization;

namespace Pellabex.Models.Info
{
    [Serializable]
    [XmlRoot("channel")]
    public class ChannelInfo
    {
        /// <summary>
        /// Unique id of this channel type
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("version")]
        public string Version { get; set; }

        [XmlAttribute("handle")]
        public string Handle { get; set; }

        [XmlAttribute("tag")]
        public string Tag { get; set; }

        /// <summary>
        /// Type of the channel
        /// </summary>
        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// This channel is a sensor
        /// </summary>
        [XmlAttribute("sensor")]
        public bool Sensor { get; set; }

        /// <summary>
        /// Channel is an actuator
        /// </summary>
        [XmlAttribute("actuator")]
        public bool Actuator { get; set; }

        /// <summary>
        /// Short description about this channels function
        /// </summary>
        [XmlAttribute("description")]
        public string Description { get; set; }

        /// <summary>
        /// Deprecation hint
        /// </summary>
        [XmlAttribute("deprecation")]
        public string Deprecation { get; set; }

        /// <summary>
        /// This channel is combined with a next channel
        /// </summary>
        [XmlAttribute("combined")]
        public bool Combined { get; set; }

        /// <summary>
        /// This channel does not define a location of its own.
        /// It rather uses the current location of where it is positioned
        /// </summary>
        [XmlAttribute("sameLocation")]
        public bool SameLocation { get; set; }

        /// <summary>
        /// This channel is on control panel
        /// </summary>
        [XmlAttribute("panel")]
        public bool Panel { get; set; }

        [XmlAttribute("hidden")]
        public bool Hidden { get; set; }

        [XmlAttribute("rebootOnFunctionChange")]
        public bool RebootOnFunctionChange { get; set; }

        /// <summary>
        /// The functions displayname cannot be changed
        /// </summary>
        [XmlAttribute("readonlyDisplayName")]
        public bool ReadonlyDisplayName { get; set; }

        /// <summary>
        /// The HouseKeeping flag is an indicator for the host that this channel is something that should not be configured by the customer
        /// </summary>
        [XmlAttribute("houseKeeping")]
        public bool HouseKeeping { get; set; }
    }
}
