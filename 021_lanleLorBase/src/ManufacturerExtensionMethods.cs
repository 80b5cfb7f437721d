/*
 * Extension methods on Manufacturer: a byte encoding of its numeric value, and a filter that
 * decides which manufacturers to show under the current branding.
 */
using System;
using System.Linq;
using lanleLor.Base.Interfaces;

namespace lanleLor.Base
{
    public static class ManufacturerExtensionMethods
    {
        /// <summary>
        /// The value is cast to ushort and its two bytes are reversed; on a little-endian machine
        /// 0x0102 becomes {0x01, 0x02}, most significant byte first.
        /// </summary>
        public static byte[] ConvertToBytes(this Manufacturer manufacturer) =>
            Enumerable.Reverse(BitConverter.GetBytes((ushort)manufacturer)).ToArray();

        public static bool CheckIfToBeDisplayed(this Manufacturer manufacturer, IBranding currentBranding)
        {
            // Any branding mode not checked below shows every manufacturer.
            if (currentBranding.CurrentBranding == BrandingMode.DRAVEVIO || currentBranding.CurrentBranding == BrandingMode.MELMENEX)
                return manufacturer == Manufacturer.DRAVEVIO || manufacturer == Manufacturer.MELMENEX;
            if (currentBranding.CurrentBranding == BrandingMode.Zalriza)
                return manufacturer == Manufacturer.Zalriza;
            if (currentBranding.CurrentBranding == BrandingMode.Quasario)
                return manufacturer == Manufacturer.Quasario;

            return true;
        }
    }
}
