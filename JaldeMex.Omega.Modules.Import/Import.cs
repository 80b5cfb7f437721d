/*
 * The import helper over the framework: the common open-file dialog for the choice, GDI+ for
 * pictures and WPF's decoder for the images the screens show.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using JaldeMex.Omega.Common.Toolkit;
using Microsoft.Win32;

namespace JaldeMex.Omega.Modules.Import
{
    public class Import : IImport
    {
        private const string ImageFilter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
        private const string FloorPlanFilter = "Floor plans|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.pdf";

        public string SelectImportImage() => SelectFile(ImageFilter);

        public string SelectFloorPlan() => SelectFile(FloorPlanFilter);

        public byte[] ImageToByteArray(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        public Image ByteArrayToImage(byte[] data)
        {
            // GDI+ needs its stream for the image's lifetime: a copy is made so the caller's bytes
            // stay free.
            using (var stream = new MemoryStream(data))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        public BitmapImage ByteArrayToBitmapImage(byte[] data) => data.ToBitmapImage();

        public BitmapImage StringToImage(string base64) =>
            string.IsNullOrEmpty(base64) ? null : ByteArrayToBitmapImage(Convert.FromBase64String(base64));

        public Image ResizeImage(Image image, Size size)
        {
            double scale = Math.Min((double)size.Width / image.Width, (double)size.Height / image.Height);
            int width = Math.Max(1, (int)(image.Width * scale));
            int height = Math.Max(1, (int)(image.Height * scale));
            var resized = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(resized))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }
            return resized;
        }

        public bool IsFileLocked(string path)
        {
            if (!File.Exists(path))
                return false;
            try
            {
                using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        private static string SelectFile(string filter)
        {
            var dialog = new OpenFileDialog { Filter = filter, Multiselect = false };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }
    }
}
