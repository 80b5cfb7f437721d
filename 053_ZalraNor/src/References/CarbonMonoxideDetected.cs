/*
 * Describes a read-only, notifying uint8 HomeKit characteristic bound to an Int32 value restricted
 * to 0 or 1 in steps of 1.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;
using System;
using System.Runtime.Serialization;


namespace ZalraNor.References
{
    [Serializable]
    public class CarbonMonoxideDetected : IntReference
    {
        #region Constructors

        public CarbonMonoxideDetected()
        {
        }

        public CarbonMonoxideDetected(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Public overrides

        public override string Format => "uint8";
        public override string Type => "69";
        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        /// <summary>
        /// False, so this class declares no write support, matching CarbonDioxideDetected and
        /// unlike Active, which shares the same two-value range.
        /// </summary>
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Carbon Monoxide Detected", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        /// <summary>
        /// Min 0, max 1 and step 1 leave exactly two valid values. A bound Int32 of 2 would lie
        /// outside the declared range.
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
