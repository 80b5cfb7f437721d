/*
 * Draws one glyph of the symbol font (for example a ConfigGatewayGlyphs character) as an icon.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JaldeMex.Omega.Common.Controls.ModernUI
{
    public class FontIcon : TextBlock
    {
        public static readonly DependencyProperty GlyphProperty = DependencyProperty.Register(
            nameof(Glyph), typeof(string), typeof(FontIcon), new PropertyMetadata(null, (d, e) => ((FontIcon)d).Text = (string)e.NewValue));

        public FontIcon()
        {
            FontFamily = new FontFamily("Segoe MDL2 Assets");
        }

        public string Glyph
        {
            get => (string)GetValue(GlyphProperty);
            set => SetValue(GlyphProperty, value);
        }
    }
}
