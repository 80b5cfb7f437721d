/*
 * Turns a DeviceType into display text for the current branding. Melmenex, Zalriza and Quasario read the
 * Name of that branding's attribute on the enum value; any other mode uses the value's
 * Description.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils;

namespace lanleLor.Ip.Branding
{
    public class DeviceTypeRenderer : IDeviceTypeRenderer
    {
        private readonly IBranding _branding;

        public DeviceTypeRenderer(IBranding branding)
        {
            _branding = branding;
        }

        public string RenderDeviceType(DeviceType deviceType)
        {
            try
            {
                if (_branding.CurrentBranding == BrandingMode.Melmenex)
                {
                    return ExtractName<MelmenexDeviceTypeNameAttribute>(deviceType);
                }
                if (_branding.CurrentBranding == BrandingMode.Zalriza)
                {
                    return ExtractName<ZalrizaDeviceTypeNameAttribute>(deviceType);
                }
                if (_branding.CurrentBranding == BrandingMode.Quasario)
                {
                    return ExtractName<QuasarioDeviceTypeNameAttribute>(deviceType);
                }
                return ReflectionUtils.ExtractAttributeFromEnumValue<System.ComponentModel.DescriptionAttribute>(deviceType).Description;
            }
            catch
            {
                // Any exception from the branded lookup falls back to the Description, which every
                // DeviceType value carries; values such as Ipss21 carry no Zalriza or Quasario name
                // attribute.
                return ReflectionUtils.ExtractAttributeFromEnumValue<System.ComponentModel.DescriptionAttribute>(deviceType).Description;
            }
        }

        /// <summary>
        /// T picks which branding attribute is read; the constraint guarantees it has Name.
        /// </summary>
        private string ExtractName<T>(DeviceType deviceType) where T : DeviceTypeNameAttribueBase
        {
            return ReflectionUtils.ExtractAttributeFromEnumValue<T>(deviceType).Name;
        }
    }
}
