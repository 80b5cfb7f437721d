/*
 * Adds an unattributed ContentType string to ClientPanelGroup, with group as the XML root.
 */
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [XmlRoot("group", Namespace = "", IsNullable = false)]
    public class ClientGroup : ClientPanelGroup, ClientIconText
    {
        public string ContentType { get; set; }
    }
}
