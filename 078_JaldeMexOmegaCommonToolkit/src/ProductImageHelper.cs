/*
 * Decodes stored picture bytes into WPF bitmaps, and falls back to bundled default pictures
 * whenever the bytes are missing or fail to decode. It also encodes bitmaps as JPEG or PNG, scales
 * GDI+ images and renders the first page of a PDF. Every load path falls back through
 * GetDefaultImage, which looks under the application base directory and then beside the executing
 * assembly, and returns null if neither has the file, so callers can receive null. Only the
 * ProductReference overload of LoadImage keeps state: decoded images are cached by reference Id in
 * a dictionary that is never cleared. Decoding and PDF errors are logged and swallowed.
 */
using NLog;
using PdfiumViewer;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;
using Welsaria.Omega.Core.Library.Products;
using System.Collections.Generic;
using System.Windows.Media;
using System.Drawing;
using System.Linq;

namespace JaldeMex.Omega.Common.Toolkit
{
    public class ProductImageHelper : IProductImageHelper
    {
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Cache for LoadImage(ProductReference), keyed by reference Id. It holds only frozen
        /// images decoded from real data, because empty data and decode failures return before Add,
        /// and entries are never removed.
        /// </summary>
        private readonly Dictionary<string, BitmapImage> productBitmapImages = new Dictionary<string, BitmapImage>();

        /// <summary>
        /// Fixed sizes exposed through the interface; nothing in this class reads them.
        /// </summary>
        public int CatalogIconDisplaySize { get; } = 21;
        public int CatalogImageDisplaySize { get; } = 32;

        /// <summary>
        /// Decodes the bytes, then copies them into a new, unfrozen 32-bit BGRA BitmapSource at 96
        /// dpi, so its WPF layout size equals its pixel size whatever dpi the file declared. Null,
        /// empty or undecodable data yields the medium default icon, and isLoad chooses the load or
        /// bus variant.
        /// </summary>
        public BitmapSource LoadIcon(byte[] imageData, bool isLoad)
        {
            if(imageData == null || imageData.Length == 0)
                return GetDefaultImage(true, ImageSize.medium, isLoad);

            try
            {
                using (var stream = new MemoryStream(imageData))
                {
                    var imageSource = new BitmapImage();
                    imageSource.BeginInit();
                    // OnLoad decodes every pixel during EndInit, which is what allows the stream
                    // to be disposed when the using block ends.
                    imageSource.CacheOption = BitmapCacheOption.OnLoad;
                    imageSource.StreamSource = stream;
                    imageSource.EndInit();

                    // Extract pixel data from BitmapImage
                    double dpi = 96;
                    var width = imageSource.PixelWidth;
                    var height = imageSource.PixelHeight;
                    // Four bytes per pixel matches the Bgra32 format passed to
                    // BitmapSource.Create; a 21 by 21 image gives a stride of 84 and a buffer of
                    // 1764 bytes.
                    var stride = width * 4; // byte per pixel
                    var dataBuffer = new byte[stride * height];
                    new FormatConvertedBitmap(imageSource, PixelFormats.Bgra32, null, 0).CopyPixels(dataBuffer, stride, 0);

                    // Create a BitmapSource from the extracted pixel data
                    return BitmapSource.Create(width, height, dpi, dpi, PixelFormats.Bgra32, null, dataBuffer, stride);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error while loading image.\n{0}", ex);
                return GetDefaultImage(true, ImageSize.medium, isLoad);
            }
        }

        /// <summary>
        /// Returns the cached image for reference.Id if there is one; otherwise it decodes
        /// reference.Image, freezes the result and caches it. The empty-data check runs before the
        /// cache lookup, so a reference without data always gets the medium load default. A failed
        /// decode is not cached, so it is retried on every call.
        /// </summary>
        public BitmapImage LoadImage(ProductReference reference)
        {
            var imageData = reference.Image;

            if(imageData == null || imageData.Length == 0)
                return GetDefaultImage(true, ImageSize.medium, true);

            if(productBitmapImages.TryGetValue(reference.Id, out var btImage))
                return btImage;

            try
            {
                btImage = new BitmapImage();
                using (var stream = new MemoryStream(imageData))
                {
                    stream.Position = 0;
                    btImage.BeginInit();
                    btImage.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    btImage.CacheOption = BitmapCacheOption.OnLoad;
                    btImage.UriSource = null;
                    btImage.StreamSource = stream;
                    btImage.EndInit();
                }
                // Freezing makes the shared cached instance immutable and usable from threads
                // other than the one that created it, since every caller receives the same object.
                btImage.Freeze();
                productBitmapImages.Add(reference.Id, btImage);
                return btImage;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error while loading image.\n{0}", ex);
                return GetDefaultImage(true, ImageSize.medium, true);
            }
        }

        /// <summary>
        /// Decodes the same way as the cached overload but does not cache. The optional arguments
        /// only matter on the fallback path, where they go straight to GetDefaultImage; with their
        /// defaults, isIcon is false, so the fallback is the unavailable-picture image.
        /// </summary>
        public BitmapImage LoadImage(byte[] imageData, bool isIcon = false, ImageSize defaultImageSize = ImageSize.medium, bool isLoad = false)
        {
            if(imageData == null || imageData.Length == 0)
                return GetDefaultImage(isIcon, defaultImageSize, isLoad);

            try
            {
                var result = new BitmapImage();
                using (var stream = new MemoryStream(imageData))
                {
                    stream.Position = 0;
                    result.BeginInit();
                    result.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    result.CacheOption = BitmapCacheOption.OnLoad;
                    result.UriSource = null;
                    result.StreamSource = stream;
                    result.EndInit();
                }
                result.Freeze();
                return result;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error while loading image.\n{0}", ex);
                return GetDefaultImage(isIcon, defaultImageSize, isLoad);
            }
        }

        /// <summary>
        /// Looks for SolutionZallanex.png or SolutionCustom.png under the application base
        /// directory, then in the executing assembly's directory, and returns null if neither has
        /// it. Unlike the result of GetDefaultImage, this image is not frozen.
        /// </summary>
        public BitmapImage GetSolutionsImage(bool isZallanex)
        {
            // windows
            var windowOsImage = $"Images\\ProductImage\\Solution{(isZallanex ? "Zallanex" : "Custom")}.png";
            var imagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, windowOsImage);
            if(File.Exists(imagePath) || File.Exists(imagePath))
                return new BitmapImage(new Uri(imagePath, UriKind.Absolute));

            var macOsImage = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), windowOsImage);
            if(File.Exists(macOsImage))
                return new BitmapImage(new Uri(macOsImage, UriKind.Absolute));

