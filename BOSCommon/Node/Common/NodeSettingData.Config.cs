using System.ComponentModel;
using System.Reflection;
using BOSCommon.Object.Attributes;

namespace BOSCommon.Node.Common
{
    public partial class NodeSettingData
    {
        /// <summary>The configuration program's editor of the setting, relative to its BOSConfig.Editors namespace ("Theme.TypeEditors.X").</summary>
        public string Editor { get; set; }

        /// <summary>When this data was read from its owner (a copy that came over the wire has none).</summary>
        public DateTime LastChange { get; set; } = DateTime.Now;

        /// <summary>
        /// The editor of the setting for a property grid: the one its SettingInfo names, else the one the setting's type
        /// names with [Editor]; null when neither does or the configuration program has no such editor.
        /// </summary>
        public object GetEditor()
        {
            var name = Editor ?? ValueType?.GetCustomAttribute<BOSCommon.Object.Attributes.EditorAttribute>(true)?.Editor;
            if (string.IsNullOrEmpty(name)) return null;
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("BOSConfig.Editors." + name, false) ?? a.GetType(name, false))
                .FirstOrDefault(t => t != null);
            return type == null ? null : Activator.CreateInstance(type);
        }
    }

    /// <summary>A setting of any object (a control, a host object) as the configuration program's grids edit it.</summary>
    public class SettingData : NodeSettingData
    {
        public SettingData(SettingInfoInfo info, object owner)
            : base(owner, info.Property, info.Attribute)
        {
        }

        /// <summary>Reads the setting's value from its owner again.</summary>
        public void RefreshValue()
        {
            var property = Object?.GetType().GetProperty(Name);
            if (property?.GetGetMethod() != null) Value = property.GetValue(Object, null);
            LastChange = DateTime.Now;
        }
    }
}
