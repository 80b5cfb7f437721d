/*
 * A ControlTemplate that acts as the folder of templates for one control type and resolves a
 * template name to its control. The name "Default" returns this node's own control; any other name
 * returns the control of the first ControlTemplate the host lists with that exact TemplateName, or
 * null.
 */
using System.Runtime.Serialization;
using BOSCommon.Node;
using BOSCommon.Node.Attributes;
using BOSCommon.References;
using BOSCommon.References.Common;
using BOSCommon.ValueTypes;
using BOSCommon.Extensions;

namespace DorroFen.Template
{
    [Serializable]
    [NodeInfo(DisplayName = "Control Template", Icon = "Template.svg", Info = "Default control template.", ConfigPanel = "Theme.Config.ControlTemplatePanel", FolderNode = true, SystemNode = true, Movable = true, UnsortedNode = true)]
    public class ControlType : ControlTemplate
    {
        public ControlType() { }

        public ControlType(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        public BOSCommon.Interfaces.IThemeControl GetControl(string templateName)
        {
            if (templateName == "Default") return Control;

            return Host.GetObjects<ControlTemplate>().FirstOrDefault(t => t.TemplateName == templateName)?.Control;
        }
    }
}
