/*
 * Binds an Int32 source to a lock state characteristic through IntReference. It differs from the
 * other lock references in its wider range of four integer values, 0 to 3, set on creation.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    /// <summary>
    /// Read-only characteristic with type code 1D that notifies on change. Like the other lock
    /// characteristics, it is sent as uint8.
    /// </summary>
    [Serializable]
    public class LockCurrentState : IntReference
    {
        #region Constructor(s)

        public LockCurrentState()
        {
        }

        /// <summary>
        /// Restores from serialized data by passing everything to the base constructor.
        /// </summary>
        public LockCurrentState(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "uint8";
        public override string Type => "1D";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        /// <summary>
        /// Writes are reported as unsupported. LockTargetState is the writable counterpart.
        /// </summary>
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Lock Current State", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)

        /// <summary>
        /// The bounds are set after the base runs. Min 0, max 3 and step 1 give the values 0, 1, 2
        /// and 3.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            MinValue = 0d;
            MaxValue = 3d;
            StepValue = 1d;
        }

        #endregion
    }
}
