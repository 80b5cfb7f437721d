/*
 * Binds a Boolean source to a read-only, notifying bool characteristic with type code 24.
 * BoolReference provides the value. This class sets only its format, type code and flags, and it
 * defines no bounds because range support is off.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class ObstructionDetected : BoolReference
    {
        #region Constructor(s)

        public ObstructionDetected()
        {
        }

        /// <summary>
        /// Hands serialized state to the base. There are no fields here.
        /// </summary>
        public ObstructionDetected(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "bool";
        public override string Type => "24";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        /// <summary>
        /// Range flags are all false. A boolean value has no minimum, maximum or step.
        /// </summary>
        protected override bool SupportsMinValue => false;
        protected override bool SupportsMaxValue => false;
        protected override bool SupportsStepValue => false;

        /// <summary>
        /// The filter accepts only Boolean sources.
        /// </summary>
        [SettingInfo(DisplayName = "Obstruction Detected", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib;")]
        public override BOSCommon.References.ValueReference ValueReference { get; set; }

        #endregion
    }
}
