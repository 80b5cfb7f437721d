/*
 * Builds, caches and clears a safety model for the device, and creates or schedules the device
 * operations that feed and act on it. Read operations from GetAllNgfcSafetyParametersOperation and
 * GetSafetyNamesOperation yield results that end up in the base collections
 * ReadAllChannelParameters and ReadAllChannelNamesArgs. GetNgfcSafetyParameters then turns the
 * parameter results into an NgfcSafety once and keeps it until Clear runs. SetSafetyAlarmStatus
 * and GetSafetyPriorityAlarmStatuses schedule invocations on the communication controller.
 * SetSafetyAlarmStatus dereferences DependencyChecker, so that property must be assigned before it
 * is called.
 */
using Pellabex.Binary.Utils;
using Pellabex.Communication;
using Pellabex.Communication.Model.Parameters;
using Pellabex.Communication.Requests;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Communication.Services;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Interfaces;
using Pellabex.Models;
using Pellabex.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Model;
using Extension.NGFC.Xml.Interfaces;

namespace Extension.NGFC.Communication.Services
{
    /// <summary>
    /// Provides access to a NGFC Safety and its parameters.
    /// </summary>
    public class NgfcSafetyService : BaseService, INgfcSafetyService
    {
        /// <summary>
        /// Looked up in the device description by its HexUtils.ConvertToHexString form, both when
        /// building the model and when building read operations.
        /// </summary>
        private const ushort SafetyFunctionId = 0xE003;
        /// <summary>
        /// Passed to Session.BeginWrite and Session.BeginRead before the alarm operations are
        /// built.
        /// </summary>
        private const int SafetySessionFunctionId = 20;

        /// <summary>
        /// Lazily built cache; it stays in use until Clear resets it, so results read later are
        /// ignored until then.
        /// </summary>
        private NgfcSafety _ngfcSafety;

        /// <inheritdoc />
        bool INgfcSafetyService.IsChannelEnabled { get => base.IsChannelEnabled; set => base.IsChannelEnabled = value; }

        /// <summary>
        /// Gets or sets the <see cref="INgfcDependencyChecker"/> of the <see cref="NgfcSafetyService"/>.
        /// </summary>
        public INgfcDependencyChecker DependencyChecker { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NgfcSafetyService"/> class.
        /// </summary>
        /// <param name="communicationController">The <see cref="ICommunicationController"/> to implement.</param>
        /// <param name="session">The <see cref="ISession"/> to implement.</param>
        /// <param name="operationCreator">The <see cref="IOperationCreator"/> to implement.</param>
        /// <param name="deviceDescriptionProvider">The <see cref="IDeviceDescriptionProvider"/> to implement.</param>
        /// <param name="framesService">The <see cref="IFramesService"/> to implement.</param>
        public NgfcSafetyService(ICommunicationController communicationController, ISession session, IOperationCreator operationCreator, IDeviceDescriptionProvider deviceDescriptionProvider, IFramesService framesService) :
            base(communicationController, session, operationCreator, deviceDescriptionProvider, framesService)
        {
        }

        /// <summary>
        /// Gets the <see cref="NgfcSafety"/> parameters of the device.
        /// </summary>
        /// <returns>The safety parameters of the device.</returns>
        public NgfcSafety GetNgfcSafetyParameters()
        {
            // Only the first call builds the model; later calls return the same instance even if
            // new read results have arrived.
            if (_ngfcSafety == null)
            {
                // Sorting by BatchIndex hands the batches to NgfcSafety in ascending order,
                // whatever order they were received in.
                List<ReadAllChannelParametersArgs> readArgs = ReadAllChannelParameters.OrderBy(x => x.BatchIndex).ToList();
                if (!readArgs.Any())
                {
                    // Thrown when no read results are stored yet, for example before the read
                    // operations ran or right after Clear.
                    throw new ArgumentNullException($"There are no safety parameters.");
                }

                // First throws if the device description has no function with the safety id.
                Function function = DeviceDescriptionProvider.DeviceDescription.Functions.First(x => x.Id == HexUtils.ConvertToHexString(SafetyFunctionId));

                _ngfcSafety = new NgfcSafety(readArgs, function);
            }

            return _ngfcSafety;
        }

        /// <summary>
        /// Gets all the safety parameter read operations of the device.
        /// </summary>
        /// <returns>Returns a collection of the safety parameter read operations.</returns>
        public IEnumerable<IOperationRequest> GetAllNgfcSafetyParametersOperation(ushort channelIndex)
        {
            // channelIndex is 1-based, so channel 1 maps to Channels[0] and channel 0 cannot be
            // indexed. The shared IsChannelEnabled flag is overwritten as a side effect and
            // reflects the last channel queried.
            IsChannelEnabled = DeviceDescriptionProvider.DeviceDescription.Channels[channelIndex - 1].Function != null;

            if (!IsChannelEnabled)
            {
                // An empty list rather than null lets callers enumerate the result without
                // checking.
                return new List<IOperationRequest>();
            }

            return GetAllNeeddedParametersOperations(channelIndex, HexUtils.ConvertToHexString(SafetyFunctionId));
        }

        /// <inheritdoc />
        public IEnumerable<IOperationRequest> GetSafetyNamesOperation(ushort channelIndex)
        {
            IsChannelEnabled = DeviceDescriptionProvider.DeviceDescription.Channels[channelIndex - 1].Function != null;

            if (!IsChannelEnabled)
            {
                return new List<IOperationRequest>();
            }

            // Each string read can produce more than one operation, so results are collected with
            // AddRange.
            List<IOperationRequest> operations = new List<IOperationRequest>();

            // Runs for i = 1 to 8, building the eight name handles from
            // PID_JASSAFETY_SAFETY_NAME_1 to PID_JASSAFETY_SAFETY_NAME_8. Each is resolved to a
            // parameter index for this channel and read with the fixed arguments 0x0 and 20.
            for (int i = 1; i < 9; i++)
            {
                byte parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex, "PID_JASSAFETY_SAFETY_NAME_" + i);
                operations.AddRange(ReadString(channelIndex, parameterIndex, 0x0, 20));
            }

            return operations;
        }

