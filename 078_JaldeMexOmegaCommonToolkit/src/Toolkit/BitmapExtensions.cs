/*
 * Turns a GDI+ bitmap (as resource files give them) or an encoded picture into a WPF image.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace JaldeMex.Omega.Common.Toolkit
{
    public static class BitmapExtensions
    {
        /// <summary>
        /// A frozen copy of the bitmap, encoded as PNG so transparency is kept; null for null.
        /// </summary>
        public static BitmapImage ToBitmapImage(this Bitmap bitmap)
        {
            if (bitmap == null) return null;
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray().ToBitmapImage();
            }
        }

        /// <summary>
        /// A frozen WPF image decoded from an encoded picture (PNG, JPEG ...); null for no or empty data.
        /// </summary>
        public static BitmapImage ToBitmapImage(this byte[] data)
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
    }
}
