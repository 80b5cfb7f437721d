/*
 * Binds a Boolean source to a readable, writable and notifying bool characteristic with type code
 * 25. BoolReference supplies the value handling. This class declares the format and the flags,
 * with no range support.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class On : BoolReference
    {
        #region Constructor(s)

        public On()
        {
        }

        /// <summary>
        /// Restores through the base constructor. Nothing else is stored.
        /// </summary>
        public On(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "bool";
        public override string Type => "25";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        /// <summary>
        /// Writes are supported, so SupportsWrite reports true to outside callers.
        /// </summary>
        public override bool SupportsWrite => true;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => false;
        protected override bool SupportsMaxValue => false;
        protected override bool SupportsStepValue => false;

        /// <summary>
        /// Only Boolean sources are listed in this filter.
        /// </summary>
        [SettingInfo(DisplayName = "On", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public override ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)

        #endregion
    }
}
