/*
 * Turns images into Base64 text so pictures can be stored in XML, and back again. Reading always
 * re-encodes as PNG, while the decoding methods report failure with null or false instead of
 * throwing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace FloorplanEditor.Utils
{
    class ImageConverter
    {
        public ImageConverter()
        {
        }

        /// <summary>
        /// Any format System.Drawing can open is stored as PNG. A missing or unreadable file
        /// throws.
        /// </summary>
        static public string ConvertImageToXML(string fileName)
        {
            string result;
            MemoryStream ms = new MemoryStream();
            using (Bitmap b = new Bitmap(fileName))
                b.Save(ms, ImageFormat.Png);
            result=Convert.ToBase64String(ms.ToArray());
            return result;
        }

        static public Bitmap ConvertXmlToImage(string base64)
        {
            Bitmap result;
            try
            {
                // The stream is left open, which a Bitmap built from a stream needs for its whole
                // lifetime.
                MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64));
                result = new Bitmap(ms);
            }
            catch (Exception)
            {
                return null;
            }
            return result;
        }
        static public bool ConvertXmlToImageAndSave(string base64, string fileName)
        {
            Bitmap result;
            try
            {
                MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64));
                using (result = new Bitmap(ms))
                    result.Save(fileName);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
