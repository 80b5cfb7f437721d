using System.Runtime.Serialization;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;

namespace BOSCommon.References.Common
{
    /// <summary>
    /// A stored link to another node of the tree, by its path (ObjectName). It is resolved through the
    /// host's main node when first needed, and registers itself as a usage of the node it points at.
    /// </summary>
    [Serializable]
    public partial class ReferenceBase : HostObject
    {
        [NonSerialized] private NodeHost mReferencedHost;

        public ReferenceBase()
        {
        }

        public ReferenceBase(string objectName)
        {
            ObjectName = objectName;
        }

        protected ReferenceBase(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>Path of the referenced node from the main node.</summary>
        [SettingInfo]
        public string ObjectName { get; set; }

        /// <summary>The referenced node's host, or null when the reference is empty or its node is missing.</summary>
        public NodeHost ReferencedHost
        {
            get
            {
                if (mReferencedHost == null && !Empty && Host != null)
                {
                    mReferencedHost = Host.MainNode.GetNode(ObjectName);
                    mReferencedHost?.Usages.Add(this);
                    if (mReferencedHost != null) OnResolved();
                }
                return mReferencedHost;
            }
            set => mReferencedHost = value;
        }

        public bool Empty => string.IsNullOrEmpty(ObjectName);
        public bool IsEmpty() => Empty;

        /// <summary>True when the reference names a node that can't be found.</summary>
        public bool Error => !Empty && ReferencedHost == null;

        protected override void OnInit()
        {
            base.OnInit();
            mReferencedHost = null;
            _ = ReferencedHost;
        }

        /// <summary>Called when the reference has found its node (at init, or later when the node was added after it).</summary>
        protected virtual void OnResolved()
        {
        }

        /// <summary>Called when the referenced node tells its usages that it changed.</summary>
        public virtual void ReferenceChanged()
        {
            mReferencedHost = null;
            _ = ReferencedHost;
        }

        public void ClearReference()
        {
            mReferencedHost?.Usages.Remove(this);
            mReferencedHost = null;
            ObjectName = string.Empty;
        }

        public virtual string ToInfoString() => (Host?.Path ?? "") + ": " + ToString();

        public override string ToString() => Empty ? "[Empty]" : Error ? "[Error]" + ObjectName : ObjectName;
    }
}
