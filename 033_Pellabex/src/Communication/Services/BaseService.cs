/*
 * Builds read operations for a channel's parameters, for chosen parameters, for string values and
 * for several channels at once, cutting each request so its answer fits the frame length from the
 * frames service. Per-channel reads come from the operation creator. Their callbacks store each
 * answer, tagged with channel, index and batch, in ReadAllChannelParameters or
 * ReadAllChannelNamesArgs, and a missing or malformed answer stops the communication controller
 * instead. GetChannelName and GetReadParameters later rebuild names and values from those stored
 * answers in batch order. Multi-channel reads go through the builder and pass their answers to a
 * caller's event or action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using lanleLor.Base;
using lanleLor.Base.Logger;
using lanleLor.Base.Interfaces;
using lanleLor.Communication.PropertiesGenerator;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Operations;
using lanleLor.Communication;
using Pellabex.Models;
using Pellabex.Communication.Args;
using Pellabex.Communication.Requests;
using Pellabex.Utils;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Interfaces;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Communication.Services.Events;

namespace Pellabex.Communication.Services
{
    public class BaseService
    {
        /// <summary>No pause after a function property call (its sleepTimeAfterExecution).</summary>
        protected const int ZeroResendPeriod = 0;

        /// <summary>The first answer batch of a request.</summary>
        protected const byte ZeroBatch = 0;

        private readonly IOperationCreator _operationCreator;
        private readonly IFramesService _framesService;

        public bool IsChannelEnabled { get; set; } = true;
        protected IBuilder Builder { get; private set; }
        protected ICommunicationController CommunicationController { get; private set; }
        protected ISession Session { get; private set; }
        protected IDeviceDescriptionProvider DeviceDescriptionProvider { get; private set; }
        /// <summary>
        /// Answers of parameter reads, appended by callbacks; in this class only
        /// GetAllNeeddedParametersOperations clears it.
        /// </summary>
        protected List<ReadAllChannelParametersArgs> ReadAllChannelParameters { get; private set; }
        /// <summary>
        /// Answers of string reads; nothing in this class clears it, so a name read twice has both
        /// sets of answers stored.
        /// </summary>
        protected List<ReadAllChannelNamesArgs> ReadAllChannelNamesArgs { get; private set; }


        /// <summary>
        /// Raised only for answers of chosen-parameter reads, just before they are stored.
        /// </summary>
        public event EventHandler<ReadAllChannelParametersArgs> ChannelParametersEvent;

        public BaseService(ICommunicationController communicationController, ISession session,
            IOperationCreator operationCreator, IDeviceDescriptionProvider deviceDescriptionProvider,
            IFramesService framesService)
        {
            // Used for the multi-channel function property calls, while per-channel reads go
            // through the operation creator.
            Builder = new OperationBasedBuilder();
            CommunicationController = communicationController;
            Session = session;
            DeviceDescriptionProvider = deviceDescriptionProvider;
            _framesService = framesService;
            _operationCreator = operationCreator;
            ReadAllChannelParameters = new List<ReadAllChannelParametersArgs>();
            ReadAllChannelNamesArgs = new List<ReadAllChannelNamesArgs>();
        }

        public virtual bool IsShortFrames()
        {
            return _framesService.IsShortFrames;
        }

        public bool IsSimulatedDevice()
        {
            return CommunicationController.Communication.DeviceAccess is SimulatedDeviceAccess;
        }

        public string GetChannelName(ushort channelIndex, string handle)
        {
            // Answers are matched by channel and by the parameter index that RequestUtils derives
            // from the handle, then joined in batch order.
            var parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex, handle);
            var args = ReadAllChannelNamesArgs.Where(x => x.ChannelIndex == channelIndex && x.ParameterIndex == parameterIndex).OrderBy(x => x.BatchIndex).ToList();
            var fullName = string.Empty;

            foreach (var arg in args)
            {
                // The first four bytes of each answer are skipped and the rest is decoded with
                // Encoding.Default.
                string name = Encoding.Default.GetString(arg.Data.Skip(4).ToArray());
                fullName += name;
            }

            // These control characters and NULs are removed after joining, so ones that end up in
            // the middle of the name are removed too.
            fullName = fullName.Replace("\x0004", "").Replace("\x001a", "").Replace("\0", "").Replace("\x0013", "");
            return fullName;
        }

        /// <summary>
        /// Splits a read of the function's parameters, from the 1-based position
        /// parameterIndexStart through all but the last skipLastCount, into requests whose answers
        /// fit one frame. Array parameters are skipped and take no room. First throws when no
        /// function has the given id.
        /// </summary>
        public IEnumerable<IOperationRequest> GetAllParametersOperations(ushort channelIndex, string functionHex,
            int parameterIndexStart, int skipLastCount = 0)
        {
            // Runs the subclass reset before any request is built.
            Clear();
            List<IOperationRequest> allOperationsRequest = new List<IOperationRequest>();
            var parameters = DeviceDescriptionProvider.DeviceDescription.Functions
                .First(x => x.Id == functionHex).Parameters.All().OrderBy(x => x.Index).Skip(parameterIndexStart - 1).ToList();
            parameters = parameters.Take(parameters.Count - skipLastCount).ToList();
            int parameterIndexCount = 0;
            // Every answer starts with two header bytes, which count against the frame.
            int responseLength = 2;
            int batch = 0;
            // Largest answer, in bytes, that one request may ask for.
            var maxFrameLengthInBytes = _framesService.GetMaxFramesLengthForFpc();
            // The final request goes out only when this parameter is reached; with no non-array
            // parameter, the list stays empty.
            var lastParameter = parameters.LastOrDefault(x => !(x is ParameterArray));

            foreach (var parameter in parameters)
            {
                if (parameter is ParameterArray)
                    continue;

                var parameterLength = parameter.ParameterInfo.DatapointTypeInfo.Length / 8;
                // The frame is full, so the gathered parameters go out as one request and counting
                // restarts at the first parameter not yet sent. Example with a frame of 10 and
                // three 4-byte parameters: 2+4=6, then 6+4=10, then 10+4=14 sends start s with
                // length 10 as batch 0 and restarts at s+2.
                if (responseLength + parameterLength > maxFrameLengthInBytes)
                {
                    var operation = RequestParameters(channelIndex, (byte)parameterIndexStart, (byte)responseLength, batch);
                    allOperationsRequest.Add(new OperationRequest(operation));
                    parameterIndexStart = parameterIndexStart + parameterIndexCount;
                    parameterIndexCount = 0;
                    responseLength = 2;
                    batch++;
                }

                if (lastParameter == parameter)
                {
                    // Always parameterLength here, since this branch runs only for the last
                    // parameter.
                    int lastParameterLength = lastParameter == parameter ? parameterLength : 0;
                    // True only when the last parameter alone overflows an empty frame, because a
                    // fuller frame was just sent above; the last parameter then goes out as a
                    // request of its own.
                    if (responseLength + lastParameterLength > maxFrameLengthInBytes)
                    {
                        var firstOperation = RequestParameters(channelIndex, (byte)parameterIndexStart, (byte)responseLength, batch);
                        allOperationsRequest.Add(new OperationRequest(firstOperation));
                        parameterIndexStart = parameterIndexStart + parameterIndexCount;
                        parameterIndexCount = 0;
                        responseLength = 2 + lastParameterLength;
                        batch++;

                        var operation = RequestParameters(channelIndex, (byte)parameterIndexStart, (byte)responseLength, batch);
                        allOperationsRequest.Add(new OperationRequest(operation));
                    }
                    else
                    {
                        // Usual end: the remaining parameters, including the last one, go out
                        // together; in the example above this is start s+2 with length 2+4=6 as
                        // batch 1.
                        var firstOperation =
                            RequestParameters(channelIndex, (byte) parameterIndexStart,
                                (byte) (responseLength + lastParameterLength), batch);
                        allOperationsRequest.Add(new OperationRequest(firstOperation));
                    }
                }
                responseLength += parameterLength;
                parameterIndexCount++;
            }

            return allOperationsRequest;
        }

        /// <summary>
        /// Builds requests only for the parameters whose handles GetNeddedParameters lists, with
        /// each request naming its parameter indexes and staying within one frame. Errors are
        /// logged and rethrown.
        /// </summary>
        public IEnumerable<IOperationRequest> GetAllNeeddedParametersOperations(ushort channelIndex,
            string functionHex)
        {
            try
            {
                // Starts this read with an empty answer list.
                ReadAllChannelParameters.Clear();
                List<IOperationRequest> allOperationsRequest = new List<IOperationRequest>();
                var parameters = DeviceDescriptionProvider.DeviceDescription.Functions
                    .First(x => x.Id == functionHex).Parameters.All().OrderBy(x => x.Index).ToList();

                int responseLength = 2;
                int batch = 0;
                var maxFrameLengthInBytes = _framesService.GetMaxFramesLengthForFpc();
                var neddedParameters = GetNeddedParameters();
                var lastParameter = parameters.LastOrDefault(x => !(x is ParameterArray));
                List<byte> parameterIndexes = new List<byte>();

                foreach (var parameter in parameters)
                {
                    if (parameter is ParameterArray)
                        continue;

                    var parameterLength = parameter.ParameterInfo.DatapointTypeInfo.Length / 8;

                    if (lastParameter == parameter)
                    {
                        // An unneeded last parameter adds no length. If a needed one overflows,
                        // the gathered indexes go out first and the last parameter gets its own
                        // request in the next batch. Example with a frame of 10 and three needed
                        // 4-byte parameters: 2+4+4=10 forms batch 0 and the last parameter forms
                        // batch 1.
                        if (responseLength + (neddedParameters.Contains(parameter.ParameterInfo.Handle)? parameterLength: 0) > maxFrameLengthInBytes)
                        {
                            var firstOperation = RequestNeededParameters(channelIndex, parameterIndexes, batch);
                            allOperationsRequest.Add(new OperationRequest(firstOperation));

                            if (neddedParameters.Contains(parameter.ParameterInfo.Handle))
                            {
                                // A new list is created rather than cleared, because the callback
                                // of the request just built still holds the old list.
                                parameterIndexes = new List<byte>();
                                // Index strings are hexadecimal, so "1A" becomes 26.
                                parameterIndexes.Add(Convert.ToByte(parameter.Index, 16));
                                batch++;

                                var operation = RequestNeededParameters(channelIndex, parameterIndexes, batch);
                                allOperationsRequest.Add(new OperationRequest(operation));
                            }
                        }
                        else
                        {
                            if (neddedParameters.Contains(parameter.ParameterInfo.Handle))
                            {
                                parameterIndexes.Add(Convert.ToByte(parameter.Index, 16));
                            }
                            // No request is built when no parameter was chosen.
                            if (parameterIndexes.Count != 0)
                            {
                                var operation = RequestNeededParameters(channelIndex, parameterIndexes, batch);
                                allOperationsRequest.Add(new OperationRequest(operation));
                            }
                        }
                    }
                    else
                    {
                        if (neddedParameters.Contains(parameter.ParameterInfo.Handle))
                        {
                            // The frame is full, so the gathered indexes go out and a new batch
                            // starts with this parameter.
                            if (responseLength + parameterLength > maxFrameLengthInBytes)
                            {
                                var operation = RequestNeededParameters(channelIndex, parameterIndexes, batch);
                                allOperationsRequest.Add(new OperationRequest(operation));
                                responseLength = 2;
                                batch++;
                                parameterIndexes = new List<byte>();
                            }
                            parameterIndexes.Add(Convert.ToByte(parameter.Index, 16));
                            responseLength += parameterLength;
                        }
                    }
                }

                return allOperationsRequest;
            }
            catch (Exception e)
            {
                Logger.GetLogger().LogError("Error: GetAllNeeddedParametersOperations. " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Reads a run of consecutive parameters from a start index and checks the answer against
        /// the length asked for. If the answer is missing or its second byte differs from that
        /// length, the controller stops and nothing is stored.
        /// </summary>
        private IOperation RequestParameters(ushort channelIndex, byte parameterIndexStart, byte responseLength, int batch)
        {
            return _operationCreator.CreateReadChannelParameters(channelIndex, parameterIndexStart, responseLength, (response) =>
            {
                if (response == null || responseLength != response[1])
                {
                    CommunicationController.Stop();
                    return;
                }

                AddReadAllChannelParametersArgs(parameterIndexStart, batch, channelIndex, response);
            });
        }

        /// <summary>
        /// An answer shorter than five bytes, or no answer, stops the controller; otherwise the
        /// answer is stored with its index list.
        /// </summary>
        private IOperation RequestNeededParameters(ushort channelIndex, List<byte> parameterIndexes, int batch)
        {
            return _operationCreator.CreateReadNeededChannelParameters(channelIndex, parameterIndexes, (response) =>
            {
                if (response == null || response.Length < 5)
                {
                    CommunicationController.Stop();
                    return;
                }

                AddReadAllChannelParametersArgs(parameterIndexes, batch, channelIndex, response);
            });
        }

        /// <summary>
        /// Splits a string read into requests of at most the frame length minus the two header
        /// bytes, numbered by batch. The startCharacter argument is overwritten, so reading always
        /// starts at character 0.
        /// </summary>
        protected IEnumerable<IOperationRequest> ReadString(ushort channelIndex, byte parameterIndex, byte startCharacter, byte charactersToRead)
        {
            var maxFrameLengthInBytes = _framesService.GetMaxFramesLengthForFpc();
            IOperation operation;
            List<IOperationRequest> allOperationsRequest = new List<IOperationRequest>();
            int responseLength = 2;
            int batch = 0;
            startCharacter = 0;

            if (responseLength + charactersToRead > maxFrameLengthInBytes)
            {
                var step = maxFrameLengthInBytes - responseLength;

                // Example with a frame of 10 and 20 characters: step 8 gives reads of 8 at 0, 8 at
                // 8 and 4 at 16, as batches 0 to 2.
                for (var i = 0; i < charactersToRead; i += step)
                {
                    // The last chunk is shortened to what remains; an exact fit goes through the
                    // regular path below.
                    if (i + step > charactersToRead)
                    {
                        operation = CreateReadStringOperation(channelIndex, parameterIndex, (byte)i,
                            (byte)(charactersToRead - i), batch);
                        batch++;
                        allOperationsRequest.Add(new OperationRequest(operation));
                        continue;
                    }

                    operation = CreateReadStringOperation(channelIndex, parameterIndex, (byte)i, (byte)step, batch);
                    batch++;

                    allOperationsRequest.Add(new OperationRequest(operation));
                }
            }
            else
            {
                operation = CreateReadStringOperation(channelIndex, parameterIndex, startCharacter, charactersToRead, batch);
                batch++;
                allOperationsRequest.Add(new OperationRequest(operation));
            }
            return allOperationsRequest;
        }

        /// <summary>
        /// Answers are stored per batch so GetChannelName can join them in order; a missing answer
        /// stops the controller.
        /// </summary>
        private IOperation CreateReadStringOperation(ushort channelIndex, byte parameterIndex, byte startCharacter, byte charactersToRead, int batch)
        {
            return _operationCreator.CreateReadString(channelIndex, parameterIndex, startCharacter,
                charactersToRead, (response) =>
                {
                    if (response == null)
                    {
                        CommunicationController.Stop();
                        return;
                    }

                    AddReadChannelNamesArgs(batch, parameterIndex, channelIndex, response);
                });
        }

        /// <summary>
        /// Stores answers of consecutive-parameter reads without raising ChannelParametersEvent.
        /// </summary>
        public virtual void AddReadAllChannelParametersArgs(byte parameterIndexeStart, int batch, ushort channelIndex, byte[] response)
        {
            ReadAllChannelParameters.Add(new ReadAllChannelParametersArgs(parameterIndexeStart, batch, channelIndex,
                response));
        }

        public virtual void AddReadAllChannelParametersArgs(List<byte> parameterIndexes, int batch,
            ushort channelIndex, byte[] response)
        {
            var args = new ReadAllChannelParametersArgs(parameterIndexes, batch, channelIndex, response);
            ChannelParametersEvent?.Invoke(this, args);
            ReadAllChannelParameters.Add(args);
        }

        public virtual void AddReadChannelNamesArgs(int batch, byte parameterIndex, ushort channelIndex, byte[] response)
        {
            var args = new ReadAllChannelNamesArgs(batch, parameterIndex, channelIndex, response);
            ReadAllChannelNamesArgs.Add(args);
        }

        /// <summary>
        /// Reads state values for the listed channels and indexes, scheduling synchronously. A
        /// payload longer than one frame, or one whose last byte exceeds the frame length, is split
        /// by RequestUtils into parts, each with its own operation named with a Part suffix. The
        /// event gets the part number so receivers can place the data. The payload must not be
        /// empty, because Last throws on an empty list.
        /// </summary>
        public void ReadAllStatesFromChannel<T>(List<byte> channelsAndIndexesPayload,
            string operationName, EventHandler<CommunicationEvent<T>> eventToInvoke, byte valueLength, byte byteListCount = 0)
        {
            Session.BeginRead(20);

            if (channelsAndIndexesPayload.Count <= _framesService.GetMaxFramesLengthForFpc() &&
                channelsAndIndexesPayload.Last() <= _framesService.GetMaxFramesLengthForFpc())
            {
                var requestPayload = RequestUtils.BuildFLRequestPayload(2, (byte)channelsAndIndexesPayload.Count, channelsAndIndexesPayload.ToArray());
                var readStateOperation = Builder.InvokeFunctionProperty(0xE3, 0x00, requestPayload, (data) =>
                {
                    // The whole-payload answer is passed on even when it is null, unlike the parts
                    // below.
                    eventToInvoke?.Invoke(this,
                        new CommunicationEvent<T>(data, channelsAndIndexesPayload, byteListCount, 0));
                }).BuildOperation(OperationNameCreator.CreateChannelsOperationName(Command.ReadStateValue, operationName));

                CommunicationController.Schedule(readStateOperation, Priority.Normal, ExecutionMode.Synchronous);
            }
            else
            {
                List<byte[]> splittedChannelsAndIndexesPayloads = RequestUtils.SplitChannelAndIndexesPayload(channelsAndIndexesPayload, valueLength, _framesService.GetMaxFramesLengthForFpc());
                for (int i = 0; i < splittedChannelsAndIndexesPayloads.Count; i++)
                {
                    InvokePartFunction(i, splittedChannelsAndIndexesPayloads[i], operationName, eventToInvoke,
                        byteListCount);
                }
            }


        }

        private void InvokePartFunction<T>(int iteration, byte[] splittedChannelAndIndexesPayload, string name, EventHandler<CommunicationEvent<T>> eventToInvoke, byte byteListCount = 0)
        {
            var requestPayload = RequestUtils.BuildFLRequestPayload(2, (byte)splittedChannelAndIndexesPayload.Count(), splittedChannelAndIndexesPayload.ToArray());
            var readStateOperation = Builder.InvokeFunctionProperty(0xE3, 0x00, requestPayload, (data) =>
            {
                // A part that returns no data raises no event.
                if (data == null)
                    return;

                eventToInvoke?.Invoke(this, new CommunicationEvent<T>(data, splittedChannelAndIndexesPayload.ToList(), byteListCount, iteration));
            }).BuildOperation(OperationNameCreator.CreateChannelsOperationName(Command.ReadStateValue, name) + $"Part{iteration}");

            CommunicationController.Schedule(readStateOperation, Priority.Normal, ExecutionMode.Synchronous);
        }

        /// <summary>
        /// Splits the payload the same way as ReadAllStatesFromChannel but returns the operations
        /// instead of scheduling them. Each answer goes to action with the part number, the data
        /// and that part's payload.
        /// </summary>
        public IEnumerable<IOperationRequest> GetAllParametersOperationsForChannels(List<byte> channelsAndIndexesPayload,
            string operationName, Action<int, byte[], byte[]> action, byte valueLength)
        {
            List<IOperationRequest> allOperationsRequest = new List<IOperationRequest> ();

            if (channelsAndIndexesPayload.Count <= _framesService.GetMaxFramesLengthForFpc() &&
                channelsAndIndexesPayload.Last() <= _framesService.GetMaxFramesLengthForFpc())
            {
                var requestPayload = RequestUtils.BuildFLRequestPayload(2,
                (byte)channelsAndIndexesPayload.Count, channelsAndIndexesPayload.ToArray());
                var readParameterOperation = Builder.InvokeFunctionProperty(0xD1, 0x00, requestPayload, (data) =>
                {
                    action.Invoke(0, data, channelsAndIndexesPayload.ToArray());

                }).BuildOperation(OperationNameCreator.CreateChannelsOperationName(Command.ReadParameterMultipleChannel,
                    operationName));
                allOperationsRequest.Add(new OperationRequest(readParameterOperation));
            }
            else
            {
                List<byte[]> splittedChannelsAndIndexesPayloads = RequestUtils.SplitChannelAndIndexesPayloadForParameterFL(channelsAndIndexesPayload, valueLength, _framesService.GetMaxFramesLengthForFpc());
                
                for (int i = 0; i < splittedChannelsAndIndexesPayloads.Count; i++)
                {
                    var readParameterOperationPart = GetAllParametersOperationsPartsForChannels(i, splittedChannelsAndIndexesPayloads[i], operationName, action);
                    allOperationsRequest.Add(readParameterOperationPart);
                }
            }

            return allOperationsRequest;

        }

        private IOperationRequest GetAllParametersOperationsPartsForChannels(int iteration, byte[] splittedChannelAndIndexesPayload, string name, Action<int, byte[], byte[]> action)
        {
            var requestPayload = RequestUtils.BuildFLRequestPayload(2, (byte)splittedChannelAndIndexesPayload.Count(), splittedChannelAndIndexesPayload.ToArray());

            var readParameterOperation = Builder.InvokeFunctionProperty(0xD1, 0x00, requestPayload, (data) =>
            {
                action.Invoke(iteration, data, splittedChannelAndIndexesPayload);

            }).BuildOperation(OperationNameCreator.CreateChannelsOperationName(Command.ReadParameterMultipleChannel, name) + $"Part{iteration}");

            return new OperationRequest(readParameterOperation);
        }

        /// <summary>
        /// The base list is empty, so GetAllNeeddedParametersOperations builds nothing until a
        /// subclass names handles.
        /// </summary>
        public virtual IEnumerable<string> GetNeddedParameters()
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Values of the parameters read for the channel with RequestParameters: each answer holds two
        /// header bytes, then the values of consecutive parameters (from its start index on), each as
        /// long as its datapoint type, most significant byte first.
        /// </summary>
        public IEnumerable<Model.Parameters.IParameter> GetReadParameters(ushort channelIndex, string functionHandle)
        {
            var result = new List<Model.Parameters.IParameter>();
            // Looked up by handle, unlike the id used when building requests; an unknown handle
            // gives an empty result.
            var function = DeviceDescriptionProvider.DeviceDescription.Functions.FirstOrDefault(x => x.FunctionInfo?.Handle == functionHandle);
            if (function == null)
                return result;

            var parameters = function.Parameters.All().OrderBy(x => x.Index).ToList();
            // Only answers that carry no index list are used, taken in batch order.
            foreach (var args in ReadAllChannelParameters.Where(x => x.ChannelIndex == channelIndex && x.ParameterIndexes == null && x.Data != null).OrderBy(x => x.BatchIndex))
            {
                var offset = 2;
                // The start index is 1-based; decoding of one answer ends at the first array
                // parameter, at the end of the parameter list or at the end of the answer.
                for (var position = args.ParameterIndexStart - 1; position < parameters.Count && !(parameters[position] is ParameterArray); position++)
                {
                    var length = parameters[position].ParameterInfo.DatapointTypeInfo.Length / 8;
                    if (offset + length > args.Data.Length)
                        break;
                    uint value = 0;
                    // Example: the value bytes 0x01 0x02 give 0x0102, which is 258.
                    for (var i = 0; i < length; i++)
                        value = (value << 8) | args.Data[offset + i];
                    result.Add(new Types.ParameterValue(Convert.ToUInt16(parameters[position].Index, 16), value));
                    offset += length;
                }
            }
            return result;
        }

        /// <summary>
        /// No-op hook, run by GetAllParametersOperations before it builds requests.
        /// </summary>
        public virtual void Clear() { }
    }
}
