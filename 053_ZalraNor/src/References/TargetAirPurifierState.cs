/*
 * Configures a readable, writable and notifying integer reference that reports format "uint8" and
 * type code "A8". After base creation it limits its value to 0 through 1 in whole steps.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class TargetAirPurifierState : IntReference
    {
        public TargetAirPurifierState() : base()
        {
        }

        public TargetAirPurifierState(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "A8";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => true;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The display name and a filter naming only System.Int32 are attached to the value binding
        /// here.
        /// </summary>
        [SettingInfo(DisplayName = "Target Air Purifier State",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Base setup precedes the limits so these three assignments are final. A range of 0 to
            // 1 with step 1 gives two valid values.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
            StepValue = 1;
        }
    }
}
