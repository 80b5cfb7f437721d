/*
 * Describes a read-only, notifying uint8 HomeKit characteristic with a 0 to 5 range in steps of 1.
 * Unlike its siblings, the setting filter lets it be bound to either an Int32 or a Boolean value.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;
using System;
using System.Runtime.Serialization;


namespace ZalraNor.References
{
    [Serializable]
    public class AirQuality : IntReference
    {
        #region Constructors

        public AirQuality()
        {
        }

        public AirQuality(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Public overrides

        public override string Format => "uint8";
        public override string Type => "95";
        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;

        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        /// <summary>
        /// These two overrides give the base class the integers tied to a bound Boolean source, 5
        /// and 1. Both lie inside the 0..5 range, and the setting description pairs true with poor
        /// and false with excellent.
        /// </summary>
        protected override int BooleanPositiveValueThreshold => 5;
        protected override int BooleanNegativeValue => 1;

        [SettingInfo(DisplayName = "Air Quality", Description = "Can select boolean or integer. True = poor, False = excellent", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Boolean, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        /// <summary>
        /// With 0 to 5 in steps of 1 there are six integer levels, and the two Boolean values above
        /// are two of them.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            MinValue = 0;
            MaxValue = 5;
            StepValue = 1;
        }

        #endregion
    }
}
