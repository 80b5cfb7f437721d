/*
 * Code-behind for the gateway screen that shows a drag marker while devices are dragged and opens
 * the user guide. The adorner layer is taken from ContainerGrid only once the control has loaded,
 * so AddAdorner and DragOver depend on Loaded having run first. A drag source hands its marker to
 * AddAdorner, DragOver moves it with the pointer, and the marker is removed either by a drop or by
 * the pointer re-entering with the left button up.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using JaldeMex.Omega.Common.Controls.Adorners;
using JaldeMex.Omega.Common.Controls.Helpers;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;

namespace JaldeMex.Omega.UI.Dali.Controls
{
    /// <summary>
    /// Interaction logic for DaliGatewayView.xaml
    /// </summary>
    public partial class DaliGatewayView : UserControl, IDragDropAdornerSupport
    {
        /// <summary>
        /// Only one marker is held at a time; null while no drag marker is shown.
        /// </summary>
        private DragDropAdorner adorner;
        private AdornerLayer adornerLayer;
        private readonly IUserGuideNavigator _userGuideNavigator;

        public DaliGatewayView()
        {
            InitializeComponent();
            _userGuideNavigator = DIHelper.GetRequiredService<IUserGuideNavigator>() as IUserGuideNavigator;
            Drop += OnDrop;
            MouseEnter += DaliGatewayView_MouseEnter;
            this.Loaded += DaliGatewayView_Loaded;
        }

        public void AddAdorner(Adorner newAdorner)
        {
            // Only DragDropAdorner is accepted because DragOver calls its UpdatePosition.
            if (!(newAdorner is DragDropAdorner dragDropAdorner))
            {
                throw new System.NotSupportedException("Adorners that are not of type DragDropAdorner are not supported.");
            }

            RemoveAdorner();
            adorner = dragDropAdorner;
            this.adornerLayer.Add(adorner);
        }

        /// <summary>
        /// Calling this with no marker shown just leaves the field null.
        /// </summary>
        public void RemoveAdorner()
        {
            if (adorner != null)
            {
                this.adornerLayer.Remove(adorner);
            }

            adorner = null;
        }

        public System.Windows.UIElement GetUIElement() => this;

        private void ScrollViewer_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt arrives as SystemKey; marking it handled stops the key event from routing
            // further.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                e.Handled = true;
            }
        }

        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            _userGuideNavigator.OpenUserGuide(UserGuideBookmark.Dali);
        }

        private void DaliGatewayView_Loaded(object sender, RoutedEventArgs e)
        {
            adornerLayer = AdornerLayer.GetAdornerLayer(ContainerGrid);
        }

        private void DaliGatewayView_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Released && adorner != null)
            {
               // MouseEnter seems to happen inside drag, one call before OnDrop
               // in this case we abort the drop so it's better to hide the adorner
               RemoveAdorner();
            }
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            RemoveAdorner();
        }

        private void DaliGatewayView_DragOver(object sender, DragEventArgs e)
        {
            if (adorner != null)
            {
                // The position is taken relative to ContainerGrid, the element whose adorner layer
                // holds the marker, so both share one coordinate space; Update then redraws the
                // marker.
                var adornedElementPosition = e.GetPosition(this.ContainerGrid);
                adorner.UpdatePosition(adornedElementPosition);
                adornerLayer.Update(adorner.AdornedElement);
            }
        }
    }
}
