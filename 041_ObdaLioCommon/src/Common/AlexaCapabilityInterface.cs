/*
 * Base for one Alexa capability interface attached to an endpoint. Each subclass names its
 * interface, describes its capability, answers directives, reports its current properties and says
 * whether it has been set. The object lives as a HostObject whose parent is the Endpoint.
 * GetProperty stamps any value with the subclass's InterfaceName as its namespace.
 */
using BOSCommon;
using BOSCommon.Node.Object;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObdaLio.Common.Common
{
    [Serializable]
    public abstract class AlexaCapabilityInterface : HostObject
    {
        public abstract string InterfaceName { get; }

        public abstract AlexaCapability GetCapability();

        public abstract AlexaResponse HandleDirective(AlexaDirective directive);

        public abstract List<AlexaProperty> GetProperties();
        protected abstract bool IsSet();

        protected AlexaCapabilityInterface()
        {
            this.ProactivelyReported = false;
        }
        /// <summary>
        /// Deserialization constructor. Unlike the parameterless constructor, it does not set
        /// ProactivelyReported.
        /// </summary>
        protected AlexaCapabilityInterface(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Proactively Reported", FilterPropertyValue = false, FilterPropertyName = nameof(DisableProactivelyReportedSetting))]
        public bool ProactivelyReported { get; set; }

        [BOSCommon.Object.Attributes.SettingInfo(Hidden = true)]
        public virtual bool DisableProactivelyReportedSetting
        {
            get { return false; }
        }

        public Endpoint Endpoint
        {
            get
            {
                // The explicit cast throws InvalidCastException if the parent is any other object
                // type.
                return (Endpoint)base.Parent;
            }
        }

        public override string ToString()
        {
            // ToString reports only whether the subclass is set, not its values.
            if (this.IsSet() == false)
            {
                return "[Empty]";
            }
            return "[Set]";
        }

        public AlexaProperty GetProperty(string propertyName, object value)
        {
            AlexaProperty returnProp = new AlexaProperty() { Name = propertyName, Namespace = this.InterfaceName};
            returnProp.UpdateValue(value);
            return returnProp;
        }
    }
}
