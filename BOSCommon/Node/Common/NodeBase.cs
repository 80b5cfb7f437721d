using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using BOSCommon.Log.Data;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace BOSCommon.Node.Common
{
    /// <summary>
    /// Base of every node of the server's tree. A new node gets its defaults in OnCreate (called by the
    /// constructor); a stored node gets its settings back through the serialization constructor. The host
    /// (NodeHost) then calls HostInit and OnInit, OnStart while the server runs, MinuteTick once a minute,
    /// OnStop when it stops, and Rename after the node's name changed.
    /// </summary>
    [Serializable]
    public abstract partial class NodeBase : ISerializable
    {
        [NonSerialized] private NodeHost mHost;

        protected NodeBase()
        {
            OnCreate();
        }

        protected NodeBase(SerializationInfo info, StreamingContext ctxt)
        {
            SettingsStore.Load(this, info);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SettingsStore.Store(this, info);
        }

        /// <summary>The host of this node in the tree; null until the node is added to a tree.</summary>
        public NodeHost Host
        {
            get => mHost;
            set => mHost = value;
        }

        public NodeInfoAttribute NodeInfo => GetType().GetCustomAttribute<NodeInfoAttribute>(false) ?? new NodeInfoAttribute();

        /// <summary>The node's settings, as the configuration program edits them.</summary>
        /// <remarks>The configuration program may replace the list by one read again from the server.</remarks>
        public List<NodeSettingData> NodeSettings
        {
            get => mNodeSettings ?? SettingsStore.GetSettings(this);
            set => mNodeSettings = value;
        }

        [NonSerialized] private List<NodeSettingData> mNodeSettings;

        /// <summary>The node's values ([NodeValue] properties).</summary>
        public List<NodeValueData> NodeValues =>
            GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.IsDefined(typeof(NodeValueAttribute), true))
                .Select(p => new NodeValueData(this, p)).ToList();

        /// <summary>The node's functions ([NodeFunction] methods).</summary>
        public List<NodeFunctionData> NodeFunctions =>
            GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.IsDefined(typeof(NodeFunctionAttribute), true))
                .Select(m => new NodeFunctionData(m)).ToList();

        public NodeValueData GetValueData(string valueName) => NodeValues.FirstOrDefault(v => v.Name == valueName);

        /// <summary>Sets the defaults of a new node.</summary>
        protected virtual void OnCreate()
        {
        }

        /// <summary>Called by the host before OnInit: initialises the host objects held in the settings.</summary>
        public virtual void HostInit()
        {
            SettingsStore.InitHostObjects(this, Host, this);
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

        /// <summary>Converts settings of an older version after the node was loaded.</summary>
        public virtual void OnConvert()
        {
        }

        /// <summary>Called once a minute with the server's time.</summary>
        public virtual void MinuteTick(DateTime time)
        {
        }

        /// <summary>Called when the server's clock was set back, with the new time.</summary>
        public virtual void ClockSentBackInTime(DateTime time)
        {
        }

        /// <summary>Called after the node's name changed.</summary>
        public virtual void Rename()
        {
        }

        public virtual void RegisterTranslations()
        {
        }

        internal void CallInit() => OnInit();
        internal void CallStart() => OnStart();
        internal void CallStop() => OnStop();

        /// <summary>Tells the host (and through it clients and references) that a value or setting changed.</summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            Host?.ForcePropertyChange(propertyName);
        }

        public void WriteDebug(DebugLogSourceType sourceType, string text)
        {
            Host?.Server?.Debug(sourceType, Host.Path, text);
        }

        public void WriteDebug(DebugLogSourceType sourceType, string name, string value)
        {
            Host?.Server?.Debug(sourceType, Host.Path, name + ": " + value);
        }
    }
}
