using System.Reflection;
using BOSCommon.Object.Attributes;

namespace BOSCommon.Node.Common
{
    /// <summary>One setting of a node or host object: its description and current value.</summary>
    [Serializable]
    public partial class NodeSettingData
    {
        [NonSerialized] private PropertyInfo mProperty;

        public NodeSettingData()
        {
        }

        public NodeSettingData(object owner, PropertyInfo property, SettingInfoAttribute attribute)
        {
            mProperty = property;
            Object = owner;
            Name = property.Name;
            DisplayName = attribute.DisplayName ?? property.Name;
            Description = attribute.Description;
            Category = attribute.Category;
            Type = property.PropertyType.AssemblyQualifiedName;
            Value = property.GetValue(owner, null);
            ReadOnly = attribute.ReadOnly || property.GetSetMethod(true) == null;
            Hidden = attribute.Hidden;
            PasswordField = attribute.PasswordField;
            FilterPropertyName = attribute.FilterPropertyName;
            FilterPropertyValue = attribute.FilterPropertyValue;
            Validator = attribute.Validator;
            ConfigControl = attribute.ConfigControl;
            LockConfig = attribute.LockConfig;
            Editor = attribute.Editor;
            TemplateSettable = attribute.TemplateSettable;
            ObjectReferenceTypes = (attribute.ObjectReferenceTypeFilter ?? "")
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim()).ToList();
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        /// <summary>Assembly-qualified name of the setting's type.</summary>
        public string Type { get; set; }
        /// <summary>The setting's type (the type that Type names).</summary>
        public Type ValueType { get => Type == null ? null : System.Type.GetType(Type); set => Type = value?.AssemblyQualifiedName; }
        public object Value { get; set; }
        [field: NonSerialized] public object Object { get; set; }
        public bool ReadOnly { get; set; }
        public bool Hidden { get; set; }
        public bool PasswordField { get; set; }
        public string FilterPropertyName { get; set; }
        public object FilterPropertyValue { get; set; }
        public string Validator { get; set; }
        public string ConfigControl { get; set; }
        public bool LockConfig { get; set; }
        public bool TemplateSettable { get; set; }
        public List<string> ObjectReferenceTypes { get; set; } = new List<string>();

        /// <summary>
        /// True while the setting applies: it has no filter, or the owner's property named by
        /// FilterPropertyName has the value FilterPropertyValue.
        /// </summary>
        public bool Active
        {
            get
            {
                if (string.IsNullOrEmpty(FilterPropertyName) || Object == null) return true;
                var filter = Object.GetType().GetProperty(FilterPropertyName);
                return filter != null && Equals(filter.GetValue(Object, null), FilterPropertyValue);
            }
        }

        /// <summary>Writes a new value to the owner (converted to the setting's type) and keeps it here.</summary>
        public void SetValue(object value)
        {
            var property = mProperty ?? Object?.GetType().GetProperty(Name);
            if (property == null) throw new InvalidOperationException($"Setting {Name} has no owner.");
            Value = SettingsStore.ConvertValue(value, property.PropertyType);
            property.SetValue(Object, Value, null);
        }
    }
}
