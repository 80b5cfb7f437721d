/*
 * Configures a readable, writable and notifying reference that derives from IntReference but
 * reports format "float" and type code "29". Its range is fixed when the object is created.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class RotationSpeed : IntReference
    {
        public RotationSpeed() : base()
        {
        }

        public RotationSpeed(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "float";

        public override string Type => "29";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => true;

        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;

        protected override bool SupportsMaxValue => true;

        protected override bool SupportsStepValue => true;

        /// <summary>
        /// The filter string names only System.Int32, so the bound source is chosen as an integer
        /// even though Format reads "float".
        /// </summary>
        [SettingInfo(DisplayName = "Rotation Speed",
           ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        protected override void OnCreate()
        {
            // Base setup first, then the limits. With minimum 0, maximum 100 and step 1, the
            // allowed values are 0, 1, …, 100, which is 101 settings.
            base.OnCreate();
            MinValue = 0;
            MaxValue = 100;
            StepValue = 1;
        }
    }
}
