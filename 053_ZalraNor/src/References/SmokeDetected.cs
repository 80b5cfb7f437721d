/*
 * Configures a read-only, notifying integer reference that reports format "uint8" and type code
 * "76". Unlike most integer references here, its binding filter names both System.Int32 and
 * System.Boolean. At creation the value is limited to 0 through 1.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class SmokeDetected : IntReference
    {
        public SmokeDetected() : base()
        {
        }

        public SmokeDetected(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "76";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The filter string holds two entries separated by semicolons, so either an Int32 or a
        /// Boolean source can be chosen.
        /// </summary>
        [SettingInfo(DisplayName = "Smoke Detected",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Boolean, System.Private.CoreLib;",
           Description = "Can select boolean or integer.")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Limits are set after base setup. The 0 to 1 range with step 1 leaves exactly two
            // integer values, the same count as a Boolean source has states.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
            StepValue = 1;
        }
    }
}
