/*
 * Result of parsing a generic device description: BlockId is fixed to
 * GenericDescriptionOfTheDevice, and ParsedModel holds the GenericDescriptionParsedModel passed
 * in, which must not be null.
 */
using Pellabex.Binary.Models;

namespace Pellabex.Communication.Parser.Strategies
{
    public class GenericDescriptionOfTheDeviceParsedBinaryBlock : IParsedBinaryBlock
    {
        public BinaryBlockId BlockId => BinaryBlockId.GenericDescriptionOfTheDevice;

        public IParsedModel ParsedModel 
        {
            get;
            private set;
        }

        public GenericDescriptionOfTheDeviceParsedBinaryBlock(GenericDescriptionParsedModel parsedModel)
        {
            if (parsedModel == null) { throw new System.ArgumentNullException("parsedModel cannot be null"); }

            ParsedModel = parsedModel;
        }
    }
}
