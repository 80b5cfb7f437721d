/*
 * Configures a read-only integer reference that reports format "uint8" and type code "C0", with
 * notifications off. At creation its value is limited to 0 or 1.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class SlatType : IntReference
    {
        public SlatType() : base()
        {
        }

        public SlatType(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "C0";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => false;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The filter string lists only System.Int32 for the bound source.
        /// </summary>
        [SettingInfo(DisplayName = "Slat Type",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // The base class initialises first, then the limits are applied. Minimum 0, maximum 1
            // and step 1 leave exactly two valid values.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
            StepValue = 1;
        }
    }
}
