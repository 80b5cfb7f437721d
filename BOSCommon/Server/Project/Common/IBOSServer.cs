using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Node.Common;

namespace BOSCommon.Server.Project.Common
{
    /// <summary>What the nodes ask of the server that runs their tree (NodeHost.Server).</summary>
    public partial interface IBOSServer
    {
        /// <summary>The folder of the building's files.</summary>
        string BuildingFilePath { get; }

        void LogDeviceMessage(MessageType type, string source, string device, string message, Exception exception = null);

        void Debug(DebugLogSourceType sourceType, string path, string text);

        /// <summary>Stores the settings of the tree that holds the given node.</summary>
        void SaveSettings(NodeHost host);
    }
}
