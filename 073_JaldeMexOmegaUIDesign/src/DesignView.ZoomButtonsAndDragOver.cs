/*
 * Provides the design workspace's code-behind: zoom buttons, margin and scroll upkeep when the
 * workspace is resized, and drag-over handling for items dragged onto the design canvas. Zoom
 * handlers change DesignOptions.Zoom by a factor of 1.25 and clamp it to the range 0.1 to 10.
 * Resizing the workspace resets the canvas margin from the viewport size, then scrolls back to the
 * selected floor's stored offsets. During a drag, the pointer position drives auto-scroll and
 * moves the drag adorner.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Adorners;
using JaldeMex.Omega.Common.Controls.Helpers;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Converters;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Design.Controls;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Parameters;
using JaldeMex.Omega.UI.Design.Scene;
using System.Windows.Shapes;
using System.Windows.Shell;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace JaldeMex.Omega.UI.Design
{
    /// <summary>
    /// Interaction logic for DesignView.xaml
    /// </summary>
    public partial class DesignView : IDragDropAdornerSupport
    {
        #region Data

        #region DesignOptions

        /// <summary>
        /// Inherits lets every descendant element read the DesignOptions value from its nearest
        /// ancestor that sets it; the default is null.
        /// </summary>
        public static readonly DependencyProperty DesignOptionsProperty =
            DependencyProperty.RegisterAttached(
                "DesignOptions",
                typeof(DesignOptions),
                typeof(DesignView),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        #endregion

        #endregion Data
        #region Methods
        #region Zoom controls        
        private void Button_Click_ZoomIn(object sender, RoutedEventArgs e)
        {
            // Each step multiplies by 1.25, then clamps, so 9 becomes 11.25 and is cut to 10;
            // zooming out afterwards gives 8, not 9.
            DesignOptions.Zoom *= 1.25;

            // maximum = 1000%
            if (this.DesignOptions.Zoom > 10)
            {
                this.DesignOptions.Zoom = 10;
            }
        }

        private void Button_Click_ZoomOut(object sender, RoutedEventArgs e)
        {
            // Dividing by 1.25 then clamping means 0.12 becomes 0.096 and is raised to 0.1.
            DesignOptions.Zoom /= 1.25;

            // minimum = 10%
            if (this.DesignOptions.Zoom < 0.1)
            {
                this.DesignOptions.Zoom = 0.1;
            }
        }

        private void Button_Click_ZoomToOne(object sender, RoutedEventArgs e)
        {
            DesignOptions.Zoom = 1;
        }

        private void Workspace_SizeChangedForZoom(object sender, SizeChangedEventArgs e)
        {
            // The margin on every side equals the workspace's current viewport size, so it is
            // recomputed on each resize.
            designViewModel.DesignCanvasMargin = new Thickness(Workspace.ActualWidth, Workspace.ActualHeight, Workspace.ActualWidth, Workspace.ActualHeight);
            if (designViewModel.SelectedFloor != null)
            {
                
                // Scroll targets add the new margin to the floor's stored offsets, e.g. an
                // 800-wide viewport and a HorizontalOffset of 120 scroll to 920.
                double workspaceOffsetX = designViewModel.DesignCanvasMargin.Left + designViewModel.SelectedFloor.HorizontalOffset;
                double workspaceOffsetY = designViewModel.DesignCanvasMargin.Top + designViewModel.SelectedFloor.VerticalOffset;

                this.WorkspaceScrollToOffset(workspaceOffsetX, workspaceOffsetY);
            }
        }
        #endregion Zoom controls     
        #region Private Methods

        private void DesignCanvas_DragOver(object sender, DragEventArgs e)
        {
            HandleDragOver(sender, e);
        }

        /// <summary>
        /// DesignCanvas positions only decide the drop effect; auto-scroll and adorner placement
        /// use ContainerGrid coordinates.
        /// </summary>
        private void HandleDragOver(object sender, DragEventArgs e)
        {
            var pos = e.GetPosition(DesignCanvas);

            // is dragging out of the window 

            if (pos.X < 0 || pos.Y < 0 || pos.X > DesignCanvas.ActualWidth || pos.Y > DesignCanvas.ActualHeight)
            {
                // Effects become None only outside the canvas bounds; inside, the value is left
                // unchanged, and the adorner still follows the pointer in both cases.
                e.Effects = DragDropEffects.None;
            }

            //if drag drop is started
            if (adorner != null)
            {
                pos = e.GetPosition(ContainerGrid);

                AutoScroll(pos.X, pos.Y);

                adorner.UpdatePosition(pos);

                // The adorner layer is refreshed so the moved adorner is redrawn at its new
                // position.
                adornerLayer.Update(adorner.AdornedElement);
            }

            // Marking the event handled stops DragOver from bubbling to ancestor elements.
            e.Handled = true;
        }


        private void AddFloorButton_Click(object sender, RoutedEventArgs e)
        {
            // AbortEverything runs before a floor is added.
            AbortEverything();
        }

        private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // AbortEverything also runs whenever a submenu opens.
            AbortEverything();
        }


        #endregion Private Methods
        #endregion Methods
    }

}
