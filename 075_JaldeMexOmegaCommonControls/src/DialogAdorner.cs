/*
 * Draws a semi-transparent black rectangle over the adorned element, dimming a window's content
 * while a modal dialog is open above it.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace JaldeMex.Omega.Common.Controls
{
    public class DialogAdorner: Adorner
    {
        private readonly FrameworkElement adornedElement;

        public DialogAdorner(FrameworkElement adornedElement) : base(adornedElement)
        {
            this.adornedElement = adornedElement;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Alpha 100 of 255 lets the content show through, and the zero-width pen draws no
            // outline; the rectangle takes the element's current actual size.
            drawingContext.DrawRectangle(
                new SolidColorBrush(Color.FromArgb(100, 0, 0, 0)),
                new Pen(Brushes.Black, 0.0d),
                new Rect(0.0, 0.0, adornedElement.ActualWidth, adornedElement.ActualHeight));
        }
    }
}
