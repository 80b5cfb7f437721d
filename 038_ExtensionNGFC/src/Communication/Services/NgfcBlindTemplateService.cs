/*
 * Builds read requests for the blind template parameters of a channel and turns the entries
 * gathered in the inherited ReadAllChannelParameters collection into one cached NgfcBlindTemplate,
 * matched to device function 0xE013. GetAllNgfcBlindTemplateParametersOperation and
 * GetBlindTemplateNamesOperation only produce operation requests for a caller to run.
 * GetNgfcBlindTemplateParameters reads the collection on its first call and throws if the
 * collection is empty. The model then stays cached across calls, so new data is picked up only
 * after Clear resets the cache and empties the collections. GetNeddedParameters names the
 * parameter handles this service declares, and two explicit interface members forward to methods
 * of the class.
 */
using Autofac;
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
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication;
using lanleLor.Communication.PropertiesGenerator;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Xml.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.Communication.Services
{
    public class NgfcBlindTemplateService : BaseService, INgfcBlindTemplateService
    {
        /// <summary>
        /// Lazily built model. Null means it has not been built yet or was reset by Clear. Once
        /// set, it is returned as is, even if ReadAllChannelParameters changes afterwards.
        /// </summary>
        private NgfcBlindTemplate _ngfcBlindTemplate;

        public INgfcDependencyChecker DependencyChecker { get; set; }

        /// <summary>
        /// Hands every dependency to BaseService unchanged and does no setup of its own.
        /// </summary>
        public NgfcBlindTemplateService(ICommunicationController communicationController, ISession session, IOperationCreator operationCreator, IDeviceDescriptionProvider deviceDescriptionProvider, IFramesService framesService)
            : base(communicationController, session, operationCreator, deviceDescriptionProvider, framesService) { }

        /// <summary>
        /// Returns the cached template, building it on the first call after construction or after
        /// Clear. ReadAllChannelParameters must already hold the template's entries, and the device
        /// description must contain function 0xE013. Otherwise this method throws rather than
        /// returning null.
        /// </summary>
        public NgfcBlindTemplate GetNgfcBlindTemplateParameters()
        {
            if (_ngfcBlindTemplate == null)
            {
                // Entries are passed whole, not just their Data, and sorted by BatchIndex so the
                // model sees them in batch order whatever order they were added in. OrderBy is
                // stable, so entries sharing a BatchIndex keep their insertion order. ToList takes
                // a snapshot, so later additions to or removals from the collection do not reach
                // the built model.
                var parameters = ReadAllChannelParameters
                .OrderBy(x => x.BatchIndex)
                .ToList();

                // An empty collection raises ArgumentNullException instead of producing an empty
                // template. The cache stays null, so the next call tries again.
                if (parameters.Any() == false)
                    throw new ArgumentNullException("There are no blind template parameters.");

                // First throws InvalidOperationException if no function in the device description
                // has the hex-string id of 0xE013. The same id is passed when the read operations
                // are built, so the requests and the model refer to the same function.
                var functionModel = DeviceDescriptionProvider.DeviceDescription.Functions.First(x => x.Id == ((ushort)0xE013).ConvertToHexString());
                // The cache is assigned only after both the parameter check and the function
                // lookup succeed, so a failed build never leaves a half-made model behind.
                _ngfcBlindTemplate = new NgfcBlindTemplate(parameters, functionModel);
            }

            return _ngfcBlindTemplate;
        }

        /// <summary>
        /// Creates the read requests for the template parameters of the given channel through the
        /// inherited GetAllNeeddedParametersOperations, using the function id 0xE013, but does not
        /// run them.
        /// </summary>
        public IEnumerable<IOperationRequest> GetAllNgfcBlindTemplateParametersOperation(ushort channelIndex)
        {
            // The inherited IsChannelEnabled flag is switched on before the requests are built.
            // Nothing here resets it, so it stays true for later calls on this service.
            IsChannelEnabled = true;
            return GetAllNeeddedParametersOperations(channelIndex, ((ushort)0xE013).ConvertToHexString());
        }

        /// <summary>
        /// Builds string-read requests for three name parameters of the channel in a fixed order:
        /// the forced 2-bit name, then the names of channel alarm 1 and channel alarm 2. Each
        /// handle is first mapped to the channel's parameter index through the device description.
        /// The requests from each ReadString call are then appended in that order.
        /// </summary>
        public IEnumerable<IOperationRequest> GetBlindTemplateNamesOperation(ushort channelIndex)
        {
            var operations = new List<IOperationRequest>();
            var parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_NAME_FORCED_2BIT.ToString());
            // All three names are read with the same trailing arguments, 0 and 0x14.
            operations.AddRange(ReadString(channelIndex, parameterIndex, 0, 0x14));
            // parameterIndex is reused: it is overwritten for each handle before the matching
            // ReadString call, so each read uses its own index.
            parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_NAME_CHANNEL_ALARM_1.ToString());
            operations.AddRange(ReadString(channelIndex, parameterIndex, 0, 0x14));
            parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_NAME_CHANNEL_ALARM_2.ToString());
            operations.AddRange(ReadString(channelIndex, parameterIndex, 0, 0x14));
            // The list is returned without being executed, and the caller decides when to run it.
            return operations;
        }

        /// <summary>
        /// Resets this service for a new read cycle. Dropping the cached model forces the next
        /// GetNgfcBlindTemplateParameters to rebuild it. Emptying the collections keeps old entries
        /// out of that rebuild; if only the cache were cleared, the rebuilt model would contain the
        /// earlier entries as well.
        /// </summary>
        public override void Clear()
        {
            _ngfcBlindTemplate = null;
            ReadAllChannelParameters.Clear();
            // No method in this class reads ReadAllChannelNamesArgs, but it is emptied together
            // with the parameters so a new cycle starts without earlier name data.
            ReadAllChannelNamesArgs.Clear();
        }

        /// <summary>
        /// Overrides the inherited list of needed handles with the blind template handles, written
        /// as enum member names via ToString. A new list is built on every call, so a caller may
        /// change the result without affecting later calls. The list runs through mode and enable
        /// flags, sun, presence, heating, cooling, overheat and travel settings, five heights and
        /// five slat positions, eight selected alarms, sixteen triples of scene use flag, number
        /// and delay, and then the trailing alarm and detection flags.
        /// </summary>
        public override IEnumerable<string> GetNeddedParameters()
        {
            return new List<string>
            {
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_OPERATION_MODE.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_SUN_PROTECTION.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_HEATING_COOLING.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_OVERHEAT_PROTECTION.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SUN_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SUN_0.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SP_SUN_DELAY_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SP_SUN_DELAY_0.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_DELAY_PRESENCE_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_DELAY_PRESENCE_0.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEATING_0.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_COOLING_0.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_HC_SUN_DELAY_0.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEATING_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_COOLING_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_HC_SUN_DELAY_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_UPPER_OVERHEAT_LIMIT.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_OVERHEAT.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_OBJ_LIMIT_TRAVEL_RANGE.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_TOTAL_TURNING_SLATS.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_NUMR_OF_SLAT_TURNS.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_DUR_OF_TOTAL_SLAT_ADJUST.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_TRAVEL_TIME_UP.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_TRAVEL_TIME_DOWN.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_OBJECT_CALIBRATION_TRAVEL.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_LOGIC_CHANNEL.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEIGHT_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEIGHT_2.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEIGHT_3.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEIGHT_4.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEIGHT_5.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SLAT_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SLAT_2.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SLAT_3.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SLAT_4.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SLAT_5.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_2.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_3.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_4.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_5.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_6.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_7.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_8.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_2.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_2.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_2.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_3.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_3.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_3.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_4.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_4.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_4.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_5.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_5.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_5.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_6.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_6.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_6.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_7.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_7.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_7.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_8.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_8.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_8.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_9.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_9.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_9.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_10.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_10.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_10.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_11.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_11.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_11.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_12.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_12.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_12.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_13.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_13.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_13.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_14.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_14.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_14.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_15.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_15.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_15.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_USE_SCENE_16.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_16.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SCENE_DELAY_16.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_CHANNEL_ALARM_1.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_CHANNEL_ALARM_2.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_FORCED_2BIT.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_TRAVEL_TIME_DETECTION.ToString(),
                NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SLAT_WORKING_POSITON_ENABLED.ToString()
            };
        }

        /// <summary>
        /// Explicit INgfcBlindTemplateService implementation that passes both arguments to
        /// GetChannelName. An explicit interface member is not found by simple-name lookup, so this
        /// call reaches the class's own GetChannelName and does not recurse.
        /// </summary>
        string INgfcBlindTemplateService.GetChannelName(ushort channelIndex, string handle)
        {
            return GetChannelName(channelIndex, handle);
        }

        /// <summary>
        /// Explicit IService implementation that forwards to IsSimulatedDevice. As with
        /// GetChannelName, the unqualified call cannot reach this explicit member, so it does not
        /// call itself.
        /// </summary>
        bool IService.IsSimulatedDevice()
        {
            return IsSimulatedDevice();
        }
    }
}
