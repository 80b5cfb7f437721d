using System;
using System.Collections.ObjectModel;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Utils;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    /// <summary>Updates one device's firmware over its XML-RPC firmware service and reports each step.</summary>
    public interface IXmlRpcFirmwareUpdater
    {
        event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdaterEvent;
        event EventHandler<UpdateEventArgs> UpdateEcuFinishedEvent;
        event EventHandler<UpdateEventArgs> UpdateIpCpuFinishedEvent;
        event EventHandler<UpdateEventArgs> FirmwareUpdaterHasFinishedEvent;
        event EventHandler<UpdateProgressEventArgs> SetUpdateProgressEvent;
        event EventHandler<UpdateLogReadEventArgs> UpdateLogReadEvent;
        event EventHandler<bool> XmlRpcInterfaceAvailabilityChanged;
        event EventHandler IPAddressOfUpdatedDeviceMayBeOutOfDateEvent;

        IFirmware CurrentlyUsedFirmware { get; }
        FirmwareUpdaterState FirmwareUpdaterState { get; }
        FirmwareUpdateStep CurrentFirmwareUpdateStep { get; }
        TimeSpan CurrentStepDuration { get; }
        TimeSpan CurrentStepMaximumDuration { get; }
        ObservableCollection<MessageWithLevel> FirmwareUpdaterMessages { get; }

        int StartUpdate(IUpdateableDevice device, IFirmware firmware);
        int CancelUpdate();
    }

    /// <summary>The status codes a device reports for an update step (0 means success).</summary>
    public enum FirmwareUpdateStatusCode
    {
        Success = 0,
        FileError = -1,
        Timeout = -2,
        FirmwareFileIncompatible = -3
    }
}
