/*
 * Has no zero member, so a default value matches no alarm.
 */
namespace Extension.NGFC.Model
{
    public enum SafetyAlarmType
    {
        Alarm1 = 1,
        Alarm2 = 2,
        Alarm3 = 3,
        Alarm4 = 4,
        Alarm5 = 5,
        Alarm6 = 6,
        Alarm7 = 7,
        Alarm8 = 8
    }
}
