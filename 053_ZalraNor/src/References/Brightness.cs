/*
 * Describes a readable, writable and notifying HomeKit characteristic with format int, bound to an
 * Int32 value and limited to 0 through 100 in steps of 1.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;
using System;
using System.Runtime.Serialization;


namespace ZalraNor.References
{
    [Serializable]
    public class Brightness : IntReference
    {
        #region Constructors

        public Brightness()
        {
        }

        public Brightness(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Public overrides

        /// <summary>
        /// The format is int, not the uint8 used by most sibling references, although the 0..100
        /// range set in OnCreate would fit in a byte.
        /// </summary>
        public override string Format => "int";
        public override string Type => "8";
        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => true;
        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Brightness", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        /// <summary>
        /// Sets the 0..100 range after base.OnCreate. Min, max and step each have their Supports
        /// flag set to true above.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            MinValue = 0;
            MaxValue = 100;
            StepValue = 1;
        }

        #endregion
    }
}
