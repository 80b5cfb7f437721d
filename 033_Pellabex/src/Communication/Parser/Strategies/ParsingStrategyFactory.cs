/*
 * Maps a BinaryBlockId to its parsing strategy, sharing one injected ILayoutBuilder with every
 * strategy it creates. Only GenericDescriptionOfTheDevice has a strategy. The other four named ids
 * throw NotImplementedException, and any other value throws ArgumentException.
 */
using System;

using Pellabex.Binary.Layout;

namespace Pellabex.Communication.Parser.Strategies
{
    public class ParsingStrategyFactory : IParsingStrategyFactory
    {
        private readonly ILayoutBuilder _layoutBuilder;

        public ParsingStrategyFactory(ILayoutBuilder layoutBuilder)
        {
            if(layoutBuilder == null) { throw new ArgumentNullException($"{layoutBuilder} cannot be null"); }

            _layoutBuilder = layoutBuilder;
        }

        public IParsingFlexibleFileStrategy Create(BinaryBlockId binaryBlockId)
        {
            switch (binaryBlockId)
            {
                case BinaryBlockId.GenericDescriptionOfTheDevice:
                {
                    // A new strategy object is created on every call.
                    return new GenericDescriptionOfTheDeviceParsingStrategy(_layoutBuilder);
                }
                case BinaryBlockId.GenericDescriptionOfTheApplication:
                {
                    // These ids are recognised but have no parser, so the error names the id as
                    // not implemented rather than calling it invalid.
                    throw GenerateBinaryBlockStrategyException(BinaryBlockId.GenericDescriptionOfTheApplication);
                }
                case BinaryBlockId.ErrorMemory:
                {
                    throw GenerateBinaryBlockStrategyException(BinaryBlockId.ErrorMemory);
                }
                case BinaryBlockId.ParameterValues:
                {
                    throw GenerateBinaryBlockStrategyException(BinaryBlockId.ParameterValues);
                }
                case BinaryBlockId.StatisticalInformation:
                {
                    throw GenerateBinaryBlockStrategyException(BinaryBlockId.StatisticalInformation);
                }
                default:
                {
                    throw new ArgumentException("Incorrect binary block Id");
                }
            }
        }

        /// <summary>
        /// Builds the exception without throwing it, so each case above throws it directly.
        /// </summary>
        private Exception GenerateBinaryBlockStrategyException(BinaryBlockId binaryBlockId)
        {
            return new NotImplementedException($"{binaryBlockId} is not implemented.");
        }
    }
}
