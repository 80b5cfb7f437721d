using System.Runtime.Serialization;
using BOSCommon.Helpers;
using BOSCommon.Object.Attributes;
using ObdaLio.Common.Common;
using ObdaLio.Common.Constants;
using ObdaLio.Common.Enums;
using ObdaLio.Common.Properties;
using ObdaLio.Helpers;

namespace ObdaLio.Common.Interfaces
{
    /// <summary>
    /// Arms and disarms a security panel and reports its arm state (ARMED_AWAY, ARMED_STAY, ARMED_NIGHT, DISARMED)
    /// and one alarm (ALARM while the alarm reference is true, else OK). Alexa, arm *device* in away mode.
    /// </summary>
    [Serializable]
    public class AlexaSecurityPanelController : AlexaCapabilityInterface
    {
        private const string Disarmed = "DISARMED";

        public AlexaSecurityPanelController() : base()
        {
            ArmStateReference = new AlexaStringProperty();
            AlarmReference = new AlexaBooleanProperty();
        }

        public AlexaSecurityPanelController(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string InterfaceName => "Alexa.SecurityPanelController";

        [SettingInfo(DisplayName = "Arm State Reference", Description = "Arm state of the panel: ARMED_AWAY, ARMED_STAY, ARMED_NIGHT or DISARMED.", ObjectReferenceTypeFilter = "System.String, System.Private.CoreLib")]
        public AlexaStringProperty ArmStateReference { get; set; }

        [SettingInfo(DisplayName = "Alarm Type")]
        public AlexaAlarmType AlarmType { get; set; }

        [SettingInfo(DisplayName = "Alarm Reference", Description = "True while the alarm is raised.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public AlexaBooleanProperty AlarmReference { get; set; }

        protected override void OnStart()
        {
            base.OnStart();
            ArmStateReference.PropertyChanged += Reference_PropertyChanged;
            AlarmReference.PropertyChanged += Reference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            ArmStateReference.PropertyChanged -= Reference_PropertyChanged;
            AlarmReference.PropertyChanged -= Reference_PropertyChanged;
        }

        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            var capability = new AlexaCapability(InterfaceName) { Properties = { ProactivelyReported = ProactivelyReported, Retrievable = true } };
            capability.Properties.Supported.AddRange(GetProperties().Select(property => new AlexaSupportedProperty { Name = property.Name }));
            return capability;
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if (!IsSet())
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");

            AlexaResponse response;
            switch (directive.Header.Name)
            {
                case AlexaSecurityPanelConstants.Arm when !string.IsNullOrEmpty(directive.Payload.ArmState) && directive.Payload.ArmState != Disarmed:
                    ArmStateReference.SetReferenceValue(directive.Payload.ArmState);
                    response = AlexaResponseHelper.CreateAlexaResponse(directive, AlexaSecurityPanelConstants.Arm + ".Response", InterfaceName);
                    break;
                case AlexaSecurityPanelConstants.Disarm:
                    ArmStateReference.SetReferenceValue(Disarmed);
                    response = AlexaResponseHelper.CreateAlexaResponse(directive);
                    break;
                default:
                    return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }
            response.Context.Properties = GetProperties();
            return response;
        }

        public override List<AlexaProperty> GetProperties()
        {
            var properties = new List<AlexaProperty> { ArmStateReference.GetProperty(InterfaceName, AlexaSecurityPanelConstants.ArmState) };
            if (!AlarmReference.Empty)
            {
                var alarm = (bool)AlarmReference.GetValue() ? AlexaSecurityPanelConstants.Alarm : "OK";
                properties.Add(GetProperty(EnumHelper.GetEnumDescription(AlarmType), new AlexaValue { Value = alarm }));
            }
            return properties;
        }

        protected override bool IsSet() => !ArmStateReference.Empty;

        private void Reference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            foreach (var property in GetProperties())
                Endpoint.OnValueChanged(property, this);
        }
    }
}
