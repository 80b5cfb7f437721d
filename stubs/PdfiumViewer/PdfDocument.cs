/*
 * STAND-IN for PdfiumViewer (the pdfium PDF renderer, which no registry serves here). It reads the
 * page sizes from the PDF's /MediaBox entries and renders a page as a blank white image of the
 * requested size: the page's content is not drawn. A file that is not a PDF throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace PdfiumViewer
{
    [Flags]
    public enum PdfRenderFlags
    {
        None = 0,
        Annotations = 1,
        ForPrinting = 2048,
    }

    public class PdfDocument : IDisposable
    {
        private static readonly Regex MediaBox = new Regex(@"/MediaBox\s*\[\s*([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s*\]");

        private PdfDocument(IList<SizeF> pageSizes)
        {
            PageSizes = pageSizes;
        }

        /// <summary>
        /// Page sizes in points (1/72 inch), in file order.
        /// </summary>
        public IList<SizeF> PageSizes { get; }

        public static PdfDocument Load(string path)
        {
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(path));
            if (!text.StartsWith("%PDF-", StringComparison.Ordinal))
            {
                throw new InvalidDataException("Not a PDF file: " + path);
            }
            List<SizeF> sizes = new List<SizeF>();
            foreach (Match match in MediaBox.Matches(text))
            {
                float x0 = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
                float y0 = float.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
                float x1 = float.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
                float y1 = float.Parse(match.Groups[4].Value, CultureInfo.InvariantCulture);
                sizes.Add(new SizeF(Math.Abs(x1 - x0), Math.Abs(y1 - y0)));
            }
            return new PdfDocument(sizes);
        }

        public Image Render(int page, int width, int height, float dpiX, float dpiY, PdfRenderFlags flags)
        {
            if (page < 0 || page >= PageSizes.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(page));
            }
            Bitmap bitmap = new Bitmap(width, height);
            bitmap.SetResolution(dpiX, dpiY);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
            }
            return bitmap;
        }

        public void Dispose()
        {
        }
    }
}
