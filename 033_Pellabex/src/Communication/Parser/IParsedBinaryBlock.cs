/*
 * Result of parsing, holding the binary block it came from and the model built from it.
 */
namespace Pellabex.Communication.Parser
{
	public interface IParsedBinaryBlock
	{
		BinaryBlockId BlockId { get; }
		IParsedModel ParsedModel { get; }
	}
}
