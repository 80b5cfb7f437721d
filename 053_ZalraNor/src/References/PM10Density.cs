/*
 * Binds an Int32 source to a read-only, notifying characteristic with type code C7 and declared
 * format float. IntReference holds the value. This subclass sets a range of 0 to 1000 once the
 * base has created the object, and it defines no step.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class PM10Density : IntReference
    {
        #region Constructor(s)

        public PM10Density()
        {
        }

        /// <summary>
        /// Restores from serialized data through the base only.
        /// </summary>
        public PM10Density(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        /// <summary>
        /// The format is float, although values come from an Int32 source through IntReference.
        /// </summary>
        public override string Format => "float";
        public override string Type => "C7";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => false;

        [SettingInfo(DisplayName = "PM10 Density", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)
        
        /// <summary>
        /// The base creation runs first, then the range 0 to 1000. Step is left unset because
        /// SupportsStepValue is false.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            MinValue = 0;
            MaxValue = 1000;
        }
        
        #endregion
    }
}
