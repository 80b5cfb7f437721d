/*
 * Maps a bound value onto a read-only, notifying uint8 characteristic with type code 70 and a
 * range of 0 to 1. Unlike most integer references here, the settings filter accepts both Int32 and
 * Boolean sources. The base IntReference carries the value, and this class only sets format, flags
 * and bounds.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class LeakDetected : IntReference
    {
        #region Constructor(s)

        public LeakDetected()
        {
        }

        /// <summary>
        /// Deserialization path. It defers entirely to the base, since nothing extra is stored
        /// here.
        /// </summary>
        public LeakDetected(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "uint8";
        public override string Type => "70";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        /// <summary>
        /// Both Int32 and Boolean appear in the filter, so either kind of source can be selected.
        /// The 0 to 1 range set in OnCreate covers both.
        /// </summary>
        [SettingInfo(DisplayName = "Leak Detected",
         Description = "Can select boolean or integer.",
         ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Boolean, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)

        /// <summary>
        /// Runs the base creation first, then sets 0, 1 and 1 as minimum, maximum and step. This
        /// gives the values 0 and 1.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            MinValue = 0d;
            MaxValue = 1d;
            StepValue = 1d;
        }

        #endregion
    }
}
