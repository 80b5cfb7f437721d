/*
 * Binds an Int32 source to a read-only, notifying characteristic with type code D1, sent as uint8.
 * IntReference carries the value. This class declares the flags and a range of 0 to 2 with step 1,
 * set after the base creation.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class ProgramMode : IntReference
    {
        #region Constructor(s)

        public ProgramMode()
        {
        }

        /// <summary>
        /// Passes serialized state to the base constructor. Nothing else is kept.
        /// </summary>
        public ProgramMode(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "uint8";
        public override string Type => "D1";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        /// <summary>
        /// Read-only. SupportsWrite reports false to outside callers.
        /// </summary>
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Program Mode", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)

        /// <summary>
        /// Sets the bounds after base.OnCreate. 0 to 2 in steps of 1 gives the values 0, 1 and 2.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            MinValue = 0d;
            MaxValue = 2d;
            StepValue = 1d;
        }

        #endregion
    }
}
