/*
 * Maps the Alexa.ChannelController capability onto two optional references: an enum whose entries
 * carry channel names, and an integer channel number. ChangeChannel sets the number when the
 * payload has a numeric string. Failing that, it selects the enum entry whose text matches the
 * call sign. SkipChannels moves the number by a signed count. Each reference reports its own
 * property ("callSign" or "number") to the Endpoint when it changes. The controller counts as
 * configured if either reference is set, so any one path can work alone.
 */
using System;
using System.Collections.Generic;
using ObdaLio.Common.Common;
using BOSCommon.Object.Attributes;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    public class AlexaChannelController : AlexaCapabilityInterface
    {
        /// <summary>
        /// Both property objects start empty, so event wiring in OnStart and the Empty checks never
        /// meet null.
        /// </summary>
        public AlexaChannelController() : base()
        {
            ChannelNamesReference = new Properties.AlexaBOSEnumProperty();
            ChannelNumberReference = new Properties.AlexaIntegerProperty();
        }

        public AlexaChannelController(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override string InterfaceName { get { return "Alexa.ChannelController"; } }

        [SettingInfo(DisplayName = "Channel Names Enum", Description = "Channel names.", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public Properties.AlexaBOSEnumProperty ChannelNamesReference { get; set; }

        [SettingInfo(DisplayName = "Channel Number Reference", Description = "Channel number.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public Properties.AlexaIntegerProperty ChannelNumberReference { get; set; }

        /// <summary>
        /// Subscribes one handler per reference; OnStop removes the same two, so the calls must
        /// stay paired.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            ChannelNamesReference.PropertyChanged += PropertyChanged_ChannelName;
            ChannelNumberReference.PropertyChanged += PropertyChanged_ChannelNumber;
        }

        protected override void OnStop()
        {
            base.OnStop();
            ChannelNamesReference.PropertyChanged -= PropertyChanged_ChannelName;
            ChannelNumberReference.PropertyChanged -= PropertyChanged_ChannelNumber;
        }

        /// <summary>
        /// Returns null when neither reference is configured; otherwise it advertises a retrievable
        /// "channel" property.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName)
            {
                Properties =
                {
                    Supported = { new() { Name = "channel" } },
                    ProactivelyReported = ProactivelyReported,
                    Retrievable = true
                },
            };
        }

        /// <summary>
        /// Passes the IsSet check when at least one reference is set, so either branch below may
        /// run against an empty reference.
        /// </summary>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if (!IsSet())
                return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");

            switch (directive.Header.Name)
            {
                // A numeric Number wins over CallSign. For example, Number "7" sets channel 7. If
                // Number is empty or not an integer such as "7a", the call sign is tried instead.
                // A payload with no Channel leaves both references unchanged.
                case "ChangeChannel":
                    if (directive.Payload.Channel != null)
                    {
                        if (!string.IsNullOrEmpty(directive.Payload.Channel.Number) && int.TryParse(directive.Payload.Channel.Number, out var channelNumber))
                        {
                            ChannelNumberReference.SetValue(channelNumber);
                        }
                        else if (!string.IsNullOrEmpty(directive.Payload.Channel.CallSign))
                        {
                            var enumRef = (BOSCommon.ValueTypes.BOSEnum)ChannelNamesReference.Value;

                            // The call sign is compared to each enum entry's Text, ignoring case.
                            // The first match sets Mode to that entry's Value and stops the loop.
                            // With no match, Mode is left as it was.
                            foreach(var item in enumRef.StatusValues)
                            {
                                if(item.Text.Equals(directive.Payload.Channel.CallSign, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    enumRef.Mode = item.Value;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                // Adds the signed count to the current number and keeps only the lower bound. For
                // example, channel 3 with count -5 gives -2, which becomes 0. Channel 3 with count
                // +200 becomes 203, because there is no upper limit.
                case "SkipChannels":
                    if (directive.Payload.ChannelCount != null)
                    {
                        var delta = directive.Payload.ChannelCount.Value;

                        int channel = (int)ChannelNumberReference.GetValue();
                        channel += delta;
                        if (channel < 0)
                            channel = 0;

                        ChannelNumberReference.SetValue(channel);
                    }
                    break;
                // An unknown directive name falls through to a normal response carrying the
                // unchanged properties instead of an error, unlike the other controllers here.
                default:
                    break;
            }

            var response = Helpers.AlexaResponseHelper.CreateAlexaResponse(directive, "Response", "Alexa");
            response.Context.Properties = GetProperties();
            return response; ;
        }

        /// <summary>
        /// Each property is added only when its reference is configured, so the list holds zero,
        /// one or two entries.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            var properties = new List<AlexaProperty>();

            if (!ChannelNamesReference.Empty)
                properties.Add(ChannelNamesReference.GetProperty(InterfaceName, "callSign"));
                  
            if (!ChannelNumberReference.Empty)
                properties.Add(ChannelNumberReference.GetProperty(InterfaceName, "number"));

            return properties;
        }

        /// <summary>
        /// Each handler reports only the property of the reference that raised the event.
        /// </summary>
        private void PropertyChanged_ChannelName(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(ChannelNamesReference.GetProperty(InterfaceName, "callSign"), this);
        }

        private void PropertyChanged_ChannelNumber(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(ChannelNumberReference.GetProperty(InterfaceName, "number"), this);
        }

        protected override bool IsSet()
        {
            if (ChannelNamesReference.Empty && ChannelNumberReference.Empty)
                return false;
            else
                return true;
        }
    }
}
