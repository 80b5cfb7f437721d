/*
 * Configures a readable, writable and notifying integer reference that reports format "uint8" and
 * type code "B6". At creation it is bounded to 0 through 1 in steps of 1.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class SwingMode : IntReference
    {
        public SwingMode() : base()
        {
        }

        public SwingMode(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "uint8";

        public override string Type => "B6";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => true;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The filter string lists only System.Int32 for the bound source.
        /// </summary>
        [SettingInfo(DisplayName = "Swing Mode",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // The limits follow base setup so they are not replaced. Minimum 0, maximum 1 and step
            // 1 allow exactly the two values 0 and 1.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
            StepValue = 1;
        }
    }
}
