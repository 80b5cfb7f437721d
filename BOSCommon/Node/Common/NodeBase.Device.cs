using BOSCommon.Log.Common;
using BOSCommon.NameSpace;

namespace BOSCommon.Node.Common
{
    public abstract partial class NodeBase
    {
        [NonSerialized] private bool mLogDeviceExceptions = true;
        [NonSerialized] private bool mLoggingLocked;

        /// <summary>Tells the host and its clients that a setting of this node changed.</summary>
        public void SettingChanged(string settingName, object value) => Host?.PropertyChanged(settingName, value);

        /// <summary>
        /// Logs a fault of the device this node drives. After one is logged, further ones are not, until the node
        /// allows them again with LogDeviceExceptions(true) (when its device is back), so a lost device fills no log.
        /// </summary>
        public void DeviceException(string text, Exception exception = null)
        {
            if (!mLogDeviceExceptions) return;
            mLogDeviceExceptions = false;
            Host?.Exception(text, exception);
        }

        public void LogDeviceExceptions(bool log) => mLogDeviceExceptions = log;

        /// <summary>True while the server holds back the node's data logging (see SetLoggingLock).</summary>
        public bool LoggingLocked => mLoggingLocked;

        /// <summary>Holds back (true) or resumes the node's data logging, while the server moves its databases.</summary>
        public virtual void SetLoggingLock(bool locked) => mLoggingLocked = locked;

        /// <summary>The description of this node's type (its name and NodeInfo).</summary>
        public NodeTypeInfo TypeData => new NodeTypeInfo(GetType());

        /// <summary>Sets a setting of this node (converted to its type): through the host, which announces and stores it, when there is one.</summary>
        public void SetSetting(string name, object value)
        {
            if (Host != null) Host.SetSetting(name, value, true);
            else NodeSettings.First(s => s.Name == name).SetValue(value);
        }

        /// <summary>Closes the pooled database connections a node keeps (nodes with databases override it).</summary>
        public virtual void ClearConnectionPool()
        {
        }
    }
}
