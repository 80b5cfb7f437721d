/*
 * Binds a Boolean source to a readable, writable and notifying characteristic with type code 11A.
 * BoolReference handles the value. This subclass declares the bool format and the operation flags,
 * and it leaves out range support.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class Mute : BoolReference
    {
        #region Constructor(s)

        public Mute()
        {
        }

        /// <summary>
        /// Passes serialized data to the base. This class keeps no fields.
        /// </summary>
        public Mute(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "bool";
        public override string Type => "11A";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        /// <summary>
        /// Writes are supported, unlike read-only boolean references such as MotionDetected.
        /// </summary>
        public override bool SupportsWrite => true;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => false;
        protected override bool SupportsMaxValue => false;
        protected override bool SupportsStepValue => false;

        /// <summary>
        /// Only Boolean sources pass this filter.
        /// </summary>
        [SettingInfo(DisplayName = "Mute", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib;")]
        public override BOSCommon.References.ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)

        #endregion
    }
}
