/*
 * Implements the root configuration node: system settings, read-only status values, and hidden
 * functions the host can call, which forward to the server, OS, network, license and log helpers.
 * OnCreate sets defaults and OnInit loads the license, local IP and Linux-upgrade flag. OnStart
 * restores the remote support flag and starts a 5-second timer that polls CPU, memory, disk and
 * temperature; OnStop tears that timer down. Most value changes are pushed with PropertyChanged so
 * the host sees them. Two locked lists track database transfers, and TransferringDb turns on with
 * the first queued item and off once the queue empties after SetStarted.
 */
using BOSCommon.Cloud;
using BOSCommon.Data;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Hardware;
using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Log.Filters;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.Node.Settings;
using BOSCommon.Security.Data;
using BOSCommon.Services.Network;
using BOSCommon.ValueTypes;
using DorroFen.Settings;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Timers;
using OS = BOSCommon.Helpers.Hardware.OS;
using static BOSCommon.Helpers.Hardware.NetworkAddressHelper;
using BOSCommon.Drivers;
using BOSCommon.Helpers.FFMpeg;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "Building", Icon = "Building.svg", Info = "Main node of the configuration.", FolderNode = true, SystemNode = true)]
    public class Building : NodeBase, IBuilding
    {
        /// <summary>The server's log tables.</summary>
        public enum LogType
        {
            Devices,
            Debug,
            Monitor,
        }

        /// <summary>
        /// Backing field for RemoteSupportActivated; OnStart replaces it with the saved value.
        /// </summary>
        private bool mRemoteSupportActivated = false;
        /// <summary>
        /// Backing field for TechnicalSupport; the setter compares against it so that only a real
        /// change triggers activation.
        /// </summary>
        private bool mTechnicalSupport = false;
        /// <summary>
        /// Backing field for SystemUpdateRunning; it stops a second Linux update from starting and
        /// blocks reboot and shutdown on Linux while set.
        /// </summary>
        private bool mSystemUpdateRunning = false;

        /// <summary>
        /// Created in OnStart and disposed in OnStop; it stays null if OnStart never ran.
        /// </summary>
        private System.Timers.Timer mResourcesMonitorTimer;

        /// <summary>
        /// Cleared the first time a temperature read returns null or -1. From then on temperature
        /// is no longer polled, because nothing shown sets it back to true.
        /// </summary>
        private bool mSupportsCPUTemp = true;

        /// <summary>
        /// Host paths of queued database transfers; duplicates are allowed. The list is also the
        /// lock object for itself and for mTotalDbTransfers updates.
        /// </summary>
        private List<string> mTransferringDbList = new List<string>();
        /// <summary>
        /// Paths of databases being copied right now, guarded by their own lock; it has no effect
        /// on TransferringDb.
        /// </summary>
        private List<string> mCurrentlyTransferringDbList = new List<string>();
        /// <summary>
        /// Counts additions to mTransferringDbList since the last reset. It is reset only when that
        /// list empties after Started is true.
        /// </summary>
        private int mTotalDbTransfers = 0;

        public Building()
        {
        }

        public Building(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Initial values for a newly created building: Slovenian regional settings, an empty
        /// update record, new network and wireless managers, and one camera stream.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            Region = new CultureInfo("sl-SI");
            UpdateData = new BOSCommon.Data.Updates();
            Network = new NetworkManager();
            Wireless = new WirelessManager();

            // This writes through to the static FFMpegLimit.Limit, not to a field of this node.
            MaxCameraStreams = 1;
        }

        #region Info

        /// <summary>
        /// The CallFunction names RebootServer through nameof, so the button runs that method after
        /// the user confirms the message.
        /// </summary>
        [NodeSetting(DisplayName = "Reboot", Category = "System")]
        public CallFunction Reboot { get; set; } = new CallFunction("Reboot->", nameof(RebootServer), confirmationMsg: "Are you sure you want to reboot the server?");

        [NodeSetting(DisplayName = "Shutdown", Category = "System")]
        public CallFunction Shutdown { get; set; } = new CallFunction("Shutdown->", nameof(ShutdownServer), confirmationMsg: "Are you sure you want to shutdown the server?");

        [NodeSetting(DisplayName = "License", Description = "License information.", Editor = "General.Config.LicenseEditor", Category = "\t\t\t\tInfo")]
        public License2 License { get; set; }

        [NodeSetting(DisplayName = "Updates", Description = "Updates information.", Category = "\t\t\t\tInfo")]
        public Updates UpdateData { get; set; }

        #endregion

        #region Settings

        [NodeSetting(DisplayName = "Network", Category = "\t\t\tSettings")]
        public NetworkManager Network { get; set; }

        [NodeSetting(DisplayName = "Wireless", Category = "\t\t\tSettings")]
        public WirelessManager Wireless { get; set; }

        [NodeSetting(DisplayName = "Security", Category = "\t\t\tSettings", Description = "Log of suspicious login attempts. IPs on this list will be blocked.")]
        public SecurityManager Security { get; set; }

        #endregion

        [NodeSetting(DisplayName = "Region", Category = "\t\tLanguage", Description = "Default regional settings for numbers and time.", Editor = "General.TypeEditors.RegionTypeEditor")]
        public CultureInfo Region { get; set; }

        /// <summary>
        /// There is no backing field: both accessors use the static FFMpegLimit.Limit, so the value
        /// is shared by everything using that limit in the process, and no range check is applied
        /// here.
        /// </summary>
        [NodeSetting(DisplayName = "Max Camera Streams", Category = "\tHardware")]
        public int MaxCameraStreams 
        { 
            get { return FFMpegLimit.Limit; }
            set { FFMpegLimit.Limit = value; }
        }

        [NodeSetting(Hidden = true)]
        public bool BlocklistEnabled { get; set; } = true;

        /// <summary>
        /// Set from OS.Linux in OnInit; SystemUpdate is shown only while this is true.
        /// </summary>
        [NodeSetting(Hidden = true)]
        public bool LinuxUpgradeVisible { get; set; }

        [NodeSetting(Hidden = true)]
        public bool KnxdUpgradeVisible { get; set; }


        #region System Update

        [NodeSetting(DisplayName = "System Update", Description = "System update.", Category = "System", 
                     FilterPropertyName = nameof(LinuxUpgradeVisible), FilterPropertyValue = true)]
        public LinuxUpdateManager SystemUpdate { get; set; }

        #endregion

        #region Values

        /// <summary>
        /// Only SetStarted sets this, and nothing shown sets it back to false.
        /// </summary>
        [NodeValue(DisplayName = "Started", Description = "This value can be used as a trigger for task, when server configuration is started.", ReadOnly = true)]
        public bool Started { get; private set; } = false;

        [NodeValue(DisplayName = "Gateway Connected", Description = "", ReadOnly = true)]
        public bool GatewayConnected { get; set; }

        /// <summary>
        /// The value is stored either way, but the host is notified only once a Host is attached,
        /// so the property can be assigned before attachment without failing.
        /// </summary>
        [NodeValue(DisplayName = "Remote Support Activated", Description = "Current status of remote support.")]
        public bool RemoteSupportActivated
        {
            get => mRemoteSupportActivated;
            set
            {
                if (Host != null)
                {
                    mRemoteSupportActivated = value;
                    Host.PropertyChanged(nameof(RemoteSupportActivated), mRemoteSupportActivated);
                }
                else
                {
                    mRemoteSupportActivated = value;
                }
            }
        }

        #region Monitor

        [NodeValue(DisplayName = "CPU Usage", Description = "CPU usage percentage.", Template = "Percent [%]", ReadOnly = true)]
        public int CPUUsage { get; set; } = 0;

        [NodeValue(DisplayName = "Memory Usage", Description = "Memory usage percentage.", Template = "Percent [%]", ReadOnly = true)]
        public int MemoryUsage { get; set; } = 0;

        [NodeValue(DisplayName = "Disk Usage", Description = "Disk usage percentage.", Template = "Percent [%]", ReadOnly = true)]
        public int DiskUsage { get; set; } = 0;

        [NodeValue(DisplayName = "Temperature", Description = "Current system temperature.", Template = Templates.Temperature, ReadOnly = true)]
        public double CPUTemperature { get; set; } = 0;


        #endregion

        #region Network

        [NodeValue(DisplayName = "Server Local IP", Description = "Server's local IP address.", Template = "", ReadOnly = true)]
        public string ServerLocalIP { get; set; }

        #endregion

        /// <summary>
        /// The setter calls Host.PropertyChanged unconditionally, so a Host must be attached before
        /// it is set.
        /// </summary>
        [NodeValue(Hidden = true)]
        public bool SystemUpdateRunning
        {
            get => mSystemUpdateRunning;
            set
            {
                mSystemUpdateRunning = value;
                Host.PropertyChanged(nameof(SystemUpdateRunning), mSystemUpdateRunning);
            }
        }

        /// <summary>
        /// Newest-first log text built by LogSystemUpdateMessage and cleared around each update
        /// run.
        /// </summary>
        [NodeValue(Hidden = true)]
        public string SystemUpdateMessage { get; set; }

        [NodeValue(Hidden = true)]
        public int SystemUpdateProgress { get; set; }

        #region Support

        [NodeValue(Hidden = true, DisplayName = "Technical Support", Description = "Enable technical support.", ReadOnly = true)]
        public bool TechnicalSupport
        {
            get => mTechnicalSupport;
            set
            {
                // The value is ignored when no Host is attached or when it is unchanged, so an
                // assignment made before attachment is lost. Otherwise the value is stored,
                // activation is started and the host is notified.
                if (Host != null && mTechnicalSupport != value)
                {
                    mTechnicalSupport = value;

                    // Activation is not awaited: the setter returns and notifies before it
                    // finishes, and any exception in the task is not seen here.
                    Task.Run(() =>
                    {
                        BOSCommon.Helpers.Hardware.RemoteSupport.ActivateTechnicalSupport(value);
                    });

                    Host.PropertyChanged(nameof(TechnicalSupport), value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Raised by AddTransferringDbItem and cleared by RemoveTransferringDbItem.
        /// </summary>
        [NodeValue(Hidden = true)]
        public bool TransferringDb { get; set; } = false;

        #endregion

        #region Functions

        [NodeFunction(DisplayName = "Log Message", Description = "Function for writing messages to system log.")]
        public void LogMessage(MessageType mt, string from, CMString message)
        {
            // The message is logged with source nameof(BOSCommon), the given sender, and the
            // CMString converted with ToString.
            Host.Server.LogDeviceMessage(mt, nameof(BOSCommon), from, message.ToString(), null);
        }

        [NodeFunction(Hidden = true)]
        public void ClearLog(string table)
        {
            // Does nothing when Server is null.
            Host.Server?.ClearMessageLog(table);
        }

        [NodeFunction(Hidden = true)]
        public List<LogDataCommon> GetDeviceLog(string tableName, LogFilter filter)
        {
            // Reaches the server through the static instance rather than Host.Server; the three
            // security-log functions below do the same.
            return BOSCommon.Helpers.Instance.BOSServerInstance.Server.GetLogMessages(tableName, filter);
        }

        [NodeFunction(Hidden = true)]
        public List<BruteForceLog> GetSecurityLogs()
        {
            return BOSCommon.Helpers.Instance.BOSServerInstance.Server.GetBruteForceLogs();
        }

        [NodeFunction(Hidden = true)]
        public void AddSecurityLog(BruteForceLog log)
        {
            BOSCommon.Helpers.Instance.BOSServerInstance.Server.AddBruteForceLog(log);
        }

        [NodeFunction(Hidden = true)]
        public void DeleteSecurityLogs(List<BruteForceLog> logs)
        {
            BOSCommon.Helpers.Instance.BOSServerInstance.Server.DeleteBruteForceLogs(logs);
        }

        /// <summary>
        /// Passes the message to every User subobject under UsersHost, and returns early when there
        /// is no users host.
        /// </summary>
        public void OnServerMessageSend(string assembly, DevicesLog msg)
        {
            if (Host.UsersHost == null)
            {
                return;
            }

            var users = Host.UsersHost.GetSubobjects<User>();
            foreach (var user in users)
            {
                user.OnServerMessageSend(assembly, msg);
            }
        }

        #region Functions Help

        [NodeFunction(Hidden = true)]
        public AboutData GetAboutData()
        {
            return new AboutData(Host);
        }

        [NodeFunction(Hidden = true)]
        public License2 GetLicense()
        {
            return Host.Server.GetLicense();
        }

        [NodeFunction(Hidden = true)]
        public License2 RefreshLicense()
        {
            return Host.Server.RefreshLicense();
        }

        /// <summary>
        /// Each of these static helpers builds its link from the given license, using
        /// BOSUrls.WebsiteUrl as the base address.
        /// </summary>
        public static string GetRegisterControllerLink(License2 license)
        {
            return license.RegisterControllerLink(BOSUrls.WebsiteUrl);
        }

        public static string GetLicenseRequestLink(License2 license)
        {
            return license.LicenseRequestLink(BOSUrls.WebsiteUrl);
        }

        public static string GetUpdateControllerLink(License2 license)
        {
            return license.UpdateControllerLink(BOSUrls.WebsiteUrl);
        }

        public static string GetLicenseErrorReportLink(License2 license)
        {
            return license.LicenseErrorReportLink(BOSUrls.WebsiteUrl);
        }

        #endregion

        #region Updates

        [NodeFunction(Hidden = true)]
        public UpdateData GetUpdates(string type)
        {
            return Host.Server.GetUpdates(type);
        }

        [NodeFunction(Hidden = true)]
        public void InstallUpdate(string url)
        {
            Host.Server.InstallUpdate(url);
        }

        #endregion

        #region System Update

        /// <summary>
        /// As an async void method it returns to its caller at the await, so callers cannot wait
        /// for completion or see errors. The running flag rejects a second call; failures are
        /// logged as a warning and not rethrown, and finally resets the flag whether the update
        /// succeeded or threw.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public async void StartLinuxUpdate()
        {
            if (!SystemUpdateRunning)
            {
                SystemUpdateRunning = true;

                // Clearing the message to an empty string makes the first LogSystemUpdateMessage
                // of this run store its text without a separator.
                SystemUpdateMessage = "";
                SystemUpdateProgress = 0;

                try
                {
                    await Task.Run(LinuxUpdate.Start);
                }
                catch (Exception ex)
                {
                    Host.Server.LogDeviceMessage(MessageType.Warning, nameof(BOSCommon), "Server", $"System update failed: {ex.Message}", null);
                }
                finally
                {
                    // The message is cleared at the end, but progress keeps its last reported
                    // value.
                    SystemUpdateMessage = "";
                    SystemUpdateRunning = false;
                }
            }
            else
            {
                Host.Server.LogDeviceMessage(MessageType.Warning, nameof(BOSCommon), "Server", "System update already running.", null);
            }
        }

        [NodeFunction(Hidden = true)]
        public int GetLinuxVersion()
        {
            return Host.Server.HardwareInfo.LinuxVersion;
        }

        [NodeFunction(Hidden = true)]
        public void LogSystemUpdateMessage(string message)
        {
            // New text is prepended. With "A" stored, logging "B" gives "B\r\nA". Before any run
            // the stored value is null, which is not equal to "", so logging "B" gives "B\r\n".
            if (SystemUpdateMessage == "")
            {
                SystemUpdateMessage = message;
            }
            else
            {
                SystemUpdateMessage = $"{message}\r\n{SystemUpdateMessage}";
            }

            Host.PropertyChanged(nameof(SystemUpdateMessage), SystemUpdateMessage);
        }

        [NodeFunction(Hidden = true)]
        public void UpdateSystemUpdateProgress(int progress)
        {
            // The progress value is stored and published as given, with no clamping.
            SystemUpdateProgress = progress;
            Host.PropertyChanged(nameof(SystemUpdateProgress), SystemUpdateProgress);
        }

        #endregion

        #region Server

        [NodeFunction(Hidden = true)]
        public List<NetworkInterface> GetNetworkInterfaces()
        {
            return NetworkHelper.GetInterfaces();
        }

        [NodeFunction(Hidden = true)]
        public NetworkAdapterSettings GetNetworkInterfaceSettings(string interfaceName)
        {
            return NetworkHelper.GetSettings(interfaceName);
        }

        [NodeFunction(Hidden = true)]
        public void SetNetworkSettings(NetworkAdapterSettings ns)
        {
            // Applied on a thread-pool task without awaiting it, so the call returns before the
            // settings take effect and errors are not reported to the caller.
            Task.Run(() =>
            {
                Host.Server.NetworkSettings.SetNetworkSettings(ns);
            });
        }

        [NodeFunction(Hidden = true)]
        public List<NetworkInterface> GetWlanInterfaces()
        {
            return NetworkHelper.GetWifiInterfaces();
        }

        [NodeFunction(Hidden = true)]
        public bool GetWlanInterfaceState(string interfaceName)
        {
            return NetworkHelper.IsEnabled(interfaceName);
        }

        [NodeFunction(Hidden = true)]
        public string GetWlanInterfaceLinkState(string interfaceName)
        {
            return NetworkHelper.GetWifiNetwork(interfaceName);
        }

        [NodeFunction(Hidden = true)]
        public void SetWlanEnabledState(string interfaceName, bool enable)
        {
            if (enable)
            {
                NetworkHelper.EnableInterface(interfaceName);
            }
            else
            {
                NetworkHelper.DisableInterface(interfaceName);
            }
        }

        [NodeFunction(Hidden = true)]
        public List<string> WlanScan(string interfaceName)
        {
            // A disabled interface returns an empty list without scanning.
            if (!NetworkHelper.IsEnabled(interfaceName))
            {
                return new List<string>();
            }

            return NetworkHelper.Scan(interfaceName);
        }

        [NodeFunction(Hidden = true)]
        public void WlanConnect(string interfaceName, string ssid, string password)
        {
            NetworkHelper.Connect(interfaceName, ssid, password);
        }

        [NodeFunction(Hidden = true)]
        public void WlanDisconnect(string interfaceName)
        {
            NetworkHelper.Disconnect(interfaceName);
        }

        #endregion

        /// <summary>
        /// On Windows it schedules a restart with shutdown.exe 30 seconds ahead. On Linux it runs
        /// reboot at once unless a system update is running, in which case it only logs a warning;
        /// that check applies to Linux only. Exceptions are swallowed, and the result is always an
        /// empty string.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public string RebootServer()
        {
            try
            {
                if (!OS.Linux)
                {
                   OS.StartProcessAsync("shutdown.exe", "-t 30 -r", "");
                }
                else
                {
                    if (!SystemUpdateRunning)
                    {
                        OS.StartProcessAsync("reboot", "", "");
                    }
                    else
                    {
                        Host.Server.LogDeviceMessage(MessageType.Warning, nameof(BOSCommon), "Server", "Reboot not allowed, update in progress, please wait.", null);
                    }
                }
            }
            catch (Exception)
            {
            }

            return "";
        }

        /// <summary>
        /// Same pattern as RebootServer: shutdown.exe -s with a 30-second delay on Windows, and
        /// systemctl poweroff on Linux when no system update is running.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public string ShutdownServer()
        {
            try
            {
                if (!OS.Linux)
                {
                    OS.StartProcessAsync("shutdown.exe", "-t 30 -s", "");
                }
                else
                {
                    if (!SystemUpdateRunning)
                    {
                        OS.StartProcessAsync("systemctl", "poweroff", "");
                    }
                    else
                    {
                        Host.Server.LogDeviceMessage(MessageType.Warning, nameof(BOSCommon), "Server", "Shutdown not allowed, update in progress, please wait.", null);
                    }
                }
            }
            catch (Exception)
            {
            }

            return "";
        }

        [NodeFunction(Hidden = true)]
        public long GetTotalFreeSpace()
        {
            // The drive is found by comparing each ready drive's name, ignoring case, with the
            // root of the running assembly's path. For example, an assembly under C:\app gives
            // root "C:\", which matches drive "C:\"; on Linux the root is "/". The method returns
            // -1 when no ready drive matches.
            string pathRoot = Path.GetPathRoot(Assembly.GetExecutingAssembly().Location);
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            foreach (DriveInfo d in allDrives)
            {
                if (d.IsReady == true)
                {
                    if (d.Name.ToLower() == pathRoot.ToLower())
                    {
                        return d.TotalFreeSpace;
                    }
                }
            }

            return -1;
        }

        [NodeFunction(Hidden = true)]
        public List<string> GetCOMPorts()
        {
            return BOSSerialClient.GetPortNames();
        }

        [NodeFunction(Hidden = true)]
        public List<CultureInfo> GetRegions()
        {
            // Only specific cultures such as en-US are listed; neutral ones such as en are
            // excluded.
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures).ToList();
        }

        [NodeFunction(Hidden = true)]
        public bool GetMonitorStatus()
        {
            // This flag and the debug flag below are static, so toggling them affects logging for
            // the whole process.
            return MonitorLog.LoggingEnabled;
        }

        [NodeFunction(Hidden = true)]
        public void SetMonitorStatus(bool enabled)
        {
            MonitorLog.LoggingEnabled = enabled;
        }

        [NodeFunction(Hidden = true)]
        public bool GetDebugStatus()
        {
            return DebugLog.DebugEnabled;
        }

        [NodeFunction(Hidden = true)]
        public void SetDebugStatus(bool enabled)
        {
            DebugLog.DebugEnabled = enabled;
        }

        public void ClearAllConnectionPools()
        {
            // Iterates a list snapshot of the host nodes and asks each node object to clear its
            // connection pool; ClearConnectionPool is called again later for each node.
            foreach (var host in Host.ToList())
            {
                host.NodeObject.ClearConnectionPool();
            }
        }

        [NodeFunction(Hidden = true)]
        public List<string> GetTransferringDbList()
        {
            // Returns a copy taken under the lock, so the caller can enumerate it while transfers
            // are added or removed.
            lock (mTransferringDbList)
            {
                return new List<string>(mTransferringDbList);
            }
        }

        [NodeFunction(Hidden = true)]
        public List<string> GetCurrentlyTransferringDbList()
        {
            lock (mCurrentlyTransferringDbList)
            {
                return new List<string>(mCurrentlyTransferringDbList);
            }
        }

        [NodeFunction(Hidden = true)]
        public int GetTotalDbTransfers()
        {
            // Reads the counter without taking the list lock.
            return mTotalDbTransfers;
        }

        #endregion

        public void StartLogging()
        {
            // SetLoggingLock(false) unlocks logging on each node; StopLogging below sets the lock
            // back to true.
            foreach (var host in Host.ToList())
            {
                host.NodeObject.SetLoggingLock(false);
            }
        }

        public void StopLogging()
        {
            foreach (var host in Host.ToList())
            {
                host.NodeObject.SetLoggingLock(true);
            }
        }

        public void SetStarted()
        {
            Started = true;
            // False is sent before true so that subscribers see a rising edge even if Started was
            // already true, which lets tasks use it as a start trigger.
            Host.PropertyChanged(nameof(Started), false);
            Host.PropertyChanged(nameof(Started), true);
        }

        #region External Functions

        /// <summary>
        /// License must not be null, because its SupportActive flag is read right away.
        /// TechnicalSupport acts only when that flag differs from its current value.
        /// </summary>
        public void UpdateLicense(License2 license)
        {
            License = license;
            
            TechnicalSupport = License.SupportActive;
            
            Host.PropertyChanged(nameof(License), License);
        }

        public void UpdateUpdateData(UpdateData data)
        {
            // Copies only the Update field into the existing UpdateData object, which OnCreate
            // created.
            UpdateData.Update = data.Update;

            Host.PropertyChanged(nameof(UpdateData), UpdateData);
        }

        public void AddTransferringDbItem(string hostPath)
        {
            // The same path can be queued twice; it then needs two removals, because List.Remove
            // drops only the first match. The total counts every addition, duplicates included.
            lock (mTransferringDbList)
            {
                Debug.WriteLine($"AddTransferringDbItem({hostPath})");
                mTransferringDbList.Add(hostPath);
                mTotalDbTransfers++;
            }

            // Checked outside the lock; the host is notified only on the change from false to
            // true.
            if (!TransferringDb)
            {
                TransferringDb = true;
                PropertyChanged(nameof(TransferringDb), TransferringDb);
            }
        }

        public void RemoveTransferringDbItem(string hostPath)
        {
            lock (mTransferringDbList)
            {
                // Removing a path that is not queued changes nothing, but the empty-list check
                // below still runs.
                mTransferringDbList.Remove(hostPath);
                Debug.WriteLine($"RemoveTransferringDbItem({hostPath})");
                if (mTransferringDbList.Count == 0)
                {
                    // Before SetStarted the flag stays true and the total is not reset, even when
                    // the queue is empty. For example, adding A and B (total 2) and removing both
                    // before start leaves TransferringDb true and the total at 2, until a removal
                    // after start finds the list empty.
                    if (Started)
                    {
                        TransferringDb = false;
                        PropertyChanged(nameof(TransferringDb), TransferringDb);
                        mTotalDbTransfers = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Tracks active copies only; unlike the queued list, it does not affect TransferringDb or
        /// the total.
        /// </summary>
        public void AddCurrentlyTransferringDbItem(string dbPath)
        {
            lock (mCurrentlyTransferringDbList)
            {
                mCurrentlyTransferringDbList.Add(dbPath);
            }

            Debug.WriteLine($"AddCurrentlyTransferringDbItem({dbPath})");
        }

        public void RemoveCurrentlyTransferringDbItem(string dbPath)
        {
            lock (mCurrentlyTransferringDbList)
            {
                mCurrentlyTransferringDbList.Remove(dbPath);
            }

            Debug.WriteLine($"RemoveCurrentlyTransferringDbItem({dbPath})");
        }

        #endregion

        #region Events

        protected override void OnInit()
        {
            base.OnInit();

            License = Host.Server.License;
            Host.PropertyChanged(nameof(License), License);

            // GetLocalIPConnectedToInternet comes from the static import of NetworkAddressHelper;
            // its result is stored as a string.
            ServerLocalIP = GetLocalIPConnectedToInternet().ToString();
            Host.PropertyChanged(nameof(ServerLocalIP), ServerLocalIP);

            LinuxUpgradeVisible = OS.Linux;
            Host.PropertyChanged(nameof(LinuxUpgradeVisible), LinuxUpgradeVisible);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // The saved value falls back to the current field and is cast to bool. It is assigned
            // through the setter, so the host is notified.
            RemoteSupportActivated = (bool)Host.GetSavedValue(nameof(RemoteSupportActivated), mRemoteSupportActivated);

            // The interval is 5 × 1000 = 5000 ms, and AutoReset repeats it. Elapsed fires on a
            // thread-pool thread, so RefreshResourcesMonitor can run alongside other node code.
            mResourcesMonitorTimer = new System.Timers.Timer(5 * 1000);
            mResourcesMonitorTimer.AutoReset = true;
            mResourcesMonitorTimer.Elapsed += RefreshResourcesMonitor;
            mResourcesMonitorTimer.Start();
        }

        protected override void OnStop()
        {
            base.OnStop();

            // The null check covers OnStop without an earlier OnStart. The handler is detached
            // before the timer is stopped and disposed.
            if (mResourcesMonitorTimer != null)
            {
                mResourcesMonitorTimer.Elapsed -= RefreshResourcesMonitor;
                mResourcesMonitorTimer.Stop();
                mResourcesMonitorTimer.Dispose();
            }
        }

        /// <summary>
        /// Once a minute the gateway connection state is refreshed and published.
        /// </summary>
        public override void MinuteTick(DateTime time)
        {
            base.MinuteTick(time);
            CalculateSystem();
        }

        private void CalculateSystem()
        {
            GatewayConnected = BOSCommon.Helpers.Instance.BOSServerInstance.Server.GetGatewayConnected();
            PropertyChanged(nameof(GatewayConnected), GatewayConnected);
        }

        #endregion

        #region Resources Monitor

        private void RefreshResourcesMonitor(object sender, ElapsedEventArgs e)
        {
            // Each usage value falls back to 0 when the server instance is missing.
            CPUUsage = BOSCommon.Helpers.Instance.BOSServerInstance.Server?.OS.GetCPUUsage() ?? 0;
            MemoryUsage = BOSCommon.Helpers.Instance.BOSServerInstance.Server?.OS.GetMemoryUsage() ?? 0;
            DiskUsage = BOSCommon.Helpers.Instance.BOSServerInstance.Server?.OS.GetStorageUsage() ?? 0;

            if (mSupportsCPUTemp)
            {
                double? cputemp = BOSCommon.Helpers.Instance.BOSServerInstance.Server?.OS.GetCPUTemperature();
                // A null or -1 reading marks temperature as unsupported for good, and
                // CPUTemperature keeps its last value.
                if (cputemp == null || cputemp == -1)
                {
                    mSupportsCPUTemp = false;
                }
                else
                {
                    CPUTemperature = (double)cputemp;
                    PropertyChanged(nameof(CPUTemperature), CPUTemperature);

                    // At 85 or above a debug message is written on every 5-second tick while the
                    // condition lasts; a reading of 86.5, for example, logs.
                    if (CPUTemperature >= 85)
                    {
                        Host.Server.Debug($"CPU temperature has reached {CPUTemperature}°C, server is overheating");
                    }
                }
            }
                
            // The three usage values are published on every tick, whatever happened in the
            // temperature branch.
            PropertyChanged(nameof(CPUUsage), CPUUsage);
            PropertyChanged(nameof(MemoryUsage), MemoryUsage);
            PropertyChanged(nameof(DiskUsage), DiskUsage);
        }


        #endregion

    }
}
