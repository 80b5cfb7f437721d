using System.Xml.Serialization;

namespace lanleLor.Base
{
    /// <summary>
    /// One device property of a device description (element "Property" of DeviceInfo.Properties).
    /// </summary>
    [System.Serializable]
    [XmlType(AnonymousType = true)]
    public class DeviceInfoProperty
    {
        [XmlElement("Connected")]
        public DeviceInfoPropertyConnected[] ConnectedProperties { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string PropertyName { get; set; }

        [XmlAttribute]
        public byte ObjectId { get; set; }

        [XmlAttribute]
        public byte PropertyId { get; set; }

        [XmlAttribute]
        public int Index { get; set; } = 1;

        [XmlAttribute]
        public byte Elements { get; set; } = 1;

        [XmlAttribute]
        public string EibPropertyDataType { get; set; }

        [XmlAttribute]
        public string ChannelsAware { get; set; }

        [XmlAttribute]
        public int ChannelOffset { get; set; }

        [XmlAttribute]
        public string ByteIndex { get; set; }

        [XmlAttribute]
        public string Mask { get; set; }

        [XmlAttribute]
        public byte MaxNumberOfChannels { get; set; }

        [XmlIgnore]
        public bool MaxNumberOfChannelsSpecified { get; set; }

        [XmlAttribute]
        public int Priority { get; set; }

        [XmlAttribute]
        public bool Refresh { get; set; }

        [XmlAttribute]
        public bool ReadOnConnectionInit { get; set; }

        [XmlAttribute]
        public bool WriteOnly { get; set; }

        [XmlIgnore]
        public bool WriteOnlySpecified { get; set; }

        [XmlAttribute]
        public int SleepTimeAfterExecution { get; set; }

        [XmlAttribute]
        public string Data { get; set; }
    }
}
