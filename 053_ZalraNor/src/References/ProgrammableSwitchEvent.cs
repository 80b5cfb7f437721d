/*
 * Binds an Int32 source to a read-only, notifying uint8 characteristic with type code 73 and a
 * range of 0 to 2. IntReference handles setting the value. This class overrides GetValue to always
 * return the text "null", so reads never return the bound number itself.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class ProgrammableSwitchEvent : IntReference
    {
        #region Constructor(s)

        public ProgrammableSwitchEvent()
        {
        }

        /// <summary>
        /// Deserialization constructor. All stored state is handled by the base.
        /// </summary>
        public ProgrammableSwitchEvent(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "uint8";
        public override string Type => "73";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => true;
        protected override bool SupportsMaxValue => true;
        protected override bool SupportsStepValue => true;

        [SettingInfo(DisplayName = "Programmable Switch Event", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)

        /// <summary>
        /// Sets the bounds after base setup. 0 to 2 with step 1 gives the values 0, 1 and 2.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            MinValue = 0d;
            MaxValue = 2d;
            StepValue = 1d;
        }

        /// <summary>
        /// Returns the four-character string "null", not a null reference, whatever value the bound
        /// source holds. Any caller that formats the result sees that text.
        /// </summary>
        public override object GetValue()
        {
            return "null";
        }

        #endregion
    }
}
