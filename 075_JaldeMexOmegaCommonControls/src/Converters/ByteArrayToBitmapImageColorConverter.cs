/*
 * Decodes a picture held in a byte array and paints its visible pixels in the colour the
 * parameter names ("#FF009530", "Green"), keeping their transparency; without a parameter the
 * picture keeps its colours.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class ByteArrayToBitmapImageColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var image = (value as byte[]).ToBitmapImage();
            if (image == null || parameter == null)
                return image;
            var color = (Color)ColorConverter.ConvertFromString(parameter.ToString());
            var source = new FormatConvertedBitmap(image, PixelFormats.Bgra32, null, 0);
            int stride = source.PixelWidth * 4;
            var pixels = new byte[stride * source.PixelHeight];
            source.CopyPixels(pixels, stride, 0);
            for (int i = 0; i < pixels.Length; i += 4)
            {
                pixels[i] = color.B;
                pixels[i + 1] = color.G;
                pixels[i + 2] = color.R;
            }
            var tinted = BitmapSource.Create(source.PixelWidth, source.PixelHeight, image.DpiX, image.DpiY, PixelFormats.Bgra32, null, pixels, stride);
            tinted.Freeze();
            return tinted;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
