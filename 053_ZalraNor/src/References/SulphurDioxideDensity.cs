/*
 * Configures a read-only, notifying reference that reports format "float" and type code "C5" while
 * deriving from IntReference. At creation it gets a minimum and maximum but no step.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class SulphurDioxideDensity : IntReference
    {
        public SulphurDioxideDensity() : base()
        {
        }

        public SulphurDioxideDensity(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "float";

        public override string Type => "C5";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        /// <summary>
        /// Step support is off, so OnCreate assigns only the bounds and never sets StepValue.
        /// </summary>
        protected override bool SupportsStepValue => false;

        [SettingInfo(DisplayName = "Sulphur Dioxide Density",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Base setup comes first, then the bounds. The range runs from 0 to 1000 with no step
            // applied, so it is set only by its ends.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1000;
        }
    }
}
