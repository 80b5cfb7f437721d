using Pellabex.Binary.Utils;
using Pellabex.Communication;
using Pellabex.Communication.Requests;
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
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.PropertiesGenerator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.Communication.Services;

public class NgfcShutterTemplateService(
    ICommunicationController communicationController,
    ISession session,
    IOperationCreator operationCreator,
    IDeviceDescriptionProvider deviceDescriptionProvider,
    IFramesService framesService
) : BaseService(communicationController, session, operationCreator, deviceDescriptionProvider, framesService),
    INgfcShutterTemplateService
{
    private const ushort ShutterTemplateParameterPage = 0xE014;

    private NgfcShutterTemplate _ngfcShutterTemplate = null;

    string INgfcShutterTemplateService.GetChannelName(ushort channelIndex, string handle)
    {
        return base.GetChannelName(channelIndex, handle);
    }

    bool IService.IsSimulatedDevice()
    {
        return base.IsSimulatedDevice();
    }

    public INgfcDependencyChecker DependencyChecker { get; set; }

    public NgfcShutterTemplate GetNgfcShutterTemplateParameters()
    {
        if (_ngfcShutterTemplate is null)
        {
            List<ReadAllChannelParametersArgs> allParameters = [.. base.ReadAllChannelParameters.OrderBy(x => x.BatchIndex)];
            if (!allParameters.Any())
            {
                throw new ArgumentNullException("There are no shutter template parameters.");
            }
            var function = DeviceDescriptionProvider.DeviceDescription.Functions.First(x => x.Id == HexUtils.ConvertToHexString(ShutterTemplateParameterPage));
            _ngfcShutterTemplate = new NgfcShutterTemplate(allParameters, function);
        }
        return _ngfcShutterTemplate;
    }

    public IEnumerable<IOperationRequest> GetAllNgfcShutterTemplateParametersOperation(ushort channelIndex)
    {
        base.IsChannelEnabled = true;
        return base.GetAllNeeddedParametersOperations(channelIndex, HexUtils.ConvertToHexString(ShutterTemplateParameterPage));
    }

    public IEnumerable<IOperationRequest> GetShutterTemplateNamesOperation(ushort channelIndex)
    {
        List<IOperationRequest> operations = [];
        byte parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
            NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_NAME_FORCED_2BIT.ToString());
        operations.AddRange(ReadString(channelIndex, parameterIndex, 0, 20));
        parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
            NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_NAME_CHANNEL_ALARM_1.ToString());
        operations.AddRange(ReadString(channelIndex, parameterIndex, 0, 20));
        parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
            NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_NAME_CHANNEL_ALARM_2.ToString());
        operations.AddRange(ReadString(channelIndex, parameterIndex, 0, 20));
        return operations;
    }

    public override void Clear()
    {
        _ngfcShutterTemplate = null;
        base.ReadAllChannelParameters.Clear();
        base.ReadAllChannelNamesArgs.Clear();
    }

    public override IEnumerable<string> GetNeddedParameters()
    {
        return new List<string>()
        {
            "PID_JASSHUTTER_TEMPLATE_OPERATION_MODE",
            "PID_JASSHUTTER_TEMPLATE_ENABLE_SUN_PROTECTION",
            "PID_JASSHUTTER_TEMPLATE_ENABLE_HEATING_COOLING",
            "PID_JASSHUTTER_TEMPLATE_ENABLE_OVERHEAT_PROTECTION",
            "PID_JASSHUTTER_TEMPLATE_POS_SUN_1",
            "PID_JASSHUTTER_TEMPLATE_POS_SUN_0",
            "PID_JASSHUTTER_TEMPLATE_SP_SUN_DELAY_1",
            "PID_JASSHUTTER_TEMPLATE_SP_SUN_DELAY_0",
            "PID_JASSHUTTER_TEMPLATE_DELAY_PRESENCE_1",
            "PID_JASSHUTTER_TEMPLATE_DELAY_PRESENCE_0",
            "PID_JASSHUTTER_TEMPLATE_POS_HEATING_0",
            "PID_JASSHUTTER_TEMPLATE_POS_COOLING_0",
            "PID_JASSHUTTER_TEMPLATE_HC_SUN_DELAY_0",
            "PID_JASSHUTTER_TEMPLATE_POS_HEATING_1",
            "PID_JASSHUTTER_TEMPLATE_POS_COOLING_1",
            "PID_JASSHUTTER_TEMPLATE_HC_SUN_DELAY_1",
            "PID_JASSHUTTER_TEMPLATE_UPPER_OVERHEAT_LIMIT",
            "PID_JASSHUTTER_TEMPLATE_POS_OVERHEAT",
            "PID_JASSHUTTER_TEMPLATE_ENABLE_OBJ_LIMIT_TRAVEL_RANGE",
            "PID_JASSHUTTER_TEMPLATE_TOTAL_TURNING_SLATS",
            "PID_JASSHUTTER_TEMPLATE_NUMR_OF_SLAT_TURNS",
            "PID_JASSHUTTER_TEMPLATE_DUR_OF_TOTAL_SLAT_ADJUST",
            "PID_JASSHUTTER_TEMPLATE_TRAVEL_TIME_UP",
            "PID_JASSHUTTER_TEMPLATE_TRAVEL_TIME_DOWN",
            "PID_JASSHUTTER_TEMPLATE_ENABLE_OBJECT_CALIBRATION_TRAVEL",
            "PID_JASSHUTTER_TEMPLATE_LOGIC_CHANNEL",
            "PID_JASSHUTTER_TEMPLATE_POS_HEIGHT_1",
            "PID_JASSHUTTER_TEMPLATE_POS_HEIGHT_2",
            "PID_JASSHUTTER_TEMPLATE_POS_HEIGHT_3",
            "PID_JASSHUTTER_TEMPLATE_POS_HEIGHT_4",
            "PID_JASSHUTTER_TEMPLATE_POS_HEIGHT_5",
            "PID_JASSHUTTER_TEMPLATE_POS_SLAT_1",
            "PID_JASSHUTTER_TEMPLATE_POS_SLAT_2",
            "PID_JASSHUTTER_TEMPLATE_POS_SLAT_3",
            "PID_JASSHUTTER_TEMPLATE_POS_SLAT_4",
            "PID_JASSHUTTER_TEMPLATE_POS_SLAT_5",
            "PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_1",
            "PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_2",
            "PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_3",
            "PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_4",
            "PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_5",
            "PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_6",
            "PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_7",
            "PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_8",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_1",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_1",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_1",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_2",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_2",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_2",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_3",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_3",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_3",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_4",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_4",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_4",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_5",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_5",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_5",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_6",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_6",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_6",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_7",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_7",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_7",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_8",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_8",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_8",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_9",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_9",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_9",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_10",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_10",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_10",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_11",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_11",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_11",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_12",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_12",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_12",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_13",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_13",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_13",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_14",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_14",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_14",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_15",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_15",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_15",
            "PID_JASSHUTTER_TEMPLATE_USE_SCENE_16",
            "PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_16",
            "PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_16",
            "PID_JASSHUTTER_TEMPLATE_ENABLE_CHANNEL_ALARM_1",
            "PID_JASSHUTTER_TEMPLATE_ENABLE_CHANNEL_ALARM_2",
            "PID_JASSHUTTER_TEMPLATE_ENABLE_FORCED_2BIT",
            "PID_JASSHUTTER_TEMPLATE_TRAVEL_TIME_DETECTION",
            "PID_JASSHUTTER_TEMPLATE_SLAT_WORKING_POSITON_ENABLED"
        };
    }
}
