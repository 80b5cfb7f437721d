using System.Reflection;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Node.Attributes;

namespace BOSCommon.NameSpace
{
    /// <summary>A control type offered for one value of a node.</summary>
    [Serializable]
    public class ValueControlTypeInfo : ControlTypeInfo
    {
        public ValueControlTypeInfo(ControlTypeInfo control, string valueName, string displayName) : base(control)
        {
            ValueName = valueName;
            DisplayName = displayName;
        }

        public string ValueName { get; set; }
    }

    /// <summary>A control type offered for one function of a node.</summary>
    [Serializable]
    public class FunctionControlTypeInfo : ControlTypeInfo
    {
        public FunctionControlTypeInfo(ControlTypeInfo control, string functionName, string displayName) : base(control)
        {
            FunctionName = functionName;
            DisplayName = displayName;
        }

        public string FunctionName { get; set; }
    }

    public partial class NodeTypeInfo
    {
        /// <summary>The control types named in the node type's NodeInfo Controls.</summary>
        public List<ControlTypeInfo> GetAvailableControls()
        {
            var controls = NamespaceBrowser.Controls;
            return Controls.Select(name => controls.FirstOrDefault(c => c.Type == name)).Where(c => c != null).ToList();
        }

        /// <summary>
        /// A control for each visible value of the node type: the one its NodeValue names in Controls, else the
        /// one made for the value's kind (NamespaceBrowser.GetValueControl). Values of other kinds get none.
        /// </summary>
        public List<ValueControlTypeInfo> GetValueControls()
        {
            var controls = NamespaceBrowser.Controls;
            var list = new List<ValueControlTypeInfo>();
            foreach (var property in mType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                var value = property.GetCustomAttribute<NodeValueAttribute>(true);
                if (value == null || value.Hidden) continue;
                var named = NamespaceNames.List(value.Controls).FirstOrDefault();
                var control = named != null ? controls.FirstOrDefault(c => c.Type == named) : NamespaceBrowser.GetValueControl(property.PropertyType);
                if (control != null) list.Add(new ValueControlTypeInfo(control, property.Name, value.DisplayName ?? property.Name));
            }
            return list;
        }

        /// <summary>A control for each visible function without parameters: the control type that calls a function (has an ObjectFunction).</summary>
        public List<FunctionControlTypeInfo> GetFunctionControls()
        {
            var control = NamespaceBrowser.Controls.FirstOrDefault(c => System.Type.GetType(c.Type)?.GetProperty("ObjectFunction") != null);
            if (control == null) return new List<FunctionControlTypeInfo>();
            return mType.GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.GetParameters().Length == 0 && m.GetCustomAttribute<NodeFunctionAttribute>(true) is NodeFunctionAttribute f && !f.Hidden)
                .Select(m => new FunctionControlTypeInfo(control, m.Name, m.GetCustomAttribute<NodeFunctionAttribute>(true).DisplayName ?? m.Name)).ToList();
        }
    }
}
