/*
 * Analog device contract for the weather sensor. It has events for logger data, date and time, geo
 * position and device data being read, and the firmware updater and bootloader communication
 * provider used for updates. It also exposes version, serial and sensor-state values, and methods
 * that schedule a general data refresh or a logger read.
 */
using System;
using System.Collections.Generic;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.EventArgs;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base.Device;

namespace Extension.Calbevio.Model
{
    public interface ICalbevioDevice : IAnalogDevice
    {
        event EventHandler<EventArgs<LoggerData>> LoggerDataEvent;
        event EventHandler<RdDateTime> DateTimeReadEvent;
        event EventHandler<RdGeoPosition> GeoPoistionReadEvent;
        event EventHandler<RdDevData> DeviceDataReadEvent;

        FirmwareUpdate.IFirmwareUpdater FirmwareUpdater { get; }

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
