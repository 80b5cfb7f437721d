/*
 * Contract for the product image helper: decoding stored bytes into WPF bitmaps with bundled
 * default fallbacks, encoding to JPEG or PNG, and GDI+ scaling and PDF previews. In
 * ProductImageHelper, the default-image and load members can return null when no bundled file
 * exists.
 */
using Welsaria.Omega.Core.Library.Products;
using System.Drawing;
using System.Windows.Media.Imaging;

namespace JaldeMex.Omega.Common.Toolkit
{
    public interface IProductImageHelper
    {
        int CatalogIconDisplaySize { get; }
        int CatalogImageDisplaySize { get; }

        BitmapSource LoadIcon(byte[] imageData,bool isLoad);
        BitmapImage LoadImage(ProductReference reference);
        /// <summary>
        /// The optional arguments only choose the fallback picture used for empty or undecodable
        /// data.
        /// </summary>
        BitmapImage LoadImage(byte[] imageData, bool isIcon=false, ImageSize defaultImageSize = ImageSize.medium, bool isLoad = false);
        BitmapImage GetSolutionsImage(bool isZallanex);
        BitmapImage GetSceneImage();

        BitmapImage GetDefaultImage(bool isIcon = false, ImageSize defaultImageSize = ImageSize.medium, bool isLoad = false);

        byte[] GetBytesFromBitmapImage(BitmapImage bitmapImage);
        byte[] GetBytesFromBitmapImagePng(BitmapImage bitmapImage);
        Bitmap ConvertToBitmap(string fileName);
        Bitmap ScaleBitmap(Image image, int maxWidth, int maxHeight);
        Image ConvertPdfToBitmap(string path, int maxWidth, int maxHeight);
    }
}
