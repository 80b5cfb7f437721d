/*
 * Collects the devices that send group messages on the bus during a live scan and lets the user
 * sort them into kept and ignored ones. The constructor builds one shared Devices collection and
 * two filtered, timestamp-sorted views of it. Starting a scan gets a bus from the interface helper
 * and subscribes Bus_GroupMessageReceived, which adds or updates one device per message. Keep,
 * Ignore and Track only flip the Ignored flag, then recount and refresh both views. Stopping
 * disposes the bus, and when OpenedFromWizard is set, each change made while not scanning
 * publishes the kept devices as the tool result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Data;
using System.Windows.Input;
using Cyteza.Falcon;
using Cyteza.Falcon.Sdk;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Event;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Resources;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice.Model;
using JaldeMex.Omega.UI.Services.Standalone;

using BusDevice = JaldeMex.Omega.UI.Diagnostics.Cyteza.Model.BusDevice;
namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice;

public class BusMessagesIdentificationViewModel : NotifyPropertyChangedBase
{
    private readonly IInterfaceHelper _interfaceHelper;
    private readonly Welsaria.Omega.Core.Model.Installation installation;
    private IInterfaceUIHelper _interfaceUIHelper;
    /// <summary>
    /// Single backing collection for both views; they are built on it once in the constructor, so
    /// assigning a new collection through the Devices setter leaves the views on the old instance.
    /// </summary>
    private ObservableCollection<BusDevice> devices;
    private int ignoredDevicesCount;
    /// <summary>
    /// Never counted on its own: it is always derived as Devices.Count minus the ignored count, or
    /// zeroed together with it.
    /// </summary>
    private int keptDevicesCount;
    public CancellationToken ExternalToken;
    /// <summary>
    /// Non-null only between a scan start and StopScanExecute, which disposes it and clears the
    /// field.
    /// </summary>
    private CytezaBus bus;
    private bool isBusy;
    private bool isScanning;
    private string currentWork;
    private ICommand ignoreCommand;
    private ICommand keepCommand;
    private ICommand trackCommand;
    private ICommand scanCommand;
    private ICommand openHelpCommand;
    private IDevicesHelper devicesHelper;
    private IProductImageHelper productImageHelper;
    private IDialogService dialogService;
    private ExceptionHelper exceptionHelper;
    public ListCollectionView KeptDevicesView { get; }
    public ListCollectionView IgnoredDevicesView { get; }
    /// <summary>
    /// When true, ManageWizardCallBack publishes the kept devices after changes made while no scan
    /// runs.
    /// </summary>
    public bool OpenedFromWizard { get; set; }

    public ObservableCollection<BusDevice> Devices
    {
        get => devices;
        set
        {
            devices = value;
            OnPropertyChanged("Devices");
        }
    }

    public int IgnoredDevicesCount
    {
        get => ignoredDevicesCount;
        set
        {
            ignoredDevicesCount = value;
            OnPropertyChanged();
        }
    }

    public int KeptDevicesCount
    {
        get => keptDevicesCount;
        set
        {
            keptDevicesCount = value;
            OnPropertyChanged();
        }
    }

    public bool IsBusy
    {
        get => isBusy;
        set
        {
            isBusy = value;
            OnPropertyChanged();
        }
    }

    public bool IsScanning
    {
        get => isScanning;
        set
        {
            isScanning = value;
            OnPropertyChanged();
        }
    }

    public string CurrentWork
    {
        get => currentWork;
        set
        {
            currentWork = value;
            OnPropertyChanged();
        }
    }

    public ICommand IgnoreCommand => ignoreCommand ??= new DelegateCommand<BusDevice>(IgnoreDeviceExecute);

    public ICommand KeepCommand => keepCommand ??= new DelegateCommand<BusDevice>(KeepDeviceExecute);

    public ICommand TrackCommand => trackCommand ??= new DelegateCommand<BusDevice>(TrackDeviceExecute);

    public ICommand ScanCommand => scanCommand ??= new DelegateCommand(ScanExecute, ScanCanExecute);

    public ICommand OpenHelpCommand => openHelpCommand ??= new DelegateCommand(OpenHelpExecute);

    /// <summary>
    /// BusMessagesIdentification model view constructor
    /// </summary>
    /// <param name="previousDevices">Optional, devices found before</param>
    public BusMessagesIdentificationViewModel(List< BusDevice> previousDevices, IDevicesHelper devicesHelper)
    {
        // Services come from the DI helper, but the devices helper comes from the caller and is
        // used later to match source addresses against the installation.
        _interfaceHelper =  DIHelper.GetRequiredService<IInterfaceHelper>() as IInterfaceHelper;
        _interfaceUIHelper = DIHelper.GetRequiredService<IInterfaceUIHelper>() as IInterfaceUIHelper;
        this.devicesHelper = devicesHelper;

        productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
        dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
        exceptionHelper = new ExceptionHelper();

        // Read once, so lookups during the scan use the project that was current when this view
        // model was built.
        installation = ProjectManagerService.CurrentProject.Installation;

        // The list is copied into a new collection, so later adds leave the caller's list alone,
        // but the BusDevice objects are shared and their flags and counters change in place.
        Devices = previousDevices != null ? new ObservableCollection<BusDevice>(previousDevices) : new ObservableCollection<BusDevice>();
        IgnoredDevicesCount = Devices.Count(d => d.Ignored);
        // Example: five previous devices with two ignored give IgnoredDevicesCount 2 and
        // KeptDevicesCount 3.
        KeptDevicesCount = Devices.Count - IgnoredDevicesCount;

        // Both views wrap the same collection with complementary filters on Ignored, so every
        // device appears in exactly one grid.
        KeptDevicesView = new ListCollectionView(Devices);
        IgnoredDevicesView = new ListCollectionView(Devices);
        KeptDevicesView.Filter = d =>
        {
            var busDevice = d as BusDevice;
            return busDevice is { Ignored: false };
        };
        IgnoredDevicesView.Filter = d =>
        {
            var busDevice = d as BusDevice;
            return busDevice is { Ignored: true };
        };

        KeptDevicesView.CustomSort = new SortBusDevicesByTimestamp();
        IgnoredDevicesView.CustomSort = new SortBusDevicesByTimestamp();
    }

    /// <summary>
    /// Changing Ignored does not re-run a ListCollectionView filter by itself, so each command that
    /// flips the flag calls this to recount and move the device between grids.
    /// </summary>
    private void Refresh()
    {
        IgnoredDevicesCount = Devices.Count(d => d.Ignored);
        KeptDevicesCount = Devices.Count - IgnoredDevicesCount;
        KeptDevicesView.Refresh();
        IgnoredDevicesView.Refresh();
    }

    #region commands

    private void IgnoreDeviceExecute(BusDevice device)
    {
        device.Ignored = true;
        Refresh();
        ManageWizardCallBack();
    }

    /// <summary>
    /// Ignores every other device and leaves the chosen device's own flag unchanged. Example: with
    /// A, B and C all kept, keeping B ignores A and C, giving 1 kept and 2 ignored.
    /// </summary>
    private void KeepDeviceExecute(BusDevice device)
    {
        foreach (var otherDevice in Devices)
        {
            if (otherDevice != device)
            {
                otherDevice.Ignored = true;
            }
        }
        Refresh();
        ManageWizardCallBack();
    }

    /// <summary>
    /// The inverse of Ignore; only the ignored grid offers it, and it moves the device back to the
    /// kept list.
    /// </summary>
    private void TrackDeviceExecute(BusDevice device)
    {
        device.Ignored = false;
        Refresh();
        ManageWizardCallBack();
    }

    /// <summary>
    /// Scan stays disabled while IsBusy is set; StopWork calls InvalidateRequerySuggested so the
    /// button is re-queried when the busy phase ends.
    /// </summary>
    private bool ScanCanExecute()
    {
        return !IsBusy;
    }

    private void ScanExecute()
    {
        if (IsScanning)
        {
            StopScanExecute();
        }
        else
        {
            StartScanExecute();
        }
    }

    public void StartScanExecute()
    {
        if (!IsScanning)
        {
            StartScanBusWork();
        }
    }

    /// <summary>
    /// Unsubscribing before Dispose stops the handler from running for this bus, and clearing the
    /// field makes the next start fetch a fresh bus. IsScanning must be false before the wizard
    /// callback, which does nothing while scanning.
    /// </summary>
    private void StopScanExecute()
    {
        if (bus != null)
        {
            bus.GroupMessageReceived -= Bus_GroupMessageReceived;
            bus.Dispose();
            bus = null;
        }
        IsScanning = false;
        ManageWizardCallBack();
    }

    /// <summary>
    /// Gets the bus from the selected interface and starts listening
    /// to its group messages
    /// </summary>
    private void StartScanBusWork()
    {
        // If no interface is obtained, the method returns without scanning. The finally block runs
        // StopWork on every exit, including failures. IsScanning is set only after subscribing and
        // connecting complete without throwing, so an exception leaves the scan off.
        try
        {
            if (!GetOrInitializeInterface())
                return;

            bus = _interfaceHelper.GetBusFromInterface();
            bus.GroupMessageReceived += Bus_GroupMessageReceived;
            if (bus.ConnectionState == BusConnectionState.Closed)
                bus.Connect();
            IsScanning = true;
        }
        catch (Exception exception)
        {
            if (bus != null)
            {
                bus.GroupMessageReceived -= Bus_GroupMessageReceived;
                bus.Dispose();
                bus = null;
            }
            exceptionHelper.HandleConnectionException(exception);
        }
        finally
        {
            StopWork();
        }
    }

    private void OpenHelpExecute()
    {
        dialogService.ShowDialog(Resources_Diagnostics.txtIdentDevicesDynaHelp, true, Resources_Diagnostics.titleIdentDevicesDynaHelp);
    }

    #endregion

    #region helpers

    /// <summary>
    /// Setting IsBusy shows the spinner with the message and disables Scan.
    /// </summary>
    private void StartWork(string msg)
    {
        IsBusy = true;
        CurrentWork = msg;
    }

    private void StopWork()
    {
        IsBusy = false;
        CurrentWork = string.Empty;
        CommandManager.InvalidateRequerySuggested();
    }
    /// <summary>
    /// Clearing the shared collection empties both views; the counts are zeroed directly instead of
    /// recounted.
    /// </summary>
    public void CleanOnBack()
    {
        Devices.Clear();
        KeptDevicesCount = 0;
        IgnoredDevicesCount = 0;
    }
    /// <summary>
    /// Called when the tool which occupy this view is closed
    /// </summary>
    public void LeaveView()
    {
        // With no scan running there is nothing to release; otherwise stopping also triggers the
        // wizard publish.
        if (!isScanning) return;
        StopScanExecute();
    }

    /// <summary>
    /// Get found devices of the scan
    /// </summary>
    /// <returns></returns>
    public List<BusDevice> GetFoundDevices()
    {
        // Returns null, not an empty list, when nothing was detected; otherwise a new list holding
        // the same device objects, ignored ones included.
        if (!Devices.Any()) return null;
        return new List<BusDevice>(devices);
    }

    #endregion

    #region WIZARD HELPER

    /// <summary>
    /// When opened from the wizard and no scan is running, publishes
    /// the kept devices as the results of this tool
    /// </summary>
    private void ManageWizardCallBack()
    {
        // Results are held back while scanning, so choices made during a scan are published when
        // the scan stops or with the next choice after that.
        if (!OpenedFromWizard) return;
        if (IsScanning) return;
        EventAggregator.Instance.Publish(new ToolResultEventMessage
        {
            Results = new List<object>(devices.Where(d => !d.Ignored)), //Only send kept devices
            Tool = DiagnosticToolType.IdentificationBus
        });
    }

    #endregion

    #region knxevent mechanism handling

    /// <summary>
    /// Handles every group message received from the bus, adding the
    /// source device to the list and updating its timestamp and
    /// message count. Messages sent by the interface itself are skipped
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Bus_GroupMessageReceived(object sender, GroupEventArgs e)
    {
        // Local time at handling, formatted like 14:03:07.250, not a time carried in the message.
        var time = DateTime.Now;
        var timestamp = $"{time:HH:mm:ss.fff}";

        var sourceAddress = e.SourceAddress.ToString();

        if (sourceAddress == _interfaceHelper.SelectedInterface.Address) return;

        // Lookup order: a device already listed, then the installation's device at that address,
        // then a new placeholder marked IsUnknown with default name, label and image. Reusing the
        // listed instance is what lets the message count grow across messages.
        var device = Devices.FirstOrDefault(d => d.Address == sourceAddress) ?? devicesHelper.GetInstallationDevice(installation, sourceAddress, 0, null, true);

        if (device == null)
        {
            device = new BusDevice
            {
                Name = Resources_Diagnostics.txtUnknownDeviceName,
                Address = sourceAddress,
                Label = Resources_Diagnostics.txtUnknownDeviceDescription,
                Icon = productImageHelper.GetDefaultImage(false, ImageSize.Small),
                IsUnknown = true,
            };
        }

        device.LastTimestamp = timestamp;
        device.MessagesCount++;

        // A repeat sender is not added again; only its counter and timestamp change in place.
        if (!Devices.Contains(device))
        {
            Devices.AddOnUi(device);
        }

        // When the first device arrives, Devices is raised so bindings through it, such as the
        // empty-list label on Devices.Count, are evaluated again.
        if (Devices.CountOnUi() == 1)
        {
            OnPropertyChanged("Devices");
        }

        // The ignored count is not recomputed here, so every newly added device counts as kept.
        // Example: 4 listed with 1 ignored, a fifth sender arrives, giving 5 - 1 = 4 kept.
        KeptDevicesCount = Devices.Count - IgnoredDevicesCount;
    }

    #endregion

    /// <summary>
    /// Calls KillAllETSProcesses first on every call. If no interface is selected,
    /// SelectedInterface is read again under a busy status. If it is still null, the selection
    /// modal is shown, and only Cancel returns false; every other path returns true.
    /// </summary>
    private bool GetOrInitializeInterface()
    {
        var currentInterface = _interfaceHelper.SelectedInterface;
        EtsManager.Instance.KillAllETSProcesses();
        if (currentInterface == null)
        {
            StartWork(Resources_Diagnostics.statusInterfacesConnected);
            var connectedInterface = _interfaceHelper.SelectedInterface;
            StopWork();
            if (connectedInterface == null)
            {
                if (_interfaceUIHelper.ShowInterfaceSelectionModal() == DialogButtonResult.Cancel)
                    return false;
            }
        }

        return true;
    }
}
