/*
 * Configures a readable, writable and notifying integer reference that reports format "uint32" and
 * type code "D3". After creation it is bounded to 0 through 3600 in steps of 1, the same range
 * RemainingDuration uses.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class SetDuration : IntReference
    {
        public SetDuration() : base()
        {
        }

        public SetDuration(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint32";

        public override string Type => "D3";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => true;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The display name and a filter naming only System.Int32 are attached to the binding.
        /// </summary>
        [SettingInfo(DisplayName = "Set Duration",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Base setup is called before the limits so they override anything it sets. A step of
            // 1 over 0 to 3600 gives 3601 values.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 3600;
            StepValue = 1;
        }
    }
}
