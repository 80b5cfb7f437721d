/*
 * Hosts the shape control for a zone. Whenever the data context changes, the ZoneViewModel's shape
 * type picks a rectangle or polygon child, and anything else clears the content. A new child is
 * created only when the kind of shape changes, so an existing child takes the new data context
 * instead of being rebuilt. Once the control has had focus, its bring-into-view requests are
 * swallowed.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.UI.Design.Domains;

namespace JaldeMex.Omega.UI.Design.Controls
{
    /// <summary>
    /// Represents a control that displays a Zone with the control
    /// matching its shape.
    /// </summary>
    public class ZoneControl : ContentControl
    {
        /// <summary>
        /// Represents all visually different kinds of Zones.
        /// </summary>
        private enum RenderedState
        {
            /// <summary>
            /// No DataContext
            /// </summary>
            None,
            /// <summary>
            /// Rect Zone and everything that uses the rect zone.
            /// </summary>
            Rect,
            /// <summary>
            /// Poly Zone and everything that uses the poly zone.
            /// </summary>
            Poly

        }

        /// <summary>
        /// Kind of child currently shown; it starts at None, which matches the empty content.
        /// </summary>
        private RenderedState _renderedState;

        #region Life cycle
        /// <summary>
        /// Constructs a new instance of ZoneControl.
        /// </summary>
        public ZoneControl()
        {         
            DataContextChanged += OnDataContextChanged;
            GotFocus += ZoneControl_GotFocus;
        }

        void ZoneControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // From then on the control marks its bring-into-view requests handled, so ancestors
            // such as a ScrollViewer do not scroll to show it.
            RequestBringIntoView += ZoneControl_RequestBringIntoView;
        }

        void ZoneControl_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = DataContext as ZoneViewModel;
            var state = RenderedState.None;
            if (viewModel != null)
            {
                // Shape types other than the two handled here fall through to None and clear the
                // content.
                switch (viewModel.ShapeType)
                {
                    case ZoneShapeType.Rectange:
                        state = RenderedState.Rect;
                        break;
                    case ZoneShapeType.Polygon:
                        state = RenderedState.Poly;
                        break;
                    default:
                        break;
                }
            }
            // When the kind is unchanged the existing child stays, so switching between two
            // polygon zones reuses the same ZonePolyControl with the new data context.
            if (state != _renderedState)
            {
                switch (state)
                {
                    case RenderedState.Rect:
                        Content = new ZoneRectControl();
                        break;
                    case RenderedState.Poly:
                        Content = new ZonePolyControl();
                        break;
                    default:
                        Content = null;
                        break;
                }
                _renderedState = state;
            }
        }
        #endregion
    }
}
