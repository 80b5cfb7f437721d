namespace BOSCommon.Object.Attributes
{
    /// <summary>
    /// Marks a property of a host object as a stored setting. The same options describe how the
    /// configuration program shows it; NodeSettingAttribute adds them to a node's settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class SettingInfoAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public bool Hidden { get; set; }
        public bool ReadOnly { get; set; }
        /// <summary>Computed for clients only: shown to them, never stored.</summary>
        public bool ClientOnly { get; set; }
        public bool TemplateIgnore { get; set; }
        public bool TemplateSettable { get; set; }
        /// <summary>The name this setting was stored under by older versions.</summary>
        public string OldSerName { get; set; }
        /// <summary>The setting applies only while the property FilterPropertyName has the value FilterPropertyValue.</summary>
        public string FilterPropertyName { get; set; }
        public object FilterPropertyValue { get; set; }
        public bool Translate { get; set; }
        public bool PasswordField { get; set; }
        public string Editor { get; set; }
        public string Validator { get; set; }
        public string ObjectReferenceTypeFilter { get; set; }
        public bool NoRestart { get; set; }
        public string ConfigControl { get; set; }
        public bool LockConfig { get; set; }
    }

    /// <summary>Names the configuration program's editor for a type.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = true)]
    public class EditorAttribute : Attribute
    {
        public EditorAttribute(string editor) { Editor = editor; }
        public string Editor { get; }
    }
}
