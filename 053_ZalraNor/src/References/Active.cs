/*
 * Describes an integer HomeKit characteristic bound to an Int32 value. It uses format uint8,
 * supports read, write and notify, and is limited to 0 through 1 in steps of 1, so it carries only
 * two states.
 */
using ZalraNor.References.Base;
using BOSCommon.References;
using BOSCommon.Object.Attributes;
using System;
using System.Runtime.Serialization;


namespace ZalraNor.References
{
    [Serializable]
    public class Active : IntReference
    {
        #region Constructors

        public Active()
        {
        }

        public Active(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Public overrides

        public override string Format => "uint8";
        public override string Type => "B0";
        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        /// <summary>
        /// True here, so this characteristic declares write support. This flag is public while the
        /// other capability flags are protected.
        /// </summary>
        public override bool SupportsWrite => true;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;
        
        [SettingInfo(DisplayName = "Active", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        /// <summary>
        /// Sets the range defaults after base.OnCreate. Each of the three values set here has its
        /// matching Supports flag set to true above.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
            StepValue = 1;
        }

        #endregion
    }
}
