/*
 * CoordinateData reads the left, top, width and height attributes of the current content element
 * into a Coordinate when it is constructed. A missing or non-integer attribute becomes 0.
 */
using System.Xml;

namespace dalnetix.UI.Util
{
    public sealed class CoordinateData
    {
        private Coordinate coordinate;
        
        public CoordinateData(XmlReader xml)
        {
            this.LoadData(xml);
        }

        public Coordinate Coordinate
        {
            get { return this.coordinate; }
        }

        private void LoadData(XmlReader xml)
        {
            xml.MoveToContent();

            // An element without attributes leaves Coordinate null.
            if (xml.HasAttributes)
            {
                int left;
                int.TryParse(xml.GetAttribute("left"), out left);

                int top;
                int.TryParse(xml.GetAttribute("top"), out top);

                int width;
                int.TryParse(xml.GetAttribute("width"), out width);

                int height;
                int.TryParse(xml.GetAttribute("height"), out height);

                this.coordinate = new Coordinate(left, top, width, height);
            }
        }
    }
}
