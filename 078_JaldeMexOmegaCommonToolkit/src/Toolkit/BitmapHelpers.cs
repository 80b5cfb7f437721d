/*
 * Takes a picture of an element, for example as the image that follows the mouse while a product
 * is dragged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace JaldeMex.Omega.Common.Toolkit
{
    public static class BitmapHelpers
    {
        /// <summary>
        /// Renders the given area of the element at 96 dpi and returns it as an Image of that size.
        /// </summary>
        public static FrameworkElement CaptureVisual(this UIElement element, Rect bounds)
        {
            int width = Math.Max(1, (int)Math.Ceiling(bounds.Width));
            int height = Math.Max(1, (int)Math.Ceiling(bounds.Height));
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                VisualBrush brush = new VisualBrush(element) { Viewbox = bounds, ViewboxUnits = BrushMappingMode.Absolute };
                context.DrawRectangle(brush, null, new Rect(0, 0, width, height));
            }
            bitmap.Render(visual);
            bitmap.Freeze();
            return new Image { Source = bitmap, Width = width, Height = height };
        }
    }
}
