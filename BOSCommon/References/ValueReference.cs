using System.Runtime.Serialization;
using BOSCommon.Events;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Object.Attributes;
using BOSCommon.References.Common;

namespace BOSCommon.References
{
    /// <summary>A link to one value of another node: reads and sets it, and tells when it changes.</summary>
    [Serializable]
    public class ValueReference : ReferenceBase
    {
        [NonSerialized] private NodeHost mWatchedHost;
        [NonSerialized] private NodeValueData mValueData;

        public ValueReference()
        {
        }

        public ValueReference(string objectName, string propertyName) : base(objectName)
        {
            PropertyName = propertyName;
        }

        protected ValueReference(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [SettingInfo]
        public string PropertyName { get; set; }

        /// <summary>Raised with the referenced node's path, the value's name and its new value when the referenced value changes.</summary>
        [field: NonSerialized]
        public event ValueChangedEventHandler PropertyChanged;

        /// <summary>The description of the referenced value.</summary>
        public NodeValueData ValueData
        {
            get => mValueData ?? ReferencedHost?.GetValueData(PropertyName);
            set => mValueData = value;
        }

        /// <summary>The referenced value; setting it sets the value on the referenced node.</summary>
        public object Value
        {
            get => ReferencedHost?.GetValue(PropertyName);
            set => ReferencedHost?.SetValue(PropertyName, value);
        }

        /// <summary>The type of the referenced value.</summary>
        public Type PropertyType => ValueData?.ValueType ?? Value?.GetType();

        /// <summary>Sets the referenced value (converted to its type); false when the reference doesn't resolve or the value can't be set.</summary>
        public bool SetValue(object value) => ReferencedHost != null && ReferencedHost.SetValue(PropertyName, value);

        protected override void OnInit()
        {
            base.OnInit();
            Watch();
        }

        public override void ReferenceChanged()
        {
            base.ReferenceChanged();
            Watch();
        }

        protected override void OnResolved()
        {
            base.OnResolved();
            Watch();
        }

        private void Watch()
        {
            if (mWatchedHost != null) mWatchedHost.ValueChanged -= OnValueChanged;
            mWatchedHost = ReferencedHost;
            if (mWatchedHost != null) mWatchedHost.ValueChanged += OnValueChanged;
        }

        private void OnValueChanged(NodeHost host, string name, object value)
        {
            if (name == PropertyName) PropertyChanged?.Invoke(host.Path, name, value);
        }

        public override string ToString() => Empty ? "[Empty]" : (Error ? "[Error]" : "") + ObjectName + "." + PropertyName;
    }
}
