/*
 * Draws a given element over an adorned element as a drag visual. That element is the adorner's
 * single visual child and is sized from its Width and Height. GetDesiredTransform places it with a
 * translation computed from the point last passed to UpdatePosition.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace JaldeMex.Omega.Common.Controls.Adorners
{
    /// <summary>
    /// element to show when Drag&Drop.
    /// </summary>
    public class DragDropAdorner : Adorner
    {
        /// <summary>
        /// Position of the element to show in pixel.
        /// </summary>
        private Point position;

        /// <summary>
        /// element to show when Drag&Drop.
        /// </summary>
        private readonly FrameworkElement elementToShow;

        /// <summary>
        /// Indicate the origine (0,0) position of the element to show.
        /// </summary>
        private readonly bool isOriginInTopLeftCorner;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="element">The element that will receive the element to display during the drag operation.</param>
        /// <param name="elementToShow">The element that shows draging data.</param>
        /// <param name="isOriginInTopLeftCorner"><c>true</c> If the element to show origin is the top left corner. <c>false</c> If the element to show origin is in the center.</param>
        public DragDropAdorner(UIElement element, FrameworkElement elementToShow, bool isOriginInTopLeftCorner)
            : base(element)
        {
            this.elementToShow = elementToShow;
            this.isOriginInTopLeftCorner = isOriginInTopLeftCorner;
            // The explicit Width and Height are copied once; later size changes of the element are
            // not followed.
            Width = elementToShow.Width;
            Height = elementToShow.Height;
        }

        /// <summary>
        /// Measures the child for layout but claims the whole available size.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            elementToShow.Measure(constraint);
            return constraint;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            elementToShow.Arrange(new Rect(finalSize));
            return finalSize;
        }

        /// <summary>
        /// The index is ignored because VisualChildrenCount is 1, so only index 0 is ever
        /// requested.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return elementToShow;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            // The incoming transform is applied first, then the position offset.
            result.Children.Add(transform);

            // If the origin of the element to show is in the top left corner, offset the transformation by half its size.
            if (isOriginInTopLeftCorner)
            {
                // For example, position (100, 50) with Width 40 and Height 20 gives a translation
                // of (80, 40), which centres the element on the point.
                result.Children.Add(new TranslateTransform(position.X - (Width / 2), position.Y - (Height / 2)));
            }
            else
            {
                result.Children.Add(new TranslateTransform(position.X, position.Y));
            }

            return result;
        }

        /// <summary>
        /// Only stores the point; it takes effect the next time the adorner layer calls
        /// GetDesiredTransform.
        /// </summary>
        public void UpdatePosition(Point point)
        {
            position = point;
        }
    }
}
