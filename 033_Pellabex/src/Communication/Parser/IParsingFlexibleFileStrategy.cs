/*
 * Turns the data triplets read from a flexible file into a parsed binary block.
 */
using System.Collections.Generic;
using Pellabex.Communication.Parser.FlexibleFileFormat;

namespace Pellabex.Communication.Parser
{
	public interface IParsingFlexibleFileStrategy
	{
		IParsedBinaryBlock Parse(IEnumerable<DataTriplet> flexibleFileDataTriplets);
	}
}
