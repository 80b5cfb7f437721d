/*
 * Configures a readable, writable and notifying reference that reports format "float" and type
 * code "2F" while deriving from IntReference. Its bounds are assigned during creation.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class Saturation : IntReference
    {
        public Saturation() : base()
        {
        }

        public Saturation(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "float";

        public override string Type => "2F";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => true;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The filter string lists only System.Int32 for the bound value source.
        /// </summary>
        [SettingInfo(DisplayName = "Saturation",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // The limits come after base setup so they are not replaced. A range of 0 to 100 in
            // steps of 1 gives 101 possible values, for example 0, 50 and 100.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 100;
            StepValue = 1;
        }
    }
}
