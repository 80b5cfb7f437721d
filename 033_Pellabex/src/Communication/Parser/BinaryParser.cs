/*
 * Turns a stream into a parsed binary block. The reader decodes the stream into data triplets, and
 * the first triplet whose property type is BinaryBlockId picks a parsing strategy through the
 * factory. That strategy then parses the full triplet list. Both collaborators are required, and a
 * null one makes the constructor throw.
 */
using System;
using System.IO;
using System.Linq;
using Pellabex.Communication.Parser.FlexibleFileFormat;
using Pellabex.Communication.Parser.Strategies;

namespace Pellabex.Communication.Parser
{
    public class BinaryParser : IBinaryParser
    {
        private readonly IFlexibleFileFormatReader _flexibleFileFormatReader;
        private readonly IParsingStrategyFactory _parsingStrategyFactory;

        public BinaryParser(IFlexibleFileFormatReader flexibleFileFormatReader,
            IParsingStrategyFactory parsingStrategyFactory)
        {
            if (flexibleFileFormatReader == null) throw new ArgumentNullException("flexibleFileFormatReader");
            if (parsingStrategyFactory == null) throw new ArgumentNullException("parsingStrategyFactory");

            _flexibleFileFormatReader = flexibleFileFormatReader;
            _parsingStrategyFactory = parsingStrategyFactory;
        }

        public IParsedBinaryBlock Parse(Stream stream)
        {
            var outlineFile = _flexibleFileFormatReader.Read(stream);
            var blockIdTriplet =
                outlineFile.DataTriplets.FirstOrDefault(x => x.PropertyType == PropertyType.BinaryBlockId);

            // A stream with no block id triplet passes null here, which throws
            // ArgumentNullException, so Parse fails instead of returning a default block.
            var parsingStrategy = CreateParsingFlexibleFileStrategy(blockIdTriplet);
            return parsingStrategy.Parse(outlineFile.DataTriplets);
        }

        private IParsingFlexibleFileStrategy CreateParsingFlexibleFileStrategy(DataTriplet blockIdTriplet)
        {
            if (blockIdTriplet == null)
            {
                throw new ArgumentNullException("blockIdTriplet cannot be null");
            }

            // Parse already filters on this type, so when called from there only the null case can
            // occur.
            if (blockIdTriplet.PropertyType != PropertyType.BinaryBlockId)
            {
                throw new ArgumentException("Incorrect type of blockIdTriplet");
            }

            // Only the first data element of the triplet is cast to BinaryBlockId to choose the
            // strategy; any further elements are ignored here.
            return _parsingStrategyFactory.Create((BinaryBlockId) blockIdTriplet.Data[0]);
        }
    }
}
