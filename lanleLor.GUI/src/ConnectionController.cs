using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyteza.Bus.Common;
using Microsoft.Practices.Prism.Events;
using lanleLor.Base;
using lanleLor.Base.EventHandlers;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.ViewModels;
using lanleLor.Communication;
using lanleLor.Communication.Interfaces;
using lanleLor.Extensibility;

namespace lanleLor.GUI
{
    /// <summary>
    /// Opens and closes the connection to one device: over the selected bus interface, or to a
    /// simulated device when the simulation connection is chosen. After opening it reads the
    /// device's application object (manufacturer, device type, version), which tells the shell
    /// which extension handles the device. The communication controller that the extensions get is
    /// the one built here through CommunicationControllerService.
    /// </summary>
    public class ConnectionController : NotifyPropertyChanged, IConnectionController
    {
        public const string SimulationConnectionName = "Simulation";
        private static readonly DeviceProperty ApplicationProperty = new DeviceProperty("Application", 0, 13, PropertyDataType.Generic05);

        private readonly ICommunication _communication;
        private readonly Falcon5DeviceAccess _busAccess;
        private readonly SimulatedDeviceAccess _simulatedAccess;
        private readonly IConnectionsManagerService _connectionsManagerService;
        private readonly IRegisteredSimulatedDevices _registeredSimulatedDevices;
        private readonly CommunicationControllerService _controllerService = new CommunicationControllerService();
        private bool _isConnected;
        private ConnectionMode _connectionMode = ConnectionMode.ReadOnly;

        public ConnectionController(ICommunication communication, Falcon5DeviceAccess busAccess, SimulatedDeviceAccess simulatedAccess,
            IConnectionsManagerService connectionsManagerService, IRegisteredSimulatedDevices registeredSimulatedDevices,
            ConnectionStatistics connectionStatistics, IEventAggregator eventAggregator,
            ITimeDrivenCommandQueue<ICommunicationCommand> timeDrivenCommandQueue, IDispatcherService dispatcherService,
            IUIPresenter uiPresenter, ICultureInformationProvider cultureInformationProvider)
        {
            _communication = communication;
            _busAccess = busAccess;
            _simulatedAccess = simulatedAccess;
            _connectionsManagerService = connectionsManagerService;
            _registeredSimulatedDevices = registeredSimulatedDevices;
            // The communication controller shows no messages and handles no application errors itself.
            _controllerService.CreateCommunicationContoller(communication, connectionStatistics, eventAggregator, null,
                timeDrivenCommandQueue, dispatcherService, null, this, uiPresenter, cultureInformationProvider);
        }

        public event EventHandler<ConnectionClosedEventArgs> ConnectionClosed;
        public event EventHandler<ConnectionEstablishedEventArgs> ConnectionEstablished;
        public event EventHandler<bool> WriteModeEnabled;

        public bool IsConnected
        {
            get => _isConnected;
            set { _isConnected = value; OnPropertyChanged(); }
        }

        public string SelectedConnectionName { get; set; }
        public ushort DeviceType { get; private set; }
        public string ApplicationVersion { get; private set; }
        public bool DeviceHasAnApplicationObject { get; private set; }
        public IConnectionInterface SelectedConnectionInterface { get; set; }
        public string DeviceAddress { get; set; }
        public int SelectedChannel { get; set; }
        public ICommunicationController CommunicationController => _controllerService.ControllerInstance;
        public ConnectionMode ConnectionMode => _connectionMode;
        public bool IsSimulation => SelectedConnectionName == SimulationConnectionName;

        public void RestoreSettings()
        {
            SelectedConnectionName = _connectionsManagerService.GetDefaultConnectionName();
        }

        public IEnumerable<string> ScanForAvailableDevices()
        {
            if (IsSimulation)
                return _registeredSimulatedDevices.AvailableDevices.Select(d => d.Address).ToList();
            return SelectedConnectionInterface == null ? Enumerable.Empty<string>() : _connectionsManagerService.ScanAddresses(SelectedConnectionInterface);
        }

