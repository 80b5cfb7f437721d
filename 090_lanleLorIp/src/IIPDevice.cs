/*
 * Contract for one discovered gateway as the UI sees it: identity and network data, rendered
 * texts, and capability flags for blink, reset, website and firmware update. It also offers
 * actions on the device and reports changes through INotifyPropertyChanged and
 * IpAddressHasChanged.
 */
using System;
using System.ComponentModel;
using System.Net;
using lanleLor.Ip.Devices;
using lanleLor.Utils;

namespace lanleLor.Ip
{
    public interface IIPDevice : INotifyPropertyChanged
    {
        event EventHandler<IPChangedEventArgs> IpAddressHasChanged;
        
        DeviceType DeviceType { get; }
        BusState BusState { get; }
        ProgrammingMode ProgrammingMode { get; }
        bool NeedsIpUpdate { get; }
        string ProgrammingModeRendered { get; }
        string DeviceTypeRendered { get; }

        string DeviceName { get; }
        IndividualAddress IndividualAddress { get; }
        IPAddress IPAddress { get; }
        IPAddress SubnetMask { get; }
        MACAddress MAC { get; }
        bool HasWebsite { get; }
        bool CanReset { get; }
        bool CanBlinkLed { get; }
        bool CanUpdateFirmware { get; }
        bool IsSelected { get; set; }
        SecureMode SecureMode { get; }
        Devices.RawData RawData { get; }
        string FirmwareVersion { get; }

        void BlinkLedOnDevice();
        void ResetDevice();
        void OpenWebSite();
        void UpdateIpOfDevice(IPAddress ipAddress);
        bool CheckIfAccessible();

        /// <summary>
        /// The local address the device was found through; IPXS3X1Communication binds its reset
        /// socket to it on port 3671.
        /// </summary>
        IPAddress IPAddressUsedToFindDevice { get; }
        IpAssignmentMethod IPAssignmentMethod { get; }
        bool SubnetMaskIsValid { get; }

        void ReportCommunicationTimeout();
        void ResetCommunicationTimeoutsTimer();
    }
}
