using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ObdaLio.Common.Common;
using ObdaLio.Common.Constants;
using ObdaLio.Common.Enums;
using ObdaLio.Common.Properties;
using ObdaLio.Helpers;

namespace ObdaLio.Common.Interfaces
{
    /// <summary>
    /// Volume and mute of a speaker. Alexa, set the volume of *device* to *number*. Alexa, mute *device*.
    /// </summary>
    [Serializable]
    public class AlexaSpeaker : AlexaCapabilityInterface
    {
        public AlexaSpeaker() : base()
        {
            VolumeReference = new AlexaIntegerProperty();
            MuteReference = new AlexaBooleanProperty();
        }

        public AlexaSpeaker(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string InterfaceName => "Alexa.Speaker";

        [SettingInfo(DisplayName = "Volume Reference", Description = "Volume of the speaker, 0 to 100. See Alexa.Speaker for more info.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public AlexaIntegerProperty VolumeReference { get; set; }

        [SettingInfo(DisplayName = "Mute Reference", Description = "Mute state of the speaker. See Alexa.Speaker for more info.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public AlexaBooleanProperty MuteReference { get; set; }

        protected override void OnStart()
        {
            base.OnStart();
            VolumeReference.PropertyChanged += Reference_PropertyChanged;
            MuteReference.PropertyChanged += Reference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            VolumeReference.PropertyChanged -= Reference_PropertyChanged;
            MuteReference.PropertyChanged -= Reference_PropertyChanged;
        }

        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName)
            {
                Properties =
                {
                    Supported = { new AlexaSupportedProperty { Name = AlexaSpeakerConstants.Volume }, new AlexaSupportedProperty { Name = AlexaSpeakerConstants.Muted } },
                    ProactivelyReported = ProactivelyReported,
                    Retrievable = true
                }
            };
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if (!IsSet())
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");

            switch (directive.Header.Name)
            {
                case AlexaSpeakerConstants.SetVolume when directive.Payload.Volume != null:
                    VolumeReference.SetReferenceValue(Math.Max(0, Math.Min(100, directive.Payload.Volume.Value)));
                    break;
                case AlexaSpeakerConstants.AdjustVolume when directive.Payload.Volume != null:
                    var volume = Convert.ToInt32(VolumeReference.Value) + directive.Payload.Volume.Value;
                    VolumeReference.SetReferenceValue(Math.Max(0, Math.Min(100, volume)));
                    break;
                case AlexaSpeakerConstants.SetMute when directive.Payload.Mute != null:
                    MuteReference.SetReferenceValue(directive.Payload.Mute.Value);
                    break;
                default:
                    return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }

            var response = AlexaResponseHelper.CreateAlexaResponse(directive);
            response.Context.Properties = GetProperties();
            return response;
        }

        public override List<AlexaProperty> GetProperties() => new List<AlexaProperty>
        {
            VolumeReference.GetProperty(InterfaceName, AlexaSpeakerConstants.Volume),
            MuteReference.GetProperty(InterfaceName, AlexaSpeakerConstants.Muted)
        };

        protected override bool IsSet() => !VolumeReference.Empty && !MuteReference.Empty;

        private void Reference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            foreach (var property in GetProperties())
                Endpoint.OnValueChanged(property, this);
        }
    }
}
