/*
 * Drives the shutter function of a device through the shared communication controller: it caches
 * one NgfcShutter per channel, builds read requests for channel parameters and names, schedules
 * repeating status reads, and schedules one-off writes of single-byte input values. Every
 * single-value read has the same shape: a value index and batch index packed with 0x01/0x04, sent
 * as function property 0xE3 with the caller's callback, scheduled at NormalReply priority in
 * Repeated mode. Every command has another shape: check DependencyChecker.IsInputEnabled, resolve
 * the input index from the device description, send [inputIndex, 1, value] packed with 0x86/0x05
 * as property 0xDA at High priority in OneTime mode, and return whether it was sent.
 * GetAllNgfcShutterParametersOperation sets IsChannelEnabled, which the two bulk reads require,
 * and Clear drops the cache and the inherited parameter and name collections.
 */
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Model.Shutter;
using Extension.NGFC.Xml.Interfaces;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using Pellabex.Binary.Utils;
using Pellabex.Communication;
using Pellabex.Communication.Services;

namespace Extension.NGFC.Communication.Services
{
    /// <summary>
    /// Relies on BaseService for Session, Builder, CommunicationController, OperationNameCreator,
    /// DeviceDescriptionProvider, IsChannelEnabled, ReadAllChannelParameters and the ReadString and
    /// ReadAllStatesFromChannel helpers used below.
    /// </summary>
    public class NgfcShutterService : BaseService, Extension.NGFC.Communication.Services.Interfaces.INgfcShutterService, Pellabex.Communication.Services.Interfaces.IService
    {
        /// <summary>
        /// Function id used in two ways: converted with HexUtils.ConvertToHexString to find the
        /// matching entry in the device description, and passed in that string form to RequestUtils
        /// to pick the channels and indexes for bulk reads.
        /// </summary>
        private const ushort ShutterFunctionId = 0xE007;

        /// <summary>
        /// Cache of built shutters, at most one per ChannelIndex because GetNgfcShutterParameters
        /// only adds when no entry for the channel exists; Clear replaces it with an empty list.
        /// </summary>
        private List<NgfcShutter> _ngfcShutters;
        /// <summary>
        /// Must be assigned before any command method runs, since each one calls IsInputEnabled on
        /// it first; the constructor does not set it.
        /// </summary>
        public INgfcDependencyChecker DependencyChecker {get;set;}

        /// <summary>
        /// Raised through ReadAllStatesFromChannel by ReadAllShuttersPosition, which reads two
        /// bytes per channel, hence the ushort payload.
        /// </summary>
        public event EventHandler<Pellabex.Communication.Services.Events.CommunicationEvent<ushort>> ReadAllShuttersPositionEvent;

        /// <summary>
        /// Raised through ReadAllStatesFromChannel by ReadShutterAllSlatusesOfOperation, which
        /// reads one byte per channel, hence the byte payload.
        /// </summary>
        public event EventHandler<Pellabex.Communication.Services.Events.CommunicationEvent<byte>> ReadAllSlatusesOfOperationEvent;

        /// <summary>
        /// Everything but the cache is handed to the base class; the cache starts empty so the
        /// first GetNgfcShutterParameters call for a channel builds from whatever
        /// ReadAllChannelParameters holds then.
        /// </summary>
        public NgfcShutterService(ICommunicationController communicationController, Pellabex.Communication.Requests.ISession session,
            Pellabex.Communication.Requests.IOperationCreator operationCreator, Pellabex.Interfaces.IDeviceDescriptionProvider deviceDescriptionProvider, Pellabex.Communication.Services.Interfaces.IFramesService framesService)
            : base(communicationController, session, operationCreator, deviceDescriptionProvider, framesService)
        {
            _ngfcShutters = new List<NgfcShutter>();
        }