            return null;
        }

        /// <summary>
        /// Uses the same two-location lookup as GetSolutionsImage for the fixed Scene.png, and
        /// returns null when the file is in neither place.
        /// </summary>
        public BitmapImage GetSceneImage()
        {
            // windows
            var windowOsImage = "Images\\ProductImage\\Scene.png";
            var imagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, windowOsImage);
            if(File.Exists(imagePath) || File.Exists(imagePath))
                return new BitmapImage(new Uri(imagePath, UriKind.Absolute));

            var macOsImage = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), windowOsImage);
            if(File.Exists(macOsImage))
                return new BitmapImage(new Uri(macOsImage, UriKind.Absolute));

            return null;
        }

        /// <summary>
        /// Icons use a defaultLoad or a defaultBus picture depending on isLoad, and any size other
        /// than small or large maps to Medium. Non-icons always use unavailablepicture.jpg and
        /// ignore the other two arguments. The returned image is frozen.
        /// </summary>
        public BitmapImage GetDefaultImage(bool isIcon, ImageSize defaultImageSize, bool isLoad)
        {
            string defaultImage;

            // For example, (true, ImageSize.large, false) resolves to defaultBusLarge.png, and
            // (false, ImageSize.small, true) resolves to unavailablepicture.jpg.
            if(isIcon)
            {
                if(isLoad)
                {
                    defaultImage = defaultImageSize switch
                    {
                        ImageSize.small => "Images\\ProductImage\\defaultLoadSmall.png",
                        ImageSize.large => "Images\\ProductImage\\defaultLoadLarge.png",
                        _ => "Images\\ProductImage\\defaultLoadMedium.png",
                    };
                }
                else
                {
                    defaultImage = defaultImageSize switch
                    {
                        ImageSize.small => "Images\\ProductImage\\defaultBusSmall.png",
                        ImageSize.large => "Images\\ProductImage\\defaultBusLarge.png",
                        _ => "Images\\ProductImage\\defaultBusMedium.png",
                    };
                }
            }
            else
                defaultImage = "Images\\ProductImage\\unavailablepicture.jpg";


            // windows
            var imagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, defaultImage);

            // mac
            if(File.Exists(imagePath) != true)
                imagePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), defaultImage);

            // By this point the path refers to the assembly directory only if the base-directory
            // file was missing, so a file absent from both places ends in null, and every loader
            // passes that null on.
            if(File.Exists(imagePath))
            {
                var image = new BitmapImage(new Uri(imagePath, UriKind.Absolute));
                image.Freeze();
                return image;
            }

            return null;
        }

        /// <summary>
        /// Encodes the image as a single-frame JPEG. JPEG is lossy and has no alpha channel, so
        /// transparency is lost, unlike in the PNG variant below. Encoder exceptions are not
        /// caught.
        /// </summary>
        public byte[] GetBytesFromBitmapImage(BitmapImage bitmapImage)
        {
            byte[] result;
            var encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
            using (var ms = new MemoryStream())
            {
                encoder.Save(ms);
                result = ms.ToArray();
            }
            return result;
        }

        /// <summary>
        /// PNG counterpart of GetBytesFromBitmapImage: lossless, and it keeps transparency.
        /// </summary>
        public byte[] GetBytesFromBitmapImagePng(BitmapImage bitmapImage)
        {
            byte[] result;
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
            using (var ms = new MemoryStream())
            {
                encoder.Save(ms);
                result = ms.ToArray();
            }
            return result;
        }

        /// <summary>
        /// Copies the decoded image into a new Bitmap before the stream closes, because a GDI+
        /// Image read from a stream needs that stream for its whole lifetime while the copy does
        /// not. FileShare.ReadWrite lets the file open even while another handle holds it for
        /// writing.
        /// </summary>
        public Bitmap ConvertToBitmap(string fileName)
        {
            Bitmap bitmap;
            using (var stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using Image img = Image.FromStream(stream);
                bitmap = new Bitmap(img);
            }
            return bitmap;
        }

        /// <summary>
        /// Scales by the smaller of the two ratios, so the result fits inside maxWidth by maxHeight
        /// and keeps its aspect ratio; images smaller than the box are enlarged. For a 400 by 200
        /// image and a 100 by 100 box, the ratios are 0.25 and 0.5, so the result is 100 by 50. The
        /// int casts truncate fractional sizes.
        /// </summary>
        public Bitmap ScaleBitmap(Image image, int maxWidth, int maxHeight)
        {
            var widthRatio = (double)maxWidth / image.Width;
            var heightRatio = (double)maxHeight / image.Height;
            var ratio = Math.Min(widthRatio, heightRatio);
            var newWidth = (int)(image.Width * ratio);
            var newHeight = (int)(image.Height * ratio);
            var newImage = new Bitmap(newWidth, newHeight);
            using(var g = Graphics.FromImage(newImage))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, newWidth, newHeight);
            }
            return newImage;
        }

        /// <summary>
        /// Renders only the first page, fitted into maxWidth by maxHeight by the same smaller-ratio
        /// rule as ScaleBitmap. A 600 by 800 page in a 300 by 300 box gives ratios of 0.5 and
        /// 0.375, and so a 225 by 300 image. Any failure, including a document with no pages (where
        /// First throws), is logged and returns null.
        /// </summary>
        public Image ConvertPdfToBitmap(string path, int maxWidth, int maxHeight)
        {
            try
            {
                // The using declaration disposes the document at the end of the try block, after
                // Render has produced the returned image.
                using var document = PdfDocument.Load(path);
                var pageSize = document.PageSizes.First();
                var widthRatio = (double)maxWidth / pageSize.Width;
                var heightRatio = (double)maxHeight / pageSize.Height;
                var ratio = Math.Min(widthRatio, heightRatio);
                var newWidth = (int)(pageSize.Width * ratio);
                var newHeight = (int)(pageSize.Height * ratio);
                return document.Render(0, newWidth, newHeight, 300, 300, PdfRenderFlags.ForPrinting);
            }
            catch(Exception ex)
            {
                logger.Error("Error while importing pdf : " + ex.Message);
                return null;
            }
        }
    }
}
