using System;

namespace DorroFen.Objects
{
    /// <summary>The current value of one node value, as a client receives it with a panel (PanelBase.ValueUpdates).</summary>
    [Serializable]
    public class PropertyUpdateClass
    {
        public PropertyUpdateClass()
        {
        }

        public PropertyUpdateClass(string objectName, string propertyName, object value)
        {
            ObjectName = objectName;
            PropertyName = propertyName;
            Value = value;
        }

        /// <summary>Path of the node.</summary>
        public string ObjectName { get; set; }
        public string PropertyName { get; set; }
        public object Value { get; set; }

        public override string ToString() => ObjectName + "." + PropertyName + " = " + Value;
    }
}
