/*
 * Exposes an analog weather-sensor device: it reads version data from the boot loader when
 * constructed, and builds the bus operations that fill its channel, threshold, logic and logger
 * configurations. It also schedules repeating date/time, position and device-data polls, and
 * one-shot logger reads whose results go out through events. The channel list must be filled in
 * channel order before the threshold reads run, because each threshold result is stored into an
 * already-added channel entry. Both schedule methods clear the communication controller first, so
 * calling one drops the operations the other queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.EventArgs;
using lanleLor.AnalogDevice.Interfaces;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.PropertiesGenerator;
using lanleLor.Calbevio.FirmwareUpdate;
using lanleLor.Calbevio.Localization;

namespace lanleLor.Calbevio.Model
{
    public class CalbevioDevice : AnalogDeviceBase<CalbevioDeviceDescriptor>, ICalbevioDevice
    {
        /// <summary>
        /// The field initializer has already created ChannelsConfigurationsList by the time this
        /// body runs, so it can be exposed through the base ChannelsConfigurations.
        /// </summary>
        public CalbevioDevice(ICommunicationController communicationController, IBootLoaderCommunicationProvider bootLoaderCommunicationProvider, IFirmwareUpdater firmwareUpdater, IConversionService conversionService,ICalbevioScallingService calbevioScallingService,ICalbevioChannelInformation channelInformation) : base(communicationController,conversionService)
        {
            BootLoaderCommunicationProvider = bootLoaderCommunicationProvider;
            FirmwareUpdater = firmwareUpdater;
            ChannelsConfigurations = ChannelsConfigurationsList;
            // Gives the channel-information service a back-reference, which it needs later to read
            // ReadDateTimeConf when choosing the wind-speed range.
            channelInformation.CalbevioDevice = this;
            ChannelInformation = channelInformation;
            ScallingService = calbevioScallingService;
            // Runs a boot-loader read during construction, so resolving this device talks to the
            // boot-loader connection. A failure is only logged, and the version properties stay
            // null and StateOfSensor stays 0.
            RefreshFirmwareAndSensorInformation();
            // The list starts empty, with capacity for one entry per logger instance. The logger
            // read callbacks in CreateOperationsToReadInitially append to it, so it must exist
            // before those operations run.
            LoggerConfigurations = new List<LoggerConfiguration>(DeviceDescriptor.NumberOfLoggerInstances);
        }

        /// <summary>
        /// Each event is raised from an operation callback on the communication side, with the
        /// parsed reply as its argument.
        /// </summary>
        public event EventHandler<EventArgs<LoggerData>> LoggerDataEvent;
        public event EventHandler<RdDateTime> DateTimeReadEvent;
        public event EventHandler<RdGeoPosition> GeoPoistionReadEvent;
        public event EventHandler<RdDevData> DeviceDataReadEvent;
        private RdGeoPosition _rdGeoPosition;
        private ReadDateTimeConf _readDateTimeConf;
        private RdDevData _rdDevData;

        public IFirmwareUpdater FirmwareUpdater { get; }
        public IBootLoaderCommunicationProvider BootLoaderCommunicationProvider { get; }

        /// <summary>
        /// Set only by RenderWesaSerial once the Read.Wesa.Serial operation completes. It is null
        /// before that.
        /// </summary>
        public string WesaSerial { get; private set; }

        public RdGeoPosition RdGeoPosition
        {
            get => _rdGeoPosition;
            set
            {
                _rdGeoPosition = value;
                OnPropertyChanged(nameof(RdGeoPosition));
            }
        }

        public ReadDateTimeConf ReadDateTimeConf
        {
            get => _readDateTimeConf;
            set
            {
                _readDateTimeConf = value;
                OnPropertyChanged(nameof(ReadDateTimeConf));
            }
        }

        public RdDevData RdDevData
        {
            get => _rdDevData;
            set
            {
                _rdDevData = value;
                OnPropertyChanged(nameof(RdDevData));
            }
        }

        public string FirmwareVersion { get; private set; }
        public string BootloaderVersion { get; private set; }
        public string HardwareVersion { get; private set; }
        public int StateOfSensor { get; private set; }
        /// <summary>
        /// Filled by Add in completion order, so entry n matches channel n only if the channel
        /// reads finish in order.
        /// </summary>
        protected List<CalbevioChannelConfiguration> ChannelsConfigurationsList = new List<CalbevioChannelConfiguration>();
        protected List<LoggerConfiguration> LoggerConfigurations;
        IEnumerable<LoggerConfiguration> ICalbevioDevice.LoggerConfigurations => LoggerConfigurations;

        private void RefreshFirmwareAndSensorInformation()
        {
            try
            {
                var information = BootLoaderCommunicationProvider.GetBootLoaderCommunication().ReadVersionInformation();
                FirmwareVersion = information.FirmwareVersion;
                BootloaderVersion = information.BootloaderVersion;
                HardwareVersion = information.HardwareVersion;
                StateOfSensor = information.StateOfSensorRaw;
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Error when reading boot version.");
            }
        }

        /// <summary>
        /// Builds a localized text from nine bytes, each treated as one decimal digit. Bytes 0 and
        /// 1 give the year as 2000 plus tens plus units. Bytes 4 and 7 give week 47. Bytes 4 to 8,
        /// for example 0,0,3,1,5, are joined as "00315". A byte of 10 or more adds more than one
        /// digit, and a shorter array throws IndexOutOfRangeException.
        /// </summary>
        private void RenderWesaSerial(byte[] data)
        {
            var yearText =Localization.LocalizableStrings.Messages.GetValue("Year");
            var weekText = Localization.LocalizableStrings.Messages.GetValue("Week");
            var serialNumberText = Localization.LocalizableStrings.Messages.GetValue("SerialNumber");
            WesaSerial = $"{yearText}: {2000 + data[0] * 10 + data[1]}, {weekText}: {data[2] * 10 + data[3]}, {serialNumberText}: {string.Join(string.Empty, data[4], data[5], data[6], data[7], data[8])}";
        }

        protected void OnLoggerDataUpdate(LoggerData loggerData)
        {
            LoggerDataEvent?.Invoke(this, new EventArgs<LoggerData>(loggerData));
        }

        public IAnalogDeviceDescriptor GetAnalogDeviceDescriptor()
        {
            return new CalbevioDeviceDescriptor();
        }

        /// <summary>
        /// Builds the initial reads in a fixed order: boot base (reply ignored), serial, date/time
        /// config, one read per logger, one per logic instance, one per channel, then every
        /// threshold. Results are only ever appended, so running the set again adds a second set of
        /// logger and channel entries.
        /// </summary>
        public override IEnumerable<IOperation> CreateOperationsToReadInitially()
        {
            var operationsToReturn = new List<IOperation>()
            {
                Builder.ReadProperty(201, 6, 4).BuildOperation("Read.Boot.Base", null, data => { }),
                Builder.ReadProperty(205, 6, 9).BuildOperation("Read.Wesa.Serial", null, data => RenderWesaSerial(data)),
                Builder.ReadProperty(209, 5, 7).BuildOperation("Read.DateTime.Config", null, data => ReadDateTimeConf = new ReadDateTimeConf(data))
            };
            for (int i = 0; i < DeviceDescriptor.NumberOfLoggerInstances; i++)
            {
                // Writes the logger index to property 204 before reading 210. This write-then-read
                // pattern selects what the next read returns for each logger, channel and
                // threshold.
                operationsToReturn
                    .Add(Builder.WriteProperty(204, 5, new byte[] {(byte) i}).ReadProperty(210, 5, 5)
                    .BuildOperation($"Read.Logger{i}.Configuration", null, data => LoggerConfigurations.Add(new LoggerConfiguration(data))));
            }
            for (var index = 0; index < DeviceDescriptor.NumberOfLogicInstances; index++)
            {
                operationsToReturn
                    .Add(CreateReadLogicConfigurationOperation((byte)index));
            }
            operationsToReturn
                .AddRange(Enumerable.Range(0,DeviceDescriptor.NumberOfInputChannels).Select(ch => Builder
                .WriteProperty(204,5,new[] {AnalogDevice.Utils.EncodeInputChannelAndThresholdNumber(ch, 0)}).ReadProperty(205,5,12)
                .BuildOperation(Operation.ReadChannelConfigurationParameters.Render((byte)ch), null, data => ChannelsConfigurationsList.Add(new CalbevioChannelConfiguration(data)))));
            // Creates the threshold reads in channel-major order, for example (0,0), (0,1) … then
            // (1,0), and places them after all the channel reads that create the entries they
            // write into.
            operationsToReturn.AddRange(Enumerable.Range(0, DeviceDescriptor.NumberOfInputChannels)
                .SelectMany(inputChannel =>
                Enumerable.Range(0, DeviceDescriptor.NumberOfThresholdsPerChannel)
                .Select(thresholdNumber=>CreateReadThresholdConfigurationOperation((byte)inputChannel, (byte)thresholdNumber))));
            return operationsToReturn;

        }

        /// <summary>
        /// Stores the result by index into the channel's existing ThresholdConfigurations. The
        /// channel entry and threshold slot must already exist, or the callback throws.
        /// </summary>
        protected override IOperation CreateReadThresholdConfigurationOperation(byte channelIndex, byte thresholdNumber)
        {
            return Builder.WriteProperty(204, DeviceDescriptor.ThresholdsConfigurationObjectIndex, new[] { AnalogDevice.Utils.EncodeInputChannelAndThresholdNumber(channelIndex, thresholdNumber) }).
                ReadProperty(206, DeviceDescriptor.ThresholdsConfigurationObjectIndex,32).
                BuildOperation(Operation.ReadThresholdParameters.Render(channelIndex, thresholdNumber), null,
                    (data =>
                        ChannelsConfigurationsList[channelIndex].ThresholdConfigurations[thresholdNumber] =new ThresholdConfiguration(data)));

        }

        /// <summary>
        /// Queues three repeatable polls that each send a two-byte request and read the reply. The
        /// results go only to the events; the RdGeoPosition and RdDevData properties are not
        /// updated here.
        /// </summary>
        public void ScheduleGeneralDataRefresh()
        {
            CommunicationController.Clear(false);
            CommunicationController.Schedule(
                Builder.WriteProperty(201, 5, new byte[] {35, 0})
                    .ReadProperty(201, 5, 9).BuildOperation(Operation.ScheduleDateTimeObject.Render(), null,
                        data => DateTimeReadEvent?.Invoke(this, new RdDateTime(data))), Priority.Normal, ExecutionMode.Repeatable);
            CommunicationController.Schedule(
                Builder.WriteProperty(201, 5, new byte[] {36, 0})
                    .ReadProperty(201, 5, 9).BuildOperation(Operation.ScheduleGeoPositionObject.Render(), null,
                        data => GeoPoistionReadEvent?.Invoke(this, new RdGeoPosition(data))), Priority.Normal, ExecutionMode.Repeatable);
            CommunicationController.Schedule(
                Builder.WriteProperty(201, 5, new byte[] {11, 0})
                    .ReadProperty(201, 5, 2).BuildOperation(Operation.ScheduleDeviceDataObject.Render(), null,
                        data => DeviceDataReadEvent?.Invoke(this, new RdDevData(data))), Priority.Normal, ExecutionMode.Repeatable);
        }

        /// <summary>
        /// Queues 24 single-run reads for every logger instance, each sending {37, logger, item}.
        /// For example, two instances give 48 operations, Read.Logger0.Item0 through
        /// Read.Logger1.Item23. Each result is passed through OnLoggerDataUpdate from the read's
        /// own callback, not from BuildOperation.
        /// </summary>
        public void ScheduleLoggerRead()
        {
            CommunicationController.Clear(false);
            for (byte i = 0; i < DeviceDescriptor.NumberOfLoggerInstances; i++)
            {
                for (byte j = 0; j < 24; j++)
                {
                     var operation = Builder.WriteProperty(201,DeviceDescriptor.MainCommunicationObjectId, new byte[] {37, i, j}).
                         ReadProperty(201,DeviceDescriptor.MainCommunicationObjectId, 7, Cyteza.Bus.Common.PropertyDataType.UnsignedChar, data=>OnLoggerDataUpdate(new LoggerData(data)), 1).
                         BuildOperation($"Read.Logger{i}.Item{j}", null, null);
                    CommunicationController.ScheduleOperationForSingleExecution(operation, Priority.Normal);
                }
            }
        }
    }
}
