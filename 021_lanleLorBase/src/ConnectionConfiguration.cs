using System.Xml.Serialization;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Bus.Common.CytezaIp;

namespace lanleLor.Base
{
    /// <summary>
    /// A connection (USB or IP interface) configured by the user, kept in the connections file.
    /// </summary>
    public class ConnectionConfiguration
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public ConnectionType Type { get; set; }

        [XmlAttribute]
        public string Address { get; set; }

        [XmlAttribute]
        public ushort Port { get; set; } = 3671;

        [XmlAttribute]
        public int Index { get; set; }

        [XmlAttribute]
        public bool IsSelected { get; set; }

        public ConnectorParameters GetConnectorParameters()
        {
            if (Type == ConnectionType.Ip)
                return new CytezaIpTunnelingConnectorParameters(Address, Port);
            return new UsbConnectorParameters { Name = Name, DeviceIndex = Index };
        }
    }

    [XmlRoot("connections")]
    public class Connections
    {
        [XmlElement("connection")]
        public ConnectionConfiguration[] connection { get; set; }
    }
}
