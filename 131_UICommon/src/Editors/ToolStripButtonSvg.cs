using BOSCommon.Config.Helpers;

namespace UICommon.Editors
{
    /// <summary>A tool bar button whose image is one of the common icons, named by ImageSvg.</summary>
    public class ToolStripButtonSvg : ToolStripButton
    {
        private string mImageSvg;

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
