/*
 * Chooses the parsing strategy for a given binary block id.
 */
namespace Pellabex.Communication.Parser.Strategies
{
	public interface IParsingStrategyFactory
	{
		IParsingFlexibleFileStrategy Create(BinaryBlockId binaryBlockId);
	}
}
