/*
 * Secure mode state of a device; Unavailable, value 0, is the default.
 */
namespace lanleLor.Ip
{
    public enum SecureMode
    {
        Unavailable,
        Enabled,
        Disabled
    }
}
