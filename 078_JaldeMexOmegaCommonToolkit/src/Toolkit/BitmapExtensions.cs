/*
 * Turns a GDI+ bitmap (as resource files give them) into a WPF image.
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
                stream.Position = 0;
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
