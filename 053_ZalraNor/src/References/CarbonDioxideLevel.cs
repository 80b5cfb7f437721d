/*
 * Describes a read-only, notifying HomeKit characteristic with format float, bound to an Int32
 * value and bounded to 0 through 100000 with no step value.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;
using System;
using System.Runtime.Serialization;


namespace ZalraNor.References
{
    [Serializable]
    public class CarbonDioxideLevel : IntReference
    {
        #region Constructors

        public CarbonDioxideLevel()
        {
        }

        public CarbonDioxideLevel(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Public overrides

        public override string Format => "float";
        public override string Type => "93";
        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        /// <summary>
        /// No step is supported, so OnCreate sets only MinValue and MaxValue, and StepValue is left
        /// untouched here.
        /// </summary>
        protected override bool SupportsStepValue => false;

        [SettingInfo(DisplayName = "Carbon Dioxide Level", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        /// <summary>
        /// The maximum of 100000 is far above the 255 limit of the uint8 siblings. The format
        /// declared above is float.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            MinValue = 0;
            MaxValue = 100000;
        }

        #endregion
    }
}
