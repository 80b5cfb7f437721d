/*
 * STAND-IN for PdfSharp.Xps.XpsConverter: converts an XPS (OXPS) document to PDF with PDFsharp.
 * Each fixed page of the chosen document becomes a PDF page of the same size (XPS and PDF both
 * count 96 units per inch here, so sizes are scaled to points); the text runs (Glyphs) are drawn
 * at their origins and font sizes. Pictures and vector paths are not drawn.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        private const double PointsPerUnit = 72.0 / 96.0;

        public static void Convert(string xpsFilename, string pdfFilename, int docIndex)
        {
            using (var package = Package.Open(xpsFilename, FileMode.Open, FileAccess.Read))
            using (var pdf = new PdfDocument())
            {
                foreach (var pageUri in FixedPages(package, docIndex))
                    DrawPage(pdf, XDocument.Load(package.GetPart(pageUri).GetStream()));
                if (pdf.PageCount == 0)
                    pdf.AddPage();
                pdf.Save(pdfFilename);
            }
        }

        /// <summary>
        /// The pages of the document: the package's fixed document sequence lists the documents,
        /// each document lists its pages.
        /// </summary>
        private static Uri[] FixedPages(Package package, int docIndex)
        {
            var sequence = package.GetRelationshipsByType("http://schemas.microsoft.com/xps/2005/06/fixedrepresentation")
                .Concat(package.GetRelationshipsByType("http://schemas.openxps.org/oxps/v1.0/fixedrepresentation"))
                .Select(r => PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), r.TargetUri)).First();
            var documents = References(package, sequence, "DocumentReference");
            return References(package, documents[docIndex], "PageContent");
        }

        private static Uri[] References(Package package, Uri partUri, string element) =>
            XDocument.Load(package.GetPart(partUri).GetStream()).Descendants().Where(e => e.Name.LocalName == element)
                .Select(e => PackUriHelper.ResolvePartUri(partUri, new Uri((string)e.Attribute("Source"), UriKind.Relative))).ToArray();

        private static void DrawPage(PdfDocument pdf, XDocument fixedPage)
        {
            var root = fixedPage.Root;
            var page = pdf.AddPage();
            page.Width = XUnit.FromPoint(Number(root, "Width") * PointsPerUnit);
            page.Height = XUnit.FromPoint(Number(root, "Height") * PointsPerUnit);
            using (var graphics = XGraphics.FromPdfPage(page))
            {
                foreach (var glyphs in root.Descendants().Where(e => e.Name.LocalName == "Glyphs"))
                {
                    var text = (string)glyphs.Attribute("UnicodeString");
                    if (string.IsNullOrEmpty(text))
                        continue;
                    var font = new XFont("Arial", Math.Max(1, Number(glyphs, "FontRenderingEmSize") * PointsPerUnit));
                    graphics.DrawString(text, font, XBrushes.Black,
                        Number(glyphs, "OriginX") * PointsPerUnit, Number(glyphs, "OriginY") * PointsPerUnit);
                }
            }
        }

        private static double Number(XElement element, string attribute) =>
            double.TryParse((string)element.Attribute(attribute), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
    }
}
