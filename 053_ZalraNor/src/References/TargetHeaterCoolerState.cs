/*
 * Configures a readable, writable and notifying integer reference that reports format "uint8" and
 * type code "B2". At creation its value is limited to 0 through 2 in steps of 1.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class TargetHeaterCoolerState : IntReference
    {
        public TargetHeaterCoolerState() : base()
        {
        }

        public TargetHeaterCoolerState(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "B2";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => true;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The filter string lists only System.Int32 for the bound value source.
        /// </summary>
        [SettingInfo(DisplayName = "Target Heater Cooler State",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Base setup comes before the limits so these values remain. Minimum 0, maximum 2 and
            // step 1 allow three values, 0, 1 and 2, one more than the two-value target references
            // above.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 2;
            StepValue = 1;
        }
    }
}
