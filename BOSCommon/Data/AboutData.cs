using static BOSCommon.Helpers.Instance;
using BOSCommon.Node.Common;

namespace BOSCommon.Data
{
    /// <summary>What the clients' About page shows of the server a node runs on.</summary>
    [Serializable]
    public class AboutData
    {
        public AboutData()
        {
        }

        public AboutData(NodeHost host)
        {
            var server = host.Server;
            Version = AssemblyInfo.GetInstalledVersion();
            ServerName = server?.License?.ServerName;
            AccessID = server?.License?.AccessID;
            Hardware = server?.HardwareInfo?.HardwareType.ToString();
            OperatingSystem = Environment.OSVersion.ToString();
        }

        public string Version { get; set; }
        public string ServerName { get; set; }
        public string AccessID { get; set; }
        public string Hardware { get; set; }
        public string OperatingSystem { get; set; }
    }
}
