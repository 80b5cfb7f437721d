/*
 * Something that can render itself as a single LINQ to XML element.
 */
using System.Xml.Linq;

namespace Pellabex.Binary.XmlGenerators
{
	public interface IBinarySerializedElementNode
	{
		XElement ToXmlNode();
	}
}
