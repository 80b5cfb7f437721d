using BOSCommon.Data;
using BOSCommon.Log.Data;

namespace BOSCommon.Node.Common
{
    /// <summary>The main node of a building's tree, as the server calls it.</summary>
    public interface IBuilding
    {
        /// <summary>Called once the tree has started: the building's Started value, which tasks may wait for.</summary>
        void SetStarted();

        /// <summary>A message the server logged from a device or itself, passed to the users who follow the log.</summary>
        void OnServerMessageSend(string assembly, DevicesLog msg);

        /// <summary>The controller's licence data changed.</summary>
        void UpdateLicense(License2 license);
    }
}
