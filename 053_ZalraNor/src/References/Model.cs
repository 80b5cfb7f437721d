/*
 * Keeps a read-only string characteristic with type code 21 whose text is stored in ModelValue,
 * not read through a bound source. IsSet, SetValue and GetValue form a small cycle over that one
 * property, and empty text counts as not set. Notification and range flags are off.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class Model : ReferenceBase
    {
        #region Constructor(s)

        public Model()
        {
        }

        /// <summary>
        /// Restores the object through the base constructor. No fields of its own are read.
        /// </summary>
        public Model(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "string";
        public override string Type => "21";

        /// <summary>
        /// Overridden with no SettingInfo attribute. The value methods below ignore it and use
        /// ModelValue.
        /// </summary>
        public override ValueReference ValueReference { get; set; }

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => false;
        protected override bool SupportsMinValue => false;
        protected override bool SupportsMaxValue => false;
        protected override bool SupportsStepValue => false;

        [SettingInfo(DisplayName = "Model")]
        public string ModelValue { get; set; }

        #endregion

        #region Method(s)

        /// <summary>
        /// True only for non-empty text. Both null and "" report false.
        /// </summary>
        public override bool IsSet()
        {
            return !string.IsNullOrEmpty(ModelValue);
        }

        /// <summary>
        /// Stores any input as text. Null turns into "" through Convert.ToString, which IsSet then
        /// treats as not set.
        /// </summary>
        public override void SetValue(object value)
        {
            ModelValue = Convert.ToString(value);
        }

        /// <summary>
        /// Hands back the stored string, or null if none was ever assigned.
        /// </summary>
        public override object GetValue()
        {
            return ModelValue;
        }

        #endregion
    }
}
