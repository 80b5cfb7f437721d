/*
 * Keeps an engineering project in step with calls from a remote client. Each Add call creates
 * objects in the project's default installation and records them in dictionaries keyed by the
 * caller's ids or by bus addresses. Later calls look them up there to set parameters, link
 * datapoints or start a download. ClearAsync empties both the project and these caches.
 * ConfigureAsync and UnloadAsync only start an online operation; its outcome arrives through the
 * project's online-operation events, which update the progress, state and message fields that
 * callers poll through the Get methods. Failures are raised as typed exceptions that the
 * constructor registers as fault providers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.Sdk;
using Cyteza.Ets.Sdk.MasterData;
using Cyteza.Ets.Sdk.Network;
using Cyteza.Ets.Sdk.PlugIn;
using Cyteza.Ets.Sdk.Product;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Sdk.UnifiedCatalog;
using NLog;
using Logger = NLog.Logger;
using DomObject = Cyteza.Ets.Sdk.DomObject;
using IndexOutOfRangeException = System.IndexOutOfRangeException;
using InvalidOperationException = System.InvalidOperationException;

namespace Welsaria.Omega.Core.Configuration.Ets
{
    /// <summary>
    /// The download fields hold one operation at a time, so a second ConfigureAsync or UnloadAsync
    /// resets the progress, state and message of the first.
    /// </summary>
    internal class EtsProjectManager : EtsService, IEtsProjectManager
    {
        /// <summary>
        /// The {0} placeholder takes the host when the URI is formatted.
        /// </summary>
        public const string SERVICE_URI = "net.tcp://{0}:8879/ProjectManagerService";
        private static readonly Logger LOG = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Resolved on every access, so it returns the dispatcher of whichever thread reads it, not
        /// of the thread that built this object.
        /// </summary>
        private static System.Windows.Threading.Dispatcher Dispatcher => System.Windows.Threading.Dispatcher.CurrentDispatcher;

        /// <summary>
        /// Devices added by AddDeviceAsync, keyed by the caller's id; every later per-device call
        /// throws DeviceNotFoundException for an id not in here.
        /// </summary>
        private readonly Dictionary<string, Device> m_devices = new Dictionary<string, Device>();
        /// <summary>
        /// Building parts keyed by caller id, used to resolve parent ids and where a device is
        /// placed.
        /// </summary>
        private readonly Dictionary<string, BuildingPart> m_buildingParts = new Dictionary<string, BuildingPart>();
        private readonly Dictionary<ushort, Line> m_lines = new Dictionary<ushort, Line>();
        /// <summary>
        /// Group addresses keyed by their 16-bit three-level value.
        /// </summary>
        private readonly Dictionary<ushort, GroupAddress> m_groupAddresses = new Dictionary<ushort, GroupAddress>();

        private readonly Installation m_inst;

        /// <summary>
        /// Kept in a field so that the same delegate instance is added in ConfigureReal or
        /// UnloadReal and removed again in OnConfigurationEnded.
        /// </summary>
        private readonly Project.OnlineOperationsEvents m_onlineOperationHandler;
        /// <summary>
        /// Id of the device whose online operation is running; events for other devices are
        /// ignored.
        /// </summary>
        private string m_configuredDeviceId;
        /// <summary>
        /// Last raw percentage seen, used to drop repeated progress events.
        /// </summary>
        private uint m_configProgress;
        /// <summary>
        /// Set on the first programming-mode request of an operation, so that repeated requests are
        /// handled only once.
        /// </summary>
        private bool m_progModeRequested;
        /// <summary>
        /// Polled progress: -100 before any operation and while programming mode is requested, 0 to
        /// 100 while running, and 100 once the operation has ended or failed to start.
        /// </summary>
        private int m_progress = -100;
        private DownloadTerminationState m_state;
        private string m_terminationMessage;

        /// <summary>
        /// Collects the fixed IP address, subnet and gateway of the device being set up until all
        /// three have arrived; every AddDeviceAsync clears it.
        /// </summary>
        private readonly IDictionary<string, string> m_ipConfigSettings = new Dictionary<string, string>();

        /// <summary>
        /// Parameter ids that begin with this prefix go to SetIpConfigParameter instead of the
        /// device's parameter list.
        /// </summary>
        internal const string IpConfigPrefix = "ipconfig-";

        /// <summary>
        /// The project is passed as object and cast, so anything other than a Project throws
        /// InvalidCastException here.
        /// </summary>
        public EtsProjectManager(object project, bool localMode) : base((Project) project, localMode)
        {
            m_inst = Project.DefaultInstallation;
            m_onlineOperationHandler = project_OnOnlineOperationsEvents;


            // Each entry pairs an exception type with a factory that builds a new instance from
            // the caught one, copying fields such as device and parameter ids; the FaultProviders
            // property returns this list.
            FaultProviders = new IFaultProvider[]
            {
                new FaultProvider<DeviceEditingLockedException>(FaultProvider<DeviceEditingLockedException>.DEFAULT_CONSTRUCTOR),
                new FaultProvider<H2PNotFoundException>(ex => new H2PNotFoundException(ex.H2P)),
                new FaultProvider<H2PNotFoundLocallyException>(ex => new H2PNotFoundLocallyException(ex.H2P)),
                new FaultProvider<ParameterNotSetException>(ex => new ParameterNotSetException(ex.DeviceId, ex.Id, ex.Current, ex.Expected)),
                new FaultProvider<ParameterNotFoundException>(ex => new ParameterNotFoundException(ex.DeviceId, ex.Id)),
                new FaultProvider<DeviceNotFoundException>(ex => new DeviceNotFoundException(ex.Id)),
                new FaultProvider<EtsDownloadFailedException>(ex => new EtsDownloadFailedException(ex.Id, ex.Message)),
                new FaultProvider<IndexOutOfRangeException>(FaultProvider<IndexOutOfRangeException>.MESSAGE_CONSTRUCTOR),
                new FaultProvider<InvalidProjectException>(FaultProvider<InvalidProjectException>.MESSAGE_CONSTRUCTOR),
                new FaultProvider<DatapointNotFoundException>(ex => new DatapointNotFoundException(ex.DeviceId, ex.Index)),
                new FaultProvider<InvalidOperationException>(FaultProvider<InvalidOperationException>.MESSAGE_CONSTRUCTOR),
            };
        }

        protected override IEnumerable<IFaultProvider> FaultProviders { get; }

        /// <summary>
        /// For example, "ipconfig-subnet" gives true and "P-12" gives false.
        /// </summary>
        public bool IsIpConfigParameter(string id) => id.StartsWith(IpConfigPrefix);

        /// <summary>
        /// Always reports true once the manager exists; the bus is not probed.
        /// </summary>
        public Task<bool> IsAvailableAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Returns the device limit that the SDK root reports for the licence.
        /// </summary>
        public Task<uint> GetSupportedDevicesCount()
        {
            return Task.FromResult(m_inst.Root.LicenseDeviceLimit);
        }

        /// <summary>
        /// An unknown id gives false rather than an exception, unlike the other per-device methods.
        /// </summary>
        public Task<bool> IsConnectionAvailableAsync(string deviceId)
        {
            if (m_devices.TryGetValue(deviceId, out Device dev))
            {
                return Task.FromResult(m_inst.Root.IsConnectionAvailable(dev));
            }
            else
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Deletes group ranges, devices, all areas except address 0, and all buildings, and
        /// empties the matching caches. Outside local mode it then opens a bus connection and
        /// recreates the gateway's own line. etsInteractionDelay is the pause in milliseconds
        /// before that connection is made.
        /// </summary>
        public async Task ClearAsync(int etsInteractionDelay = 1000)
        {
            LOG.Debug("Clearing project");
            // Delete GAs first
            List<GroupRange> gas = m_inst.GroupRanges.ToList();
            if (gas.Count > 0)
            {
                m_inst.GroupRanges.Delete(gas);
            }

            // The cache is emptied after the delete so that GetOrCreateGroupAddress cannot return
            // a deleted object.
            m_groupAddresses.Clear();

            // Delete all but defaults
            List<Device> devs = m_inst.AllDevices.ToList();
            if (devs.Count > 0)
            {
                m_inst.AllDevices.Delete(devs);
            }

            // Devices must be added again after clearing; earlier ids now throw
            // DeviceNotFoundException.
            m_devices.Clear();
            // Delete all but main area
            List<Area> areas = m_inst.Areas.Where(a => a.Address != 0).ToList();
            // Area 0 is kept, and so are its lines.
            if (areas.Count > 0)
            {
                m_inst.Areas.Delete(areas);
            }

            // The line cache is dropped even for the surviving lines of area 0; GetOrCreateLine
            // finds them again through FindArea and FindLine.
            m_lines.Clear();

            // Delete all buildings
            List<BuildingPart> buildings = m_inst.Buildings.ToList();
            if (buildings.Count > 0)
            {
                m_inst.Buildings.Delete(buildings);
            }

            m_buildingParts.Clear();

            if (!IsLocalMode)
            {
                // ... and ensure that at least the backbone exists (i.e. actually connected to CYTEZA)

                NetworkManagement networkManagement;
                try
                {
                    // Waits before the bus interface is used; the default of 1000 gives one
                    // second.
                    await Task.Delay(etsInteractionDelay);
                    LOG.Debug("Creating NetworkManagement");
                    networkManagement = Project.Root.CreateNetworkManagement(null);
                    LOG.Debug("NetworkManagement created");
                }
                catch (Exception)
                {
                    // Any failure while creating the connection is reported as this
                    // InvalidOperationException, which has its own fault provider.
                    throw new InvalidOperationException("Bus interface not available");
                }

                if (networkManagement == null)
                {
                    throw new InvalidOperationException("Bus interface not available");
                }

                try
                {
                    LocalGatewayConfiguration gw = networkManagement.LocalGatewayConfiguration;
                    var areaLine = (ushort) ((gw.IndividualAddress >> 8) & 0xFF);
                    GetOrCreateLine(areaLine, "TP");
                }
                finally
                {
                    // Disposed in finally, so the connection is released even when reading the
                    // gateway or creating the line throws.
                    await networkManagement.DisposeAsync();
                }
            }
        }

        /// <summary>
        /// A null or unknown parentId puts the part at the building root; an unknown one only logs
        /// a warning. Reusing an id replaces the mapping but leaves the earlier part in the
        /// project.
        /// </summary>
        public Task AddBuildingPartAsync(string id, string name, BuildingPartType type, string parentId)
        {
            LOG.Debug("Adding building part #{0} '{1}' with type {2} to parent {3}", id, name, type, parentId);
            BuildingPart parent = null;
            if (parentId != null)
            {
                if (!m_buildingParts.TryGetValue(parentId, out parent))
                {
                    LOG.Warn("Parent not found, adding to root");
                }
            }

            BuildingPart bp;
            if (parent == null)
            {
                // The enum is converted by numeric value, so both BuildingPartType enums must keep
                // the same numbering.
                bp = m_inst.Buildings.Add(name, (Cyteza.Ets.Common.Types.Enumerations.BuildingPartType) type).First();
            }
            else
            {
                bp = parent.BuildingParts.Add(name, (Cyteza.Ets.Common.Types.Enumerations.BuildingPartType) type).First();
            }

            m_buildingParts[id] = bp;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Looks up the catalog product and adds a device on the given line, creating the area and
        /// line if needed. Then it applies name, serial number and building part, and can mark all
        /// configuration parts as loaded. line is the 8-bit area/line value; ia is passed as the
        /// device address.
        /// </summary>
        public Task AddDeviceAsync(string id, string h2p, string orderNumber, string name, int line, string mainLineMedium, int ia, byte[] sn, string buildingPart, bool withConfigurationLoaded)
        {
            LOG.Debug("Adding device {0} with H2P {1} and order number {2} to line {3} with IA {4} and to building part {5} as {6}loaded",
                id, h2p, orderNumber, line, ia, buildingPart, withConfigurationLoaded ? "" : "not ");
            // Throws H2PNotFoundException or H2PNotFoundLocallyException before anything is added.
            var catalogItem = FindProduct(h2p, orderNumber);

            Line parentLine = GetOrCreateLine((ushort) line, mainLineMedium);

            // An IP-medium device with ia 0 is added with 247 and set to 0 after creation; every
            // other device keeps its ia. For example, ia 0 on "IP" ends with Address 0, and ia 5
            // on "IP" ends with 5.
            bool ipDev = ia == 0 && mainLineMedium == "IP";
            int nia = ipDev ? 247 : ia;
            var dev = m_inst.AllDevices.Add(parentLine, catalogItem, 1, AddressAllocations.Default, (ushort) nia).First();

            if (ipDev)
            {
                dev.Address = 0;
            }

            if (name != null)
            {
                dev.Name = name;
            }

            if (sn != null)
            {
                dev.SerialNumber = sn;
            }

            // Secure-capable devices are switched to non-secure mode.
            if (dev.IsSecureEnabled)
            {
                dev.DeviceSecurityMode = false;
            }

            if (buildingPart != null)
            {
                if (m_buildingParts.TryGetValue(buildingPart, out BuildingPart bp))
                {
                    bp.Link(dev);
                }
                else
                {
                    LOG.Warn("Building part {0} not found", buildingPart);
                }
            }

            // Sets all five loaded flags, so the project treats the address, application, medium,
            // communication and parameters as already loaded.
            if (withConfigurationLoaded)
            {
                dev.IndividualAddressLoaded = true;
                dev.ApplicationProgramLoaded = true;
                dev.MediumConfigLoaded = true;
                dev.CommunicationPartLoaded = true;
                dev.ParametersLoaded = true;
            }

            m_devices[id] = dev;

            // Partial IP settings from the previous device are dropped here, so ipconfig
            // parameters must follow the AddDeviceAsync of their own device.
            m_ipConfigSettings.Clear();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Sets one parameter, or one IP setting for ids with the ipconfig- prefix, and checks it
        /// by reading it back. Unknown device or parameter ids throw the matching not-found
        /// exception.
        /// </summary>
        public Task SetParameterAsync(string deviceId, string id, string value)
        {
            Device dev;

            if (m_devices.TryGetValue(deviceId, out dev))
            {
                if (IsIpConfigParameter(id))
                {
                    SetIpConfigParameter(dev, id, value);
                }
                else
                {
                    ParameterInstanceRef par = FindParameter(dev, id);
                    if (par != null)
                    {
                        // Set parameter
                        try
                        {
                            // Parse errors such as FormatException or OverflowException, and
                            // errors in the assignment itself, become ParameterNotSetException
                            // with the error text in place of the current value.
                            par.Value = ParseValue(par.ParameterRef.Parameter.ParameterType, value);
                        }
                        catch (Exception ex)
                        {
                            throw new ParameterNotSetException(deviceId, id, ex.Message, value);
                        }

                        // Colors are compared as Color values rather than as text.
                        if (par.ParameterRef.Parameter.ParameterType is ParameterTypeColor)
                        {
                            var rgb = (Color) par.Value;
                            if (rgb != ColorTranslator.FromHtml(value))
                            {
                                throw new ParameterNotSetException(deviceId, id, rgb.Name, value);
                            }
                        }
                        else
                        {
                            // The read-back is compared as text, so the value must be in the form
                            // the SDK prints. "5" passes, while "05" parses to 5, prints as "5"
                            // and throws ParameterNotSetException.
                            string assignedValue = par.Value.ToString();
                            if (assignedValue != value)
                            {
                                throw new ParameterNotSetException(deviceId, id, assignedValue, value);
                            }
                        }
                    }
                    else
                    {
                        throw new ParameterNotFoundException(deviceId, id);
                    }
                }
            }
            else
            {
                throw new DeviceNotFoundException(deviceId);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// "ipconfig-assign" with value "0" clears the IP configuration; other assign values do
        /// nothing. All other keys are buffered, and a fixed IPConfig is built from the address,
        /// subnet and gateway entries.
        /// </summary>
        private void SetIpConfigParameter(Device dev, string id, string value)
        {
            if (id == IpConfigPrefix + "assign")
            {
                if (value == "0")
                {
                    dev.IpConfig = new IPConfig(IpConfigAssignments.None, null, null, null, MacAddress.None);
                }
            }
            else
            {
                m_ipConfigSettings[id] = value;
                // Any three distinct keys trigger the build, so only ipconfig-address,
                // ipconfig-subnet and ipconfig-gateway may be sent. Each later update rebuilds the
                // configuration, and IPAddress.Parse throws FormatException on malformed text.
                if (m_ipConfigSettings.Count == 3)
                {
                    dev.IpConfig = new IPConfig(IpConfigAssignments.Fixed, IPAddress.Parse(m_ipConfigSettings[IpConfigPrefix + "address"]),
                        IPAddress.Parse(m_ipConfigSettings[IpConfigPrefix + "subnet"]), IPAddress.Parse(m_ipConfigSettings[IpConfigPrefix + "gateway"]),
                        MacAddress.None);
                }
            }
        }

        /// <summary>
        /// Links the first active communication object whose number equals index to the group
        /// address, which is created on demand with its ranges. It then sets the connector's send
        /// flag and, when transmit is true, the object's transmit flag.
        /// </summary>
        public Task LinkDatapointAsync(string deviceId, int index, int address, bool sending, bool transmit, string addressName)
        {
            bool found = false;
            if (m_devices.TryGetValue(deviceId, out Device dev))
            {
                // The group address is created before the object search, so it stays in the
                // project even when DatapointNotFoundException follows.
                GroupAddress ga = GetOrCreateGroupAddress((ushort) address, addressName);
                foreach (ComObjectInstanceRef com in dev.GetAllComObjectInstanceRefs())
                {
                    if (com.IsActive && com.Number == index) //only a single DOL which is uniquely identified by ID, not by number
                    {
                        Connector conn = com.Link(ga);
                        // transmit can only turn the flag on; false leaves it as it was.
                        if (transmit)
                        {
                            com.TransmitFlag = true;
                        }

                        conn.Send = sending;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    throw new DatapointNotFoundException(deviceId, index);
                }
            }
            else
            {
                throw new DeviceNotFoundException(deviceId);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts a download and returns once it has begun; the result arrives later through
        /// project_OnOnlineOperationsEvents. Progress, state and message are reset first, so
        /// pollers see 0 and Running.
        /// </summary>
        public Task ConfigureAsync(string deviceId, bool withIndividualAddress, bool withParameters)
        {
            LOG.Debug("Configuring device {0} with{1} IA and with{2} parameters", deviceId, withIndividualAddress ? "" : "out", withParameters ? "" : "out");
            m_progress = 0;
            m_state = DownloadTerminationState.Running;
            m_terminationMessage = null;
            try
            {
                // Runs ConfigureReal directly when the current thread owns the dispatcher;
                // otherwise it runs synchronously through Dispatcher.Invoke.
                if (Dispatcher == null || Dispatcher.CheckAccess())
                {
                    LOG.Debug("Executing ConfigureAsync in current thread: {0}", Environment.CurrentManagedThreadId);
                    ConfigureReal(deviceId, withIndividualAddress, withParameters);
                }
                else
                {
                    LOG.Debug("Executing ConfigureAsync in Dispatcher with thread {0}", Dispatcher.Thread.ManagedThreadId);
                    Dispatcher.UnhandledException += (sender, eventArgs) =>
                    {
                        eventArgs.Handled = true;
                        throw eventArgs.Exception;
                    };
                    Dispatcher.Invoke(new ConfigureDelegate(ConfigureReal), deviceId, withIndividualAddress, withParameters);
                }
            }
            catch
            {
                // Not started
                m_progress = 100;
                // A failure before the start is reported as finished, with state Failed and
                // progress 100, and the exception still reaches the caller.
                m_state = DownloadTerminationState.Failed;
                throw;
            }

            return Task.CompletedTask;
        }

        private delegate void ConfigureDelegate(string deviceId, bool withIndividualAddress, bool withParameters);

        /// <summary>
        /// Picks the load options, subscribes to online-operation events and asks the SDK root to
        /// start the download. The handler is added before StartDownload so that no event of the
        /// new operation is missed.
        /// </summary>
        private void ConfigureReal(string deviceId, bool withIndividualAddress, bool withParameters)
        {
            Device dev;
            if (m_devices.TryGetValue(deviceId, out dev))
            {
                m_configuredDeviceId = dev.Id;
                m_configProgress = 0;
                m_progModeRequested = false;

                Project.OnOnlineOperationsEvent += m_onlineOperationHandler;

                LoadDeviceOptions options;
                // With the address, withParameters chooses Complete or only central IA and TA
                // assignment, and a known serial number adds IP loading. Without the address, the
                // result is Complete minus both IA assignment flags, whatever withParameters is.
                if (withIndividualAddress)
                {
                    if (withParameters)
                    {
                        options = LoadDeviceOptions.Complete;
                    }
                    else
                    {
                        options = LoadDeviceOptions.CentralLoadIAAndTAAssignment;
                    }

                    if (dev.SerialNumber != null)
                    {
                        options |= LoadDeviceOptions.IpConfigLoadIp;
                    }
                }
                else
                {
                    options = LoadDeviceOptions.Complete & ~(LoadDeviceOptions.CentralLoadIAAndTAAssignment | LoadDeviceOptions.DecentralAssignIA);
                }

                LOG.Debug("Executing StartDownload in thread: {0}", Environment.CurrentManagedThreadId);
                // False means the SDK did not start the operation.
                if (!m_inst.Root.StartDownload(dev, options))
                {
                    // Not started
                    Project.OnOnlineOperationsEvent -= m_onlineOperationHandler;
                    throw new EtsDownloadFailedException(deviceId);
                }
            }
            else
            {
                throw new DeviceNotFoundException(deviceId);
            }
        }

        /// <summary>
        /// Follows the same protocol as ConfigureAsync but starts an unload; withIndividualAddress
        /// is passed through to StartUnload.
        /// </summary>
        public Task UnloadAsync(string deviceId, bool withIndividualAddress)
        {
            LOG.Debug("Unloading device {0} with{1} IA", deviceId, withIndividualAddress ? "" : "out");
            m_progress = 0;
            m_state = DownloadTerminationState.Running;
            m_terminationMessage = null;
            try
            {
                if (Dispatcher == null || Dispatcher.CheckAccess())
                {
                    UnloadReal(deviceId, withIndividualAddress);
                }
                else
                {
                    Dispatcher.UnhandledException += (sender, eventArgs) =>
                    {
                        eventArgs.Handled = true;
                        throw eventArgs.Exception;
                    };
                    Dispatcher.Invoke(new UnloadDelegate(UnloadReal), deviceId, withIndividualAddress);
                }
            }
            catch
            {
                // Not started
                m_progress = 100;
                // As in ConfigureAsync, a failed start leaves progress at 100 and state Failed.
                m_state = DownloadTerminationState.Failed;
                throw;
            }

            return Task.CompletedTask;
        }

        private delegate void UnloadDelegate(string deviceId, bool withIndividualAddress);

        /// <summary>
        /// Records the device, resets the per-operation fields and subscribes before StartUnload,
        /// in the same way as ConfigureReal.
        /// </summary>
        private void UnloadReal(string deviceId, bool withIndividualAddress)
        {
            Device dev;
            if (m_devices.TryGetValue(deviceId, out dev))
            {
                m_configuredDeviceId = dev.Id;
                m_configProgress = 0;
                m_progModeRequested = false;

                Project.OnOnlineOperationsEvent += m_onlineOperationHandler;

                if (!m_inst.Root.StartUnload(dev, withIndividualAddress))
                {
                    // Not started
                    Project.OnOnlineOperationsEvent -= m_onlineOperationHandler;
                    throw new EtsDownloadFailedException(deviceId);
                }
            }
            else
            {
                throw new DeviceNotFoundException(deviceId);
            }
        }

        /// <summary>
        /// Any state change that follows reaches the caller through the event handler, like any
        /// other change.
        /// </summary>
        public Task CancelPendingOperationsAsync()
        {
            m_inst.Root.CancelPendingOperations();
            return Task.CompletedTask;
        }

        /// <summary>
        /// 100 alone does not tell success from failure, so callers also read the termination
        /// state.
        /// </summary>
        public Task<int> GetConfigurationProgressAsync()
        {
            return Task.FromResult(m_progress);
        }

        public Task<DownloadTerminationState> GetConfigurationTerminationStateAsync()
        {
            return Task.FromResult(m_state);
        }

        /// <summary>
        /// Only a Failed state event sets a message; otherwise it stays null.
        /// </summary>
        public Task<string> GetConfigurationTerminationMessageAsync()
        {
            return Task.FromResult(m_terminationMessage);
        }

        public Task SetFallbackConnection(string connection)
        {
            m_inst.FallbackConnection = connection;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles only events for the watched device. Progress events update the percentage, and
        /// state events for Canceled, Failed or Done close the operation. The first
        /// programming-mode request sets progress back to -100.
        /// </summary>
        private void project_OnOnlineOperationsEvents(object sender, OnlineOperationEventArgs e)
        {
            if (e.Device.Id == m_configuredDeviceId)
            {
                if (e is OnlineOperationProgressChangedEventArgs progressArgs)
                {
                    OnProgressUpdated(progressArgs.ProgressInPercent);
                }
                else
                {
                    if (e is OnlineOperationStateChangedEventArgs stateArgs)
                    {
                        // Other states match no case, so the operation stays running.
                        switch (stateArgs.State)
                        {
                            case OnlineOperationState.Canceled:
                                OnConfigurationEnded(DownloadTerminationState.Canceled);
                                break;
                            case OnlineOperationState.Failed:
                            {
                                string m = stateArgs.ErrorMessage;
                                OnConfigurationEnded(DownloadTerminationState.Failed, m);
                                break;
                            }
                            case OnlineOperationState.Done:
                                OnConfigurationEnded(DownloadTerminationState.Success);
                                break;
                        }
                    }
                    else
                    {
                        if (e is OnlineOperationProgModeEventArgs)
                        {
                            if (!m_progModeRequested)
                            {
                                // This may be called multiple times (several pending requests or an issue in mismatch between BCU and ETS)
                                m_progModeRequested = true;
                                OnProgModeRequested();
                            }
                        }
                    }
                }
            }
        }

        private void OnProgModeRequested()
        {
            // This is the same value pollers see before any operation.
            m_progress = -100;
        }

        /// <summary>
        /// Only changed values are stored; for example, events of 40, 40 and 55 write 40 and then
        /// 55.
        /// </summary>
        private void OnProgressUpdated(uint progress)
        {
            if (progress != m_configProgress)
            {
                m_configProgress = progress;
                m_progress = (int) progress;
            }
        }

        private void OnConfigurationEnded(DownloadTerminationState state, string message = null)
        {
            // Unsubscribes first so that later events are no longer received, then sets state,
            // message and progress 100.
            Project.OnOnlineOperationsEvent -= m_onlineOperationHandler;
            m_state = state;
            m_terminationMessage = message;
            m_progress = 100;
        }

        /// <summary>
        /// Derives a version-independent prefix and the manufacturer id from the H2P, then picks a
        /// catalog item of that manufacturer, preferring the order number and locally available
        /// items. Example: "M-00FA_H-1_HP-1-2-3" gives the prefix "M-00FA_H-1_HP-1-2-" and the
        /// manufacturer id hex 00FA = 250.
        /// </summary>
        private UnifiedCatalogItem FindProduct(string h2p, string orderNumber)
        {
            if (m_inst.Root.UnifiedManufacturers != null)
            {
                // The H2P needs at least three '_' parts, and its third part at least three '-'
                // parts; otherwise indexing or string.Join throws.
                string[] h2pSplit = h2p.Split('_');
                string[] versionSplit = h2pSplit[2].Split('-');
                string uniqueH2p = h2pSplit[0] + "_" + h2pSplit[1] + "_" + string.Join("-", versionSplit, 0, 3) + "-";
                var manufId = int.Parse(h2pSplit[0].Substring(2, 4), System.Globalization.NumberStyles.HexNumber);

                UnifiedManufacturer manuf = m_inst.Root.UnifiedManufacturers.Where(a => a.CytezaManufacturerId == manufId).FirstOrDefault();
                if (manuf != null)
                {
                    UnifiedCatalogItem prod = null;
                    // "a" sorts before "z", so locally available items come first, and the stable
                    // sort keeps the catalog order within each group.
                    List<UnifiedCatalogItem> candidates = manuf.AllCatalogItems.Where(a => a.Id.StartsWith(uniqueH2p)).OrderBy(a => a.IsAvailableLocally ? "a" : "z").ToList();
                    if (orderNumber == null)
                    {
                        prod = candidates.FirstOrDefault();
                    }
                    else
                    {
                        // An order number with no match falls back to the first candidate, as if
                        // none had been given.
                        prod = candidates.FirstOrDefault(a => a.OrderNumber == orderNumber) ?? candidates.FirstOrDefault();
                    }

                    if (prod != null)
                    {
                        // A chosen item that is not available locally throws
                        // H2PNotFoundLocallyException.
                        if (prod.IsAvailableLocally)
                            return prod;
                        throw new H2PNotFoundLocallyException(h2p);
                    }
                }
            }

            // Reached when the catalog is missing, the manufacturer is unknown or no item has the
            // prefix.
            throw new H2PNotFoundException(h2p);
        }

        /// <summary>
        /// Ids containing "MD-" are matched against the end of module-instance parameter ids. Other
        /// ids are compared with the stripped parameter id or parameter ref id. Only active
        /// parameters count, the first match wins, and null means not found.
        /// </summary>
        private static ParameterInstanceRef FindParameter(Device dev, string paramId)
        {
            if (paramId.Contains("MD-"))
            {
                foreach (ParameterInstanceRef par in dev.GetAllModuleInstanceParameterInstanceRefs())
                {
                    if (par.IsActive && ((DomObject) par).Id.EndsWith(paramId))
                    {
                        return par;
                    }
                }
            }
            else
            {
                foreach (ParameterInstanceRef par in dev.ParameterInstanceRefs)
                {
                    if (par.IsActive && (GetStrippedSid(par.ParameterRef.Parameter.Id) == paramId || GetStrippedSid(par.ParameterRef.Id) == paramId))
                    {
                        return par;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Drops the first two '_' parts of ids that start with "M-". For example, "M-00FA_A-1_P-7"
        /// gives "P-7" and "M-00FA_A-1_P-7_R-2" gives "P-7_R-2". Null, shorter or other ids give an
        /// empty string.
        /// </summary>
        private static string GetStrippedSid(string paramId)
        {
            string[] split = paramId?.Split('_');
            if (split != null)
            {
                if (split.Length > 2 && paramId.StartsWith("M-"))
                {
                    return string.Join("_", split.Skip(2));
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns null when the installation has no area with that address.
        /// </summary>
        private Area FindArea(ushort address)
        {
            foreach (Area area in m_inst.Areas)
            {
                if (area.Address == address)
                {
                    return area;
                }
            }

            return null;
        }

        private static Line FindLine(Area area, ushort address)
        {
            foreach (Line line in area.Lines)
            {
                if (line.Address == address)
                {
                    return line;
                }
            }

            return null;
        }

        private Line GetOrCreateLine(ushort address, string mainLineMedium)
        {
            if (!m_lines.TryGetValue(address, out Line ln))
            {
                ushort aa = (ushort) ((address >> 4) & 0xF);
                ushort la = (ushort) (address & 0xF);

                Area area = FindArea(aa);
                if (area == null)
                {
                    area = m_inst.Areas.Add("area" + aa, 1, AddressAllocations.Default, aa).First();
                    // The medium is looked up by name, such as "TP" or "IP". Only a new area's
                    // first line gets mainLineMedium; lines added below are always TP.
                    MediumType medium = Project.Root.CytezaMasterData.MediumTypes[mainLineMedium];
                    if (area.Lines[0].MediumType != medium)
                    {
                        area.Lines[0].ChangeMediumType(medium);
                    }
                }

                ln = FindLine(area, la);
                if (ln == null)
                {
                    ln = area.Lines.Add("line" + la, 1, AddressAllocations.Default, la, Project.Root.CytezaMasterData.MediumTypes["TP"]).First();
                }

                m_lines[address] = ln;
            }

            return ln;
        }

        /// <summary>
        /// Works only in three-level projects and checks this on every call, cached or not. The
        /// 16-bit value splits into a 5-bit main, 3-bit middle and 8-bit sub group. For example,
        /// 0x0A05 gives 1/2/5, creating "main1" and "middle2" when they are missing.
        /// </summary>
        private GroupAddress GetOrCreateGroupAddress(ushort address, string name)
        {
            if (m_inst.Parent.GroupAddressStyle != GroupAddressStyle.ThreeLevel)
            {
                throw new InvalidProjectException("Group address style is not 3 levels");
            }

            if (!m_groupAddresses.TryGetValue(address, out GroupAddress ga))
            {
                ushort ma = (ushort) ((address >> 11) & 0x1F);
                ushort mim = (ushort) ((address >> 8) & 0x7);
                ushort aa = (ushort) (address & 0xFF);

                GroupRange mainGroupRange = null;
                foreach (GroupRange g in m_inst.GroupRanges)
                {
                    if (g.Address == ma)
                    {
                        mainGroupRange = g;
                        break;
                    }
                }

                if (mainGroupRange == null)
                {
                    mainGroupRange = m_inst.GroupRanges.Add("main" + ma, 1, AddressAllocations.Default, ma).First();
                }

                GroupRange middleGroupRange = null;
                foreach (GroupRange g in mainGroupRange.GroupRanges)
                {
                    if (g.Address == mim)
                    {
                        middleGroupRange = g;
                        break;
                    }
                }

                // Create group range if it doesn't already exist.
                if (middleGroupRange == null)
                {
                    middleGroupRange = mainGroupRange.GroupRanges.Add("middle" + mim, 1, AddressAllocations.Default, mim).First();
                }

                // An address already in the middle range is reused and keeps its own name. name
                // applies only to a new address, with "ga" plus the sub group as the default.
                foreach (GroupAddress g in middleGroupRange.GroupAddresses)
                {
                    if (g.Address == address)
                    {
                        ga = g;
                        break;
                    }
                }

                if (ga == null)
                {
                    ga = middleGroupRange.GroupAddresses.Add(name ?? "ga" + aa, 1, AddressAllocations.Default, aa).First();
                }

                m_groupAddresses[address] = ga;
            }

            return ga;
        }

        /// <summary>
        /// Converts the text to the object type the SDK expects for each parameter type. Parse
        /// errors propagate to SetParameterAsync, and an unhandled type throws FormatException
        /// carrying the type name.
        /// </summary>
        private static object ParseValue(ParameterType paramType, string value)
        {
            switch (paramType)
            {
                case ParameterTypeRestriction _:
                {
                    // Restriction values are passed as their unsigned number; for example, "3"
                    // becomes 3u.
                    return uint.Parse(value);
                }
                case ParameterTypeNumber number:
                {
                    // The number type's signedness chooses int or uint, so "-1" throws
                    // OverflowException for an unsigned parameter.
                    return number.NumberType == NumberTypes.Signed
                        ? (object) int.Parse(value)
                        : uint.Parse(value);
                }
                default:
                    // This is an exact type check, so a type derived from ParameterTypeFloat is
                    // not handled here.
                    if (paramType.GetType() == typeof(ParameterTypeFloat))
                    {
                        // Uses the invariant culture, so "1.5" parses the same on every machine
                        // and "1,5" is rejected.
                        return float.Parse(value, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                    else
                    {
                        if (paramType is ParameterTypeText) // includes also color
                        {
                            return value;
                        }
                        else
                        {
                            if (paramType is ParameterTypeTime)
                            {
                                // Time values are passed as an unsigned number.
                                return uint.Parse(value);
                            }
                            else
                            {
                                if (paramType is ParameterTypeIPAddress)
                                {
                                    // IPAddress.Parse throws FormatException on malformed text.
                                    return IPAddress.Parse(value);
                                }
                                else
                                {
                                    if (paramType is ParameterTypeColor)
                                    {
                                        return ColorTranslator.FromHtml(value);
                                    }
                                    else
                                        throw new FormatException(paramType.GetType().ToString());
                                }
                            }
                        }
                    }
            }
        }
    }
}
