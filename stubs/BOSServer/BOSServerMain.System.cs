/*
 * The stand-in server's answers to what the system nodes (023: building, users, messaging, time) ask of
 * it. The log tables (device messages, debug lines, value changes) and the blocked-address list are kept
 * in memory. The licence service is not reached: the server holds no licence (empty licence data, a refresh is
 * refused). Messages that the real server sends through the maker's cloud (e-mail, push notifications,
 * the users' voice-assistant access) are posted as JSON to the web site setting (WebsiteUrl +
 * "api/bosserver/<what>"), where a local listener plays the cloud. The machine's own network settings,
 * updates and remote support are not changed: the requests are logged.
 */
using System.Net.Http;
using System.Text;
using BOSCommon.Cloud;
using BOSCommon.Data;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Hardware;
using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Log.Filters;
using BOSCommon.Node.Common;
using BOSCommon.Security.Data;
using BOSCommon.Server.Project.Common;
using BOSCommon.Services.Network;
using Newtonsoft.Json;

namespace BOSServer
{
    public partial class BOSServerMain : IProject, INetworkSettings
    {
        private const int MaxLogLines = 10000;
        private readonly Dictionary<string, List<LogDataCommon>> mLogTables = new Dictionary<string, List<LogDataCommon>>();
        private readonly List<BruteForceLog> mBruteForceLogs = new List<BruteForceLog>();
        private static readonly HttpClient CloudClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public IProject Configuration => this;
        public License2 License { get; private set; }
        public HardwareInfo HardwareInfo { get; private set; }
        public SystemMonitor OS { get; } = new SystemMonitor();
        public INetworkSettings NetworkSettings => this;

        private void StartSystem()
        {
            Instance.BOSServerInstance.Server = this;
            License = new License2();
            HardwareInfo = new HardwareInfo { HardwareType = HardwareInfo.HardwareTypeEnum.PC, LinuxVersion = LinuxVersion() };
            RemoteSupport.TechnicalSupportChanged += active => Log("Technical support " + (active ? "activated" : "deactivated") + " (no support connection in the stand-in)");
        }

        /// <summary>Brings the system nodes' media folder and templates up to date (their InitMedia and InitTemplates), as the server does after loading the tree.</summary>
        private void InitSystemNodes()
        {
            foreach (var host in MainNode.ToList())
                foreach (var name in new[] { "InitMedia", "InitTemplates" })
                    host.NodeObject.GetType().GetMethod(name, Type.EmptyTypes)?.Invoke(host.NodeObject, null);
        }

        private static int LinuxVersion()
        {
            const string release = "/etc/os-release";
            var version = File.Exists(release) ? File.ReadLines(release).FirstOrDefault(l => l.StartsWith("VERSION_ID=")) : null;
            return version != null && int.TryParse(version.Substring(11).Trim('"').Split('.')[0], out var major) ? major : 0;
        }

        public License2 GetLicense() => License;

        public License2 RefreshLicense()
        {
            Log("Licence refresh refused: the licence service is not reachable from the stand-in.");
            return null;
        }

        public void Debug(string text) => Debug(DebugLogSourceType.Info, "", text);

        private void Monitor(NodeHost host, string name, object value)
        {
            if (!MonitorLog.LoggingEnabled) return;
            Log($"{host.Path}.{name} = {Describe(value)}");
            AddLogLine(nameof(MonitorLog), new MonitorLog { Path = host.Path, Name = name, Value = Describe(value) });
        }

        #region Log tables

        private static string TableOf(string table) =>
            table == "Devices" ? nameof(DevicesLog) : table == "Debug" ? nameof(DebugLog) : table == "Monitor" ? nameof(MonitorLog) : table;

        private void AddLogLine(string table, LogDataCommon line)
        {
            lock (mLogTables)
            {
                if (!mLogTables.TryGetValue(table, out var lines)) mLogTables[table] = lines = new List<LogDataCommon>();
                lines.Add(line);
                if (lines.Count > MaxLogLines) lines.RemoveAt(0);
            }
        }