        /// <summary>
        /// Clears the data of the service.
        /// </summary>
        public override void Clear()
        {
            // All three stores are reset together, so the next GetNgfcSafetyParameters call
            // rebuilds the model from fresh read results.
            _ngfcSafety = null;
            ReadAllChannelParameters.Clear();
            ReadAllChannelNamesArgs.Clear();
        }

        /// <summary>
        /// Sets the status of the <see cref="SafetyAlarmType"/> to on or off.
        /// </summary>
        /// <param name="channelIndex">Index of the channel.</param>
        /// <param name="safetyAlarmType">The alarm type.</param>
        /// <param name="activate">Determines wether to set the alarm status to on or off.</param>
        public bool SetSafetyAlarmStatus(ushort channelIndex, SafetyAlarmType safetyAlarmType, bool activate)
        {
            // The write session is begun before the input check, so it is also begun when the
            // method returns false without scheduling.
            Session.BeginWrite(SafetySessionFunctionId);

            // Placeholder only; the real index is resolved from the device description below.
            byte functionIndex = 0;
            bool inputEnabled = false;
            // Any alarm type not matched by the switch falls through the default branch and keeps
            // this handle, SAFETY_1.
            NgfcSafetyInputHandle inputHandle = NgfcSafetyInputHandle.AL_JASSAFETY_SAFETY_1;

            switch (safetyAlarmType)
            {
                case SafetyAlarmType.Alarm1:
                    inputHandle = NgfcSafetyInputHandle.AL_JASSAFETY_SAFETY_1;
                    break;
                case SafetyAlarmType.Alarm2:
                    inputHandle = NgfcSafetyInputHandle.AL_JASSAFETY_SAFETY_2;
                    break;
                case SafetyAlarmType.Alarm3:
                    inputHandle = NgfcSafetyInputHandle.AL_JASSAFETY_SAFETY_3;
                    break;
                case SafetyAlarmType.Alarm4:
                    inputHandle = NgfcSafetyInputHandle.AL_JASSAFETY_SAFETY_4;
                    break;
                case SafetyAlarmType.Alarm5:
                    inputHandle = NgfcSafetyInputHandle.AL_JASSAFETY_SAFETY_5;
                    break;
                case SafetyAlarmType.Alarm6:
                    inputHandle = NgfcSafetyInputHandle.AL_JASSAFETY_SAFETY_6;
                    break;
                case SafetyAlarmType.Alarm7:
                    inputHandle = NgfcSafetyInputHandle.AL_JASSAFETY_SAFETY_7;
                    break;
                case SafetyAlarmType.Alarm8:
                    inputHandle = NgfcSafetyInputHandle.AL_JASSAFETY_SAFETY_8;
                    break;
                default:
                    break;
            }

            // The enum member name is the lookup key, so the handle names must match the names in
            // the device description.
            functionIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, inputHandle.ToString());
            inputEnabled = DependencyChecker.IsInputEnabled(channelIndex, inputHandle.ToString());

