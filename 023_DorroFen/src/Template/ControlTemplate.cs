/*
 * Keeps one theme control for a named template, built by reflection from the type name held in
 * Type. On init, a template nested under another template first copies its parent's Type and
 * reports it to the host. Then, when Type is non-empty, a missing control, or one whose runtime
 * class differs from that type, is replaced by a new default instance and reported.
 */
using System.Runtime.Serialization;
using BOSCommon.Node;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSCommon.References.Common;
using BOSCommon.ValueTypes;
using BOSCommon.Extensions;

namespace DorroFen.Template
{
    [Serializable]
    [NodeInfo(DisplayName = "Control Template", Icon = "Template.svg", Info = "Control template.", ConfigPanel = "Theme.Config.ControlTemplatePanel", Parents = "DorroFen.Template.ControlType, DorroFen", UnsortedNode = true)]
    public class ControlTemplate : NodeBase
    {
        public ControlTemplate() { }

        public ControlTemplate(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        [NodeSetting(DisplayName = "Template Name")]
        public string TemplateName { get; set; }

        [NodeSetting(DisplayName = "Template ID", ReadOnly = true)]
        public string TemplateID { get; set; }

        [NodeSetting(DisplayName = "Control Type", ReadOnly = true)]
        public string Type { get; set; }

        [NodeSetting(DisplayName = "Control Settings")]
        public BOSCommon.Interfaces.IThemeControl Control { get; set; }

        protected override void OnInit()
        {
            base.OnInit();
            if (Host.Parent.NodeObject is ControlTemplate node)
            {
                Type = node.Type;
                Host.PropertyChanged(nameof(Type), Type);
            }

            if (!string.IsNullOrEmpty(Type))
            {
                // System.Type is spelled out because the Type property hides it here. A control
                // whose class matches is kept, so its deserialized settings survive; replacing it
                // drops them.
                if (Control == null || (Control != null && System.Type.GetType(Type) != Control.GetType()))
                {
                    Control = (BOSCommon.Interfaces.IThemeControl)System.Activator.CreateInstance(System.Type.GetType(Type));
                    Host.PropertyChanged(nameof(Control), Control);
                }
            }
        }
    }
}
