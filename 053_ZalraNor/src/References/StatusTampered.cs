/*
 * Configures a read-only, notifying integer reference that reports format "uint8" and type code
 * "7A". At creation its value is limited to 0 through 1 in whole steps.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class StatusTampered : IntReference
    {
        public StatusTampered() : base()
        {
        }

        public StatusTampered(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "7A";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The attribute gives the display name and a filter string naming only System.Int32.
        /// </summary>
        [SettingInfo(DisplayName = "Status Tampered",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // The base class initialises before the limits are set. With minimum 0, maximum 1 and
            // step 1, the only values are 0 and 1.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
            StepValue = 1;
        }
    }
}
