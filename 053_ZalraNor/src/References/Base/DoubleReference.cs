/*
 * Base for floating-point references: writes are converted to double before they are stored, and
 * reads are clamped to the subclass range.
 */
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.References.Base
{
    public abstract class DoubleReference : ReferenceBase
    {
        public DoubleReference() { }
        public DoubleReference(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override void SetValue(object value)
        {
            if (SupportsWrite == false) { return; }

            double _value = Convert.ToDouble(value);

            if (!ValueReference.Empty)
            {
                ValueReference.SetValue(_value);
            }
        }

        /// <summary>
        /// Returns null when not readable; otherwise clamps the stored value, so with range 10 to
        /// 38 a stored 40 is returned as 38.
        /// </summary>
        public override object GetValue()
        {
             if (SupportsRead == false) { return null; }

            double value = (double)ValueReference.Value;
            return ValidateDoubleValue(value);
        }

    } 
}
