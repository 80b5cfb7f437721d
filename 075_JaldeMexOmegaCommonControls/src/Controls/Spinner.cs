/*
 * Busy indicator: an open ring that turns while the control is visible (the screens show it while
 * a bus operation runs).
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace JaldeMex.Omega.Common.Controls.Controls
{
    public class Spinner : UserControl
    {
        private readonly RotateTransform _rotation = new RotateTransform();

        public Spinner()
        {
            Width = Height = 32;
            Content = new Ellipse
            {
                Stroke = SystemColors.HighlightBrush,
                StrokeThickness = 4,
                StrokeDashArray = new DoubleCollection { 6, 3 },
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = _rotation,
            };
            IsVisibleChanged += (sender, e) => Animate((bool)e.NewValue);
        }

        private void Animate(bool run)
        {
            _rotation.BeginAnimation(RotateTransform.AngleProperty,
                run ? new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever } : null);
        }
    }
}
