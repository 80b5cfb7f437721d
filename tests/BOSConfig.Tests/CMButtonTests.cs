using System.Drawing;
using UICommon.Controls;
using Xunit;

namespace BOSConfig.Tests
{
    /// <summary>The panels' buttons (131).</summary>
    public class CMButtonTests
    {
        [Fact]
        public void A_wide_button_draws_its_icon()
        {
            using var icon = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(icon)) g.Clear(Color.Red);
            using var button = new CMButton { Width = 300, Height = 40, Icon = icon };
            using var picture = new Bitmap(300, 40);

            button.DrawToBitmap(picture, new Rectangle(0, 0, 300, 40));

            var bounds = button.ImageBounds;
            Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2).ToArgb());
        }
    }
}
