using BOSCommon.Config.Helpers;

namespace UICommon.Controls
{
    /// <summary>A menu item whose image is one of the common icons, named by ImageSvg.</summary>
    public class ToolStripMenuItemSvg : ToolStripMenuItem
    {
        private string mImageSvg;

        public ToolStripMenuItemSvg()
        {
        }

        public ToolStripMenuItemSvg(string text, string imageSvg) : base(text)
        {
            ImageSvg = imageSvg;
        }

        public string ImageSvg
        {
            get => mImageSvg;
            set
            {
                mImageSvg = value;
                if (!string.IsNullOrEmpty(value))
                    Image = BitmapGet.GetCommonIcon(value, 16);
            }
        }
    }
}
