/*
 * Binds a Boolean source to a read-only, notifying characteristic with type code 22 and format
 * bool. BoolReference supplies the value handling. This class sets only the format, type code and
 * flags, and it sets no bounds because the range flags are off.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class MotionDetected : BoolReference
    {
        #region Constructor(s)

        public MotionDetected()
        {
        }

        /// <summary>
        /// Deserialization constructor with nothing of its own to restore.
        /// </summary>
        public MotionDetected(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "bool";
        public override string Type => "22";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        /// <summary>
        /// Min, max and step are all switched off. A true or false value has no range to report.
        /// </summary>
        protected override bool SupportsMinValue => false;
        protected override bool SupportsMaxValue => false;
        protected override bool SupportsStepValue => false;

        /// <summary>
        /// The filter admits only Boolean sources for the bound reference.
        /// </summary>
        [SettingInfo(DisplayName = "Motion Detected", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib;")]
        public override BOSCommon.References.ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)

        #endregion
    }
}
