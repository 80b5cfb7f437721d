using System;
using System.Collections.Generic;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.EventArgs;
using lanleLor.AnalogDevice.Interfaces;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Communication.PropertiesGenerator;

namespace lanleLor.AnalogDevice.Model
{
    /// <summary>
    /// The model of an analog sensor device with the layout T. Its values are exchanged with the
    /// device's command interface: a command (and its arguments) is written to property 201 of the
    /// object and the answer read back from it; configurations are selected through property 204.
    /// </summary>
    public abstract class AnalogDeviceBase<T> : Base.Device.Device, IAnalogDevice where T : IAnalogDeviceDescriptor, new()
    {
        public const byte CommandPropertyId = 201;
        public const byte SelectionPropertyId = 204;
        public const byte LogicConfigurationPropertyId = 207;
        public const byte ReadAnalogInputCommand = 10;

        protected readonly T DeviceDescriptor = new T();
        protected readonly IBuilder Builder = new OperationBasedBuilder();
        protected readonly Logger Logger = Logger.GetLogger();
        protected readonly List<LogicConfiguration> LogicConfigurationsList = new List<LogicConfiguration>();

        protected AnalogDeviceBase(ICommunicationController communicationController, IConversionService conversionService)
            : base(communicationController)
        {
            ConversionService = conversionService;
        }

        public event EventHandler<EventArgs<AnalogInputData>> AnalogInputDataRead;

        public IEnumerable<ChannelConfiguration> ChannelsConfigurations { get; protected set; } = new ChannelConfiguration[0];
        public IEnumerable<LogicConfiguration> LogicConfigurations => LogicConfigurationsList;
        public IConversionService ConversionService { get; }
        public IScallingService ScallingService { get; protected set; }
        public IChannelInformation ChannelInformation { get; protected set; }

        public IAnalogDeviceDescriptor GetAnalogDeviceDescriptor() => DeviceDescriptor;

        public abstract IEnumerable<IOperation> CreateOperationsToReadInitially();

        protected abstract IOperation CreateReadThresholdConfigurationOperation(byte channelIndex, byte thresholdNumber);

        /// <summary>Selects the logic gate and reads its configuration.</summary>
        protected IOperation CreateReadLogicConfigurationOperation(byte index)
        {
            return Builder.WriteProperty(SelectionPropertyId, DeviceDescriptor.LogicObjectsIndex, new[] { index })
                .ReadProperty(LogicConfigurationPropertyId, DeviceDescriptor.LogicObjectsIndex, 6)
                .BuildOperation(Operation.ReadLogicParameters.Render(index), null, data => LogicConfigurationsList.Add(new LogicConfiguration(index, data)));
        }

        public void ScheduleAnalogInputDataRefresh(byte channelNumber)
        {
            var objectIndex = DeviceDescriptor.AnalogInputsObjectIndex;
            var operation = Builder.WriteProperty(CommandPropertyId, objectIndex, new[] { ReadAnalogInputCommand, channelNumber })
                .ReadProperty(CommandPropertyId, objectIndex, DeviceDescriptor.NumberOfBytesInReadChannelData)
                .BuildOperation(Operation.ReadAnalogInputData.Render(channelNumber), null,
                    data => AnalogInputDataRead?.Invoke(this, new EventArgs<AnalogInputData>(new AnalogInputData(channelNumber, data))));
            CommunicationController.Schedule(operation, Priority.Normal, ExecutionMode.Repeatable);
        }
    }
}
