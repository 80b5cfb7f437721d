/*
 * Base for integer references that can also drive a bool target and can mirror values around
 * MaxValue. SetValue converts to int, inverts if asked, then stores either the int or a bool
 * chosen by threshold. GetValue goes the other way: it maps a bool to the positive or negative
 * int, inverts, then clamps.
 */
using BOSCommon.Node.Object;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.References.Base
{
    public abstract class IntReference : ReferenceBase
    {
        public IntReference() { }
        public IntReference(SerializationInfo info, StreamingContext contex) : base(info, contex) { }



        /// <summary>
        /// When true, values become MaxValue minus value in both directions, so with MaxValue 100 a
        /// written 30 is stored as 70 and read back as 30.
        /// </summary>
        public bool InvertValue { get; set; }

        /// <summary>
        /// Subclasses may override these to change which ints true and false correspond to.
        /// </summary>
        protected virtual int BooleanPositiveValueThreshold => 1;
        protected virtual int BooleanNegativeValue => 0;


        public override void SetValue(object value)
        {
            if (SupportsWrite == false) { return; }

            int _value = Convert.ToInt32(value);
            if (InvertValue) { _value = GetInvertedValue(_value); }

            if (!ValueReference.Empty)
            {
                // For a bool target, any value at or above the threshold becomes true; with the
                // default threshold 1, zero and negatives become false.
                if (ValueReference.PropertyType == typeof(bool))
                {
                    bool _boolValue = false;
                    if (_value >= BooleanPositiveValueThreshold)
                    {
                        _boolValue = true;
                    }

                    ValueReference.SetValue(_boolValue);
                }
                else
                {
                    ValueReference.SetValue(_value);
                }
            }
        }

        public override object GetValue()
        {
            if (SupportsRead == false) { return null; }

            // Inversion runs after the bool mapping here but before it in SetValue, so an inverted
            // round trip returns the written value.
            int value = Convert.ToInt32(ValueReference.Value);

            if (ValueReference.PropertyType == typeof(bool))
            {
                if (value > 0)
                {
                    value = BooleanPositiveValueThreshold;
                }
                else
                {
                    value = BooleanNegativeValue;
                }
            }

            if (InvertValue) { value = GetInvertedValue(value); }

            return ValidateIntValue(value);
        }

        private int GetInvertedValue(int value)
        {
            return (int)MaxValue - value;
        }
    }
}
