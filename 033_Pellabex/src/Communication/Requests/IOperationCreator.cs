/*
 * Builds the device operations that read binary blocks, selected functions, channel parameters and
 * strings. The BinaryBlockDescriptionResponse from ReadBinaryBlockMetaData is the input that
 * ReadBlockData and CreateReadBinaryDescriptionAsync need in order to collect a block's bytes.
 * Methods that return IOperation take an Action<byte[]> to receive the reply bytes, so a caller
 * runs the operation and gets its result through that callback.
 */
using System;
using System.Collections.Generic;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using Pellabex.Communication.Responses;

namespace Pellabex.Communication.Requests
{
	public interface IOperationCreator
	{
        /// <summary>
        /// Reads generic device description/generic application description header
        /// </summary>
        /// <param name="binaryBlockId">Block id to read. It will invoke appropiate command</param>
        /// <param name="channelIndex">Channel index, only relevant for binary block id generic device description</param>
        /// <returns></returns>
        BinaryBlockDescriptionResponse ReadBinaryBlockMetaData(BinaryBlockId binaryBlockId, IExtensionInitializationProgressController extensionInitializationProgressController, ushort channelIndex = 0);

		List<byte> ReadBlockData(BinaryBlockDescriptionResponse binaryBlockDescriptionResponse, IExtensionInitializationProgressController extensionInitializationProgressController, Models.Channel channel);

		List<byte> CreateReadBinaryDescriptionAsync(BinaryBlockDescriptionResponse binaryBlockDescriptionResponse, uint chunkSize, Action<IOperation> onMemoryReadOperationExecuted);

        Responses.ReadSelectedFunctionResponse CreateReadSelectedFunction(ushort channel);

		IOperation CreateReadChannelParameters(ushort channelIndex, byte parameterIndex, byte responseLength, Action<byte[]> responseAction);

		/// <summary>
		/// Takes a list of parameter indexes, while CreateReadChannelParameters reads a single
		/// index with a given response length.
		/// </summary>
		IOperation CreateReadNeededChannelParameters(ushort channelIndex, List<byte> parametersIndexes, Action<byte[]> responseAction);

		IOperation CreateReadString(ushort channelIndex, byte parameterIndex, byte startCharacter, byte charactersToRead, Action<byte[]> responseAction);

		IOperation CreateReadByteValueOneChannel(ushort channelIndex, byte parameterIndex, byte responseLength, Action<byte[]> responseAction);

    }
}
