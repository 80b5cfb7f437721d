/*
 * Drop-down button that draws its image from a named SVG icon. The icon is sized four pixels
 * smaller than the button height and is rebuilt whenever the name or the bounds change.
 * ImageScaling always reports None and is hidden from the designer, so the rendered size is used
 * unchanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BOSCommon.Config.Helpers;

namespace BOSConfig.Editors.Common.Config.Controls
{
	public class ToolStripDropDownButtonSvg : ToolStripDropDownButton
	{
		private string mImageSvg;
		private Image mImage;

		public ToolStripDropDownButtonSvg() { base.ImageScaling = ToolStripItemImageScaling.None; }

		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			RefreshImage();
		}

		public string ImageSvg
		{
			get { return mImageSvg; }
			set
			{
				mImageSvg = value;
				RefreshImage();
			}
		}

		private void RefreshImage()
		{
			// For example, a 24 px high button with ImageSvg "Expand" asks for "Expand.svg" at 20
			// px.
			Image = BitmapGet.GetIcon(ImageSvg + ".svg", Height - 4);
		}

		[ReadOnly(true)]
		[Browsable(false)]
		public new ToolStripItemImageScaling ImageScaling => ToolStripItemImageScaling.None;

		[ReadOnly(true)]
		[Browsable(false)]
		public override Image Image {
			get { return base.Image; }
			set { base.Image = value; }
		}
	}
}
