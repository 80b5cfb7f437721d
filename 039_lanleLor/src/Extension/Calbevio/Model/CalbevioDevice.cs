/*
 * Models the weather station on the bus. It builds the property read and write operations that
 * fill its identity, clock configuration, loggers, logic, channels and thresholds, and it
 * schedules refresh reads whose replies are raised as events. The constructor reads version data
 * through the bootloader straight away. The initial operations append to the logger and channel
 * lists, which the base class and the channel information also see. Most reads first write a
 * selector to property 204 or 201 and then read the answer. Threshold reads index the channel
 * list, so the channel configuration reads must finish first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Extension.Calbevio.Firmware;
using Extension.Calbevio.FirmwareUpdate;
using Extension.Calbevio.Localization;
using lanleLor.AnalogDevice;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.EventArgs;
using lanleLor.AnalogDevice.Interfaces;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.PropertiesGenerator;
using lanleLor.Utils;
using Cyteza.Falcon;

namespace Extension.Calbevio.Model
{
    public class CalbevioDevice : AnalogDeviceBase<CalbevioDeviceDescriptor>, ICalbevioDevice
    {
        private RdGeoPosition _rdGeoPosition;
        private ReadDateTimeConf _readDateTimeConf;
        private RdDevData _rdDevData;

        #region ProgrammingSupport

        public IFirmwareUpdater FirmwareUpdater { get; }
        public IBootLoaderCommunicationProvider BootLoaderCommunicationProvider { get; }

        #endregion

        /// <summary>
        /// Raised once for each logger item reply scheduled by ScheduleLoggerRead.
        /// </summary>
        public event EventHandler<EventArgs<LoggerData>> LoggerDataEvent;
        /// <summary>
        /// These three events are raised by ScheduleGeneralDataRefresh, one per reply, each with a
        /// new object parsed from the raw bytes. The matching properties below are not set by that
        /// refresh.
        /// </summary>
        public event EventHandler<RdDateTime> DateTimeReadEvent;
        public event EventHandler<RdGeoPosition> GeoPoistionReadEvent;
        public event EventHandler<RdDevData> DeviceDataReadEvent;

        /// <summary>
        /// Starts empty. Each logger configuration reply appends one entry, so list order follows
        /// reply order.
        /// </summary>
        protected List<LoggerConfiguration> LoggerConfigurations;

        /// <summary>
        /// The base class's ChannelsConfigurations points at this same list, so appended entries
        /// show up there too. Threshold reads treat the list position as the channel number.
        /// </summary>
        protected List<CalbevioChannelConfiguration> ChannelsConfigurationsList = new List<CalbevioChannelConfiguration>();

        public CalbevioDevice(ICommunicationController communicationController,
            IBootLoaderCommunicationProvider bootLoaderCommunicationProvider,
            IFirmwareUpdater firmwareUpdater,
            IConversionService conversionService,
            ICalbevioScallingService calbevioScallingService,
            ICalbevioChannelInformation channelInformation) : base(communicationController, conversionService)
        {
            BootLoaderCommunicationProvider = bootLoaderCommunicationProvider;
            FirmwareUpdater = firmwareUpdater;
            ChannelsConfigurations = ChannelsConfigurationsList;
            // The back reference must be set before the channel information is queried, because
            // its wind speed range reads ReadDateTimeConf from this device.
            channelInformation.CalbevioDevice = this;
            ChannelInformation = channelInformation;
            ScallingService = calbevioScallingService;

            // Talks to the bootloader during construction. On any failure the error is logged, the
            // version strings stay null and StateOfSensor stays 0.
            RefreshFirmwareAndSensorInformation();

            LoggerConfigurations = new List<LoggerConfiguration>(DeviceDescriptor.NumberOfLoggerInstances);
        }

        public string TallavelSerial { get; private set; }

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

        IEnumerable<LoggerConfiguration> ICalbevioDevice.LoggerConfigurations => LoggerConfigurations;


        private void RefreshFirmwareAndSensorInformation()
        {
            try
            {
                var bootInformation = BootLoaderCommunicationProvider.GetBootLoaderCommunication().ReadVersionInformation();
                FirmwareVersion = bootInformation.FirmwareVersion;
                BootloaderVersion = bootInformation.BootloaderVersion;
                HardwareVersion = bootInformation.HardwareVersion;
                StateOfSensor = bootInformation.StateOfSensorRaw;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error when reading boot version.");
            }
        }


        /// <summary>
        /// Treats the bytes as decimal digits. The year is 2000 + data[0]*10 + data[1] and the week
        /// is data[2]*10 + data[3]; bytes 4 to 8 are written back to back as decimal numbers. For
        /// example, 4 and 7 give week 47, and 1, 2, 3, 4, 5 give 12345. A reply shorter than nine
        /// bytes throws IndexOutOfRangeException.
        /// </summary>
        private void RenderTallavelSerial(byte[] data)
        {
            var year = LocalizableStrings.Messages["Year"].ToString();
            var cw = LocalizableStrings.Messages["Week"].ToString();
            var serial = LocalizableStrings.Messages["SerialNumber"].ToString();

            TallavelSerial = $"{year}: {2000 + data[0] * 10 + data[1]}, {cw}: {data[2] * 10 + data[3]}, {serial}: {string.Join(string.Empty, data[4], data[5], data[6], data[7], data[8])}";
        }

        protected void OnLoggerDataUpdate(LoggerData loggerData)
        {
            LoggerDataEvent?.Invoke(this, new EventArgs<LoggerData>(loggerData));
        }

        /// <summary>
        /// Returns a new descriptor on every call, not the DeviceDescriptor instance used elsewhere
        /// in this class.
        /// </summary>
        public IAnalogDeviceDescriptor GetAnalogDeviceDescriptor()
        {
            return new CalbevioDeviceDescriptor();
        }

        /// <summary>
        /// The operation order is fixed: boot base, serial, date-time configuration, every logger,
        /// every logic instance, every channel configuration, then every threshold. Thresholds must
        /// come last, because their actions index entries that only the channel configuration reads
        /// add.
        /// </summary>
        public override IEnumerable<IOperation> CreateOperationsToReadInitially()
        {
            var initOperations = new List<IOperation>
                {
                    Builder.ReadProperty(201, 6, 4)
                        .BuildOperation(
                            nameOfOperation: "Read.Boot.Base",
                            customParser: null,
                            action: data =>
                            {
                            }),
                    Builder.ReadProperty(205, 6, 9)
                        .BuildOperation(
                            nameOfOperation: "Read.Tallavel.Serial",
                            customParser: null,
                            action: data => { RenderTallavelSerial(data); }
                        ),
                    Builder.ReadProperty(209, 5, 7)
                        .BuildOperation(
                            nameOfOperation: "Read.DateTime.Config",
                            customParser: null,
                            action: data => { ReadDateTimeConf = new ReadDateTimeConf(data); })
                };

            // Each operation chains a write of the logger index to property 204 before the read of
            // property 210.
            for (int i = 0; i < DeviceDescriptor.NumberOfLoggerInstances; i++)
            {
                initOperations.Add(Builder.WriteProperty(204, 5, new[] { (byte)i })
                    .ReadProperty(210, 5, 5)
                    .BuildOperation(nameOfOperation: $"Read.Logger{i}.Configuration",
                    customParser: null,
                    action: data => { LoggerConfigurations.Add(new LoggerConfiguration(data)); }));
            }

            for (int i = 0; i < DeviceDescriptor.NumberOfLogicInstances; i++)
            {
                initOperations.Add(CreateReadLogicConfigurationOperation((byte)i));
            }


            // The selector uses threshold number 0. A list index equals its channel number only if
            // the list starts empty and the replies arrive in channel order.
            initOperations.AddRange(Enumerable.Range(0, DeviceDescriptor.NumberOfInputChannels)
                .Select(ch => Builder.WriteProperty(204, 5, new[] { Utils.EncodeInputChannelAndThresholdNumber(ch, 0) })
                    .ReadProperty(205, 5, 12)
                    .BuildOperation(nameOfOperation: Operation.ReadChannelConfiguration.Render((byte)ch),
                        customParser: null,
                        action: data => { ChannelsConfigurationsList.Add(new CalbevioChannelConfiguration(data)); })));

            // Thresholds are read channel by channel. With 2 channels and 3 thresholds the order
            // is (0,0), (0,1), (0,2), (1,0), (1,1), (1,2).
            initOperations.AddRange(Enumerable.Range(0, DeviceDescriptor.NumberOfInputChannels)
                .SelectMany(inputChannel => Enumerable.Range(0, DeviceDescriptor.NumberOfThresholdsPerChannel)
                    .Select(thresholdNumber => CreateReadThresholdConfigurationOperation((byte)inputChannel, (byte)thresholdNumber))));

            return initOperations;
        }

        /// <summary>
        /// Stores the parsed result into a slot of an existing channel configuration. If that
        /// channel's entry is not in the list yet, the list indexer throws.
        /// </summary>
        protected override IOperation CreateReadThresholdConfigurationOperation(byte channelIndex, byte thresholdNumber)
        {
            return Builder.WriteProperty(204, DeviceDescriptor.ThresholdsConfigurationObjectIndex, new[] { Utils.EncodeInputChannelAndThresholdNumber(channelIndex, thresholdNumber) })
                .ReadProperty(206, DeviceDescriptor.ThresholdsConfigurationObjectIndex, 32)
                .BuildOperation(nameOfOperation: Operation.ReadThresholdConfiguration.Render(channelIndex, thresholdNumber),
                    customParser: null,
                    action: data => { ChannelsConfigurationsList[channelIndex].ThresholdConfigurations[thresholdNumber] = new ThresholdConfiguration(data); });
        }

        /// <summary>
        /// Clears the controller, then schedules three write-then-read operations on property 201
        /// at normal priority. Each operation is selected by a different first command byte, and
        /// each reply goes only to its event.
        /// </summary>
        public void ScheduleGeneralDataRefresh()
        {
            CommunicationController.Clear();
            CommunicationController.Schedule(Builder.WriteProperty(201, 5, new byte[] { 0x23, 0 })
                .ReadProperty(201, 5, 9).BuildOperation(Operation.ReadCurrentValues.Render(), null, data => { DateTimeReadEvent?.Invoke(this, new RdDateTime(data)); }), Priority.Normal);
            CommunicationController.Schedule(Builder.WriteProperty(201, 5, new byte[] { 0x24, 0 })
                .ReadProperty(201, 5, 9).BuildOperation(Operation.ReadCurrentValues2.Render(), null, data => { GeoPoistionReadEvent?.Invoke(this, new RdGeoPosition(data)); }), Priority.Normal);
            CommunicationController.Schedule(Builder.WriteProperty(201, 5, new byte[] { 0x0B, 0 })
                .ReadProperty(201, 5, 2).BuildOperation(Operation.RdDevData.Render(), null, data => { DeviceDataReadEvent?.Invoke(this, new RdDevData(data)); }), Priority.Normal);
        }

        /// <summary>
        /// Clears the controller and schedules one single-execution operation for each logger and
        /// each item 0 to 23. Each operation writes 0x25 with the logger and item index. For
        /// example, two logger instances give 48 operations.
        /// </summary>
        public void ScheduleLoggerRead()
        {
            CommunicationController.Clear();
            for (byte i = 0; i < DeviceDescriptor.NumberOfLoggerInstances; i++)
            {
                for (byte j = 0; j < 24; j++)
                {
                    var operation = Builder.WriteProperty(201, DeviceDescriptor.MainCommunicationObjectId, new byte[] { 0x25, i, j })
                        .ReadProperty(201, DeviceDescriptor.MainCommunicationObjectId, 7,
                            action: data => OnLoggerDataUpdate(new LoggerData(data)))
                        .BuildOperation(nameOfOperation: $"Read.Logger{i}.Item{j}");
                    CommunicationController.ScheduleOperationForSingleExecution(operation);
                }
            }
        }
    }
}
