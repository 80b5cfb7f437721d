/*
 * Binds a Boolean source to a read-only, notifying bool characteristic with type code 26.
 * BoolReference handles the value. This class only declares the format, type code and flags, and
 * range support is off.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References
{
    [Serializable]
    public class OutletInUse : BoolReference
    {
        #region Constructor(s)

        public OutletInUse()
        {
        }

        /// <summary>
        /// Deserialization constructor. All state is restored by the base.
        /// </summary>
        public OutletInUse(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        #endregion

        #region Variable(s)

        #endregion

        #region Propert(y/ies)

        public override string Format => "bool";
        public override string Type => "26";

        protected override bool IsDouble => false;
        protected override bool SupportsRead => true;
        /// <summary>
        /// Read-only. Writes are reported as unsupported to outside callers.
        /// </summary>
        public override bool SupportsWrite => false;
        protected override bool SupportsNotify => true;
        protected override bool SupportsMinValue => false;
        protected override bool SupportsMaxValue => false;
        protected override bool SupportsStepValue => false;

        /// <summary>
        /// Only Boolean sources are accepted for the bound reference.
        /// </summary>
        [SettingInfo(DisplayName = "Outlet In Use", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib;")]
        public override BOSCommon.References.ValueReference ValueReference { get; set; }

        #endregion

        #region Method(s)

        #endregion
    }
}
