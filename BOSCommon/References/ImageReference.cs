using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References.Common;

namespace BOSCommon.References
{
    /// <summary>
    /// An image: either a built-in one (a path such as "Common\Room.svg") or an image node of the media
    /// folder (ObjectName is its path). WebPath is where clients load it from.
    /// </summary>
    [Serializable]
    public class ImageReference : ReferenceBase
    {
        public ImageReference()
        {
            InternalImageName = string.Empty;
        }

        /// <summary>A copy of another image reference.</summary>
        public ImageReference(ImageReference image)
        {
            ObjectName = image?.ObjectName;
            InternalImageName = image?.InternalImageName;
        }

        public ImageReference(string internalImageName)
        {
            InternalImageName = internalImageName ?? string.Empty;
        }

        protected ImageReference(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [SettingInfo]
        public string InternalImageName { get; set; }

        public bool IsInternal => Empty;

        /// <summary>The image's path in the tree or among the built-in images.</summary>
        public string HostPath => IsInternal ? InternalImageName : ObjectName;

        public string WebPath => string.IsNullOrEmpty(HostPath) ? string.Empty : (IsInternal ? "images/" : "media/") + HostPath.Replace('\\', '/');

        public override string ToString() => string.IsNullOrEmpty(HostPath) ? "[Empty]" : HostPath;
    }

    /// <summary>A link to another node (a theme, a device group...).</summary>
    [Serializable]
    public class NodeReference : ReferenceBase
    {
        public NodeReference()
        {
        }

        public NodeReference(string objectName) : base(objectName)
        {
        }

        protected NodeReference(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [NonSerialized] private Action mObjectRenamed;

        /// <summary>Called after the referenced node was renamed (the reference follows it first).</summary>
        public Action ObjectRenamed
        {
            get => mObjectRenamed;
            set => mObjectRenamed = value;
        }

        public override void TargetRenamed(string newObjectName)
        {
            base.TargetRenamed(newObjectName);
            ObjectRenamed?.Invoke();
        }
    }

    /// <summary>A link to a visualisation panel.</summary>
    [Serializable]
    public class ThemePanelReference : ReferenceBase
    {
        public ThemePanelReference()
        {
        }

        public ThemePanelReference(string objectName) : base(objectName)
        {
        }

        protected ThemePanelReference(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [SettingInfo(ClientOnly = true)]
        public string LinkString => ObjectName;
    }
}
