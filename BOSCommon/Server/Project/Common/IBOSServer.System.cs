using BOSCommon.Cloud;
using BOSCommon.Data;
using BOSCommon.Helpers.Hardware;
using BOSCommon.Log.Data;
using BOSCommon.Log.Filters;
using BOSCommon.Node.Common;
using BOSCommon.Security.Data;
using BOSCommon.Services.Network;

namespace BOSCommon.Server.Project.Common
{
    /// <summary>The project (node tree) a server runs.</summary>
    public interface IProject
    {
        NodeHost MainNode { get; }
    }

    /// <summary>What the system nodes (building, users, messaging, time) ask of the server.</summary>
    public partial interface IBOSServer
    {
        IProject Configuration { get; }

        /// <summary>The controller's licence data held by the server.</summary>
        License2 License { get; }
        License2 GetLicense();

        /// <summary>Asks the licence service again; null when it can't be reached or refuses.</summary>
        License2 RefreshLicense();

        HardwareInfo HardwareInfo { get; }
        SystemMonitor OS { get; }
        INetworkSettings NetworkSettings { get; }

        /// <summary>Writes a line to the server's debug log.</summary>
        void Debug(string text);

        List<LogDataCommon> GetLogMessages(string table, LogFilter filter);
        void ClearMessageLog(string table);

        List<BruteForceLog> GetBruteForceLogs();
        void AddBruteForceLog(BruteForceLog log);
        void DeleteBruteForceLogs(List<BruteForceLog> logs);

        UpdateData GetUpdates(string type);
        void InstallUpdate(string url);

        /// <summary>True while the server is connected to the maker's cloud gateway.</summary>
        bool GetGatewayConnected();

        /// <summary>Messages sent through the maker's cloud: e-mail, push notifications, voice-assistant access.</summary>
        SendMessageResult SendEmail(string address, string subject, string message);
        SendMessageResult SendNotificationAndroid(string token, string message);
        SendMessageResult SendNotificationiOS(string token, string message);
        SendMessageResult SyncAPIAccesses(List<ApiAccess> accesses);

        /// <summary>The client device making the current call (null outside a client call).</summary>
        string GetCurrentDeviceName();

        /// <summary>Ends the client sessions of a user (after the login changed).</summary>
        void CloseSession(NodeBase user);

        /// <summary>Looks at the clock again after it was set (the minute tick, a clock set back).</summary>
        void CheckDateTime();
    }
}
