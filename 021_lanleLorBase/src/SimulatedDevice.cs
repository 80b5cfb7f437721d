using System.Collections.Generic;
using System.Xml.Serialization;

namespace lanleLor.Base
{
    /// <summary>
    /// A device used in simulation mode: its address and the property values it answers with.
    /// </summary>
    [XmlRoot("SimulatedDevice")]
    public class SimulatedDevice
    {
        [XmlAttribute]
        public string Address { get; set; }

        [XmlAttribute]
        public string Group { get; set; }

        [XmlAttribute]
        public ushort DeviceType { get; set; }

        [XmlArray("Properties")]
        [XmlArrayItem("Property")]
        public List<PropertyValue> Properties { get; set; } = new List<PropertyValue>();
    }
}
