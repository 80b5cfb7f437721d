/*
 * Namespace strings for the Alexa interfaces. Each value is "Alexa." followed by the interface
 * name, except the bare "Alexa" entry. A subclass whose InterfaceName returns one of these gets it
 * as the Namespace of every property it builds through GetProperty. Matching is by exact text.
 */
namespace ObdaLio.Common.Constants
{
    public static class AlexaNamespaceConstants
    {
        /// <summary>
        /// The bare namespace, with no interface suffix, unlike every other entry here.
        /// </summary>
        public const string Alexa = "Alexa";
        public const string AlexaAuthorization = "Alexa.Authorization";
        public const string AlexaDiscovery = "Alexa.Discovery";
        public const string AlexaBrightnessController = "Alexa.BrightnessController";
        public const string AlexaChannelController = "Alexa.ChannelController";
        public const string AlexaColorController = "Alexa.ColorController";
        public const string AlexaLockController = "Alexa.LockController";
        public const string AlexaPercentageController = "Alexa.PercentageController";
        public const string AlexaPlaybackController = "Alexa.PlaybackController";
        public const string AlexaPowerController = "Alexa.PowerController";
        public const string AlexaPowerLevelController = "Alexa.PowerLevelController";
        public const string AlexaSpeaker = "Alexa.Speaker";
        public const string AlexaTemperatureSensor = "Alexa.TemperatureSensor";
        public const string AlexaThermostatController = "Alexa.ThermostatController";
        public const string AlexaEndpointHealth = "Alexa.EndpointHealth";
        public const string AlexaColorTemperatureController = "Alexa.ColorTemperatureController";
        public const string AlexaInputController = "Alexa.InputController";
        public const string AlexaSceneController = "Alexa.SceneController";
        public const string AlexaContactSensor = "Alexa.ContactSensor";
        public const string AlexaDoorbellEventSource = "Alexa.DoorbellEventSource";
        public const string AlexaEqualizerController = "Alexa.EqualizerController";
        public const string AlexaEventDetectionSensor = "Alexa.EventDetectionSensor";
        public const string AlexaModeController = "Alexa.ModeController";
        public const string AlexaMotionSensor = "Alexa.MotionSensor";
        public const string AlexaRangeController = "Alexa.RangeController";
        /// <summary>
        /// These are const fields, so their values are copied into each compiled caller. Changing a
        /// string therefore needs every dependent assembly rebuilt, or callers keep the old text.
        /// </summary>
        public const string AlexaSecurityPanelController = "Alexa.SecurityPanelController";
    }
}
