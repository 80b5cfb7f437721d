/*
 * Configures a read-only integer reference that reports format "uint32" and type code "D4" and
 * allows reads and notifications but no writes. After base creation it bounds the value to 0
 * through 3600 in steps of 1.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class RemainingDuration : IntReference
    {
        public RemainingDuration() : base()
        {
        }

        public RemainingDuration(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint32";

        public override string Type => "D4";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        /// <summary>
        /// This flag is public while the other capability flags are protected, so code outside the
        /// class hierarchy can see that this value cannot be written.
        /// </summary>
        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Remaining Duration",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Base setup runs first, so the three limits assigned next replace any defaults it
            // leaves behind.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 3600;
            StepValue = 1;
        }
    }
}
