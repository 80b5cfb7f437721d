/*
 * Reads and caches the device-wide settings of function 0xE006 and sends shutter commands, always
 * through channel 1. Every command method follows one shape: it opens a write with
 * Session.BeginWrite and looks up an input index in the device description. It then packs that
 * index, a constant 1 and one value byte into a payload, wraps the payload in an
 * InvokeFunctionProperty operation and schedules it for immediate execution. The scene commands
 * first ask DependencyChecker whether the scene input is enabled and send nothing when it is not.
 * The settings model is built once from ReadAllChannelParameters and kept until Clear.
 */
using Autofac;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication;
using lanleLor.Communication.PropertiesGenerator;
using Pellabex.Binary.Utils;
using Pellabex.Communication;
using Pellabex.Communication.Requests;
using Pellabex.Communication.Responses;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Communication.Services;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Interfaces;
using Pellabex.Models;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Xml.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.Communication.Services
{
    public class NgfcDeviceService : BaseService, INgfcDeviceService
    {
        /// <summary>
        /// Lazily built settings model. It stays null until GetNgfcDeviceParameters succeeds and
        /// again after Clear.
        /// </summary>
        private NgfcDeviceModel _ngfcDevice;

        public INgfcDependencyChecker DependencyChecker { get; set; }

        /// <summary>
        /// Every read and command in this class targets this channel. The field is private and
        /// never reassigned, so it is always 1.
        /// </summary>
        private ushort channelIndex = 1;

        public NgfcDeviceService(ICommunicationController communicationController, ISession session, IOperationCreator operationCreator, IDeviceDescriptionProvider deviceDescriptionProvider, IFramesService framesService)
            : base(communicationController, session, operationCreator, deviceDescriptionProvider, framesService) { }

        /// <summary>
        /// Builds the cached model on first use from the Data of each collected entry, in
        /// collection order, without sorting by BatchIndex. It throws ArgumentNullException when
        /// nothing has been collected, and First throws InvalidOperationException when function
        /// 0xE006 is missing. After either throw the cache stays null.
        /// </summary>
        public NgfcDeviceModel GetNgfcDeviceParameters()
        {
            if (_ngfcDevice == null)
            {
                var parameters = ReadAllChannelParameters
                .Select(x => x.Data)
                .ToList();

                if (parameters == null || parameters.Any() == false)
                    throw new ArgumentNullException("There are no device parameters.");

                var functionModel = DeviceDescriptionProvider.DeviceDescription.Functions.First(x => x.Id == ((ushort)0xE006).ConvertToHexString());
                _ngfcDevice = new NgfcDeviceModel(parameters, functionModel);
            }

            return _ngfcDevice;
        }

        /// <summary>
        /// Creates, without running, the read requests for all parameters of function 0xE006 on
        /// channel 1. The inherited IsChannelEnabled flag is switched on first and is not reset
        /// here.
        /// </summary>
        public IEnumerable<IOperationRequest> GetAllNgfcDeviceParametersOperation()
        {
            IsChannelEnabled = true;
            return GetAllParametersOperations(channelIndex, ((ushort)0xE006).ConvertToHexString(), 0x01, 0x00);
        }

        /// <summary>
        /// Drops the cached model and the collected entries so the next GetNgfcDeviceParameters
        /// rebuilds from fresh data. If the collection were not emptied, old entries would be mixed
        /// into the new model.
        /// </summary>
        public override void Clear()
        {
            _ngfcDevice = null;
            ReadAllChannelParameters.Clear();
        }

        /// <summary>
        /// Writes 1 to the common up/down input when moveUp is true and 0 when it is false. It
        /// returns true once the operation is scheduled and inspects no result, so the return value
        /// does not report what the device did.
        /// </summary>
        public bool MoveAllShutters(bool moveUp)
        {
            Session.BeginWrite(0x14);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcDeviceInputHandle.AL_JASDEVICE_COMMON_TRAVEL_UP_DOWN.ToString());
            byte sendToFollowerChannels = 1;
            var moveUpDown = moveUp ? (byte)1 : (byte)0;
            // The payload data is three bytes in a fixed order: input index,
            // sendToFollowerChannels (always 1 here), then the value byte. Every command in this
            // class uses the same layout.
            var payload = RequestUtils.BuildRequestPayload(0x86, 5, channelIndex, new byte[] { inputIndex, sendToFollowerChannels, moveUpDown });

            // Builder is cast to IChainable to reach InvokeFunctionProperty; the cast throws
            // InvalidCastException if Builder does not implement that interface.
            var operation = ((IChainable)Builder)
                .InvokeFunctionProperty(0xDA, 0, payload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WriteChannelInput, channelIndex, inputIndex), null);

            // The operation is scheduled with normal priority in immediate mode, and the method
            // returns right after scheduling.
            CommunicationController.Schedule(operation, Priority.Normal, ExecutionMode.Immediate);

            return true;
        }

        public bool StopMovingAllShutters()
        {
            Session.BeginWrite(0x14);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcDeviceInputHandle.AL_JASDEVICE_COMMON_TRAVEL_STOP.ToString());
            byte sendToFollowerChannels = 1;
            // The stop input always receives 1, so this command takes no parameter.
            byte stop = 1;
            var payload = RequestUtils.BuildRequestPayload(0x86, 5, channelIndex, new byte[] { inputIndex, sendToFollowerChannels, stop });

            var operation = ((IChainable)Builder)
                .InvokeFunctionProperty(0xDA, 0, payload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WriteChannelInput, channelIndex, inputIndex), null);

            CommunicationController.Schedule(operation, Priority.Normal, ExecutionMode.Immediate);

            return true;
        }

        /// <summary>
        /// shutterPosition is sent unchanged as the value byte. Nothing here checks its range, so
        /// any value from 0 to 255 reaches the payload.
        /// </summary>
        public bool MoveShuttersToPosition(byte shutterPosition)
        {
            Session.BeginWrite(0x14);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcDeviceInputHandle.AL_JASDEVICE_COMMON_HEIGHT.ToString());
            byte sendToFollowerChannels = 1;
            var payload = RequestUtils.BuildRequestPayload(0x86, 5, channelIndex, new byte[] { inputIndex, sendToFollowerChannels, shutterPosition });

            var operation = ((IChainable)Builder)
                .InvokeFunctionProperty(0xDA, 0, payload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WriteChannelInput, channelIndex, inputIndex), null);

            CommunicationController.Schedule(operation, Priority.Normal, ExecutionMode.Immediate);

            return true;
        }

        /// <summary>
        /// Uses the same layout as MoveShuttersToPosition but targets the common slat-position
        /// input. slatsPosition is not range-checked either.
        /// </summary>
        public bool AdjustSlatsPosition(byte slatsPosition)
        {
            Session.BeginWrite(0x14);
            var inputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcDeviceInputHandle.AL_JASDEVICE_COMMON_SLATPOSITION.ToString());
            byte sendToFollowerChannels = 1;
            var payload = RequestUtils.BuildRequestPayload(0x86, 5, channelIndex, new byte[] { inputIndex, sendToFollowerChannels, slatsPosition });

            var operation = ((IChainable)Builder)
                .InvokeFunctionProperty(0xDA, 0, payload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WriteChannelInput, channelIndex, inputIndex), null);

            CommunicationController.Schedule(operation, Priority.Normal, ExecutionMode.Immediate);

            return true;
        }

        /// <summary>
        /// Returns false and sends nothing when DependencyChecker reports the 8-bit scene input as
        /// disabled. Otherwise it schedules the recall and returns true. DependencyChecker must be
        /// assigned first, or this call throws NullReferenceException.
        /// </summary>
        public bool RecallScene(byte sceneNumber)
        {
            var isSceneDependencyEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcDeviceInputHandle.AL_JASDEVICE_COMMON_SCENE_8_BIT.ToString());

            if (isSceneDependencyEnabled == false)
                return isSceneDependencyEnabled;

            Session.BeginWrite(0x14);
            var sceneInputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcDeviceInputHandle.AL_JASDEVICE_COMMON_SCENE_8_BIT.ToString());
            byte sendToFollowerChannels = 1;
            // The caller numbers scenes from 1 and the value byte counts from 0, so scene 1 is
            // sent as 0 and scene 64 as 63. Scene 0 gives -1, which the cast turns into 255 under
            // C#'s default unchecked conversion.
            byte recallSceneCommandNumber = (byte)(sceneNumber - 1);
            var payload = RequestUtils.BuildRequestPayload(0x86, 5, channelIndex, new byte[] { sceneInputIndex, sendToFollowerChannels, recallSceneCommandNumber });

            var operation = ((IChainable)Builder)
                .InvokeFunctionProperty(0xDA, 0, payload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WriteChannelInput, channelIndex, sceneInputIndex), null);

            CommunicationController.Schedule(operation, Priority.Normal, ExecutionMode.Immediate);

            return isSceneDependencyEnabled;
        }

        /// <summary>
        /// Performs the same dependency check and builds the same payload as RecallScene; only the
        /// value byte differs.
        /// </summary>
        public bool StoreScene(byte sceneNumber)
        {
            var isSceneDependencyEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcDeviceInputHandle.AL_JASDEVICE_COMMON_SCENE_8_BIT.ToString());

            if (isSceneDependencyEnabled == false)
                return isSceneDependencyEnabled;

            Session.BeginWrite(0x14);
            var sceneInputIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcDeviceInputHandle.AL_JASDEVICE_COMMON_SCENE_8_BIT.ToString());
            byte sendToFollowerChannels = 1;
            // Store values sit 128 above recall values: scene 1 is sent as 128 and scene 64 as
            // 191, where recall sends 0 and 63. Scene 129 gives 256, which the cast turns into 0
            // in the default unchecked context.
            byte recallSceneCommandNumber = (byte)(sceneNumber + 127);
            var payload = RequestUtils.BuildRequestPayload(0x86, 5, channelIndex, new byte[] { sceneInputIndex, sendToFollowerChannels, recallSceneCommandNumber });

            var operation = ((IChainable)Builder)
                .InvokeFunctionProperty(0xDA, 0, payload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WriteChannelInput, channelIndex, sceneInputIndex), null);

            CommunicationController.Schedule(operation, Priority.Normal, ExecutionMode.Immediate);

            return isSceneDependencyEnabled;
        }

        /// <summary>
        /// Checks on channel 1 whether any given device input is enabled. It throws
        /// NullReferenceException if DependencyChecker has not been assigned.
        /// </summary>
        public bool CheckIfDependencyIsEnabled(NgfcDeviceInputHandle ngfcDeviceInputHandle)
        {
            return DependencyChecker.IsInputEnabled(channelIndex, ngfcDeviceInputHandle.ToString());
        }

        /// <summary>
        /// Explicit IService implementation. The unqualified IsSimulatedDevice call cannot bind to
        /// this explicit member, so it does not call itself.
        /// </summary>
        bool IService.IsSimulatedDevice()
        {
            return IsSimulatedDevice();
        }
    }
}
