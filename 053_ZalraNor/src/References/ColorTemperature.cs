/*
 * Describes a readable, writable and notifying HomeKit characteristic with format uint32, bound to
 * an Int32 value and limited to 50 through 400 in steps of 1.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;
using System;
using System.Runtime.Serialization;


namespace ZalraNor.References
{
    [Serializable]
    public class ColorTemperature : IntReference
    {
        #region Constructors

        public ColorTemperature()
        {
        }

        public ColorTemperature(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Public overrides

        public override string Format => "uint32";
        public override string Type => "CE";
        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        /// <summary>
        /// True, so this class declares write support. Brightness is the other writable reference
        /// in this group.
        /// </summary>
        public override bool SupportsWrite => true;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Color Temperature", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        /// <summary>
        /// This is the only reference here whose minimum is not 0. A range of 50 to 400 in steps of
        /// 1 allows 351 values.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            MinValue = 50;
            MaxValue = 400;
            StepValue = 1;
        }

        #endregion
    }
}
