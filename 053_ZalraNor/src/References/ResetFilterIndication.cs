/*
 * Configures a write-only integer reference that reports format "uint8" and type code "AD". Reads
 * and notifications are off and writes are on. After base creation the value is bounded to 0 or 1.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class ResetFilterIndication : IntReference
    {
        public ResetFilterIndication() : base()
        {
        }

        public ResetFilterIndication(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "AD";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => false;

        public override bool SupportsWrite => true;

        protected override bool SupportsNotify => false;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        /// <summary>
        /// Step support is off, so OnCreate below sets only the minimum and maximum and never
        /// assigns StepValue.
        /// </summary>
        protected override bool SupportsStepValue => false;

        /// <summary>
        /// The type filter string names only System.Int32, so the binding is offered as an integer
        /// source.
        /// </summary>
        [SettingInfo(DisplayName = "Reset Filter Indication",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
        }
    }
}
