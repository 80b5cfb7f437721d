/*
 * Builds and runs the device requests for channel parameters, strings and binary blocks. Most
 * Create methods refresh the session through BeginRead, pack a payload with RequestUtils and wrap
 * it in an invoke-function operation named after command, channel and parameter. They hand the
 * operation back for the caller to schedule. The binary block methods and
 * CreateReadSelectedFunction instead schedule their own low-priority operations and wait. A
 * block's metadata supplies its size, and its memory is then read in chunks appended in request
 * order. Wait results are mapped to execution results for the progress controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Pellabex.Communication.Responses;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Models;
using Pellabex.Utils;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.PropertiesGenerator;

namespace Pellabex.Communication.Requests
{
    public class OperationCreator : IOperationCreator
    {
        private readonly IBuilder _builder;
        private readonly ICommunicationController _communicationController;
        /// <summary>
        /// Refreshed through BeginRead before each channel, string and selected-function request is
        /// built; the binary block reads do not touch it.
        /// </summary>
        private readonly ISession _session;
        private readonly IFramesService _framesService;

        public OperationCreator(ICommunicationController communicationController, ISession session,
            IFramesService framesService)
        {
            _builder = new OperationBasedBuilder();
            _communicationController = communicationController;
            _session = session;
            _framesService = framesService;
        }

        /// <summary>
        /// Builds the same payload and operation name as CreateReadByteValueOneChannel; the two
        /// methods produce identical operations.
        /// </summary>
        public IOperation CreateReadChannelParameters(ushort channelIndex, byte parameterIndex, byte responseLength, Action<byte[]> responseAction)
        {
            _session.BeginRead();

            // The second argument matches two bytes for the channel plus the number of trailing
            // bytes, here 2 + 2 = 4; the other requests follow the same pattern.
            var requestData = RequestUtils.BuildRequestPayload(
                1,
                4,
                channelIndex,
                new[]
                {
                    parameterIndex,
                    responseLength
                });

            var operation = _builder.InvokeFunctionProperty(209, 0,
                    requestData, responseAction)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadParameterOneChannel, channelIndex, parameterIndex));
            return operation;
        }


        public IOperation CreateReadNeededChannelParameters(ushort channelIndex, List<byte> parametersIndexes, Action<byte[]> responseAction)
        {
            _session.BeginRead();

            // The length grows with the index list: three indexes give 2 + 3 = 5. The byte cast
            // keeps only the low 8 bits, so more than 253 indexes would wrap.
            var requestData = RequestUtils.BuildRequestPayload(
                6,
                (byte) (2 + parametersIndexes.Count()),
                channelIndex,
                parametersIndexes.ToArray());

            var operation = _builder.InvokeFunctionProperty(209, 0,
                    requestData, responseAction)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadValueOcl, channelIndex, parametersIndexes.First()));
            return operation;
        }

        public IOperation CreateReadString(ushort channelIndex, byte parameterIndex, byte startCharacter, byte charactersToRead, Action<byte[]> responseAction)
        {
            _session.BeginRead();

            // Five is the two channel bytes plus the three trailing bytes: parameter index, start
            // character and character count.
            var requestData = RequestUtils.BuildRequestPayload(
                4,
                5,
                channelIndex,
                new[]
                {
                    parameterIndex,
                    startCharacter,
                    charactersToRead
                });

            var operation = _builder.InvokeFunctionProperty(209, 0,
                    requestData, responseAction)
                .BuildOperation(OperationNameCreator.CreateReadStringChannelOperationName(Command.ReadValueOcl, channelIndex, parameterIndex));
            return operation;
        }

        /// <summary>
        /// GenericRequestCreator calls this for all its typed reads, choosing responseLength by the
        /// width of the value.
        /// </summary>
        public IOperation CreateReadByteValueOneChannel(ushort channelIndex, byte parameterIndex, byte responseLength, Action<byte[]> responseAction)
        {
            _session.BeginRead();

            var requestData = RequestUtils.BuildRequestPayload(
                1,
                4,
                channelIndex,
                new[]
                {
                    parameterIndex,
                    responseLength,
                });

            var operation = _builder.InvokeFunctionProperty(209, 0,
                    requestData, responseAction)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadParameterOneChannel, channelIndex, parameterIndex));
            return operation;
        }

        /// <summary>
        /// Unlike the Create methods, this does not call BeginRead. It schedules and waits itself,
        /// reports the outcome to the progress controller, and then returns the captured
        /// description.
        /// </summary>
        public BinaryBlockDescriptionResponse ReadBinaryBlockMetaData(BinaryBlockId binaryBlockId,
            IExtensionInitializationProgressController extensionInitializationProgressController, ushort channelIndex = 0)
        {
            BinaryBlockDescriptionResponse response = null;
            
            var requestData = RequestUtils.BuildRequestPayload(
                1,
                3,
                channelIndex,
                new byte[]
                {
                    (byte) binaryBlockId
                });

            var operation =
                _builder.InvokeFunctionProperty(208, 0, requestData,
                        responseRaw =>
                        {
                            // Only replies of 9 or 10 bytes are parsed; any other reply, or none,
                            // leaves response null, and the method returns that null.
                            if (responseRaw == null || responseRaw.Length < 9 ||
                                responseRaw.Length > 10)
                                return;

                            response = new BinaryBlockDescriptionResponse(responseRaw);
                        })
                    .BuildOperation(OperationNameCreator.CreateReadBinaryBlockOperationName(Command.ReadBinaryBlock, (int) binaryBlockId, channelIndex));
            var waitResult = _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.Low);
            // The reported name is rebuilt from the same arguments as the operation's own name, so
            // the progress entry carries the same name.
            extensionInitializationProgressController.ReportOperationExecution(OperationNameCreator.CreateReadBinaryBlockOperationName(Command.ReadBinaryBlock,

                (int) binaryBlockId, channelIndex), ToExecutionResult(waitResult));

            return response;
        }

        /// <summary>
        /// Reads Size bytes of the block as consecutive chunks starting at offset 0, reporting
        /// every chunk's result to the progress controller, and concatenates the data in request
        /// order.
        /// </summary>
        public List<byte> ReadBlockData(BinaryBlockDescriptionResponse binaryBlockDescriptionResponse, IExtensionInitializationProgressController extensionInitializationProgressController, Channel channel)
        {
            var memory = new List<byte>();

            //Determine number of bytes remaining to read
            var remainingBytes = binaryBlockDescriptionResponse.Size;

            //Determine current memory base offset for transfer
            var currentOffset = 0U;

            //Determine number of bytes to transfer with next request
            var nextChunkSize = (uint) _framesService.GetMaxFramesLengthForFpc();

            // A Size of 0 sends no request and returns an empty list. The offset advances whether
            // or not the callback delivered data, so a missing chunk shortens the list rather than
            // being retried.
            while (remainingBytes > 0)
            {
                var readBytes =
                    (uint) Math.Min(nextChunkSize, remainingBytes);

                var operation = _builder.ReadMemory(currentOffset, (int) readBytes,
                    memoryChunk => { memory.AddRange(memoryChunk); }).BuildOperation(
                        OperationNameCreator.CreateOperationName(Command.ReadMemoryChunk,
                            (int) binaryBlockDescriptionResponse.BinaryBlockId, (int) currentOffset));
                var waitResult = _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.Low);
                extensionInitializationProgressController.ReportOperationExecution(OperationNameCreator.CreateOperationName(Command.ReadMemoryChunk,
                    (int) binaryBlockDescriptionResponse.BinaryBlockId, (int) currentOffset), ToExecutionResult(waitResult));
                currentOffset += readBytes;
                remainingBytes -= readBytes;
            }

            return memory;
        }

        /// <summary>
        /// Runs synchronously: each chunk is scheduled and awaited in turn, so the call returns
        /// only after the whole block is read. The caller supplies the chunk size and gets the
        /// operation back after each chunk.
        /// </summary>
        public List<byte> CreateReadBinaryDescriptionAsync(BinaryBlockDescriptionResponse binaryBlockDescriptionResponse,
            uint chunkSize, Action<IOperation> onMemoryReadOperationExecuted)
        {
            var remainingBytes = binaryBlockDescriptionResponse.Size;

            var currentOffset = 0U;
            var memory = new List<byte>();

            while (remainingBytes > 0)
            {
                var nextChunkSize = Math.Min(chunkSize, remainingBytes);
                memory.AddRange(ExecuteReadMemoryExtended(currentOffset, nextChunkSize, binaryBlockDescriptionResponse, onMemoryReadOperationExecuted));

                currentOffset += nextChunkSize;
                remainingBytes -= nextChunkSize;
            }

            return memory;
        }

        /// <summary>
        /// Reads one chunk into a fresh list. A null chunk adds nothing, and the callback receives
        /// the operation after the wait whatever its outcome.
        /// </summary>
        private List<byte> ExecuteReadMemoryExtended(uint offset, uint nextChunkSize,
            BinaryBlockDescriptionResponse binaryBlockDescriptionResponse, Action<IOperation> onMemoryReadOperationExecuted)
        {
            var memory = new List<byte>();

            var operation = _builder.ReadMemory(offset, (int) nextChunkSize, memoryChunk =>
            {
                if (memoryChunk != null) memory.AddRange(memoryChunk);
            }).BuildOperation(OperationNameCreator.CreateOperationName(Command.ReadMemoryChunk, (int) binaryBlockDescriptionResponse.BinaryBlockId, (int) offset));

            _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.Low);
            onMemoryReadOperationExecuted?.Invoke(operation);

            return memory;
        }

        /// <summary>
        /// OK and AllExecuted count as success, both timeout kinds as timeout, and every other wait
        /// result as cancelled.
        /// </summary>
        private static ExecutionResult ToExecutionResult(WaitForAllResult waitResult)
        {
            switch (waitResult)
            {
                case WaitForAllResult.OK:
                case WaitForAllResult.AllExecuted:
                    return ExecutionResult.Success;
                case WaitForAllResult.Timeout:
                case WaitForAllResult.TimeoutForSingleElement:
                    return ExecutionResult.Timeout;
                default:
                    return ExecutionResult.Cancelled;
            }
        }

        /// <summary>
        /// The frame limit is sent as the single trailing byte, so the length is 3 = 2 channel
        /// bytes + 1. Reply length is not checked here, and response stays null if the callback
        /// never runs.
        /// </summary>
        public ReadSelectedFunctionResponse CreateReadSelectedFunction(ushort channel) {
            _session.BeginRead();
            var maxLength = _framesService.GetMaxFramesLengthForFpc();
            var requestData = RequestUtils.BuildRequestPayload(
                9,
                3,
                channel,
                new[]
                {
                    maxLength
                });
            ReadSelectedFunctionResponse response = null;
            var operation =
                _builder.InvokeFunctionProperty(208, 0,
                        requestData,
                        (byte[] responseData) => response = new ReadSelectedFunctionResponse(responseData))
                    .BuildOperation(OperationNameCreator.CreateOperationName(Command.ReadSelectedFunction, channel));
            _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.Low);
            return response;
        }
    }
}
