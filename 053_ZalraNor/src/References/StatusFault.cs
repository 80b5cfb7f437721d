/*
 * Configures a read-only, notifying integer reference that reports format "uint8" and type code
 * "77". At creation it is bounded to 0 through 1 in steps of 1.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class StatusFault : IntReference
    {
        public StatusFault() : base()
        {
        }

        public StatusFault(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "77";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The display name and a filter string naming only System.Int32 are attached to the
        /// binding.
        /// </summary>
        [SettingInfo(DisplayName = "Status Fault",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Base setup runs first, then the limits. Minimum 0, maximum 1 and step 1 give two
            // legal values, 0 and 1.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
            StepValue = 1;
        }
    }
}
