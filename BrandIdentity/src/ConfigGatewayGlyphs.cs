/*
 * Glyphs of the gateway configuration screens (characters of the symbol font the FontIcon control
 * draws with), reachable from XAML under the gateway configuration schema.
 */
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.JaldeMex.com/gatewayconfiguration/2019/Generic", "JaldeMex.BrandIdentity.Glyphs")]

namespace JaldeMex.BrandIdentity.Glyphs
{
    public static class ConfigGatewayGlyphs
    {
        /// <summary>Wired bus (a network of linked nodes).</summary>
        public const string Cyteza2 = "\uE968";

        /// <summary>Wireless network.</summary>
        public const string Zigbee = "\uE701";
    }
}
