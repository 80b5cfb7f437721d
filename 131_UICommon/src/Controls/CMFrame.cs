using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace UICommon.Controls
{
    /// <summary>A panel drawn as a rounded frame filled with BackgroundColor (the dialogs' centre frame).</summary>
    public class CMFrame : Panel
    {
        public CMFrame()
        {
            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        [Category("Appearance")]
        public Color BackgroundColor { get; set; } = Color.FromArgb(180, 220, 220, 220);

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            var rect = new Rectangle(0, 0, Width - 1, Height - 1);
            const int radius = 6;
            using var path = new GraphicsPath();
            path.AddArc(rect.X, rect.Y, radius * 2, radius * 2, 180, 90);
            path.AddArc(rect.Right - radius * 2, rect.Y, radius * 2, radius * 2, 270, 90);
            path.AddArc(rect.Right - radius * 2, rect.Bottom - radius * 2, radius * 2, radius * 2, 0, 90);
            path.AddArc(rect.X, rect.Bottom - radius * 2, radius * 2, radius * 2, 90, 90);
            path.CloseFigure();
            using var brush = new SolidBrush(BackgroundColor);
            e.Graphics.FillPath(brush, path);
            using var pen = new Pen(Color.FromArgb(120, Color.Gray));
            e.Graphics.DrawPath(pen, path);
            base.OnPaint(e);
        }
    }
}
