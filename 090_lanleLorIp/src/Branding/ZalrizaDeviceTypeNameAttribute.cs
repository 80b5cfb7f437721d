/*
 * Marks a DeviceType value with its display name under Zalriza branding.
 */
namespace lanleLor.Ip.Branding
{
    public class ZalrizaDeviceTypeNameAttribute : DeviceTypeNameAttribueBase
    {
        public ZalrizaDeviceTypeNameAttribute(string name)
            : base(name)
        {
        }
    }
}
