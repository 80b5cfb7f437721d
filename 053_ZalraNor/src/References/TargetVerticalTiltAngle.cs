/*
 * Integer reference published with format "int" and type "7D". It is readable, writable and
 * notifying, with its range and step published, and values are clamped on reads and notifications
 * only.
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
    public class TargetVerticalTiltAngle : IntReference
    {
        public TargetVerticalTiltAngle() { }
        public TargetVerticalTiltAngle(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string Format => "int";
        public override string Type => "7D";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => true;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Target Vertical Tilt Angle",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        /// <summary>
        /// Range -90 to 90 with step 1, set after base.OnCreate has created the ValueReference;
        /// truncation leaves these whole limits unchanged.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            MinValue = -90;
            MaxValue = 90;
            StepValue = 1;
        }
    }
}
