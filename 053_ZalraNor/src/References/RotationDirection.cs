/*
 * Configures a readable, writable and notifying integer reference that reports format "int" and
 * type code "28". Its limits are set at creation.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class RotationDirection : IntReference
    {
        public RotationDirection() : base()
        {
        }

        public RotationDirection(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "int";

        public override string Type => "28";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => true;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The attribute gives the binding its display name and a filter string that names only
        /// System.Int32. The property itself only stores the reference.
        /// </summary>
        [SettingInfo(DisplayName = "Rotation Direction",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Called before the limits, so the 0, 1 and 1 assigned next are the values that
            // remain. Together they allow exactly two values, 0 and 1.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 1;
            StepValue = 1;
        }
    }
}
