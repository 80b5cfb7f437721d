namespace BOSCommon.Helpers.Namespace
{
    /// <summary>Describes a visualisation control type: its name and icon, and in which controls or panels it may be placed.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ControlInfoAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public string Info { get; set; }
        public string Icon { get; set; }
        /// <summary>"Type, Assembly; Type, Assembly" of the controls and panels this control may be placed in.</summary>
        public string Parents { get; set; }
        public bool HasTemplates { get; set; }
    }
}
