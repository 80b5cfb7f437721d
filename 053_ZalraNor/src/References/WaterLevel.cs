/*
 * Read-only reference published with format "float" and type "B5" but handled as an integer,
 * because IsDouble is false. Writes return at once, and values are converted with Convert.ToInt32.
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
    public class WaterLevel : IntReference
    {
        public WaterLevel() { }
        public WaterLevel(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string Format => "float";
        public override string Type => "B5";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Water Level",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        /// <summary>
        /// Range 0 to 100 with step 1, set after base.OnCreate; limits go out as truncated ints on
        /// the integer path.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            MinValue = 0;
            MaxValue = 100;
            StepValue = 1;
        }
    }
}
