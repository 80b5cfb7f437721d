/*
 * Reads a figure's width, height, horizontal and vertical anchors and padding from the attributes
 * of one XML element and exposes them as read-only values. Sizes and padding go through
 * XmlWpfConversionUtils, and anchors go through the Parse extension.
 */
using System.Windows;
using System.Xml;
using dalnetix.Core.Extension;

namespace dalnetix.UI.Util
{
    public sealed class FigureData
    {
        private FigureLength width;
        private FigureLength height;
        private FigureHorizontalAnchor horizontalAnchor;
        private FigureVerticalAnchor verticalAnchor;

        public FigureData(XmlReader xml)
        {
            LoadData(xml);
        }

        public FigureLength Width
        {
            get { return width; }
        }
        public FigureLength Height
        {
            get { return height; }
        }
        public FigureHorizontalAnchor HorizontalAnchor
        {
            get { return horizontalAnchor; }
        }
        public FigureVerticalAnchor VerticalAnchor
        {
            get { return verticalAnchor; }
        }
        public Thickness Padding
        {
            get;
            private set;
        }

        private void LoadData(XmlReader xml)
        {
            // Skips declarations, comments and whitespace to reach the element whose attributes
            // are read; the reader is left on that element.
            xml.MoveToContent();
            // An element with no attributes leaves every value at its type default. A missing
            // width, height or padding attribute reaches the converter as null, which yields a
            // zero length or zero padding.
            if (xml.HasAttributes)
            {
                width               = XmlWpfConversionUtils.CreateFigureLength(xml.GetAttribute("width"));
                height              = XmlWpfConversionUtils.CreateFigureLength(xml.GetAttribute("height"));
                horizontalAnchor    = horizontalAnchor.Parse<FigureHorizontalAnchor>(xml.GetAttribute("horizontalAnchor"));
                verticalAnchor      = verticalAnchor.Parse<FigureVerticalAnchor>(xml.GetAttribute("verticalAnchor"));
                Padding             = XmlWpfConversionUtils.CreateThickness(xml.GetAttribute("padding"));
            }
        }
    }
}
