using BOSCommon.Interfaces;

namespace BOSCommon.Node.Attributes
{
    public partial class NodeValueData
    {
        /// <summary>
        /// Gives a control the look of this value's template: the template control kept in the tree's templates
        /// (a node whose settings Type and TemplateName are the control's type and the value's Template) hands
        /// its settings to the control. Nothing happens when the value has no template or the tree none for it.
        /// </summary>
        public void SetTemplateToControl(IThemeControl control, bool image)
        {
            if (string.IsNullOrEmpty(Template) || !(control is IValueSettable settable)) return;
            var root = (Host ?? Node?.Host ?? control.Host)?.MainNode;
            if (root == null) return;
            var type = control.GetType().FullName + ", " + control.GetType().Assembly.GetName().Name;
            var template = root.ToList()
                .Where(h => Equals(h.GetSetting("Type"), type) && Equals(h.GetSetting("TemplateName"), Template))
                .Select(h => h.GetSetting("Control") as IThemeControl).FirstOrDefault(c => c != null);
            if (template != null) settable.SetTemplate(template, image);
        }
    }
}
