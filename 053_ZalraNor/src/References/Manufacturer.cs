/*
 * Holds a read-only string characteristic with type code 20 whose value lives in ManufacturerValue
 * rather than in a bound source. SetValue, GetValue and IsSet all work on that property. A value
 * counts as set only when it is non-empty. Notify and the range flags are off, since a text value
 * has no bounds or step.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class Manufacturer : ReferenceBase
    {
        #region Constructor(s)

        public Manufacturer()
        {
        }

        /// <summary>
        /// Deserialization constructor that relies on the base only.
        /// </summary>
        public Manufacturer(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "string";
        public override string Type => "20";

        /// <summary>
        /// Overridden without a SettingInfo attribute. GetValue and SetValue here use
        /// ManufacturerValue, not this reference.
        /// </summary>
        public override ValueReference ValueReference { get; set; }

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => false;
        protected override bool SupportsMinValue => false;
        protected override bool SupportsMaxValue => false;
        protected override bool SupportsStepValue => false;

        /// <summary>
        /// This property is the stored text that GetValue returns and SetValue replaces.
        /// </summary>
        [SettingInfo(DisplayName = "Manufacturer")]
        public string ManufacturerValue { get; set; }

        #endregion

        #region Method(s)

        /// <summary>
        /// Returns false for both null and "". After SetValue(null), Convert.ToString yields "", so
        /// IsSet reports false.
        /// </summary>
        public override bool IsSet()
        {
            return !string.IsNullOrEmpty(ManufacturerValue);
        }

        /// <summary>
        /// Converts any object to text. A null argument becomes an empty string, and a number such
        /// as 5 becomes "5".
        /// </summary>
        public override void SetValue(object value)
        {
            ManufacturerValue = Convert.ToString(value);
        }

        /// <summary>
        /// Returns the stored text as is. It is null until something sets it.
        /// </summary>
        public override object GetValue()
        {
            return ManufacturerValue;
        }

        #endregion
    }
}