        /// <summary>
        /// Gets ngfc shutter parameters.
        /// </summary>
        /// <param name="channel">Index of the channel.</param>
        public NgfcShutter GetNgfcShutterParameters(ushort channel)
        {
            // Cache hit returns the existing object, so later changes to ReadAllChannelParameters
            // are not seen for this channel until Clear runs.
            var ngfcShutter = _ngfcShutters.FirstOrDefault(x => x.ChannelIndex == channel);
            if (ngfcShutter == null)
            {
                // Entries are ordered by BatchIndex so NgfcShutter receives the batches in
                // sequence regardless of the order their responses arrived in.
                var allParameters = ReadAllChannelParameters.Where(x => x.ChannelIndex == channel).OrderBy(x => x.BatchIndex).ToList();
                // An empty set means the parameter reads for this channel have not filled
                // ReadAllChannelParameters yet, typically because the requests from
                // GetAllNgfcShutterParametersOperation were not run or were cleared.
                if (!allParameters.Any())
                {
                    // The formatted text is the exception's only argument and names the channel;
                    // nothing is cached, so a later call retries.
                    throw new ArgumentNullException(string.Format("There are no Shutter parameters for {0}.", channel));
                }

                // First throws InvalidOperationException when the device description has no
                // function with the shutter id, and nothing is cached in that case either.
                var function = DeviceDescriptionProvider.DeviceDescription.Functions.First(x => x.Id == HexUtils.ConvertToHexString(ShutterFunctionId));

                // The shutter is built from the ordered parameter list and the function
                // description together, so both must describe the same device.
                ngfcShutter = new NgfcShutter(allParameters, function);

                // Only a fully built shutter is cached; any exception above leaves the cache
                // untouched for this channel.
                _ngfcShutters.Add(ngfcShutter);
            }

            return ngfcShutter;
        }

        /// <inheritdoc />
        public IEnumerable<IOperationRequest> GetAllNgfcShutterParametersOperation(ushort channel)
        {
            // Setting this flag is what lets ReadShutterAllSlatusesOfOperation and
            // ReadAllShuttersPosition send anything, so this method has to be called before those
            // bulk reads; Clear does not reset it.
            IsChannelEnabled = true;
            // The base helper receives the shutter function id as a hex string; the parameter
            // names it asks for come from the GetNeddedParameters override at the end of this
            // class.
            return GetAllNeeddedParametersOperations(channel, HexUtils.ConvertToHexString(ShutterFunctionId));
        }

        public IEnumerable<IOperationRequest> GetReadChannelNameOperation(ushort channelIndex)
        {
            // The description parameter's index is looked up per channel from the device
            // description by its handle name, so channels can place it at different indexes.
            byte parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterParameterHandle.PID_JASSHUTTER_DESCRIPTION.ToString());
            // Passes 0 and 24 as the trailing arguments, where the three name reads in
            // GetShutterNamesOperation pass 0 and 20.
            return ReadString(channelIndex, parameterIndex, 0, 24);
        }

        public IEnumerable<IOperationRequest> GetShutterNamesOperation(ushort channelIndex)
        {
            // Collects the requests for three separate name parameters into one sequence so the
            // caller can schedule them together.
            var operationRequests = new List<IOperationRequest>();

            // First the forced-operation 2-bit name, then the channel alarm 1 and alarm 2 names;
            // each index is resolved independently, so a handle the channel lacks affects only its
            // own lookup.
            byte parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterParameterHandle.PID_JASSHUTTER_NAME_FORCED_2BIT.ToString());
            // Each string read is requested with the trailing arguments 0 and 20.
            operationRequests.AddRange(ReadString(channelIndex, parameterIndex, 0, 20));

            parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterParameterHandle.PID_JASSHUTTER_NAME_CHANNEL_ALARM_1.ToString());
            operationRequests.AddRange(ReadString(channelIndex, parameterIndex, 0, 20));

            parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterParameterHandle.PID_JASSHUTTER_NAME_CHANNEL_ALARM_2.ToString());
            operationRequests.AddRange(ReadString(channelIndex, parameterIndex, 0, 20));

            // The list keeps the order forced name, alarm 1, alarm 2, which is the order the
            // requests will be handed on.
            return operationRequests;
        }

        /// <inheritdoc/>
        public override void Clear()
        {
            // A new list instead of Clear on the old one, so a caller still holding the previous
            // list keeps its contents.
            _ngfcShutters = new List<NgfcShutter>();
            // Clearing the inherited parameter collection forces GetNgfcShutterParameters to throw
            // for every channel until the parameter reads run again.
            ReadAllChannelParameters.Clear();
            ReadAllChannelNamesArgs.Clear();
        }

        public void GetExposedInternalValues(ushort channelIndex, Action<byte[]> responseAction)
        {
            // Each single-value read opens a read in the session with the argument 20 before the
            // operation is built; the same pattern repeats in every Get method below that takes a
            // response callback.
            Session.BeginRead(20);
            // Value index 1 in batch 3 are the two bytes after the channel in the payload; the
            // value index is also part of the operation name.
            byte valueResponseIndex = 1;
            byte responseBatchIndex = 3;
            var payloadList = new[] {valueResponseIndex, responseBatchIndex};
            // The 0x01 and 0x04 arguments are shared by every single-value read in this class;
            // only the value and batch indexes differ between them.
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            // The caller's callback receives the raw response bytes; no parsing happens here. The
            // operation name combines ExtensionParameter, the channel and the value index, so
            // reads of different values on one channel get different names.
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, valueResponseIndex));

            // Repeated mode keeps the read scheduled rather than sending it once, so the callback
            // can fire more than once.
            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        public void ReadShutterAllSlatusesOfOperation()
        {
            // Returns silently without scheduling anything until
            // GetAllNgfcShutterParametersOperation has set IsChannelEnabled.
            if (!IsChannelEnabled)
            {
                return;
            }
            // Value index 8 is the same value GetStatusOfOperation reads for one channel, here
            // read for every channel at once with a width of one byte each.
            const byte ValueResponseIndex = 8;
            const byte ValueOfResponseResponseBytesCount = 0x01;
            // RequestUtils selects the channels of the shutter function from the device
            // description and builds the list of channel and index bytes for them.
            List<byte> channelAndIndexes = RequestUtils.GetChannelAndIndexesPayload(DeviceDescriptionProvider, HexUtils.ConvertToHexString(ShutterFunctionId), ValueResponseIndex, ValueOfResponseResponseBytesCount);
            // The string is the operation name for the bulk read, and the response width 1 and
            // trailing 0 are forwarded together with the byte event that receives the results.
            ReadAllStatesFromChannel(channelAndIndexes, "ReadShutterAllSlatusesOfOperation",
                this.ReadAllSlatusesOfOperationEvent, ValueOfResponseResponseBytesCount, 0);
        }

        /// <summary>
        /// Reads value index 8 from batch 3 for one channel, the per-channel counterpart of
        /// ReadShutterAllSlatusesOfOperation.
        /// </summary>
        public void GetStatusOfOperation(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(20);
            byte valueResponseIndex = 8;
            byte batchIndex = 3;
            var payloadList = new[] { valueResponseIndex, batchIndex };
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, valueResponseIndex));

            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        /// <summary>
        /// Reads value index 46 for one channel; the batch is written relative to ZeroBatch, unlike
        /// the literal batch numbers in some of the other reads.
        /// </summary>
        public void GetLimitIsActive(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(20);

            const byte ValueResponseIndex = 46;
            // A const expression, so ZeroBatch must itself be a compile-time constant in the base
            // class.
            const byte ValueResponseBatchIndex = ZeroBatch + 3;
            var payloadList = new[] { ValueResponseIndex, ValueResponseBatchIndex };
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, ValueResponseIndex));

            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        /// <summary>
        /// Same gate as ReadShutterAllSlatusesOfOperation: nothing is scheduled until
        /// IsChannelEnabled is true.
        /// </summary>
        public void ReadAllShuttersPosition()
        {
            if (!IsChannelEnabled)
            {
                return;
            }
            // Value index 9 matches GetShutterPosition, read for every shutter channel with two
            // bytes each.
            const byte ValueResponseIndex = 9;
            const byte ValueOfResponseResponseBytesCount = 0x02;
            List<byte> channelAndIndexes = RequestUtils.GetChannelAndIndexesPayload(DeviceDescriptionProvider, HexUtils.ConvertToHexString(ShutterFunctionId), ValueResponseIndex, ValueOfResponseResponseBytesCount);
            // The explicit ushort type argument ties the two-byte width to
            // ReadAllShuttersPositionEvent.
            ReadAllStatesFromChannel<ushort>(channelAndIndexes, "ReadAllShuttersPosition",
                this.ReadAllShuttersPositionEvent, ValueOfResponseResponseBytesCount, 0);
        }


        /// <summary>
        /// Reads value index 9 for one channel from batch 4, the per-channel counterpart of
        /// ReadAllShuttersPosition.
        /// </summary>
        public void GetShutterPosition(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(20);
            byte valueResponseIndex = 9;
            byte batchIndex = 4;
            var payloadList = new[] { valueResponseIndex, batchIndex };
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, valueResponseIndex));

            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        /// <summary>
        /// Reads value index 2 from batch ZeroBatch + 3 for one channel and hands the raw bytes to
        /// the callback.
        /// </summary>
        public void GetSunProtectionStatuses(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(20);
            const byte ValueResponseIndex = 2;
            const byte ValueResponseBatchIndex = ZeroBatch + 3;
            var payloadList = new[] { ValueResponseIndex, ValueResponseBatchIndex };
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, ValueResponseIndex));

            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        /// <summary>
        /// Reads value index 6 from batch ZeroBatch + 3; it shares the batch with
        /// GetSunProtectionStatuses but is a separate repeated operation with its own name.
        /// </summary>
        public void GetSunProtectionStatusesBytes(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(20);
            const byte ValueResponseIndex = 6;
            const byte ValueResponseBatchIndex = ZeroBatch + 3;
            var payloadList = new[] { ValueResponseIndex, ValueResponseBatchIndex };
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, ValueResponseIndex));

            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        /// <summary>
        /// Reads value index 11 for one channel.
        /// </summary>
        public void GetScenesPosition(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(20);
            const byte ValueResponseIndex = 11;
            // Batch 34 is a literal, not an offset from ZeroBatch as in the neighbouring reads.
            const byte ValueResponseBatchIndex = 34;
            var payloadList = new[] { ValueResponseIndex, ValueResponseBatchIndex };
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, ValueResponseIndex));

            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        /// <summary>
        /// Reads value index 43 from batch ZeroBatch + 3 for one channel.
        /// </summary>
        public void GetSafetyAlarmsStatus(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(20);
            byte valueResponseIndex = 43;
            const byte ValueResponseBatchIndex = ZeroBatch + 3;
            var payloadList = new[] { valueResponseIndex, ValueResponseBatchIndex };
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, valueResponseIndex));

            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        /// <summary>
        /// Sends value 0 on the up/down input; returns false without touching the session when the
        /// dependency checker reports the input as disabled.
        /// </summary>
        public bool MoveUp(ushort channelIndex)
        {
            // The enabled check and the index lookup below both use the same handle string, so
            // they always refer to the same input.
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_UP_DOWN.ToString());

            // Returning here means no write is opened and nothing is scheduled; callers only learn
            // of the skip from the false result.
            if (!isShutterEnabled)
                return isShutterEnabled;

            // The write is opened in the session before the operation is built, the same order
            // every command in this class follows.
            Session.BeginWrite(20);
            // The input index comes from the device description for this channel, so the same
            // handle can map to different indexes on different channels.
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_UP_DOWN.ToString());
            const byte InputValueLenght = 0x01;
            const byte UpCommand = 0x00;
            // Payload tail is input index, value length 1, value; with 0x86/0x05 this layout is
            // shared by every command below.
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, UpCommand });
            // No response callback is given, so the command is fire-and-forget from this class's
            // point of view; the name uses ChannelInput, the channel and the input index.
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            // High priority and OneTime mode: the command is sent once, ahead of the repeating
            // NormalReply reads.
            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            // At this point the value is always true, since the false case returned earlier.
            return isShutterEnabled;
        }

        /// <summary>
        /// Sends value 1 on the up/down input, the only difference from MoveUp.
        /// </summary>
        public bool MoveDown(ushort channelIndex)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_UP_DOWN.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_UP_DOWN.ToString());
            const byte InputValueLenght = 0x01;
            const byte DownCommand = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, DownCommand });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends value 0 on the stop/step input; the handle string is computed once and reused for
        /// the check and the index lookup.
        /// </summary>
        public bool StepUp(ushort channelIndex)
        {
            var inputHandle = NgfcShutterInputHandle.AL_JASSHUTTER_STOP_STEP.ToString();
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, inputHandle);

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);

            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, inputHandle);
            const byte InputValueLenght = 0x01;
            const byte StepUpCommand = 0x00;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, StepUpCommand });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends value 1 on the stop/step input, the only difference from StepUp.
        /// </summary>
        public bool StepDown(ushort channelIndex)
        {
            var inputHandle = NgfcShutterInputHandle.AL_JASSHUTTER_STOP_STEP.ToString();
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, inputHandle);

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);

            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, inputHandle);
            const byte InputValueLenght = 0x01;
            const byte StepDownCommand = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, StepDownCommand });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends value 0x01 on the stop/step input, the same input and value StepDown sends.
        /// </summary>
        public bool Stop(ushort channelIndex)
        {
            var inputHandle = NgfcShutterInputHandle.AL_JASSHUTTER_STOP_STEP.ToString();
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, inputHandle);

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, inputHandle);
            const byte InputValueLenght = 0x01;
            const byte StepDownCommand = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, StepDownCommand });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends value 0 on the reference-travel input.
        /// </summary>
        public bool TriggerReferenceTravel(ushort channelIndex)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_REFERENCE_TRAVEL.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_REFERENCE_TRAVEL.ToString());
            const byte InputValueLenght = 0x01;
            const byte CompleteCommand = 0x00;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, CompleteCommand });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends value 0 on the calibration-travel input.
        /// </summary>
        public bool TriggerCalibrationTravel(ushort channelIndex)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_CALIBRATION_TRAVEL.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_CALIBRATION_TRAVEL.ToString());
            const byte InputValueLenght = 0x01;
            const byte CompleteCommand = 0x00;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, CompleteCommand });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends the caller's byte unchanged on the height-position input; no range check is made
        /// here.
        /// </summary>
        public bool MoveToHeightPosition(ushort channelIndex, byte heightPosition)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_HEIGHT_POSITION.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_HEIGHT_POSITION.ToString());
            const byte InputValueLenght = 0x01;
            // heightPosition goes straight into the value byte, so its meaning is whatever the
            // device assigns to 0 through 255.
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, heightPosition });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends the caller's byte unchanged on the slat-position input, with no range check.
        /// </summary>
        public bool MoveToSlatPosition(ushort channelIndex, byte slatPosition)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SLATPOSITION.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SLATPOSITION.ToString());
            const byte InputValueLenght = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, slatPosition });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends 1 when limitTravel is true and 0 when false on the limit-travel input.
        /// </summary>
        public bool LimitTravelRange(ushort channelIndex, bool limitTravel)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_LIMIT_TRAVEL.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_LIMIT_TRAVEL.ToString());
            const byte InputValueLenght = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, limitTravel ? (byte)1 : (byte)0 });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// The check and the write both use the calibration-travel input, sending value 0.
        /// </summary>
        public bool MoveUpLimited(ushort channelIndex)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_CALIBRATION_TRAVEL.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_CALIBRATION_TRAVEL.ToString());
            const byte InputValueLenght = 0x01;
            const byte UpLimitedCommand = 0x00;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, UpLimitedCommand });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Same input as MoveUpLimited, sending value 1 instead of 0.
        /// </summary>
        public bool MoveDownLimited(ushort channelIndex)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_CALIBRATION_TRAVEL.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_CALIBRATION_TRAVEL.ToString());
            const byte InputValueLenght = 0x01;
            const byte DownLimitedCommand = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, DownLimitedCommand });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends a one-based scene number as a zero-based value on the 8-bit scene input.
        /// </summary>
        public bool RecallScene(ushort channelIndex, byte sceneNumber)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SCENE_8_BIT.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SCENE_8_BIT.ToString());
            const byte InputValueLenght = 0x01;
            // Scene 1 becomes 0 and scene 16 becomes 15; scene 0 gives -1, which the byte cast
            // turns into 255 in the default unchecked context.
            byte commandByte = (byte)(sceneNumber - 1);
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, commandByte });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Stores a scene through the same 8-bit scene input RecallScene uses, distinguished only
        /// by the value range.
        /// </summary>
        public bool StoreScene(ushort channelIndex, byte sceneNumber)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SCENE_8_BIT.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SCENE_8_BIT.ToString());
            const byte InputValueLenght = 0x01;
            // Scene 1 becomes 128 (0x80) and scene 16 becomes 143, so store values sit above the
            // recall values; scene 129 gives 256, which the cast wraps to 0, the same byte as
            // recalling scene 1.
            byte commandByte = (byte)(sceneNumber + 127);
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, commandByte });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends one forced-operation byte whose polarity depends on the mode; returns false for
        /// Unknown or a disabled input.
        /// </summary>
        public bool Set1BitForcedOperation(ushort channelIndex, bool isForcedOperation, ForcedOperationMode forcedOperationMode)
        {
            // Unknown is rejected before the dependency checker is consulted, so no session write
            // is opened for it.
            if (forcedOperationMode ==  ForcedOperationMode.Unknown)
                return false;

            // Unlike most commands here, the forced-operation input is checked under its own
            // handle.
            bool isShutterForcedOperationEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_FORCED_OPERATION.ToString());

            if (!isShutterForcedOperationEnabled)
                return isShutterForcedOperationEnabled;
            Session.BeginWrite(20);

            var forcedOperationIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_FORCED_OPERATION.ToString());
            const byte InputValueLenght = 0x01;

            // Starts at 0, so any mode other than the three handled below sends 0 whatever
            // isForcedOperation is.
            byte forcedOperation = 0;
            // Inverted polarity: isForcedOperation true sends 0 and false sends 1.
            if(forcedOperationMode == ForcedOperationMode.Activated1Bit0Active)
               forcedOperation = (byte)(isForcedOperation ? 0 : 1);

            // Direct polarity for both the 1-bit active-high mode and the 2-bit mode: true sends 1
            // and false sends 0.
            if (forcedOperationMode == ForcedOperationMode.Activated1Bit1Active || forcedOperationMode == ForcedOperationMode.Activated2Bit)
                forcedOperation = (byte)(isForcedOperation ? 1 : 0);

            // The resolved forced-operation index is both the first payload byte and part of the
            // operation name.
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { forcedOperationIndex, InputValueLenght, forcedOperation });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, forcedOperationIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            // True here means the write was scheduled; false came from either the Unknown check or
            // the disabled input.
            return isShutterForcedOperationEnabled;
        }

        /// <summary>
        /// Packs two booleans into one value on the forced-operation input; the mode is used only
        /// to reject Unknown.
        /// </summary>
        public bool Set2BitForcedOperation(ushort channelIndex, bool bit1, bool bit2, ForcedOperationMode forcedOperationMode)
        {
            // Returns false before any dependency check, matching Set1BitForcedOperation.
            if (forcedOperationMode == ForcedOperationMode.Unknown)
                return false;

            bool isShutterForcedOperationEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_FORCED_OPERATION.ToString());

            if (!isShutterForcedOperationEnabled)
                return isShutterForcedOperationEnabled;


            // Here the write is opened before the input index is looked up, unlike the other
            // commands, which look the index up first.
            Session.BeginWrite(20);
            const byte InputValueLenght = 0x01;
            byte forcedOperation = 0;
            // bit1 and bit2 both true gives 3.
            if (bit1 && bit2)
            {
                forcedOperation = 3;
            }
            // bit1 true and bit2 false gives 2; with bit1 false the value stays 0 whatever bit2
            // is, so (false, true) and (false, false) send the same byte.
            if (bit1 == true && bit2 == false)
            {
                forcedOperation = 2;
            }

            // The index lookup uses the same handle string as the enabled check above.
            var forcedOperationIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_FORCED_OPERATION.ToString());
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex,
                new byte[] { forcedOperationIndex, InputValueLenght, forcedOperation });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, forcedOperationIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterForcedOperationEnabled;
        }

        /// <summary>
        /// Sends 1 or 0 for automaticControl on the automatic-activation input.
        /// </summary>
        public bool SetAutomaticControl(ushort channelIndex, bool automaticControl)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_ACTIVATION_AUTOMATIC.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_ACTIVATION_AUTOMATIC.ToString());
            const byte InputValueLenght = 0x01;
            // The bool is mapped inline to 1 or 0; the same mapping is used by every boolean
            // setter below.
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, (byte)(automaticControl ? 1 : 0) });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends 1 or 0 for directControl on the direct-mode-disable input.
        /// </summary>
        public bool SetDirectControl(ushort channelIndex, bool directControl)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_DIRECT_MODE_DISABLE.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_DIRECT_MODE_DISABLE.ToString());
            const byte InputValueLenght = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, (byte)(directControl ? 1 : 0) });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends 1 or 0 for the parameter named directControl on the automatic-mode-disable input.
        /// </summary>
        public bool SetAutomaticBlocked(ushort channelIndex, bool directControl)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_AUTOMATIC_MODE_DISABLE.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_AUTOMATIC_MODE_DISABLE.ToString());
            const byte InputValueLenght = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, (byte)(directControl ? 1 : 0) });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends 1 or 0 for sun on the sun input.
        /// </summary>
        public bool SetSun(ushort channelIndex, bool sun)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SUN.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SUN.ToString());
            const byte InputValueLenght = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, (byte)(sun ? 1 : 0) });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends 1 or 0 for presence on the presence-active input.
        /// </summary>
        public bool SetPresence(ushort channelIndex, bool presence)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_PRESENCE_ACTIVE.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_PRESENCE_ACTIVE.ToString());
            const byte InputValueLenght = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, (byte)(presence ? 1 : 0) });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends the caller's byte unchanged on the sun-height input, with no range check.
        /// </summary>
        public bool SetHeightForSun(ushort channelIndex, byte heightPosition)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SUN_HEIGHT.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SUN_HEIGHT.ToString());
            const byte InputValueLenght = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, heightPosition });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Sends the caller's byte unchanged on the sun-slat input, with no range check.
        /// </summary>
        public bool SetSlatForSun(ushort channelIndex, byte slatPosition)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SUN_SLAT.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_SUN_SLAT.ToString());
            const byte InputValueLenght = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, slatPosition });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Takes no value from the caller and always sends 1 on the up-shading input.
        /// </summary>
        public bool SetWorkingPosition(ushort channelIndex)
        {
            bool isShutterEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_UP_SHADING.ToString());

            if (!isShutterEnabled)
                return isShutterEnabled;

            Session.BeginWrite(20);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcShutterInputHandle.AL_JASSHUTTER_UP_SHADING.ToString());
            const byte InputValueLenght = 0x01;
            // The constant 1 is the only value this method can send.
            const byte CompleteCommand = 0x01;
            byte[] payload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex, new byte[] { inputIndex, InputValueLenght, CompleteCommand });
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, payload, null, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Pellabex.Communication.Command.ChannelInput, channelIndex, inputIndex));

            CommunicationController.Schedule(operation, Priority.High, ExecutionMode.OneTime);

            return isShutterEnabled;
        }

        /// <summary>
        /// Reads value index 7 from batch ZeroBatch + 4 for one channel; the raw bytes go to the
        /// callback without conversion.
        /// </summary>
        public void GetRoomTemperature(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(20);
            byte valueResponseIndex = 7;
            // Unlike most reads here, the value index is a local variable and only the batch is
            // const; both are fixed for every call.
            const byte ValueResponseBatchIndex = ZeroBatch + 4;
            var payloadList = new[] { valueResponseIndex, ValueResponseBatchIndex };
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, valueResponseIndex));

            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        /// <summary>
        /// Reads value index 44 from batch ZeroBatch + 6 for one channel.
        /// </summary>
        public void GetTravelTimeUpViaDetection(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(20);
            const byte ValueResponseIndex = 44;
            const byte ValueResponseBatchIndex = ZeroBatch + 6;
            var payloadList = new[] { ValueResponseIndex, ValueResponseBatchIndex };
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, ValueResponseIndex));

            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        /// <summary>
        /// Reads value index 45 from batch ZeroBatch + 6, the neighbour of the value
        /// GetTravelTimeUpViaDetection reads.
        /// </summary>
        public void GetTravelTimeDownViaDetection(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(20);
            const byte ValueResponseIndex = 45;
            const byte ValueResponseBatchIndex = ZeroBatch + 6;
            var payloadList = new[] { ValueResponseIndex, ValueResponseBatchIndex };
            byte[] payload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex, payloadList);
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, payload, responseAction, ZeroResendPeriod)
                .BuildOperation(OperationNameCreator
                    .CreateChannelOperationName(Pellabex.Communication.Command.ExtensionParameter, channelIndex, ValueResponseIndex));

            CommunicationController.Schedule(operation, Priority.NormalReply, ExecutionMode.Repeated);
        }

        /// <summary>
        /// Overrides the base list of parameter names; each entry is an enum member's ToString, so
        /// the strings equal the member names and renaming a member changes what is requested.
        /// </summary>
        public override IEnumerable<string> GetNeddedParameters()
        {
            // A new list is built on every call, so callers can modify the result without
            // affecting later calls.
            return new List<string>
            {
                NgfcShutterParameterHandle.PID_JASSHUTTER_OPERATION_MODE.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_2.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_3.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_4.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_SUN_PROTECTION.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_HEATING_COOLING.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_OVERHEAT_PROTECTION.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SUN_0.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SUN_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SP_SUN_DELAY_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SP_SUN_DELAY_0.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_DELAY_PRESENCE_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_DELAY_PRESENCE_0.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEATING_0.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_COOLING_0.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_HC_SUN_DELAY_0.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEATING_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_COOLING_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_HC_SUN_DELAY_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_UPPER_OVERHEAT_LIMIT.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_OVERHEAT.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_OBJ_LIMIT_TRAVEL_RANGE.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_TOTAL_TURNING_SLATS.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_NUMR_OF_SLAT_TURNS.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_DUR_OF_TOTAL_SLAT_ADJUST.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_TRAVEL_TIME_UP.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_TRAVEL_TIME_DOWN.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_OBJECT_CALIBRATION_TRAVEL.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SECTOR.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_SCENES.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_LOGIC_CHANNEL.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_2.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_3.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_4.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_5.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SLAT_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SLAT_2.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SLAT_3.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SLAT_4.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SLAT_5.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_2.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_3.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_4.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_5.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_6.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_7.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_8.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_2.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_2.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_2.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_3.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_3.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_3.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_4.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_4.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_4.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_5.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_5.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_5.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_6.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_6.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_6.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_7.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_7.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_7.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_8.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_8.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_8.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_9.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_9.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_9.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_10.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_10.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_10.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_11.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_11.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_11.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_12.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_12.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_12.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_13.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_13.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_13.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_14.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_14.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_14.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_15.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_15.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_15.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_USE_SCENE_16.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_CYTEZA_SCENE_NO_16.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SCENE_DELAY_16.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_CHANNEL_ALARM_1.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_CHANNEL_ALARM_2.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_FORCED_2BIT.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_TRAVEL_TIME_DETECTION.ToString(),
                NgfcShutterParameterHandle.PID_JASSHUTTER_SLAT_WORKING_POSITON_ENABLED.ToString()
            };
        }

        /// <summary>
        /// Explicit implementation of the service interface that forwards to the GetChannelName
        /// this class inherits, keeping that member's behaviour for interface callers.
        /// </summary>
        string Extension.NGFC.Communication.Services.Interfaces.INgfcShutterService.GetChannelName(ushort channelIndex, string handle) => GetChannelName(channelIndex, handle);

        /// <summary>
        /// Explicit implementation of IService that forwards to the inherited IsSimulatedDevice.
        /// </summary>
        bool Pellabex.Communication.Services.Interfaces.IService.IsSimulatedDevice() => IsSimulatedDevice();
    }
}
