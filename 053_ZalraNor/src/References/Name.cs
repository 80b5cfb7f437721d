/*
 * Exposes a read-only string characteristic with type code 23 whose text is held in the mNameValue
 * field behind NameValue. Every assignment, including the one made by SetValue, passes the text
 * through StringEncodingHelper with a limit of 64. Unlike Manufacturer and Model, IsSet reports
 * true whatever the text is.
 */
using BOSCommon.Object.Attributes;
using System;
using System.Runtime.Serialization;
using BOSCommon.References;
using ZalraNor.Common;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class Name : ReferenceBase
    {
        #region Constructor(s)

        public Name()
        {
        }

        /// <summary>
        /// Deserialization constructor. mNameValue is not read back here, so it keeps whatever the
        /// base leaves.
        /// </summary>
        public Name(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        private string mNameValue;

        #endregion

        #region Propert(y/ies)

        public override string Format => "string";
        public override string Type => "23";

        public override ValueReference ValueReference { get; set; }

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => false;
        protected override bool SupportsMinValue => false;
        protected override bool SupportsMaxValue => false;
        protected override bool SupportsStepValue => false;

        /// <summary>
        /// The SettingInfo has no DisplayName, unlike the other references in this set.
        /// </summary>
        [SettingInfo]
        public string NameValue
        {
            get { return mNameValue; }
            // The limit of 64 applies to every write path, because SetValue also assigns through
            // this setter.
            set { mNameValue = StringEncodingHelper.GetStringByUTF8MaximumByteLength(value, 64); }
        }

        #endregion

        #region Method(s)

        /// <summary>
        /// Always true, even for null or empty text. Manufacturer and Model treat those as not set.
        /// </summary>
        public override bool IsSet()
        {
            return true;
        }

        /// <summary>
        /// Converts any input to text, with null becoming "", and then goes through the NameValue
        /// setter and its helper call.
        /// </summary>
        public override void SetValue(object value)
        {
            NameValue = Convert.ToString(value);
        }

        public override object GetValue()
        {
            return NameValue;
        }

        #endregion
    }
}
