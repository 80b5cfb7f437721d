/*
 * Integer reference published with format "uint8" and type "B4". It is readable, writable and
 * notifying, and its range and step are published. Values pass through IntReference, so only reads
 * and notifications are clamped, not writes.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using BOSCommon.References.Common;
using ZalraNor.References.Base;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable]
    public class TargetHumidifierDehumidifierState : IntReference
    {
        public TargetHumidifierDehumidifierState() { }
        public TargetHumidifierDehumidifierState(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string Format => "uint8";
        public override string Type => "B4";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => true;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Target Humidifier Dehumidifier State",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        /// <summary>
        /// Range 0 to 2 with step 1, set after base.OnCreate has created the ValueReference; a
        /// stored 5 is read and reported as 2.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            MinValue = 0;
            MaxValue = 2;
            StepValue = 1;
        }
    }
}
