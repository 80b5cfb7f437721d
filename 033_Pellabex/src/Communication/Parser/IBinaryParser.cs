/*
 * Parses a stream into a binary block that carries its block id.
 */
using System.IO;

namespace Pellabex.Communication.Parser
{
	public interface IBinaryParser
	{
		IParsedBinaryBlock Parse(Stream stream);
	}
}
