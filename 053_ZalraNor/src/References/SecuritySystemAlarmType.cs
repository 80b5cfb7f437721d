/*
 * Configures a read-only integer reference that reports format "uint8" and type code "8E". Reads
 * and notifications are on and writes are off. At creation the value is bounded to 0 through 1 in
 * steps of 1.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class SecuritySystemAlarmType : IntReference
    {
        public SecuritySystemAlarmType() : base()
        {
        }

        public SecuritySystemAlarmType(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "8E";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The display name and a filter that names only System.Int32 are attached to the value
        /// binding here.
        /// </summary>
        [SettingInfo(DisplayName = "Security System Alarm Type",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Base setup precedes the limits so these assignments are final. A range of 0 to 1
            // with step 1 leaves exactly two legal values.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
            StepValue = 1;
        }
    }
}
