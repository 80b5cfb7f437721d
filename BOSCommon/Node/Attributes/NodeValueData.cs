using System.Reflection;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSCommon.Node.Attributes
{
    /// <summary>One value of a node: its description and current value.</summary>
    public partial class NodeValueData
    {
        public NodeValueData(NodeBase node, PropertyInfo property)
        {
            var attribute = property.GetCustomAttribute<NodeValueAttribute>(true);
            Node = node;
            Name = property.Name;
            DisplayName = attribute.DisplayName ?? property.Name;
            Description = attribute.Description;
            ReadOnly = attribute.ReadOnly || property.GetSetMethod() == null;
            Hidden = attribute.Hidden;
            Template = attribute.Template;
            mControls = NameSpace.NamespaceNames.List(attribute.Controls).FirstOrDefault();
            ValueType = property.PropertyType;
            Host = node.Host;
        }

        public NodeBase Node { get; }
        public NodeHost Host { get; set; }
        public string Name { get; }
        public string DisplayName { get; }
        public string Description { get; }
        public bool ReadOnly { get; }
        public bool Hidden { get; }
        public string Template { get; set; }
        private readonly string mControls;

        /// <summary>"Type, Assembly" of the visualisation control that shows this value by default: the one its NodeValue names, else the one made for its kind.</summary>
        public string Controls => mControls ?? Helpers.Namespace.NamespaceBrowser.GetValueControl(ValueType)?.Type;
        public Type ValueType { get; set; }
        public object Value
        {
            get => mValueSet ? mValue : Host != null ? Host.GetValue(Name) : Node.GetType().GetProperty(Name).GetValue(Node, null);
            set
            {
                mValue = value;
                mValueSet = true;
            }
        }
    }

    /// <summary>One function of a node.</summary>
    [Serializable]
    public class NodeFunctionData : NodeFunctionInfo
    {
        public NodeFunctionData(MethodInfo method) : base(method)
        {
        }
    }

    /// <summary>A parameter of a node function; Type is its assembly-qualified type name.</summary>
    [Serializable]
    public class NodeFunctionParameter
    {
        public NodeFunctionParameter(ParameterInfo parameter)
        {
            Name = parameter.Name;
            Type = parameter.ParameterType.AssemblyQualifiedName;
        }

        public string Name { get; }
        public string Type { get; }
    }
}