        /// <summary>
        /// A page of a log table, newest first (pages from 1; 0 is the first page too): lines before the filter's end time whose words all match
        /// ("device:x" the device path, "message:x" the message, other words any of them).
        /// </summary>
        public List<LogDataCommon> GetLogMessages(string table, LogFilter filter)
        {
            filter = filter ?? new LogFilter();
            var words = (filter.SearchText ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            bool Has(string text, string word) => text != null && text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
            bool Matches(LogDataCommon line, string word)
            {
                var device = line is DevicesLog d ? d.Device : line is DebugLog g ? g.Path : (line as MonitorLog)?.Path;
                var message = line is DevicesLog m ? m.Message : line is DebugLog v ? v.Value : (line as MonitorLog)?.Name + " " + (line as MonitorLog)?.Value;
                if (word.StartsWith("device:")) return Has(device, word.Substring(7));
                if (word.StartsWith("message:")) return Has(message, word.Substring(8));
                return Has(device, word) || Has(message, word);
            }
            lock (mLogTables)
            {
                if (!mLogTables.TryGetValue(TableOf(table), out var lines)) return new List<LogDataCommon>();
                return lines.Where(l => l.Time < filter.EndTime && words.All(w => Matches(l, w))).Reverse()
                    .Skip(Math.Max(0, filter.CurrentPage - 1) * filter.Limit).Take(filter.Limit).ToList();
            }
        }

        public void ClearMessageLog(string table)
        {
            lock (mLogTables) mLogTables.Remove(TableOf(table));
        }

        public List<BruteForceLog> GetBruteForceLogs()
        {
            lock (mBruteForceLogs) return mBruteForceLogs.ToList();
        }

        public void AddBruteForceLog(BruteForceLog log)
        {
            lock (mBruteForceLogs) mBruteForceLogs.Add(log);
        }

        public void DeleteBruteForceLogs(List<BruteForceLog> logs)
        {
            lock (mBruteForceLogs) mBruteForceLogs.RemoveAll(logs.Contains);
        }

        #endregion

        #region The machine and the cloud

        public UpdateData GetUpdates(string type)
        {
            Log($"Update check ({type}): the update service is not reachable from the stand-in.");
            return new UpdateData();
        }

        public void InstallUpdate(string url) => Log("Update not installed (stand-in): " + url);

        public void SetNetworkSettings(NetworkAdapterSettings settings) =>
            Log($"Network settings of {settings.InterfaceName} not applied (stand-in): DHCP {settings.DHCP}, {settings.IPAddress}/{settings.SubnetMask}, gateway {settings.Gateway}");

        /// <summary>The cloud link stands when the configuration opens one (CloudPort).</summary>
        public bool GetGatewayConnected() => mCloudConnection != null;

        private SendMessageResult PostToCloud(string what, object message)
        {
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(message), Encoding.UTF8, "application/json");
                var answer = CloudClient.PostAsync(BOSUrls.WebsiteUrl + "api/bosserver/" + what, content).Result;
                return new SendMessageResult(answer.IsSuccessStatusCode, answer.IsSuccessStatusCode ? "" : answer.StatusCode.ToString());
            }
            catch (Exception exception)
            {
                return new SendMessageResult(false, exception.GetBaseException().Message);
            }
        }

        public SendMessageResult SendEmail(string address, string subject, string message) =>
            PostToCloud("SendEmail", new { address, subject, message });

        public SendMessageResult SendNotificationAndroid(string token, string message) =>
            PostToCloud("SendNotificationAndroid", new { token, message });

        public SendMessageResult SendNotificationiOS(string token, string message) =>
            PostToCloud("SendNotificationiOS", new { token, message });

        public SendMessageResult SyncAPIAccesses(List<ApiAccess> accesses) =>
            PostToCloud("SyncAPIAccesses", new { accessId = License?.AccessID, accesses = accesses.Select(a => new { a.EmailNormalized, a.GroupName, Type = a.Type.ToString() }) });

        /// <summary>The stand-in's clients (line protocol, cloud link) are no client devices.</summary>
        public string GetCurrentDeviceName() => null;

        public void CloseSession(NodeBase user) => Log($"Sessions of {user.Host?.Path} closed");

        public void CheckDateTime()
        {
            var now = DateTime.Now;
            if (now < mLastTick) MainNode?.ClockSentBackInTime(now);
            mLastTick = now;
        }

        #endregion
    }
}
