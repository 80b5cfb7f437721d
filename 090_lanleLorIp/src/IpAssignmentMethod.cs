/*
 * Codes for how the device's IP was assigned; Unknwon is 0, so it is the default value.
 */
namespace lanleLor.Ip
{
    public enum IpAssignmentMethod
    {
        Fixed = 1,
        AutoIpOrDHCPOption1 = 4,
        AutoIpOrDHCPOption2 = 12,
        Unknwon = 0
    }
}
