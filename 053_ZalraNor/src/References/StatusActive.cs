/*
 * Configures a read-only, notifying reference built on BoolReference that reports format "bool"
 * and type code "75". No minimum, maximum or step applies.
 */
using System;
using ZalraNor.References.Base;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System.Runtime.Serialization;

namespace ZalraNor.References
{
    [Serializable()]
    public class StatusActive : BoolReference
    {
        public StatusActive() : base()
        {
        }

        public StatusActive(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        public override string Format => "bool";

        public override string Type => "75";

        protected override bool IsDouble => false;

        protected override bool SupportsRead => true;

        public override bool SupportsWrite => false;

        protected override bool SupportsNotify => true;

        /// <summary>
        /// All three limit flags are false, and there is no OnCreate override, so no range is ever
        /// assigned.
        /// </summary>
        protected override bool SupportsMinValue => false;

        protected override bool SupportsMaxValue => false;

        protected override bool SupportsStepValue => false;

        /// <summary>
        /// Unlike the integer references, this filter names only System.Boolean.
        /// </summary>
        [SettingInfo(DisplayName = "Status Active",
           ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib;")]
        public override ValueReference ValueReference { get; set; }
    }
}
