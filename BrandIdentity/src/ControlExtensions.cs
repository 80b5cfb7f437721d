/*
 * Attached properties that give any control (menu items, buttons) a named font icon and its size;
 * the brand styles (Themes/Resources.xaml) show the icon beside the control's content.
 */
using System.Windows;

namespace JaldeMex.BrandIdentity.Controls.Extensions
{
    public static class ControlExtensions
    {
        public static readonly DependencyProperty FontIconProperty = DependencyProperty.RegisterAttached(
            "FontIcon", typeof(string), typeof(ControlExtensions), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty FontIconSizeProperty = DependencyProperty.RegisterAttached(
            "FontIconSize", typeof(double), typeof(ControlExtensions), new FrameworkPropertyMetadata(16d, FrameworkPropertyMetadataOptions.Inherits));

        public static string GetFontIcon(DependencyObject element) => (string)element.GetValue(FontIconProperty);

        public static void SetFontIcon(DependencyObject element, string value) => element.SetValue(FontIconProperty, value);

        public static double GetFontIconSize(DependencyObject element) => (double)element.GetValue(FontIconSizeProperty);

        public static void SetFontIconSize(DependencyObject element, double value) => element.SetValue(FontIconSizeProperty, value);
    }
}
