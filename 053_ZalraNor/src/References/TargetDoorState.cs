/*
 * Configures a readable, writable and notifying integer reference that reports format "uint8" and
 * type code "32". At creation its value is bounded to 0 through 1 with a step of 1.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class TargetDoorState : IntReference
    {
        public TargetDoorState() : base()
        {
        }

        public TargetDoorState(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "32";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => true;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The filter string names only System.Int32, so an integer source is expected for the
        /// binding.
        /// </summary>
        [SettingInfo(DisplayName = "Target Door State",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Limits are assigned after base setup. Minimum 0, maximum 1 and step 1 allow exactly
            // two values, 0 and 1.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
            StepValue = 1;
        }
    }
}
