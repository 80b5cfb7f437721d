/*
 * Binds an Int32 source to a readable, writable and notifying characteristic with type code C9 and
 * declared format float. IntReference holds the value. This class sets a range of 0 to 100 in
 * steps of 1 once the base has created the object.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class RelativeHumidityDehumidifierThreshold : IntReference
    {
        #region Constructor(s)

        public RelativeHumidityDehumidifierThreshold()
        {
        }

        /// <summary>
        /// Deserialization constructor. It relies only on the base.
        /// </summary>
        public RelativeHumidityDehumidifierThreshold(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "float";
        public override string Type => "C9";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        /// <summary>
        /// Writable, unlike the float density references such as PM25Density, which are read-only.
        /// </summary>
        public override bool SupportsWrite => true;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Relative Humidity Dehumidifier Threshold", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)

        /// <summary>
        /// The base creation runs first. Min 0, max 100 and step 1 then give 101 whole values, from
        /// 0 to 100.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            MinValue = 0d;
            MaxValue = 100d;
            StepValue = 1d;
        }

        #endregion
    }
}
