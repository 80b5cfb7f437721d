using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;

namespace BOSCommon.Node.Common
{
    /// <summary>
    /// Reads and stores the settings of nodes and host objects: every property marked [NodeSetting] or
    /// [SettingInfo] that is not ClientOnly and can be read and written. Older stored names (OldSerName) and
    /// values of another type (text from a configuration file) are taken over through ConvertValue.
    /// </summary>
    public static class SettingsStore
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>The stored settings of a type, each with its attribute.</summary>
        public static IEnumerable<KeyValuePair<PropertyInfo, SettingInfoAttribute>> StoredSettings(Type type)
        {
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (property.GetIndexParameters().Length > 0) continue;
                var attribute = property.GetCustomAttribute<SettingInfoAttribute>(true);
                if (attribute == null || attribute.ClientOnly) continue;
                if (property.GetGetMethod(true) == null || property.GetSetMethod(true) == null) continue;
                yield return new KeyValuePair<PropertyInfo, SettingInfoAttribute>(property, attribute);
            }
        }

        /// <summary>Finds the stored setting of a type under its name or an older stored name.</summary>
        public static PropertyInfo FindSetting(Type type, string name)
        {
            var settings = StoredSettings(type).ToList();
            return settings.FirstOrDefault(s => s.Key.Name == name).Key
                   ?? settings.FirstOrDefault(s => s.Value.OldSerName == name).Key;
        }

        public static void Store(object owner, SerializationInfo info)
        {
            foreach (var setting in StoredSettings(owner.GetType()))
                info.AddValue(setting.Key.Name, setting.Key.GetValue(owner, null));
        }

        public static void Load(object owner, SerializationInfo info)
        {
            var entries = new List<NodeSettingData>();
            foreach (SerializationEntry entry in info)
                entries.Add(new NodeSettingData { Name = entry.Name, Value = entry.Value });
            Apply(owner, entries);
        }

        /// <summary>
        /// Sets the given stored settings on the owner. A node that converts legacy settings
        /// (IConvertSettings) sees the list first. Names that match no setting are skipped.
        /// </summary>
        public static void Apply(object owner, List<NodeSettingData> settings)
        {
            if (owner is Obsolete.IConvertSettings converter)
                settings = converter.ConvertSettings(settings) ?? settings;
            foreach (var setting in settings)
            {
                var property = FindSetting(owner.GetType(), setting.Name);
                if (property == null) continue;
                property.SetValue(owner, ConvertValue(setting.Value, property.PropertyType), null);
            }
        }

        /// <summary>The settings of an object as the configuration program shows them.</summary>
        public static List<NodeSettingData> GetSettings(object owner)
        {
            var list = new List<NodeSettingData>();
            foreach (var property in owner.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                var attribute = property.GetCustomAttribute<SettingInfoAttribute>(true);
                var getter = property.GetGetMethod(true);
                if (attribute == null || getter == null || property.GetIndexParameters().Length > 0) continue;
                list.Add(new NodeSettingData(owner, property, attribute));
            }
            return list;
        }

        /// <summary>
        /// Converts a stored or typed-in value to the type of a setting or value: enums from their name or
        /// number, numbers and booleans from text (invariant culture), cultures from their name, and any
        /// type with a constructor taking one string (references, images, colours) from text.
        /// </summary>
        public static object ConvertValue(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value)) return value;
            if (value is System.Text.Json.JsonElement element) value = element.ValueKind == System.Text.Json.JsonValueKind.String ? element.GetString() : element.GetRawText();
            if (target.IsEnum)
                return value is string text ? Enum.Parse(target, text, true) : Enum.ToObject(target, value);
            if (target == typeof(CultureInfo)) return new CultureInfo(value.ToString());
            if (value is string flag && target == typeof(bool) && (flag == "1" || flag == "0")) return flag == "1";
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            if (value is string s)
            {
                var ctor = target.GetConstructor(new[] { typeof(string) });
                if (ctor != null) return ctor.Invoke(new object[] { s });
                var converter = TypeDescriptor.GetConverter(target);
                if (converter.CanConvertFrom(typeof(string))) return converter.ConvertFromInvariantString(s);
            }
            throw new InvalidCastException($"Cannot convert {value.GetType().Name} to {type.Name}.");
        }

        /// <summary>The host objects (references, colours, controls) held in the stored settings of an owner.</summary>
        public static IEnumerable<HostObject> HostObjectsOf(object owner)
        {
            foreach (var setting in StoredSettings(owner.GetType()))
            {
                var value = setting.Key.GetValue(owner, null);
                if (value is HostObject hostObject) yield return hostObject;
                else if (value is System.Collections.IEnumerable list && !(value is string))
                    foreach (var item in list)
                        if (item is HostObject itemObject) yield return itemObject;
            }
        }

        internal static void InitHostObjects(object owner, NodeHost host, object parent)
        {
            foreach (var hostObject in HostObjectsOf(owner).ToList()) hostObject.Init(host, parent);
        }
    }
}
