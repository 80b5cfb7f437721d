/*
 * Plain drawing values for one channel: the icon image and its brush, the stroke brush, and the
 * ellipse and icon sizes as ints.
 */
using System.Windows.Media;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview
{
    public class MultitouchChannelRender
    {
        public ImageSource Icon { get; set; }

        public Brush IconBrush { get; set; }

        public Brush Stroke { get; set; }

        public int EllipseSize { get; set; }

        public int IconSize { get; set; }
    }
}
