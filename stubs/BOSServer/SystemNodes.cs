/*
 * Stand-ins for two system nodes of the server's tree that the cloud bridges call, until the system
 * node tree (023 DorroFen) is in the build: Building, the tree's main node, answers GetLicense (the
 * controller's licence data with its cloud access ID), and Users answers the Google Home account-link
 * functions for one user. A try configuration names them as "BOSServer.Building, BOSServer" and
 * "BOSServer.Users, BOSServer".
 */
using System.Runtime.Serialization;
using BOSCommon.Data;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace BOSServer
{
    [Serializable]
    [NodeInfo(DisplayName = "Building", SystemNode = true)]
    public class Building : NodeBase
    {
        public Building() { }
        public Building(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        /// <summary>The controller's access ID in the cloud service.</summary>
        [NodeSetting] public string AccessID { get; set; }

        [NodeFunction(Hidden = true)]
        public License2 GetLicense() => new License2 { AccessID = AccessID };
    }

    [Serializable]
    [NodeInfo(DisplayName = "Users", SystemNode = true)]
    public class Users : NodeBase
    {
        public Users() { }
        public Users(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        /// <summary>The user's e-mail address, by which the cloud names the linked account.</summary>
        [NodeSetting] public string GoogleHomeUser { get; set; }

        /// <summary>Path of the Google Home devices node the user has access to.</summary>
        [NodeSetting] public string GoogleHomeDevices { get; set; }

        /// <summary>True while the user's Google Home account is linked.</summary>
        [NodeValue(ReadOnly = true)] public bool GoogleHomeAPIConnected { get; set; }

        [NodeFunction(Hidden = true)]
        public void GoogleHomeAPISetConnectedStatus(string email, bool connected)
        {
            if (!string.Equals(email, GoogleHomeUser, StringComparison.OrdinalIgnoreCase)) return;
            GoogleHomeAPIConnected = connected;
            Host.PropertyChanged(nameof(GoogleHomeAPIConnected), connected);
        }

        [NodeFunction(Hidden = true)]
        public List<string> GetUserEmailsByGoogleHomeDevicesPath(string devicesPath) =>
            GoogleHomeAPIConnected && GoogleHomeDevices == devicesPath ? new List<string> { GoogleHomeUser.ToLower() } : new List<string>();
    }
}
