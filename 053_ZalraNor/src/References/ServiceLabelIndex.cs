/*
 * Configures a read-only integer reference that reports format "uint8" and type code "CB", with
 * both writes and notifications off. Creation sets a lower bound and a step but no upper bound.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class ServiceLabelIndex : IntReference
    {
        public ServiceLabelIndex() : base()
        {
        }

        public ServiceLabelIndex(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "CB";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => false;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => false;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The filter string names only System.Int32 for the bound value.
        /// </summary>
        [SettingInfo(DisplayName = "Service Label Index",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Max support is off, so only the minimum and step are assigned after base setup.
            // Allowed values therefore run 1, 2, 3 and upward, and 0 is below the range.
            base.OnCreate();
            MinValue = 1;
            StepValue = 1;
        }
    }
}
