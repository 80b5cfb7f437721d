/*
 * Holds a text value instead of an integer. It derives from ReferenceBase and reports format
 * "string" and type code "30", is read-only, and has no notify or limit support. SetValue,
 * GetValue and IsSet all go through SerialNumberValue, so that property is the only stored state.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class SerialNumber : ReferenceBase
    {
        public SerialNumber() : base()
        {
        }

        public SerialNumber(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "string";

        public override string Type => "30";

        /// <summary>
        /// This property carries no SettingInfo attribute; the editable setting is
        /// SerialNumberValue below.
        /// </summary>
        public override ValueReference ValueReference { get; set; }

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => false;

        protected override bool SupportsMinValue => false;

        protected override bool SupportsMaxValue => false;

        protected override bool SupportsStepValue => false;

        [SettingInfo(DisplayName = "Serial Number")]
        public string SerialNumberValue { get; set; }

        public override bool IsSet()
        {
            // Both null and "" count as unset, so an empty string stored by SetValue reads as not
            // set.
            return !string.IsNullOrEmpty(SerialNumberValue);
        }

        public override void SetValue(object value)
        {
            // Convert.ToString turns any object into text, so 1234 becomes "1234". A null argument
            // yields an empty string, which IsSet then reports as unset.
            SerialNumberValue = System.Convert.ToString(value);
        }

        public override object GetValue()
        {
            // Returns the stored text as is, or null if nothing has assigned it yet.
            return SerialNumberValue;
        }
    }
}
