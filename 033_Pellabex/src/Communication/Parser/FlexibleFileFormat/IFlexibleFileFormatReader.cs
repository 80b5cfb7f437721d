/*
 * Reads the contents of a stream into one FlexibleFile model.
 */
using System.IO;

namespace Pellabex.Communication.Parser.FlexibleFileFormat
{
	public interface IFlexibleFileFormatReader
	{
		FlexibleFile Read(Stream stream);
	}
}
