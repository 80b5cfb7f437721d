/*
 * Configures a readable, writable and notifying integer reference that reports format "uint8" and
 * type code "67". At creation its value is limited to 0 through 3 in whole steps.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class SecuritySystemTargetState : IntReference
    {
        public SecuritySystemTargetState() : base()
        {
        }

        public SecuritySystemTargetState(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "67";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => true;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The attribute supplies the display name and a filter string naming only System.Int32.
        /// </summary>
        [SettingInfo(DisplayName = "Security System Target State",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Base setup comes first so the limits below stick. Range 0 to 3 with step 1 gives
            // four values, one fewer than the read-only current-state reference allows.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 3;
            StepValue = 1;
        }
    }
}
