/*
 * Lists the device categories an endpoint can be given. The StringEnumConverter attribute makes
 * Json.NET write and read each member by its name, such as "SMARTLOCK".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ObdaLio.Common
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AlexaDisplayCategory
    {
        /// <summary>
        /// Numeric values follow declaration order from 0, so ACTIVITY_TRIGGER is 0 and DOOR is 1.
        /// Inserting a member shifts every later number, but JSON text uses names and does not
        /// change.
        /// </summary>
        ACTIVITY_TRIGGER,
        DOOR,
        LIGHT,
        OTHER,
        SCENE_TRIGGER,
        SMARTLOCK,
        SMARTPLUG,
        SPEAKER,
        SWITCH,
        TEMPERATURE_SENSOR,
        THERMOSTAT,
        TV,
        CAMERA,
        COMPUTER,
        CONTACT_SENSOR,
        DOORBELL,
        EXTERIOR_BLIND,
        FAN,
        GAME_CONSOLE,
        GARAGE_DOOR,
        INTERIOR_BLIND,
        LAPTOP,
        MICROWAVE,
        MOBILE_PHONE,
        MOTION_SENSOR,
        MUSIC_SYSTEM,
        NETWORK_HARDWARE,
        OVEN,
        PHONE,
        SCREEN,
        SECURITY_PANEL,
        STREAMING_DEVICE,
        TABLET,
        WEARABLE
    }
}
