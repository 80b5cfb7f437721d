/*
 * Binds an Int32 source to a readable, writable and notifying characteristic with type code A7,
 * sent as uint8. IntReference handles the value. This class sets the flags and a range of 0 to 1
 * with step 1 once the base has created the object.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class LockPhysicalControls : IntReference
    {
        #region Constructor(s)

        public LockPhysicalControls()
        {
        }

        /// <summary>
        /// Deserialization constructor. It has no state of its own to read back.
        /// </summary>
        public LockPhysicalControls(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "uint8";
        public override string Type => "A7";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        /// <summary>
        /// Writable, in contrast to read-only references such as InUse, so SupportsWrite reports
        /// true to outside callers.
        /// </summary>
        public override bool SupportsWrite => true;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Lock Physical Controls", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)

        /// <summary>
        /// The base setup runs first, then the bounds 0 to 1 in steps of 1 leave two values, 0 and
        /// 1.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            MinValue = 0d;
            MaxValue = 1d;
            StepValue = 1d;
        }

        #endregion
    }
}
