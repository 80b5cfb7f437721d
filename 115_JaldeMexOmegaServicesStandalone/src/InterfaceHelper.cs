/*
 * Holds the bus interface selected for the open project and stores it as a JSON blob on the
 * project's installation. A background loop re-tests that interface every second and raises
 * TestCompleted. Init restores the selection from the blob, and assigning SelectedInterface saves
 * it again and raises SelectedInterfaceChanged. TestInterface opens a real UDP tunneling
 * connection for user-defined interfaces; for other interfaces it looks the name up among the
 * currently enumerated USB, Ethernet and VPN interfaces. A single-slot semaphore ensures that the
 * fields the loop copies all come from the same selected object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.ProjectManagement.UiState;
using JaldeMex.Omega.Services.Standalone.DTOs;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.Services.Standalone.Helper;
using ConnectorParameters = Cyteza.Falcon.Configuration.ConnectorParameters;
using CytezaBus = Cyteza.Falcon.Sdk.CytezaBus;
using UsbConnectorParameters = Cyteza.Falcon.Configuration.UsbConnectorParameters;

namespace JaldeMex.Omega.Services.Standalone
{
    public class InterfaceHelper : IInterfaceHelper
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Single-slot lock around writes and loop reads of _selectedInterface. It is not
        /// reentrant, so code running while it is held must not assign SelectedInterface, because
        /// the setter waits on this same lock.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        private DisplayConnectionInterface _selectedInterface;

        /// <summary>
        /// Read by the background loop on every tick. While it is false the loop still wakes each
        /// second but skips the test.
        /// </summary>
        private bool _enabled;

        private IFalconHelper falconHelper;

        /// <summary>
        /// Stays null until RegisterVpnInterfaceProvider is called. Enumeration then includes no
        /// VPN interfaces.
        /// </summary>
        private IVpnInterfaceProvider _vpnInterfaceProvider;

        public IFalconHelper FalconHelper => falconHelper;

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // Logs only on a real change, so assigning the same value again stays silent.
                if (_enabled != value)
                {
                    _enabled = value;
                    string state = (_enabled ? "ENABLED" : "DISABLED");
                    _logger.Info("Interface live checking was " + state);
                }
            }
        }

        public DisplayConnectionInterface SelectedInterface
        {
            get
            {
                return _selectedInterface;
            }
            set
            {
                // Assigning the same value does nothing: no save and no event. The lock is held
                // only for the swap. Saving and the event run after release because
                // SaveCurrentInterface reads SelectedInterface, and a handler may assign it again.
                if (_selectedInterface != value)
                {
                    _semaphoreSlim.Wait();
                    _selectedInterface = value;
                    _semaphoreSlim.Release();
                    // Assigning null skips the save, so the previously saved blob stays in the
                    // project.
                    SaveCurrentInterface();
                    CallOnSelectedInterfaceChanged();
                }
            }
        }

        public event EventHandler SelectedInterfaceChanged;

        public event EventHandler<TestResultEventArgs> TestCompleted;

        /// <summary>
        /// Starts the endless live-check loop at construction. Nothing here stops it, so each
        /// instance keeps one loop running for as long as the process runs.
        /// </summary>
        public InterfaceHelper(IFalconHelper falconHelper = null)
        {
            this.falconHelper = falconHelper ?? new FalconHelper();
            Task.Run(async delegate
            {
                _logger.Info("Interface live checker was started");
                // Applies the preferred language to culture and UI culture when the loop starts.
                // Resource lookups with no explicit Culture read the UI culture.
                Thread.CurrentThread.CurrentCulture =
                    new CultureInfo(Preferences.Instance.Infos.Language);
                Thread.CurrentThread.CurrentUICulture =
                    new CultureInfo(Preferences.Instance.Infos.Language);
                while (true)
                {
                    try
                    {
                        // Waiting first means the first test runs about one second after
                        // construction. A failing iteration is retried a second later instead of
                        // spinning.
                        await Task.Delay(1000);
                        if (!Enabled)
                        {
                            continue;
                        }

                        // Unlocked quick check; the selection can still change before the locked
                        // copy below.
                        if (_selectedInterface == null)
                        {
                            _logger.Trace("No interface is selected");
                            continue;
                        }

                        DisplayConnectionInterfaceType type;
                        string name;
                        IPAddress ipAddress;
                        ushort port;
                        bool useNat;
                        bool isUserInterface;
                        try
                        {
                            // Copies the needed fields under the lock so the slow test below runs
                            // without holding it. The setter is never blocked during a connection
                            // attempt.
                            await _semaphoreSlim.WaitAsync();
                            type = _selectedInterface.Type;
                            name = _selectedInterface.Name;
                            ipAddress = _selectedInterface.IpAddress;
                            port = _selectedInterface.Port;
                            useNat = _selectedInterface.UseNat;
                            isUserInterface = _selectedInterface.IsUserInterface;
                        }
                        finally
                        {
                            _semaphoreSlim.Release();
                        }

                        string message;
                        bool result;
                        DisplayConnectionInterface testedInterface;
                        // Throws for a user interface while no project is open, or for an unknown
                        // type. The outer catch logs it, and no TestCompleted is raised for this
                        // tick.
                        TestInterface(type, name, ipAddress, port, useNat, isUserInterface, out result,
                            out message,
                            out testedInterface);
                        try
                        {
                            await _semaphoreSlim.WaitAsync();
                            // Reports only if the selection still has the tested name, so a stale
                            // result is dropped. Example: a test of A is running, the user selects
                            // B, the names differ and the event is skipped. Handlers run while the
                            // lock is held.
                            if (_selectedInterface != null && name == _selectedInterface.Name)
                            {
                                CallOnTestCompleted(result, message);
                            }
                        }
                        finally
                        {
                            _semaphoreSlim.Release();
                        }
                    }
                    catch (Exception exception)
                    {
                        _logger.Error(exception);
                    }
                }
            });
        }

        /// <summary>
        /// Restores the selection from the current project's installation blob. With no open
        /// project the current selection is left unchanged.
        /// </summary>
        public void Init()
        {
            var installation = ProjectManagerService.CurrentProject?.Installation;
            if (installation == null)
            {
                return;
            }

            SelectedInterfaceDto value =
                (SelectedInterfaceDto)ProjectManagerService.GetBlobJson<SelectedInterfaceDto>(
                    installation,
                    BlobIdentifiers.GetSelectedInterfaceBlobId());
            // No saved blob clears the selection.
            if (value == null)
            {
                SelectedInterface = null;
                return;
            }

            // A malformed saved address makes IPAddress.Parse throw, which is caught below and
            // clears the selection. The assignment saves the restored value back and raises
            // SelectedInterfaceChanged. The connection string always describes UDP tunneling to
            // Server. MacAddress is not stored in the blob, so it is reset.
            try
            {
                SelectedInterface = new DisplayConnectionInterface(falconHelper)
                {
                    Name = value.Name,
                    Address = value.IpAddress,
                    IpAddress = value.IpAddress == null ? null : IPAddress.Parse(value.IpAddress),
                    Server = value.Server,
                    IndividualAddress = value.IndividualAddress,
                    Port = value.Port,
                    UseNat = value.UseNat,
                    MacAddress = PhysicalAddress.None,
                    IsUserInterface = value.IsUserInterface,
                    IsRemote = value.IsRemote,
                    Type = DisplayConnectionInterfaceTypeFromString(value.Type),
                    ConnectionString =
                        $"Type=IpTunneling;HostAddress={value.Server};ProtocolType=Udp;UseNat={value.UseNat};Name={value.Name}",
                    UsbConnectorParameters = value.UsbConnectorParameters != null
                        ? new UsbConnectorParameters()
                        {
                            DevicePath = value.UsbConnectorParameters.DevicePath,
                            Name = value.UsbConnectorParameters.Name,
                        }
                        : null
                };
            }
            catch (Exception)
            {
                SelectedInterface = null;
            }
        }

        /// <summary>
        /// Builds one list of USB devices, then Ethernet devices, then VPN interfaces, skipping any
        /// source that returns null. Runs on the thread pool; the token only prevents the work from
        /// starting.
        /// </summary>
        internal async Task<List<DisplayConnectionInterface>> FindInterfacesAsync(
            CancellationToken token)
        {
            return await Task.Run(
                () =>
                {
                    List<DisplayConnectionInterface> interfaces = falconHelper.EnumerateUsbDevices() ??
                                                                  new List<DisplayConnectionInterface>();
                    List<DisplayConnectionInterface> ethernetDevices =
                        falconHelper.GetEthernetDevices();
                    if (ethernetDevices != null)
                    {
                        interfaces.AddRange(ethernetDevices);
                    }

                    IEnumerable<DisplayConnectionInterface> vpnInterfaces =
                        _vpnInterfaceProvider?.EnumerateVpnInterfaces();
                    if (vpnInterfaces != null)
                    {
                        interfaces.AddRange(vpnInterfaces);
                    }

                    return interfaces;
                },
                token);
        }

        /// <summary>
        /// Creates the bus without connecting it. It uses the USB parameters when they are present,
        /// otherwise UDP tunneling to Address and Port with the stored NAT flag. A selection must
        /// exist, and the caller keeps and disposes the returned bus.
        /// </summary>
        public CytezaBus GetBusFromInterface()
        {
            DisplayConnectionInterface selectedInterface = SelectedInterface;
            CytezaBus cytezaBus;
            if (selectedInterface.UsbConnectorParameters != null)
            {
                cytezaBus = new CytezaBus(selectedInterface.UsbConnectorParameters);
            }
            else
            {
                cytezaBus = new CytezaBus(new Cyteza.Falcon.Configuration.IpTunnelingConnectorParameters(
                    selectedInterface.Address, selectedInterface.Port,
                    Cyteza.Falcon.KnxnetIp.IpProtocol.Udp, selectedInterface.UseNat));
            }

            return cytezaBus;
        }

        /// <summary>
        /// Runs the live-loop test synchronously for the current selection, which must not be null.
        /// When an enumerated interface is found by name, it replaces the selection; the setter
        /// saves it and raises the event if it differs. User interfaces never produce a
        /// replacement.
        /// </summary>
        public void CheckSelectedInterface(out bool result, out string message)
        {
            DisplayConnectionInterface @interface;
            TestInterface(SelectedInterface.Type, SelectedInterface.Name,
                SelectedInterface.IpAddress, SelectedInterface.Port,
                SelectedInterface.UseNat, SelectedInterface.IsUserInterface, out result, out message,
                out @interface);
            if (@interface != null)
            {
                SelectedInterface = @interface;
            }
        }

        /// <summary>
        /// Does nothing when no interface is selected.
        /// </summary>
        public void OnClose()
        {
            if (SelectedInterface != null)
            {
                falconHelper.CloseBus(SelectedInterface);
            }
        }

        /// <summary>
        /// Replaces any earlier provider; passing null turns VPN listing off.
        /// </summary>
        public void RegisterVpnInterfaceProvider(IVpnInterfaceProvider provider)
        {
            _vpnInterfaceProvider = provider;
        }

        /// <summary>
        /// Always sets result and message. testedInterface receives the matching enumerated object
        /// only for found USB or Ethernet entries and stays null otherwise.
        /// </summary>
        private void TestInterface(DisplayConnectionInterfaceType type, string name,
            IPAddress ipAddress, ushort port, bool useNat, bool isUserInterface, out bool result,
            out string message, out DisplayConnectionInterface testedInterface)
        {
            testedInterface = null;
            // User interfaces are proven by an actual connection instead of a lookup, and only
            // while a project is open.
            if (isUserInterface)
            {
                _logger.Debug("Checking user interface \"" + name + "\"...");
                if (ProjectManagerService.CurrentProject?.Installation == null)
                {
                    throw new InvalidOperationException("No project is opened!");
                }

                // The using declaration disposes the bus on every return path, closing the test
                // connection again.
                using CytezaBus connector =
                    new CytezaBus(new Cyteza.Falcon.Configuration.IpTunnelingConnectorParameters(
                        ipAddress.ToString(), port, Cyteza.Falcon.KnxnetIp.IpProtocol.Udp, useNat));
                try
                {
                    connector.Connect();
                    result = true;
                    message = Resources.Resources_StandAlone.txtInterfaceEthernetTestPassed;
                    return;
                }
                catch (SocketException exception)
                {
                    // Socket errors and all other errors produce the same failure text, with the
                    // exception message appended on a new line.
                    result = false;
                    message = Resources.Resources_StandAlone.txtInterfaceEthernetTestFailed + "\n" + exception.Message;
                    _logger.Error(message);
                    return;
                }
                catch (Exception exception)
                {
                    result = false;
                    message = Resources.Resources_StandAlone.txtInterfaceEthernetTestFailed + "\n" + exception.Message;
                    _logger.Error(message);
                    return;
                }
            }

            _logger.Debug("Checking interface \"" + name + "\"...");
            // Non-user interfaces pass when an enumerated entry has exactly the saved name; no
            // connection is opened. Example: USB entry "A" with the device unplugged is missing
            // from the enumeration, so result is false with the USB not-found message.
            switch (type)
            {
                case DisplayConnectionInterfaceType.USB:
                    {
                        DisplayConnectionInterface displayConnectionInterface =
                            falconHelper.EnumerateUsbDevices()
                                ?.FirstOrDefault(i => i.Name == name);
                        if (displayConnectionInterface == null)
                        {
                            _logger.Error("USB interface \"" + name + "\" was not found!");
                            result = false;
                            message = Resources.Resources_StandAlone.txtInterfaceUsbTestFailedNotFound;
                        }
                        else
                        {
                            result = true;
                            message = Resources.Resources_StandAlone.txtInterfaceUsbTestPassed;
                            testedInterface = displayConnectionInterface;
                        }

                        break;
                    }
                case DisplayConnectionInterfaceType.Ethernet:
                case DisplayConnectionInterfaceType.CytezaIpTunnel:
                    {
                        // Ethernet and VPN interfaces are searched as one list, so either can
                        // satisfy an Ethernet entry.
                        List<DisplayConnectionInterface> interfaces =
                            new List<DisplayConnectionInterface>();
                        List<DisplayConnectionInterface> ethernetDevices =
                            falconHelper.GetEthernetDevices();
                        if (ethernetDevices != null)
                        {
                            interfaces.AddRange(ethernetDevices);
                        }

                        if (_vpnInterfaceProvider != null)
                        {
                            interfaces.AddRange(_vpnInterfaceProvider.EnumerateVpnInterfaces() ??
                                          Enumerable.Empty<DisplayConnectionInterface>());
                        }

                        DisplayConnectionInterface displayConnectionInterface =
                            interfaces.FirstOrDefault(i => i.Name == name);
                        if (displayConnectionInterface == null)
                        {
                            _logger.Error("Ethernet interface \"" + name + "\" was not found!");
                            result = false;
                            message = Resources.Resources_StandAlone.txtInterfaceEthernetTestFailedNotFound;
                        }
                        else
                        {
                            result = true;
                            message = Resources.Resources_StandAlone.txtInterfaceEthernetTestPassed;
                            testedInterface = displayConnectionInterface;
                        }

                        break;
                    }
                default:
                    // In the live loop this exception is logged every second while such a type
                    // stays selected.
                    throw new InvalidOperationException($"Unknown interface type: {type}");
            }
        }

        private void CallOnSelectedInterfaceChanged()
        {
            // Raised on whichever thread assigned SelectedInterface.
            this.SelectedInterfaceChanged?.Invoke(this, new EventArgs());
        }

        private void CallOnTestCompleted(bool result, string message)
        {
            // Called from the background loop, so handlers run on a thread-pool thread and must
            // marshal to the UI themselves.
            this.TestCompleted?.Invoke(this, new TestResultEventArgs(result, message));
        }

        /// <summary>
        /// Only the exact, case-sensitive "USB" maps to USB. Anything else, including null, becomes
        /// Ethernet, matching the writer below.
        /// </summary>
        private DisplayConnectionInterfaceType DisplayConnectionInterfaceTypeFromString(
            string type)
        {
            if (!(type == "USB"))
            {
                return DisplayConnectionInterfaceType.Ethernet;
            }

            return DisplayConnectionInterfaceType.USB;
        }

        /// <summary>
        /// Produces only the two strings the reader above accepts; every non-USB type is stored as
        /// "Ethernet".
        /// </summary>
        private string
            DisplayConnectionInterfaceTypeToString(DisplayConnectionInterfaceType type)
        {
            if (type != DisplayConnectionInterfaceType.USB)
            {
                return "Ethernet";
            }

            return "USB";
        }

        /// <summary>
        /// Writes under the same blob id Init reads. CurrentProject is dereferenced without a
        /// check, so a non-null selection requires an open project. A null IpAddress is stored as
        /// null, which Init restores as null.
        /// </summary>
        private void SaveCurrentInterface()
        {
            if (SelectedInterface == null)
            {
                return;
            }

            string selectedInterfaceBlobId = BlobIdentifiers.GetSelectedInterfaceBlobId();
            ProjectManagerService.SaveBlobJson(
                ProjectManagerService.CurrentProject.Installation,
                selectedInterfaceBlobId,
                new SelectedInterfaceDto()
                {
                    Name = SelectedInterface.Name,
                    IpAddress = SelectedInterface.IpAddress?.ToString(),
                    IndividualAddress = SelectedInterface.IndividualAddress,
                    Server = SelectedInterface.Server,
                    Port = SelectedInterface.Port,
                    UseNat = SelectedInterface.UseNat,
                    Type = DisplayConnectionInterfaceTypeToString(SelectedInterface.Type),
                    IsUserInterface = SelectedInterface.IsUserInterface,
                    IsRemote = SelectedInterface.IsRemote,
                    UsbConnectorParameters = SelectedInterface.UsbConnectorParameters != null
                        ? new UsbConnectorParametersDto()
                        {
                            DevicePath = SelectedInterface.UsbConnectorParameters.DevicePath,
                            Name = SelectedInterface.UsbConnectorParameters.Name,
                        }
                        : null
                });
        }

        /// <summary>
        /// Returns a new manager on every call, sharing this instance's Falcon helper.
        /// </summary>
        public DisplayConnectionInterfaceManager GetDisplayConnectionInterfaceManager()
        {
            return new DisplayConnectionInterfaceManager(falconHelper, this);
        }
    }
}
