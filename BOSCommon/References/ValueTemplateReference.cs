using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.References.Common;

namespace BOSCommon.References
{
    /// <summary>
    /// A link to a value template (a node below Templates\Values\&lt;control&gt;) that a value is shown with; the
    /// configuration program's template editor picks it for a value.
    /// </summary>
    [Serializable]
    public class ValueTemplateReference : ReferenceBase
    {
        public ValueTemplateReference()
        {
        }

        protected ValueTemplateReference(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>The templates folder of the values shown by a control type ("Namespace.Type, Assembly").</summary>
        public static string GetDefaultTemplatePath(string controls) =>
            "Templates\\Values" + (string.IsNullOrEmpty(controls) ? "" : "\\" + controls.Split(',')[0].Split('.').Last());

        /// <summary>Makes this the template of a value: the value's host holds it.</summary>
        public void Init(NodeValueData value, string parent)
        {
            Init(value.Host, parent);
            value.Template = ReferencedHost?.Name ?? ObjectName?.Split('\\').Last();
        }
    }
}
