/*
 * Kind of item: group, ordinary DALI device or emergency device.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum ItemType
    {
        Group,

        DaliDevice,

        EmergencyDevice
    }
}
