/*
 * Base for a reference to a value in the host's node tree that feeds one Alexa property. GetValue
 * reads the value and GetProperty wraps it as an AlexaProperty. SetReferenceValue writes a new
 * value back to the node named by ObjectName.
 */
using BOSCommon.References;
using System;
using System.Runtime.Serialization;

namespace ObdaLio.Common.Common
{
    [Serializable]
    public abstract class AlexaPropertyBase : ValueReference
    {
        public abstract object GetValue();

        protected AlexaPropertyBase() {}

        protected AlexaPropertyBase(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public AlexaProperty GetProperty(string interfaceName, string propertyName)
        {
            AlexaProperty property = new() { Name = propertyName, Namespace = interfaceName };
            property!.UpdateValue( this.GetValue() );
            return property;
        }

        public void SetReferenceValue(object value)
        {
            // An incoming double or int is converted to the referenced property's numeric type
            // before it reaches the node. Convert.ToInt32 rounds to the nearest even number, so
            // 2.5 becomes 2 and 3.5 becomes 4. It throws OverflowException outside the int range.
            if (this.PropertyType == typeof(int) && value is double)
            {
                value = Convert.ToInt32(value);
            }
            else if (this.PropertyType == typeof(double) && value is int)
            {
                value = Convert.ToDouble(value);
            }
            this.Host.MainNode.GetNode(this.ObjectName).SetValue(this.PropertyName, value);
        }
    }
}
