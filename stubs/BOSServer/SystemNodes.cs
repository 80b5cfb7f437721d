/*
 * Stand-ins for two system nodes of the server's tree that the cloud bridges call, until the system
 * node tree (023 DorroFen) is in the build: Building, the tree's main node, answers GetLicense (the
 * controller's licence data with its cloud access ID), and Users answers the Google Home account-link
 * functions for one user and sends the Alexa bridge's reports for one user. A try configuration names them as "BOSServer.Building, BOSServer" and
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

        /// <summary>The user's e-mail address for Alexa; empty: no user has Alexa access.</summary>
        [NodeSetting] public string AlexaUser { get; set; }

        /// <summary>Path of the Alexa endpoints node (appliance group) the Alexa user has access to.</summary>
        [NodeSetting] public string AlexaEndpoints { get; set; }

        /// <summary>
        /// Sends a report of the Alexa bridge (ObdaLio.Helpers.Common.Report, reached by name: the plug-in is
        /// loaded after the server) for the Alexa user when his group holds the report's endpoint; with no Alexa
        /// user, for the controller's account only (SendReport(null)).
        /// </summary>
        [NodeFunction(Hidden = true)]
        public void SendAlexaReport(object report)
        {
            var endpoint = (NodeBase)report.GetType().GetProperty("Endpoint").GetValue(report, null);
            var sendReport = report.GetType().GetMethod("SendReport");
            try
            {
                if (string.IsNullOrWhiteSpace(AlexaUser) || string.IsNullOrEmpty(AlexaEndpoints)) sendReport.Invoke(report, new object[] { null });
                else if (endpoint.Host.Parent.Path == AlexaEndpoints) sendReport.Invoke(report, new object[] { AlexaUser });
            }
            catch (Exception exception)
            {
                Host.Exception("Alexa report failed", exception);
            }
        }

        [NodeFunction(Hidden = true)]
        public List<string> GetUserEmailsByGoogleHomeDevicesPath(string devicesPath) =>
            GoogleHomeAPIConnected && GoogleHomeDevices == devicesPath ? new List<string> { GoogleHomeUser.ToLower() } : new List<string>();
    }
}
