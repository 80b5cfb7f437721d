/*
 * The time zones the controller's date/time API accepts (the controller's API client is not part
 * of the code base): named by their offset from UTC.
 */
namespace JaldeMex.Omega.NSwagg
{
    public enum DeviceDateTimeTimezone
    {
        UTC,
        UTC_minus_12, UTC_minus_11, UTC_minus_10, UTC_minus_9, UTC_minus_8, UTC_minus_7, UTC_minus_6,
        UTC_minus_5, UTC_minus_4, UTC_minus_3, UTC_minus_2, UTC_minus_1,
        UTC_plus_1, UTC_plus_2, UTC_plus_3, UTC_plus_4, UTC_plus_5, UTC_plus_6, UTC_plus_7,
        UTC_plus_8, UTC_plus_9, UTC_plus_10, UTC_plus_11, UTC_plus_12, UTC_plus_13, UTC_plus_14,
    }
}
