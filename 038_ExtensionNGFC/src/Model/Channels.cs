/*
 * Maps each channel kind to a fixed code; Deactivated is zero.
 */
namespace Extension.NGFC.Model
{
    public enum Channels
    {
        Switch = 0xE03E,
        Blind = 0xE005,
        Shutter = 0xE007,
        Deactivated = 0
    }
}
