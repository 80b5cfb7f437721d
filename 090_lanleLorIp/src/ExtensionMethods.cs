using System.ComponentModel;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Localization;
using lanleLor.Ip.Branding;
using lanleLor.Utils;

namespace lanleLor.Ip
{
    public static class ExtensionMethods
    {
        /// <summary>The text of the localization key in the presentation language.</summary>
        public static string Localized(this string key)
        {
            return LocalizableStrings.Instance.GetString(key);
        }

        /// <summary>The device type's name in the given branding (its Description when the branding has no own name).</summary>
        public static string GetDesrciption(this DeviceType deviceType, BrandingMode brandingMode)
        {
            DeviceTypeNameAttribueBase brandedName = null;
            if (brandingMode == BrandingMode.MELMENEX)
                brandedName = deviceType.ExtractAttributeFromEnumValue<MelmenexDeviceTypeNameAttribute>();
            else if (brandingMode == BrandingMode.Zalriza)
                brandedName = deviceType.ExtractAttributeFromEnumValue<ZalrizaDeviceTypeNameAttribute>();
            else if (brandingMode == BrandingMode.Quasario)
                brandedName = deviceType.ExtractAttributeFromEnumValue<QuasarioDeviceTypeNameAttribute>();
            return brandedName?.Name ?? deviceType.ExtractAttributeFromEnumValue<DescriptionAttribute>()?.Description ?? deviceType.ToString();
        }

        /// <summary>The device type's name as the device's (OEM) manufacturer sells it.</summary>
        public static string GetRenderedDeviceType(this DeviceType deviceType, Manufacturer manufacturer)
        {
            return deviceType.GetDesrciption(ToBranding(manufacturer));
        }

        /// <summary>
        /// Whether a device of this manufacturer is listed: a branded tool lists its own brand's
        /// devices only, the tool for all brands lists every device.
        /// </summary>
        public static bool CheckIfToBeDisplayed(this Manufacturer manufacturer, IBranding branding)
        {
            switch (branding.CurrentBranding)
            {
                case BrandingMode.DRAVEVIO:
                case BrandingMode.MELMENEX:
                case BrandingMode.Zalriza:
                case BrandingMode.Quasario:
                    return ToBranding(manufacturer) == branding.CurrentBranding;
                default:
                    return true;
            }
        }

        private static BrandingMode ToBranding(Manufacturer manufacturer)
        {
            switch (manufacturer)
            {
                case Manufacturer.MELMENEX: return BrandingMode.MELMENEX;
                case Manufacturer.Zalriza: return BrandingMode.Zalriza;
                case Manufacturer.Quasario: return BrandingMode.Quasario;
                case Manufacturer.DRAVEVIO: return BrandingMode.DRAVEVIO;
                default: return BrandingMode.Default;
            }
        }
    }
}
