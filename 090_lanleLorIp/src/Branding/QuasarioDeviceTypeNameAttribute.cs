/*
 * Marks a DeviceType value with its display name under Quasario branding.
 */
namespace lanleLor.Ip.Branding
{
    public class QuasarioDeviceTypeNameAttribute : DeviceTypeNameAttribueBase
    {
        public QuasarioDeviceTypeNameAttribute(string name)
            : base(name)
        {
        }
    }
}