            // A disabled input returns false and schedules nothing.
            if (!inputEnabled)
            {
                return inputEnabled;
            }

            byte parameterIndex = 1;

            // The last payload byte is 1 to activate the alarm or 0 to deactivate it. The other
            // values are fixed and come from the resolved indices.
            byte[] payload = RequestUtils.BuildRequestPayload(134, 5, channelIndex,
                     functionIndex,
                     parameterIndex,
                     activate ? (byte)1 : (byte)0);

            // The operation name combines Command.Invoke with the channel and function index.
            var operation = Builder
                .InvokeFunctionProperty(218, 0, payload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Invoke, channelIndex, functionIndex));

            // Scheduling does not wait for the device, so true means the operation was queued, not
            // that the alarm status changed.
            CommunicationController.Schedule(operation, Priority.Normal, ExecutionMode.InParallel);
            
            return inputEnabled;
        }

        /// <summary>
        /// Gets the priority alarm status of all safeties on a channel.
        /// </summary>
        /// <param name="channelIndex">The parameter to use in the payload.</param>
        /// <param name="responseAction">The action to perform when the operation successfully gets executed.</param>
        public void GetSafetyPriorityAlarmStatuses(ushort channelIndex, Action<byte[]> responseAction)
        {
            // Unlike the write path, no dependency check is made before reading.
            Session.BeginRead(SafetySessionFunctionId);

            // Fixed indices are used here instead of a lookup in the device description.
            byte functionIndex = 1;
            byte parameterIndex = 3;

            byte[] payload = RequestUtils.BuildRequestPayload(1, 4, channelIndex,
                          functionIndex,
                          parameterIndex);

            // responseAction receives the raw response bytes and is the only way the statuses
            // reach the caller.
            var operation = Builder
                .InvokeFunctionProperty(227, 0, payload, responseAction)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Read, channelIndex, functionIndex));

            // Scheduled at Highest priority with IgnoreExistingSimilar, so the controller decides
            // how repeated polls that are already queued are handled.
            CommunicationController.Schedule(operation, Priority.Highest, ExecutionMode.IgnoreExistingSimilar);
        }

        #region NGFC Methods

        /// <inheritdoc />
        public override IEnumerable<string> GetNeddedParameters()
        {
            // One activation flag per safety input, matching the eight alarm types handled by
            // SetSafetyAlarmStatus.
            return new List<string>()
            {
                "PID_JASSAFETY_SAFETY_ACTIVATED_1",
                "PID_JASSAFETY_SAFETY_ACTIVATED_2",
                "PID_JASSAFETY_SAFETY_ACTIVATED_3",
                "PID_JASSAFETY_SAFETY_ACTIVATED_4",
                "PID_JASSAFETY_SAFETY_ACTIVATED_5",
                "PID_JASSAFETY_SAFETY_ACTIVATED_6",
                "PID_JASSAFETY_SAFETY_ACTIVATED_7",
                "PID_JASSAFETY_SAFETY_ACTIVATED_8",
            };
        }

        /// <inheritdoc />
        public void SetIsChannelEnabled(bool isEnabled)
        {
            // Lets callers set the shared flag directly; the operation builders above overwrite it
            // from the channel's function on their next call.
            IsChannelEnabled = isEnabled;
        }

        #endregion NGFC Methods


        /// <summary>
        /// Explicit interface implementation that exposes the base GetChannelName through
        /// INgfcSafetyService.
        /// </summary>
        string INgfcSafetyService.GetChannelName(ushort channelIndex, string handle)
        {
            return GetChannelName(channelIndex, handle);
        }
    }
}
