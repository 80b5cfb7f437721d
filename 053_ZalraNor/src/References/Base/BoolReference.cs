/*
 * Base for references whose written values are converted to bool before they are stored in the
 * ValueReference.
 */
using ZalraNor.Devices.Base;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.References.Base
{
    public abstract class BoolReference : ReferenceBase
    {
        public BoolReference() { }
        public BoolReference(SerializationInfo info, StreamingContext contex) : base(info, contex) { }


        /// <summary>
        /// Returns without writing when the characteristic is not writable or the ValueReference is
        /// empty; Convert.ToBoolean turns any nonzero number into true.
        /// </summary>
        public override void SetValue(object value)
        {
            if (SupportsWrite == false) { return; }

            bool _value = Convert.ToBoolean(value);

            if (!ValueReference.Empty)
            {
                ValueReference.SetValue(_value);
            }
        }

    }
}
