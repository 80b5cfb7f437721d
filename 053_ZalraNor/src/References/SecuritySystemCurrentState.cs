/*
 * Configures a read-only, notifying integer reference that reports format "uint8" and type code
 * "66". After base creation its value is limited to 0 through 4 in whole steps.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class SecuritySystemCurrentState : IntReference
    {
        public SecuritySystemCurrentState() : base()
        {
        }

        public SecuritySystemCurrentState(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "66";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The binding is filtered to System.Int32 sources, as with the other integer references.
        /// </summary>
        [SettingInfo(DisplayName = "Security System Current State",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Runs before the limits are assigned. Minimum 0, maximum 4 and step 1 allow five
            // values: 0, 1, 2, 3 and 4. That is one more than the writable target-state reference,
            // which stops at 3.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 4;
            StepValue = 1;
        }
    }
}
