using Pellabex.Binary.Utils;
using Pellabex.Communication;
using Pellabex.Communication.Requests;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Communication.Services;
using Pellabex.Communication.Services.Events;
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

public class NgfcSwitchService(ICommunicationController communicationController, ISession session,
    IOperationCreator operationCreator, IDeviceDescriptionProvider deviceDescriptionProvider,
    IFramesService framesService) : BaseService(communicationController, session, operationCreator, deviceDescriptionProvider, framesService),
    INgfcSwitchService
{
    private const ushort SwitchParameterPage = 0xE03E;

    public event EventHandler<CommunicationEvent<byte>> ReadAllVentilationFlapStatusEvent;
    public event EventHandler<CommunicationEvent<byte>> ReadAllSecurityActivityMasksEvent;

    public INgfcDependencyChecker DependencyChecker { get; set; }

    private List<NgfcSwitch> _ngfcSwitch = [];

    string INgfcSwitchService.GetChannelName(ushort channelIndex, string handle)
    {
        return base.GetChannelName(channelIndex, handle);
    }

    bool IService.IsSimulatedDevice()
    {
        return base.IsSimulatedDevice();
    }

    public IEnumerable<IOperationRequest> GetAllNgfcSwitchParametersOperation(ushort channel)
    {
        base.IsChannelEnabled = true;
        return base.GetAllNeeddedParametersOperations(channel, HexUtils.ConvertToHexString(SwitchParameterPage));
    }

    public IEnumerable<IOperationRequest> GetReadChannelNameOperation(ushort channelIndex)
    {
        byte parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
            NgfcSwitchParameterHandle.PID_JASSWITCH_DESCRIPTION.ToString());
        return ReadString(channelIndex, parameterIndex, 0, 24);
    }

    public IEnumerable<IOperationRequest> GetSwitchNamesOperation(ushort channelIndex)
    {
        List<IOperationRequest> operations = [];

        byte parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
            NgfcSwitchParameterHandle.PID_JASSWITCH_NAME_FORCED_2BIT.ToString());
        operations.AddRange(ReadString(channelIndex, parameterIndex, 0, 20));
        parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
            NgfcSwitchParameterHandle.PID_JASSWITCH_NAME_CHANNEL_ALARM_1.ToString());
        operations.AddRange(ReadString(channelIndex, parameterIndex, 0, 20));
        parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
            NgfcSwitchParameterHandle.PID_JASSWITCH_NAME_CHANNEL_ALARM_2.ToString());
        operations.AddRange(ReadString(channelIndex, parameterIndex, 0, 20));

        return operations;
    }

    public NgfcSwitch GetNgfcSwitchParameters(ushort channel)
    {
        var ngfcSwitch = _ngfcSwitch.FirstOrDefault(x => x.ChannelIndex == channel);
        if (ngfcSwitch == null)
        {
            var parameters = ReadAllChannelParameters.Where(x => x.ChannelIndex == channel).OrderBy(x => x.BatchIndex).ToList();

            if (!parameters.Any())
            {
                throw new ArgumentNullException($"There are no switch parameters for {channel}.");
            }

            var function = DeviceDescriptionProvider.DeviceDescription.Functions.First(x =>
                x.Id == HexUtils.ConvertToHexString(SwitchParameterPage));

            ngfcSwitch = new NgfcSwitch(parameters, function);

            _ngfcSwitch.Add(ngfcSwitch);
        }
        return ngfcSwitch;
    }

    public void ReadAllSecurityActivityMasks()
    {
        if (!base.IsChannelEnabled)
        {
            return;
        }
        List<byte> payload = RequestUtils.GetChannelAndIndexesPayload(DeviceDescriptionProvider, HexUtils.ConvertToHexString(SwitchParameterPage), 2, 1);
        base.ReadAllStatesFromChannel(payload, "ReadAllSecurityActivityMasks", ReadAllSecurityActivityMasksEvent, 1);
    }

    public void GetSafetyAlarmsStatus(ushort channelIndex, Action<byte[]> responseAction)
    {
        Session.BeginRead(20);
        byte index = 2;
        byte count = 3;
        byte[] payload = RequestUtils.BuildRequestPayload(1, 4, channelIndex, index, count);
        IOperation operation = Builder.InvokeFunctionProperty(0xE3, 0, payload, responseAction).BuildOperation(
            OperationNameCreator.CreateChannelOperationName(Command.FunctionRead, channelIndex, index));
        CommunicationController.Schedule(operation, Priority.Medium, ExecutionMode.WaitForCompletion);
    }

    public void ReadAllVentilationFlapStatus()
    {
        if (!IsChannelEnabled)
        {
            return;
        }
        List<byte> payload = RequestUtils.GetChannelAndIndexesPayload(DeviceDescriptionProvider, HexUtils.ConvertToHexString(SwitchParameterPage), 1, 1);
        base.ReadAllStatesFromChannel(payload, "ReadAllVentilationFlapStatus", ReadAllVentilationFlapStatusEvent, 1);
    }

    public void GetVentilationFlapStatus(ushort channelIndex, Action<byte[]> responseAction)
    {
        Session.BeginRead(20);
        byte index = 1;
        byte count = 3;
        byte[] payload = RequestUtils.BuildRequestPayload(1, 4, channelIndex, index, count);
        IOperation operation = Builder.InvokeFunctionProperty(0xE3, 0, payload, responseAction).BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.FunctionRead, channelIndex, index));
        CommunicationController.Schedule(operation, Priority.Medium, ExecutionMode.WaitForCompletion);
    }

    public bool SetVentilationFlap(ushort channelIndex, bool ventilationFlapOn)
    {
        bool isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex,
            NgfcSwitchInputHandle.AL_JASSWITCH_ON_OFF.ToString());

        if (!isInputEnabled)
        {
            return isInputEnabled;
        }

        Session.BeginWrite(20);
        byte inputNumber = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex,
            NgfcSwitchInputHandle.AL_JASSWITCH_ON_OFF.ToString());
        byte count = 1;
        byte value = (byte)(ventilationFlapOn ? 0x01 : 0x00);
        byte[] payload = RequestUtils.BuildRequestPayload(134, 5, channelIndex, inputNumber, count, value);
        IOperation operation = Builder.InvokeFunctionProperty(0xDA, 0, payload).BuildOperation(
            OperationNameCreator.CreateChannelOperationName(Command.FunctionInvoke, channelIndex, inputNumber));
        CommunicationController.Schedule(operation, Priority.High, ExecutionMode.NoWaitForCompletion);

        return isInputEnabled;
    }

    public bool Set2BitForcedOperation(ushort channelIndex, bool bit1, bool bit2)
    {
        bool isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex,
            NgfcSwitchInputHandle.AL_JASSWITCH_FORCE_OPERATION.ToString());

        if (!isInputEnabled)
        {
            return isInputEnabled;
        }

        Session.BeginWrite(20);
        byte count = 1;
        byte value = 0x00;
        if (bit1 && bit2)
        {
            value = 0x03;
        }
        if (bit1 && !bit2)
        {
            value = 0x02;
        }

        byte inputNumber = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex,
            NgfcSwitchInputHandle.AL_JASSWITCH_FORCE_OPERATION.ToString());

        byte[] payload = RequestUtils.BuildRequestPayload(134, 5, channelIndex, inputNumber, count, value);
        IOperation operation = Builder.InvokeFunctionProperty(0xDA, 0, payload).BuildOperation(
            OperationNameCreator.CreateChannelOperationName(Command.FunctionInvoke, channelIndex, inputNumber));
        CommunicationController.Schedule(operation, Priority.High, ExecutionMode.NoWaitForCompletion);

        return isInputEnabled;
    }

    public override void Clear()
    {
        _ngfcSwitch = [];
        base.ReadAllChannelParameters.Clear();
        base.ReadAllChannelNamesArgs.Clear();
    }

    public override IEnumerable<string> GetNeddedParameters()
    {
        return new List<string>()
        {
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_LOGIC_CHANNEL),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_WEATHER_ALARM_ACTIVE),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_ENABLE_FORCED_2BIT),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_ENABLE_CHANNEL_ALARM_1),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_ENABLE_CHANNEL_ALARM_2),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_LOGIC_CHANNEL),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_USE_TEMPLATE),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_1),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_2),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_3),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_4),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_5),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_6),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_7),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_8),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_ENABLE_FORCED_2BIT),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_ENABLE_CHANNEL_ALARM_1),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_ENABLE_CHANNEL_ALARM_2),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_INVERT_OUTPUT),
            nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_STAIRCASE_FUNCTION)

        };
    }
}
