using System.Reflection;

namespace BOSCommon.Object.Attributes
{
    /// <summary>A setting of a type as its SettingInfo describes it: the property and its options.</summary>
    public class SettingInfoInfo
    {
        public SettingInfoInfo(string name, SettingInfoAttribute attribute, PropertyInfo property)
        {
            Name = name;
            Attribute = attribute;
            Property = property;
        }

        public string Name { get; }
        public SettingInfoAttribute Attribute { get; }
        public PropertyInfo Property { get; }
        public bool TemplateSettable => Attribute.TemplateSettable;
    }
}
