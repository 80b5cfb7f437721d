/*
 * Models an actuator device. It holds fixed identity values and injected services, loads and
 * resolves the device description from embedded XML, collects the read requests to run after
 * connecting, and maps outputs to one-based channel indexes. Initialize asks the provider for the
 * description and resolves its channels, inputs and outputs. Later methods read the description
 * through DeviceDescriptionProvider.DeviceDescription. Subclasses supply the identity values and
 * may override the index methods. GetOutputConfiguration goes through GetBlindSwitchChannelIndex,
 * so such an override changes which channel it inspects.
 */
using Pellabex.Binary.Utils;
using Pellabex.Communication.Requests;
using Pellabex.Interfaces;
using Pellabex.Models;
using Pellabex.Xml.Processing.Dependencies.Evaluator;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Model;
using Extension.NGFC.Xml.Interfaces;
using lanleLor.Base.Device;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Extension.NGFC.Devices
{
    public class NgfcDevice : Device
    {
        #region field

        /// <summary>
        /// Protected so subclasses can use it. Here it reads each channel's selected functions in
        /// ResolveChannels.
        /// </summary>
        protected readonly IOperationCreator _operationCreator;
        /// <summary>
        /// Supplies the per-function services through GetService. It also owns the session that
        /// Initialize stops, ClearCyclicalTelegrams resets and a read-write switch revokes.
        /// </summary>
        private readonly INgfcParameterServices _parameterServices;
        private readonly IMenuItemsManager _menuItemsManager;
        private readonly IHelpDisplayer _helpDisplayer;

        #endregion

        #region property

        public IDeviceDescriptionProvider DeviceDescriptionProvider { get; }
        protected IDependencyResolver DependencyResolver { get; }
        public INgfcDependencyChecker DependencyChecker { get; }

        /// <summary>
        /// Set by the constructor and zeroed by OnDisconnect. GetAvailableOutputs and Initialize
        /// read its current value.
        /// </summary>
        public byte NumberOfOutputs { get; private set; }

        /// <summary>
        /// Copied from NumberOfOutputs at the end of Initialize.
        /// </summary>
        public byte NumberOfAvailableOutputs { get; private set; }

        public byte RatedCurrent { get; }

        public ushort DeviceType { get; }
        public string DeviceRange { get; }

        protected internal IEnumerable<byte> ApplicationMemory { get; set; }

        /// <summary>
        /// Starts as a fresh instance with HasTriggerCalibrationMovement false. Only this class can
        /// replace it.
        /// </summary>
        public DeviceCapabilities Capabilities { get; private set; } = new DeviceCapabilities();

        #endregion

        #region constructor

        protected NgfcDevice(
            ICommunicationController communicationController,
            ushort deviceType,
            byte numberOfOutputs,
            byte ratedCurrent,
            string deviceRange,
            IDeviceDescriptionProvider descriptionProvider,
            IDependencyResolver dependencyResolver,
            IOperationCreator operationCreator,
            INgfcDependencyChecker dependencyChecker,
            INgfcParameterServices parameterService,
            IMenuItemsManager menuItemsManager,
            IMessageBoxService messageBoxService,
            IHelpDisplayer helpDisplayer,
            IEventAggregator eventAggregator)
            : base(communicationController)
        {
            NumberOfOutputs = numberOfOutputs;
            RatedCurrent = ratedCurrent;
            DeviceType = deviceType;
            DeviceRange = deviceRange;
            DeviceDescriptionProvider = descriptionProvider;
            DependencyResolver = dependencyResolver;
            _operationCreator = operationCreator;
            DependencyChecker = dependencyChecker;
            _parameterServices = parameterService;
            _menuItemsManager = menuItemsManager;
            _helpDisplayer = helpDisplayer;

            // Links this device to SwitchToReadWriteEvent. The payload decides in
            // OnSwitchToReadWriteEvent whether the parameter session is revoked.
            eventAggregator.GetEvent<SwitchToReadWriteEvent>().Subscribe(OnSwitchToReadWriteEvent);
        }

        private void OnSwitchToReadWriteEvent(bool displayMode)
        {
            // A false payload is ignored; only true revokes the session.
            if (displayMode)
            {
                _parameterServices.RevokeSession();
            }
        }

        #endregion

        #region method

        /// <summary>
        /// Collects the ordered read requests for every configured function. Shutter, switch and
        /// blind channels come first, then logic, the two templates and device parameters, and
        /// finally the optional safety channel. Channels with no function fail the null-conditional
        /// test and are skipped. The first three function ids are the numbers
        /// GetOutputConfiguration maps to Shutter, Switch and Blind.
        /// </summary>
        public virtual IEnumerable<IOperationRequest> GetOperationRequestsToBeExecutedAfterConnecting()
        {
            var operationRequests = new List<IOperationRequest>();

            foreach (var channel in DeviceDescriptionProvider.DeviceDescription.Channels.Where(x => x.Function?.Id == HexUtils.ConvertToHexString(57351)))
            {
                // Channel indexes are hex strings, so for example "14" parses to 20.
                var channelId = Convert.ToUInt16(channel.Index, 16);
                // Each shutter channel contributes parameter, channel name and shutter name reads,
                // in that order. The switch and blind loops follow the same pattern.
                operationRequests.AddRange(_parameterServices.GetService<INgfcShutterService>().GetAllNgfcShutterParametersOperation(channelId));
                operationRequests.AddRange(_parameterServices.GetService<INgfcShutterService>().GetReadChannelNameOperation(channelId));
                operationRequests.AddRange(_parameterServices.GetService<INgfcShutterService>().GetShutterNamesOperation(channelId));
            }

            foreach (var channel in DeviceDescriptionProvider.DeviceDescription.Channels.Where(x => x.Function?.Id == HexUtils.ConvertToHexString(57406)))
            {
                var channelId = Convert.ToUInt16(channel.Index, 16);
                operationRequests.AddRange(_parameterServices.GetService<INgfcSwitchService>().GetAllNgfcSwitchParametersOperation(channelId));
                operationRequests.AddRange(_parameterServices.GetService<INgfcSwitchService>().GetReadChannelNameOperation(channelId));
                operationRequests.AddRange(_parameterServices.GetService<INgfcSwitchService>().GetSwitchNamesOperation(channelId));
            }

            foreach (var channel in DeviceDescriptionProvider.DeviceDescription.Channels.Where(x => x.Function?.Id == HexUtils.ConvertToHexString(57349)))
            {
                var channelId = Convert.ToUInt16(channel.Index, 16);
                operationRequests.AddRange(_parameterServices.GetService<INgfcBlindService>().GetAllNgfcBlindParametersOperation(channelId));
                operationRequests.AddRange(_parameterServices.GetService<INgfcBlindService>().GetReadChannelNameOperation(channelId));
                operationRequests.AddRange(_parameterServices.GetService<INgfcBlindService>().GetBlindNamesOperation(channelId));
            }

            // Logic parameters are requested once for the device, not per channel.
            operationRequests.AddRange(_parameterServices.GetService<INgfcLogicService>().GetAllNecessaryNgfcLogicParametersOperation());

            // First needs a blind template channel with a function; without one it throws
            // InvalidOperationException. The shutter template lookup below behaves the same way.
            var blindTemplateChannelId = Convert.ToUInt16(DeviceDescriptionProvider.DeviceDescription.Channels.First(x => x.Function?.Id == HexUtils.ConvertToHexString(57363)).Index, 16);
            operationRequests.AddRange(_parameterServices.GetService<INgfcBlindTemplateService>().GetAllNgfcBlindTemplateParametersOperation(blindTemplateChannelId));
            operationRequests.AddRange(_parameterServices.GetService<INgfcBlindTemplateService>().GetBlindTemplateNamesOperation(blindTemplateChannelId));

            var shutterTemplateChannelId = Convert.ToUInt16(DeviceDescriptionProvider.DeviceDescription.Channels.First(x => x.Function?.Id == HexUtils.ConvertToHexString(57364)).Index, 16);
            operationRequests.AddRange(_parameterServices.GetService<INgfcShutterTemplateService>().GetAllNgfcShutterTemplateParametersOperation(shutterTemplateChannelId));
            operationRequests.AddRange(_parameterServices.GetService<INgfcShutterTemplateService>().GetShutterTemplateNamesOperation(shutterTemplateChannelId));

            operationRequests.AddRange(_parameterServices.GetService<INgfcDeviceService>().GetAllNgfcDeviceParametersOperation());

            // The safety channel is optional, so FirstOrDefault yields null when it is absent.
            var safetyChannel = DeviceDescriptionProvider.DeviceDescription.Channels.FirstOrDefault(x => x.Function?.Id == HexUtils.ConvertToHexString(57347));
            // The service is told whether the channel exists before any safety requests are added,
            // even when none are.
            _parameterServices.GetService<INgfcSafetyService>().SetIsChannelEnabled(safetyChannel != null);
            if (safetyChannel != null)
            {
                var safetyChannelId = Convert.ToUInt16(safetyChannel.Index, 16);
                operationRequests.AddRange(_parameterServices.GetService<INgfcSafetyService>().GetAllNgfcSafetyParametersOperation(safetyChannelId));
                operationRequests.AddRange(_parameterServices.GetService<INgfcSafetyService>().GetSafetyNamesOperation(safetyChannelId));
            }

            return operationRequests;
        }

        #endregion

        #region internal

        /// <summary>
        /// Zeroing the count makes GetAvailableOutputs yield nothing. NumberOfAvailableOutputs
        /// keeps its last value.
        /// </summary>
        internal void OnDisconnect()
        {
            NumberOfOutputs = 0;
        }

        internal void Initialize()
        {
            // The session is stopped, then reset and the controller cleared through
            // ClearCyclicalTelegrams, before a new description is requested.
            _parameterServices.StopSession();
            ClearCyclicalTelegrams();

            // Requests the description for DeviceRange and the current NumberOfOutputs, version
            // 1.0, from XML resources embedded in this assembly under the two given namespaces.
            var deviceDescription = DeviceDescriptionProvider.GetDeviceDescription(DeviceRange, NumberOfOutputs, new Version("1.0"), DescriptionSource.File, "Extension.NGFC.Description.Xml.Files", "Extension.NGFC.Description.Xml.Files.DeviceDefinitions", Assembly.GetExecutingAssembly());

            // Channels are resolved from functions read off the device; after that, the inputs and
            // outputs of every function in the description are resolved.
            ResolveChannels(deviceDescription);
            ResolveInputs(deviceDescription);
            ResolveOutputs(deviceDescription);
            NumberOfAvailableOutputs = NumberOfOutputs;
        }

        /// <summary>
        /// Walks the channel list in order. For the channel at index it reads the selected
        /// functions from the device and applies them to that channel and the ones after it, one
        /// function per channel. Example: with 5 channels, if the read at channel 0 returns 3
        /// functions, channels 0 to 2 are resolved and the next read starts at channel 3.
        /// </summary>
        public virtual void ResolveChannels(DeviceDescription deviceDescription)
        {
            int index = 0;

            // Same as index < Count. The loop ends once every position has been consumed or
            // skipped.
            while (index + 1 <= deviceDescription.Channels.Count)
            {
                var channel = deviceDescription.Channels[index];
                var selectedFunctionsResult = _operationCreator.CreateReadSelectedFunction(Convert.ToUInt16(channel.Index, 16));
                var startIndex = index;
                foreach (var selectedFunction in selectedFunctionsResult.SelectedFunctions)
                {
                    // Keeps a reply with more functions than the remaining channels from indexing
                    // past the end. The extra functions are dropped.
                    if (index >= deviceDescription.Channels.Count)
                    {
                        break;
                    }

                    var channelToBeResolved = deviceDescription.Channels[index];
                    // The id is written as 0x followed by at least four upper-case hex digits; for
                    // example, 26 becomes 0x001A.
                    DependencyResolver.ResolveChannel(deviceDescription, channelToBeResolved, $"0x{selectedFunction.Id:X4}");
                    index++;
                }

                // An empty reply would leave index unchanged and loop forever, so that channel is
                // skipped unresolved.
                if (index == startIndex)
                {
                    index++;
                }
            }
        }

        /// <summary>
        /// Passes every input of every function to DependencyResolver, in description order.
        /// ResolveOutputs does the same for outputs.
        /// </summary>
        private void ResolveInputs(DeviceDescription deviceDescription)
        {
            foreach (var function in deviceDescription.Functions)
            {
                foreach (var input in function.Inputs)
                {
                    DependencyResolver.ResolveInput(deviceDescription, function, input);
                }
            }
        }

        private void ResolveOutputs(DeviceDescription deviceDescription)
        {
            foreach (var function in deviceDescription.Functions)
            {
                foreach (var output in function.Outputs)
                {
                    DependencyResolver.ResolveOutput(deviceDescription, function, output);
                }
            }
        }

        #endregion

        #region virtual

        /// <summary>
        /// return One-based index of the actuator channel containing the NgfcShutterBlindSwitchService
        /// </summary>
        /// <returns>One-based index of the actuator channel containing the NgfcShutterBlindSwitchService</returns>
        public virtual ushort GetBlindSwitchChannelIndex(byte output)
            => (ushort)(19 + output);

        /// <summary>
        /// These indexes are one-based positions in the description's channel list. Ngfc2304Device
        /// overrides them with lower values.
        /// </summary>
        public virtual ushort GetBlindTemplateChannelIndex()
            => 17;

        public virtual ushort GetShutterTemplateChannelIndex()
            => 18;

        public virtual ushort GetDeviceChannelIndex()
            => 1;

        /// <summary>
        /// Output 0 maps to logic channel 5 and output 3 to 8. A byte argument keeps the sum well
        /// within ushort.
        /// </summary>
        public virtual ushort GetNgfcLogicChannelIndex(byte output)
            => (ushort)(5 + output);

        public virtual ushort GetManualChannelIndex()
            => 2;

        public virtual ushort GetSafetyChannelIndex()
            => 3;

        #endregion

        #region helper

        public OutputConfiguration GetOutputConfiguration(byte output)
        {
            // Shifts the one-based index to zero-based: with the base layout, output 2 reads
            // Channels[20]. The output must map to a channel that exists.
            var actuatorChannel = DeviceDescriptionProvider.DeviceDescription.Channels[GetBlindSwitchChannelIndex(output) - 1];

            // A channel with no function counts as deactivated.
            if (actuatorChannel.Function == null)
            {
                return OutputConfiguration.Deactivated;
            }

            // Ids are hex strings parsed to int. Any id other than the three listed also gives
            // Deactivated.
            switch (Convert.ToInt32(actuatorChannel.Function.Id, 16))
            {
                case 57351:
                    return OutputConfiguration.Shutter;
                case 57349:
                    return OutputConfiguration.Blind;
                case 57406:
                    return OutputConfiguration.Switch;
                default:
                    return OutputConfiguration.Deactivated;
            }
        }

        /// <summary>
        /// Lazy iterator: the count is checked on each step while enumerating, so an OnDisconnect
        /// before or during enumeration shortens the result. With 4 outputs it yields 0, 1, 2, 3.
        /// </summary>
        internal IEnumerable<byte> GetAvailableOutputs()
        {
            byte channelId = 0;

            while (channelId < NumberOfOutputs)
            {
                yield return channelId;
                channelId++;
            }
        }

        /// <summary>
        /// Resets the parameter session, then clears the communication controller with false.
        /// Initialize calls this right after stopping the session.
        /// </summary>
        public void ClearCyclicalTelegrams()
        {
            _parameterServices.ResetSession();
            CommunicationController.Clear(false);
        }

        /// <summary>
        /// Displays the device specific help
        /// </summary>
        public void DisplayHelp(HelpPage helpPage)
        {
            // Each listed page passes a resource name template containing {0} to GetHelpSource.
            // Any other HelpPage value shows nothing.
            switch (helpPage)
            {
                case HelpPage.General:
                    _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("Extension.NGFC.Help.JRASUserHelpTexts_General_{0}.mhtml"));
                    break;
                case HelpPage.DeviceStatus:
                    _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("Extension.NGFC.Help.JRASUserHelpTexts_DeviceStatus_{0}.mhtml"));
                    break;
                case HelpPage.LogicThreshold:
                    _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("Extension.NGFC.Help.JRASUserHelpTexts_LogicThreshold_{0}.mhtml"));
                    break;
                case HelpPage.ShutterBlindActuator:
                    _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("Extension.NGFC.Help.JRASUserHelpTexts_ShutterBlindActuator_{0}.mhtml"));
                    break;
            }
        }

        #endregion
    }
}
