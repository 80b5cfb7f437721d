/*
 * Reuses every ClientActionUp property and changes only the root element name to action_down.
 */
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [System.Serializable]
    [XmlRoot("action_down", Namespace = "", IsNullable = false)]
    public class ClientActionDown : ClientActionUp
    {
    }
}
