/*
 * Alarm kinds. Each carries in a Description attribute a camelCase text that differs from its
 * member name only in the first letter.
 */
using System.ComponentModel;

namespace ObdaLio.Common.Enums
{
    public enum AlexaAlarmType
    {
        [Description("burglaryAlarm")]
        BurglaryAlarm,
        [Description("carbonMonoxideAlarm")]
        CarbonMonoxideAlarm,
        [Description("fireAlarm")]
        FireAlarm,
        [Description("waterAlarm")]
        WaterAlarm
    }
}