        public Task<IEnumerable<string>> ScanForAvailableDevicesAsync() => Task.Run(() => ScanForAvailableDevices());

        public OpenConnectionResult OpenConnection(string address, string connectionName = "")
        {
            if (!string.IsNullOrEmpty(connectionName))
                SelectedConnectionName = connectionName;
            if (IsConnected)
                CloseConnection();

            OpenConnectionResult result;
            if (IsSimulation)
            {
                _communication.DeviceAccess = _simulatedAccess;
                result = _simulatedAccess.OpenConnection(string.Empty, address);
            }
            else
            {
                _communication.DeviceAccess = _busAccess;
                var configured = string.IsNullOrEmpty(SelectedConnectionName) ? null : _connectionsManagerService.GetConnectionConfiguration(SelectedConnectionName);
                if (configured != null)
                    result = _busAccess.OpenConnection(configured, address);
                else if (SelectedConnectionInterface != null)
                    result = _busAccess.OpenConnection(SelectedConnectionInterface, address);
                else
                    result = new OpenConnectionResult { IsConnected = false, OpenConnectionRequesStatus = MediationResult.Error, ErrorMessage = "No connection interface selected." };
            }

            if (!result.IsConnected)
                return result;

            DeviceAddress = address;
            ReadApplicationObject();
            _communication.DeviceAccess.ConnectionClosedEvent += OnDeviceAccessConnectionClosed;
            IsConnected = true;
            CommunicationController.Start();
            ConnectionEstablished?.Invoke(this, new ConnectionEstablishedEventArgs(address, SelectedConnectionInterface));
            return result;
        }

        /// <summary>
        /// Runs the extension's reads after connecting (progress, then its refreshable values).
        /// </summary>
        public ExtensionInitializationResult InitializeExtension(IExtension extension) => _controllerService.InitializeExtension(extension);

        private void ReadApplicationObject()
        {
            var application = _communication.DeviceAccess.ReadProperty(ApplicationProperty, 1, 1);
            DeviceHasAnApplicationObject = application != null && application.Length >= 5;
            DeviceType = DeviceHasAnApplicationObject ? (ushort)((application[2] << 8) | application[3]) : (ushort)0;
            ApplicationVersion = DeviceHasAnApplicationObject ? ExtensionBase.GetApplicationVersion(application) : string.Empty;
        }

        private void OnDeviceAccessConnectionClosed(object sender, ConnectionClosedEventArgs e)
        {
            Closed(e.Reason);
        }

        public void CloseConnection()
        {
            if (!IsConnected)
                return;
            _communication.DeviceAccess.CloseConnection();
            Closed(ConnectionCloseReason.NoError);
        }

        private void Closed(ConnectionCloseReason reason)
        {
            if (!IsConnected)
                return;
            _communication.DeviceAccess.ConnectionClosedEvent -= OnDeviceAccessConnectionClosed;
            CommunicationController.Stop();
            CommunicationController.Clear();
            IsConnected = false;
            ConnectionClosed?.Invoke(this, new ConnectionClosedEventArgs(reason));
        }

        public void CloseNotCorrectlyOpenedConnection()
        {
            _communication.DeviceAccess?.CloseConnection();
            IsConnected = false;
        }

        public void ChangeCommunicationMedium()
        {
            CloseConnection();
            SelectedConnectionInterface = null;
            SelectedConnectionName = null;
        }

        public void ReadOnlyMode(bool enable)
        {
            _connectionMode = enable ? ConnectionMode.ReadOnly : ConnectionMode.ReadWrite;
            OnPropertyChanged(nameof(ConnectionMode));
            WriteModeEnabled?.Invoke(this, !enable);
        }

        public void Dispose()
        {
            CloseConnection();
        }
    }
}
