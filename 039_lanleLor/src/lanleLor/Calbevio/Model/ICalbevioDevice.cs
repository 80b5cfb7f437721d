/*
 * Describes a weather-station device for the UI and services: events raised for logger, date-time,
 * geo-position and device-data reads, the firmware updater and its bootloader communication
 * provider, version and serial strings, and sensor state. The Schedule methods queue reads whose
 * results appear to arrive through these events and properties.
 */
using System;
using System.Collections.Generic;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.EventArgs;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base.Device;
using lanleLor.Calbevio.FirmwareUpdate;

namespace lanleLor.Calbevio.Model
{
    public interface ICalbevioDevice : IAnalogDevice, IDeviceWithAnalogInputs, IDisposable
    {
        event EventHandler<EventArgs<LoggerData>> LoggerDataEvent;

        event EventHandler<RdDateTime> DateTimeReadEvent;

        event EventHandler<RdGeoPosition> GeoPoistionReadEvent;

        event EventHandler<RdDevData> DeviceDataReadEvent;

        IFirmwareUpdater FirmwareUpdater { get; }

        IBootLoaderCommunicationProvider BootLoaderCommunicationProvider { get; }

        IEnumerable<LoggerConfiguration> LoggerConfigurations { get; }

        ReadDateTimeConf ReadDateTimeConf { get; }

        RdDevData RdDevData { get; }

        string FirmwareVersion { get; }
        string BootloaderVersion { get; }
        string HardwareVersion { get; }
        string WesaSerial { get; }

        int StateOfSensor { get; }

        void ScheduleGeneralDataRefresh();

        void ScheduleLoggerRead();
    }
}
