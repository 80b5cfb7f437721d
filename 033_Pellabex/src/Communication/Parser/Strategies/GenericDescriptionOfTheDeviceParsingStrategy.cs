/*
 * Parses the generic device description out of a flexible file's triplets. Parse picks the first
 * version, layout and values triplets and throws if any is missing. It builds layout nodes from
 * the layout bytes through the injected ILayoutBuilder. It then hands the values bytes together
 * with those nodes to a GenericDescriptionParsedModel, runs its Parse and wraps the model in a
 * parsed block.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Pellabex.Communication.Parser.FlexibleFileFormat;
using Pellabex.Binary.Layout;
using Pellabex.Binary.Models;
using Pellabex.Binary.XmlGenerators;

namespace Pellabex.Communication.Parser.Strategies
{
    public class GenericDescriptionOfTheDeviceParsingStrategy : IParsingFlexibleFileStrategy
    {
        private readonly ILayoutBuilder _layoutBuilder;

        public GenericDescriptionOfTheDeviceParsingStrategy(ILayoutBuilder layoutBuilder)
        {
            if(layoutBuilder == null) { throw new System.ArgumentNullException($"{layoutBuilder} cannot be null"); }

            _layoutBuilder = layoutBuilder;
        }

        public IParsedBinaryBlock Parse(IEnumerable<DataTriplet> flexibleFileDataTriplets)
        {
            // Only the first triplet of each type counts; later duplicates are ignored.
            var versionBinaryBlock = flexibleFileDataTriplets.FirstOrDefault(x => x.PropertyType == PropertyType.GenericDeviceDescriptionVersion);
            var layoutBinaryBlock = flexibleFileDataTriplets.FirstOrDefault(x => x.PropertyType == PropertyType.GenericDeviceDescriptionLayout);
            var valuesBinaryBlock = flexibleFileDataTriplets.FirstOrDefault(x => x.PropertyType == PropertyType.GenericDeviceDescriptionValues);

            // The version triplet is only checked for presence; its data is not read further here.
            CheckIfBinaryMessageIsComplete(versionBinaryBlock, layoutBinaryBlock, valuesBinaryBlock);

            var layoutNodes = ProcessLayoutBinaryBlock(layoutBinaryBlock);

            return ProcessValuesBinaryBlock(valuesBinaryBlock, layoutNodes);
        }

        private IEnumerable<IBinarySerializedElementNode> ProcessLayoutBinaryBlock(DataTriplet layoutBinaryBlock)
        {
            // Each call wraps the layout bytes in a new MemoryStream over that array.
            return _layoutBuilder.Nodes(new MemoryStream(layoutBinaryBlock.Data));
        }

        private IParsedBinaryBlock ProcessValuesBinaryBlock(DataTriplet valuesBinaryBlock, IEnumerable<IBinarySerializedElementNode> binarySerializedElementNodes)
        {
            // The model receives the layout nodes together with the values bytes, so layout
            // parsing has to happen before this step.
            var binaryDescriptionParsedModel = new GenericDescriptionParsedModel(valuesBinaryBlock.Data, binarySerializedElementNodes);
            // Parse runs before the model is wrapped, so the returned block carries an already
            // parsed model.
            binaryDescriptionParsedModel.Parse();

            return new GenericDescriptionOfTheDeviceParsedBinaryBlock(binaryDescriptionParsedModel);
        }

        private void CheckIfBinaryMessageIsComplete(DataTriplet versionBinaryBlock, DataTriplet layoutBinaryBlock, DataTriplet valuesBinaryBlock)
        {
            if (versionBinaryBlock == null) { throw new System.ArgumentException("Incorrect binary block. Collection does not contain GenericDeviceDescriptionVersion"); }
            if (layoutBinaryBlock == null) { throw new System.ArgumentException("Incorrect binary block. Collection does not contain GenericDeviceDescriptionLayout"); }
            if (valuesBinaryBlock == null) { throw new System.ArgumentException("Incorrect binary block. Collection does not contain GenericDeviceDescriptionValues"); }
        }
    }
}
