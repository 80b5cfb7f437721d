using BOSCommon.Node.Common;

namespace BOSCommon.Node.Attributes
{
    /// <summary>How the configuration program shows a value: its template, image, unit and texts (NodeHost.ValueSettings).</summary>
    public partial class NodeValueData
    {
        private object mValue;
        private bool mValueSet;

        public string Image { get; set; }
        public string Unit { get; set; }
        public string TextTrue { get; set; }
        public string TextFalse { get; set; }
        public int DecimalPlaces { get; set; } = -1;
        public Dictionary<int, string> Descriptions { get; set; }
        public double? MaxValue { get; set; }
        public double? MinValue { get; set; }

        /// <summary>The value's type as "Namespace.Type, Assembly" (values of one type share templates).</summary>
        public string Type => ValueType == null ? null : ValueType.FullName + ", " + ValueType.Assembly.GetName().Name;

        /// <summary>The unit with the texts of a flag or the number of decimals, as the value lists show it.</summary>
        public string UnitDescription
        {
            get
            {
                var parts = new List<string>();
                if (!string.IsNullOrEmpty(Unit)) parts.Add(Unit);
                if (!string.IsNullOrEmpty(TextTrue) || !string.IsNullOrEmpty(TextFalse)) parts.Add(TextTrue + "/" + TextFalse);
                if (DecimalPlaces >= 0) parts.Add(DecimalPlaces + " dec.");
                if (MinValue != null || MaxValue != null) parts.Add($"{MinValue}..{MaxValue}");
                return string.Join(", ", parts);
            }
        }

        /// <summary>Path of the value's template node under the templates ("Templates\Values\&lt;Template&gt;").</summary>
        public string TemplatePath => string.IsNullOrEmpty(Template) ? null : "Templates\\Values\\" + Template;

        /// <summary>The path of the value's image (its own, else its template's), or null.</summary>
        public string GetImage()
        {
            if (!string.IsNullOrEmpty(Image)) return Image;
            var template = TemplatePath == null ? null : Host?.MainNode.GetNode(TemplatePath);
            return template?.GetSetting("Image")?.ToString();
        }

        /// <summary>The names of the value templates in the tree (the nodes under Templates\Values).</summary>
        public List<string> GetTemplateList(NodeHost host) =>
            host.MainNode.GetNode("Templates\\Values")?.GetNodes().Select(n => n.Name).ToList() ?? new List<string>();

        internal void Apply(NodeValueSettings settings)
        {
            Template = settings.Template ?? Template;
            Image = settings.Image;
            Unit = settings.Unit;
            TextTrue = settings.TextTrue;
            TextFalse = settings.TextFalse;
            DecimalPlaces = settings.DecimalPlaces;
            Descriptions = settings.Descriptions;
            MaxValue = settings.MaxValue;
            MinValue = settings.MinValue;
        }
    }
}
