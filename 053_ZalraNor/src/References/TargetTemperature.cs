/*
 * Floating-point reference published with format "float" and type "35". It is readable, writable
 * and notifying. Because IsDouble is true, limits are published unrounded and reads and
 * notifications are clamped as doubles.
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
    public class TargetTemperature : DoubleReference
    {
        public TargetTemperature() { }
        public TargetTemperature(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string Format => "float";
        public override string Type => "35";

        protected override bool IsDouble => true;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => true;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Target Temperature",
           ObjectReferenceTypeFilter = "System.Double, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        /// <summary>
        /// Range 10 to 38 with step 0.1, kept as doubles; a stored 8.5 is read as 10. The range is
        /// set after base.OnCreate.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            MinValue = 10;
            MaxValue = 38;
            StepValue = 0.1;
        }
    }
}
