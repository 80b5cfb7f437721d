/*
 * Marks a DeviceType value with its display name under Melmenex branding.
 */
namespace lanleLor.Ip.Branding
{
    public class MelmenexDeviceTypeNameAttribute : DeviceTypeNameAttribueBase
    {
        public MelmenexDeviceTypeNameAttribute(string name)
            : base(name)
        {
        }
    }
}
