/*
 * Imports pictures into a project: lets the user choose a picture or a floor plan file, and
 * converts between GDI+ images, encoded bytes, base64 text and WPF images.
 */
using System.Drawing;
using System.Windows.Media.Imaging;

namespace JaldeMex.Omega.Modules.Import
{
    public interface IImport
    {
        /// <summary>
        /// The picture file the user chose, or null when the choice was cancelled.
        /// </summary>
        string SelectImportImage();

        /// <summary>
        /// The floor plan file (a picture or a PDF) the user chose, or null when cancelled.
        /// </summary>
        string SelectFloorPlan();

        /// <summary>
        /// The image encoded as PNG.
        /// </summary>
        byte[] ImageToByteArray(Image image);

        Image ByteArrayToImage(byte[] data);

        /// <summary>
        /// A frozen WPF image decoded from the bytes; null for no bytes.
        /// </summary>
        BitmapImage ByteArrayToBitmapImage(byte[] data);

        /// <summary>
        /// A WPF image decoded from base64 text; null for empty text.
        /// </summary>
        BitmapImage StringToImage(string base64);

        /// <summary>
        /// The image scaled to fit the size, keeping its proportions.
        /// </summary>
        Image ResizeImage(Image image, Size size);

        /// <summary>
        /// True when the file exists and another handle holds it.
        /// </summary>
        bool IsFileLocked(string path);
    }
}
