/*
 * Decodes an encoded picture (PNG, JPEG ...) held in a byte array; null for no or empty data.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.IO;
using System.Windows.Media.Imaging;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class ByteArrayToBitmapImageConverter : IValueConverter
    {
        public static BitmapImage ToImage(byte[] data)
        {
            if (data == null || data.Length == 0)
                return null;
            var image = new BitmapImage();
            using (var stream = new MemoryStream(data))
            {
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ToImage(value as byte[]);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
