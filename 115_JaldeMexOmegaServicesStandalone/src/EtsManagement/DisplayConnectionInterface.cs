/*
 * Holds one CYTEZA connection option for display and binding: a discovered USB or IP interface, or an
 * IP interface the user entered by hand. The fields the UI edits raise change notification. For
 * USB entries it derives a device id from the device path and offers apply and revert commands
 * that call UsbPatchHelper, refresh IsUsbFixApplied and ask for a restart through the dialog
 * service. Writing the individual address is handed to the IFalconHelper given at construction.
 * The dialog service is resolved in the constructor, so it must be registered before any instance
 * is created, including during discovery.
 */
using JaldeMex.Omega.Services.Standalone.Helper;
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.Sdk;
using JaldeMex.jalneTix.Tools.CytezaUsbPatchLib;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Omega.Common.Controls.Resources;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.Standalone.Resources;
using Visibility = System.Windows.Visibility;

namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    /// <summary>
    /// DisplayConnectionInterface Represents the connection between HMI and CYTEZA.
    /// </summary>
    /// <seealso cref="NotifyPropertyChangedBase" />
    /// 
    public class DisplayConnectionInterface : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Resolved once per instance in the constructor and used only for the restart prompt.
        /// </summary>
        private readonly IDialogService _dialogService;
        private string error;
        private string warning;
        private string name;
        private IndividualAddress individualAddress;
        private string address;
        private ushort port;
        private bool useNat;
        private string server;
        /// <summary>
        /// The helper passed in at construction; SetIndividualAddress calls back into it with this
        /// instance.
        /// </summary>
        private readonly Helper.IFalconHelper falconHelper;

        /// <summary>
        /// Gets or sets the USB connector parameters.
        /// </summary>
        /// <value>The USB connector parameters.</value>
        public UsbConnectorParameters UsbConnectorParameters { get; set; }

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public string Error
        {
            get => error;
            set
            {
                // PropertyChanged is raised only when the value differs, so assigning an equal
                // value does not refresh bindings. The other notifying properties below follow the
                // same pattern.
                if (error != value)
                {
                    error = value;
                    OnPropertyChanged(nameof(Error));
                }
            }
        }

        /// <summary>
        /// Gets or sets the warning.
        /// </summary>
        /// <value>The warning.</value>
        public string Warning
        {
            get => warning;
            set
            {
                // Set as a side effect of ApplyUsbFixToolCommandCanExecute, so its text follows
                // whether the apply command is available.
                if (warning != value)
                {
                    warning = value;
                    OnPropertyChanged(nameof(Warning));
                }
            }
        }

        /// <summary>
        /// Gets or sets the device path.
        /// </summary>
        /// <value>The device path.</value>
        public string DevicePath { get; set; }

        /// <summary>
        /// Gets or sets the ip address.
        /// </summary>
        /// <value>The ip address.</value>
        public IPAddress IpAddress { get; set; }

        /// <summary>
        /// Gets or sets the cyteza manufacturer id.
        /// </summary>
        /// <value>The cyteza manufacturer id.</value>
        public ushort? CytezaManufacturerId { get; set; }

        /// <summary>
        /// Gets or sets the mac address.
        /// </summary>
        /// <value>The mac address.</value>
        public PhysicalAddress MacAddress { get; set; }

        /// <summary>
        /// Gets or sets the preferred address to open.
        /// </summary>
        /// <value>The preferred address to open.</value>
        public IndividualAddress? PreferredAddressToOpen { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public DisplayConnectionInterfaceType Type { get; set; }
        #region Tabbed user control User Interfaces properties

        /// <summary>
        /// Gets name of the user interface.
        /// </summary>
        public string Name
        {
            get => name;
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Gets or sets the individual address.
        /// </summary>
        /// <value>The individual address.</value>
        public IndividualAddress IndividualAddress
        {
            get => individualAddress;
            set
            {
                if (individualAddress != value)
                {
                    individualAddress = value;
                    OnPropertyChanged(nameof(IndividualAddress));
                }
            }
        }

        /// <summary>
        /// Gets ip address or host name of the interface. 
        /// </summary>
        public string Address
        {
            get => address;
            set
            {
                // For USB entries Address holds the preferred address text, and
                // SetIndividualAddress compares it with "1.1.255" to decide whether a write is
                // needed. For IP entries it holds the IP text.
                if (address != value)
                {
                    address = value;
                    OnPropertyChanged(nameof(Address));
                }
            }
        }

        /// <summary>
        /// Gets UDP Port of the interface.
        /// </summary>
        public ushort Port
        {
            get => port;
            set
            {
                if (port != value)
                {
                    port = value;
                    OnPropertyChanged(nameof(Port));
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether to use NAT or not.
        /// </summary>
        public bool UseNat
        {
            get => useNat;
            set
            {
                if (useNat != value)
                {
                    useNat = value;
                    OnPropertyChanged(nameof(UseNat));
                }
            }
        }

        /// <summary>
        /// Gets server of the interface. 
        /// </summary>
        public string Server
        {
            get => server;
            set
            {
                if (server != value)
                {
                    server = value;
                    OnPropertyChanged(nameof(Server));
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the bus.
        /// </summary>
        /// <value>The bus.</value>
        public CytezaBus Bus { get; set; }

        /// <summary>
        /// Gets or sets the multicast address.
        /// </summary>
        /// <value>The multicast address.</value>
        public IPAddress MulticastAddress { get; internal set; }

        /// <summary>
        /// Gets or sets the local address.
        /// </summary>
        /// <value>The local address.</value>
        public string LocalAddress { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user interface.
        /// </summary>
        /// <value><c>true</c> if this instance is user interface; otherwise, <c>false</c>.</value>
        public bool IsUserInterface { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is remote.
        /// </summary>
        public bool IsRemote { get; set; }

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        public bool IsSelected { get; set; }

        #region CYTEZA USB FIX Helper Tool Properties

        /// <summary>
        /// Gets a value indicating whether this instance is USB interface.
        /// </summary>
        /// <value><c>true</c> if this instance is USB interface; otherwise, <c>false</c>.</value>
        public bool IsUsbInterface => Type == DisplayConnectionInterfaceType.USB;

        /// <summary>
        /// Gets a value indicating whether this instance is supported device.
        /// </summary>
        /// <value><c>null</c> if [is supported device] contains no value, <c>true</c> if [is supported device]; otherwise, <c>false</c>.</value>
        public bool? IsSupportedDevice =>
            Type == DisplayConnectionInterfaceType.USB
                ? UsbPatchHelper.IsSupportedDevice(DeviceId)
                : (bool?)null;

        /// <summary>
        /// Gets a value indicating whether this instance is USB fix applied.
        /// </summary>
        /// <value><c>true</c> if this instance is USB fix applied; otherwise, <c>false</c>.</value>
        public bool IsUsbFixApplied
        {
            get
            {
                try
                {
                    // Non-USB entries always report false. Any exception from UsbPatchHelper is
                    // also reported as false instead of being passed on, so reading this property
                    // from a binding does not throw.
                    if (Type == DisplayConnectionInterfaceType.USB)
                    {
                        return UsbPatchHelper.IsUsbFixInstalled(DeviceId);
                    }

                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the device identifier.
        /// </summary>
        /// <value>
        /// The device identifier.
        /// </value>
        public string DeviceId
        {
            get
            {
                try
                {
                    // Takes the second '#'-separated segment of DevicePath and uppercases it; for
                    // example, "x#abc#y" gives "ABC". A null path or a path without '#' throws
                    // inside the try and yields null, as does any non-USB entry.
                    return Type == DisplayConnectionInterfaceType.USB?DevicePath.Split('#')[1].ToUpper():null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Created on first access and cached, so bindings get the same command instance each time.
        /// </summary>
        ICommand _applyUsbFixToolCommand;
        /// <summary>
        /// Gets the apply USB fix tool command.
        /// </summary>
        /// <value>
        /// The apply USB fix tool command.
        /// </value>
        public ICommand ApplyUsbFixToolCommand => _applyUsbFixToolCommand ?? 
            (_applyUsbFixToolCommand= new DelegateCommand<string>(ApplyUsbFixToolCommandExecute, ApplyUsbFixToolCommandCanExecute));

        /// <summary>
        /// Appies the usb fix tool command can execute.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <returns></returns>
        private bool ApplyUsbFixToolCommandCanExecute(object param)
        {
            // Without a device id the fix state cannot be checked, so the command stays disabled
            // and Warning is left as it was.
            if (DeviceId == null) return false;
            try
            {
                // The command is enabled only while the fix is not installed. The disconnect
                // warning is shown while the command is enabled and cleared otherwise, and a
                // failing check disables the command without changing Warning.
                var isFixMissing = !UsbPatchHelper.IsUsbFixInstalled(DeviceId);
                Warning = isFixMissing? Resources_StandAlone.txtUsbDisconnectingWarning: string.Empty;
                return isFixMissing;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the usb fix tool command execute.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void ApplyUsbFixToolCommandExecute(object param)
        {
            // Exceptions from ApplyUsbFix are not caught here, so the property refresh and the
            // restart prompt run only after a call that returns.
            UsbPatchHelper.ApplyUsbFix(DeviceId);
            // IsUsbFixApplied is computed on each read, so this notification is what makes bound
            // views ask UsbPatchHelper again.
            OnPropertyChanged(nameof(IsUsbFixApplied));
            ShowRestartComputerDialog();
        }

        ICommand _revertUsbFixToolCommand;
        /// <summary>
        /// Gets the revert USB fix tool command.
        /// </summary>
        /// <value>
        /// The revert USB fix tool command.
        /// </value>
        public ICommand RevertUsbFixToolCommand => _revertUsbFixToolCommand ?? 
            (_revertUsbFixToolCommand= new DelegateCommand<string>(RevertUsbFixToolCommandExecute, RevertUsbFixToolCommandCanExecute));

        /// <summary>
        /// Reverts the usb fix tool command can execute.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private bool RevertUsbFixToolCommandCanExecute(object param)
        {
            // Enabled only when a device id exists and the fix is reported as installed; any
            // failure during the check disables the command.
            if (DeviceId == null) return false;
            try
            {
                return UsbPatchHelper.IsUsbFixInstalled(DeviceId);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reverts the usb fix tool command execute.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void RevertUsbFixToolCommandExecute(object param)
        {
            // Follows the same order as applying: change the fix, refresh IsUsbFixApplied, then
            // prompt for a restart.
            UsbPatchHelper.RevertUsbFix(DeviceId);
            OnPropertyChanged(nameof(IsUsbFixApplied));
            ShowRestartComputerDialog();
        }

        /// <summary>
        /// Shows the restart computer dialog.
        /// </summary>
        private void ShowRestartComputerDialog()
        {
            // Shows a warning dialog asking for a computer restart; the dialog result is not used.
            _dialogService.ShowDialog(Resources_StandAlone.txtRestartComputer, title: Resources_Common.titleWarning,
                icon: DialogServiceIcon.Warning);
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayConnectionInterface"/> class.
        /// </summary>
        /// <param name="falconHelper">The falcon helper.</param>
        public DisplayConnectionInterface(IFalconHelper falconHelper)
        {
            // Stores the helper and takes the dialog service from the DI container;
            // SetIndividualAddress and the USB fix commands need them later.
            this.falconHelper = falconHelper;
            _dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
        }

        /// <summary>
        /// Sets the individual address.
        /// </summary>
        /// <returns></returns>
        public bool SetIndividualAddress()
        {
            // Only USB entries whose Address is not already "1.1.255" are written. An IP entry, or
            // a USB entry already at that address, returns false without touching the bus. A USB
            // entry with no preferred address has a null Address, so it is written.
            if (Type == DisplayConnectionInterfaceType.USB &&
                this.Address != "1.1.255")
            {
                return falconHelper.SetIndividualAddress(this);
            }

            return false;
        }
    }
}
