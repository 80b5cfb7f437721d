/*
 * Turns a sequence of serialized element nodes into one XmlFile.
 */
using System.Collections.Generic;

namespace Pellabex.Binary.XmlGenerators
{
	public interface IXmlGenerator
	{
		XmlFile Generate(IEnumerable<IBinarySerializedElementNode> binaryElementNode);
	}
}
