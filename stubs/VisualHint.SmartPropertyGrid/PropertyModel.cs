// Stand-in for VisualHint SmartPropertyGrid (commercial, not served): the property model,
// only the members the quad client config editor uses.
using System;

namespace VisualHint.SmartPropertyGrid
{
    public enum NavigationKeyModes { TabKey, ArrowKeys }

    /// <summary>How a property is edited: "edit", "editpwd", "list", "checkbox", "editbutton".</summary>
    public class PropertyFeel
    {
        public PropertyFeel(string name) { Name = name; }

        public string Name { get; private set; }
    }

    /// <summary>How a property value is shown.</summary>
    public class PropertyLook { }

    public class PropertyCheckboxLook : PropertyLook { }

    public class PropertyPasswordLook : PropertyLook { }

    /// <summary>A category (no target) or a property bound to a public property of a target object.</summary>
    public class Property
    {
        internal Property(int id, string name, object target, string propertyName, string comment)
        {
            Id = id;
            Name = name;
            Target = target;
            PropertyName = propertyName;
            Comment = comment;
            Enabled = true;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public object Target { get; private set; }
        public string PropertyName { get; private set; }
        public string Comment { get; private set; }
        public bool Enabled { get; internal set; }
        public object Tag { get; set; }
        public PropertyFeel Feel { get; set; }
        public PropertyLook Look { get; set; }
    }

    /// <summary>Points at one property of the grid and at its parent category.</summary>
    public class PropertyEnumerator
    {
        internal PropertyEnumerator(Property property, PropertyEnumerator parent)
        {
            Property = property;
            Parent = parent;
        }

        public Property Property { get; private set; }
        public PropertyEnumerator Parent { get; private set; }
    }

    public class PropertyButtonClickedEventArgs : EventArgs
    {
        public PropertyButtonClickedEventArgs(PropertyEnumerator propertyEnum) { PropertyEnum = propertyEnum; }

        public PropertyEnumerator PropertyEnum { get; private set; }
    }

    public class DisplayedValuesNeededEventArgs : EventArgs
    {
        public DisplayedValuesNeededEventArgs(PropertyEnumerator propertyEnum) { PropertyEnum = propertyEnum; }

        public PropertyEnumerator PropertyEnum { get; private set; }
        public object[] DisplayedValues { get; set; }
    }
}
