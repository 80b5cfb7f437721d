using System.Runtime.Serialization;
using BOSCommon.Node.Common;

namespace BOSCommon.Node.Object
{
    /// <summary>
    /// An object held in a node's settings (a reference, a colour, a visualisation control...). It is stored
    /// with the node through its [SettingInfo] properties; when the node is initialised, Init hands it the
    /// node's host and its parent (the node or the object holding it), then OnInit runs.
    /// </summary>
    [Serializable]
    public class HostObject : ISerializable
    {
        [NonSerialized] private NodeHost mHost;
        [NonSerialized] private object mParent;

        public HostObject()
        {
            OnCreate();
        }

        protected HostObject(SerializationInfo info, StreamingContext ctxt)
        {
            SettingsStore.Load(this, info);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SettingsStore.Store(this, info);
        }

        public NodeHost Host
        {
            get => mHost;
            set => mHost = value;
        }

        /// <summary>The node or host object that holds this object.</summary>
        public object Parent
        {
            get => mParent;
            set => mParent = value;
        }

        /// <summary>The outermost holder: the node at the top of the chain of parents.</summary>
        public object Root
        {
            get
            {
                object current = this;
                while (current is HostObject hostObject && hostObject.Parent != null) current = hostObject.Parent;
                return current is HostObject ? Host?.NodeObject : current;
            }
        }

        /// <summary>Attaches the object (and the host objects in its own settings) to a node's host.</summary>
        public void Init(NodeHost host, object parent = null)
        {
            Host = host;
            Parent = parent;
            HostInit();
            OnInit();
        }

        /// <summary>Called by Init before OnInit: initialises the host objects held in the settings.</summary>
        public virtual void HostInit()
        {
            SettingsStore.InitHostObjects(this, Host, this);
        }

        internal void CallStart()
        {
            ForEachChild(child => child.CallStart());
            OnStart();
        }

        internal void CallStop()
        {
            ForEachChild(child => child.CallStop());
            OnStop();
        }

        private void ForEachChild(Action<HostObject> action)
        {
            foreach (var child in SettingsStore.HostObjectsOf(this)) action(child);
        }

        protected virtual void OnCreate()
        {
        }

        protected virtual void OnInit()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }
    }
}
