/*
 * Handles the floor-plan workspace of the design screen: drag-to-scroll, Ctrl+wheel zoom, resizing
 * the canvas and backdrop for the current zoom, restoring each floor's zoom and scroll position,
 * checking zone moves and drawn shapes, and switching scene mode on and off. A zoom change flows
 * from DesignOptions.Zoom through OnZoomChanged, which stores it on the selected floor, resizes
 * through ApplyZoom and then scrolls through CenterViewAfterZoom. Zone geometry is kept unzoomed
 * on the view model; points taken from the canvas are divided by the zoom before checks, and
 * stored points are multiplied by it for display. Shared state includes lastDragPoint, which is
 * non-null only during a drag, and isZoomChangeCausedByMousewheel, which picks the zoom anchor and
 * is cleared after each recenter. A floor switch detaches ZoomChanged while it sets the zoom, then
 * applies zoom and offset itself before attaching the handler again.
 */
namespace JaldeMex.Omega.UI.Design
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Common.Controls.Toaster;
    using Common.Toolkit;
    using Controls;
    using Domains;
    using OmegaProduct;
    using Resources;
    using Services.ProjectManagement;
    using Scene.Parameters;
    using Point = System.Windows.Point;

    /// <summary>
    /// Interaction logic for DesignView.xaml.
    /// </summary>
    public partial class DesignView : IDragDropAdornerSupport
    {
        #region UI Event Handling

        /// <summary>
        /// Handles the MouseMove event of the Workspace control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void Workspace_OnMouseMove(object sender, MouseEventArgs e)
        {
            // lastDragPoint is set only by a left press on the plan image inside the viewport;
            // while it is null the move handler does nothing, even when it is attached.
            if (this.lastDragPoint.HasValue)
            {
                var newPos = e.GetPosition(this.Workspace);

                // Deltas are measured from the previous move event, not from where the drag
                // started, so each event scrolls only by its own step; e.g. previous (100,50) and
                // now (110,45) give dX 10 and dY -5.
                var dX = newPos.X - this.lastDragPoint.Value.X;
                var dY = newPos.Y - this.lastDragPoint.Value.Y;

                // Storing the new position here makes the next event's delta incremental, so the
                // same distance is never applied twice.
                this.lastDragPoint = new Point(newPos.X, newPos.Y);

                // Subtracting the delta makes the content follow the cursor: dragging 10 px to the
                // right lowers the horizontal offset by 10 and reveals more of the plan on the
                // left; ScrollViewer clamps offsets to its scrollable range.
                this.WorkspaceScrollToOffset(this.Workspace.HorizontalOffset - dX, this.Workspace.VerticalOffset - dY);
            }
        }

        /// <summary>
        /// Handles the MouseDown event of the Workspace control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Workspace_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Focus is taken first, so keyboard input reaches this view even when the press is
            // ignored below.
            this.Focus();

            // In multiple-selection mode a left press never starts a drag here; reading .Value
            // assumes the toggle is never indeterminate (null).
            if (!this.MultipleSelectionButton.IsChecked.Value)
            {
                // Drag-to-scroll starts only on the plan Image, only with a floor selected, and
                // never while drawing is enabled.
                if (!(e.Source is Image) || this.designViewModel.SelectedFloor == null || this.DesignOptions.CanDraw)
                {
                    return;
                }

                // In solution mode the first press only leaves solution mode and checks the
                // selection size; no drag starts until a later press.
                if (this.DesignOptions.SolutionMode)
                {
                    //Disable solution mode for zoom drag situation.
                    this.DesignOptions.SolutionMode = false;
                    this.ValidateSelectionResize();
                    return;
                }

                // Enable drag-to-scroll.
                this.Workspace.MouseMove += this.Workspace_OnMouseMove;
                // Both handlers are attached per press and detached in WorkspaceButtonUp, so drag
                // handling exists only between a qualifying press and its release.
                this.Workspace.MouseLeftButtonUp += this.Workspace_OnMouseLeftButtonUp;

                var newPos = e.GetPosition(this.Workspace);

                // Presses beyond the viewport width or height fall on the scrollbars, so they get
                // no cursor change, no start point and no capture.
                if (newPos.X <= this.Workspace.ViewportWidth && newPos.Y < this.Workspace.ViewportHeight)
                {
                    this.Workspace.Cursor = Cursors.SizeAll;

                    // Save starting point, used later when determining how much to scroll.
                    this.lastDragPoint = newPos;

                    // capture mouse to be sure to receive moveup event even if mouse is not above the workspace window
                    Mouse.Capture(this.Workspace);
                }
            }
        }

        /// <summary>
        /// Handles the MouseRightButtonDown event of the Workspace control to give focus on DesignView.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Workspace_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right press only takes focus; it never starts a drag or changes the zoom.
            this.Focus();
        }

        /// <summary>
        /// Called when [preview mouse wheel].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void Workspace_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel does nothing while the left button is held, so a drag or a drawing gesture
            // is never rescaled partway.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                return;
            }

            // The wheel is also ignored while any drawing preview shape is visible, which keeps
            // the preview aligned with its start point.
            if (this.PreviewPolygon.Visibility == Visibility.Visible || this.PreviewRectangle.Visibility == Visibility.Visible || this.PreviewRectangleMultiProduct.Visibility == Visibility.Visible)
            {
                return;
            }

            // Only Ctrl+wheel zooms; without Ctrl the event is left unhandled, so the ScrollViewer
            // scrolls as usual.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                // The flag is set before Zoom changes so that OnZoomChanged, through
                // CenterViewAfterZoom, anchors the zoom at the mouse; CenterViewAfterZoom clears
                // it again.
                this.isZoomChangeCausedByMousewheel = true;

                if (e.Delta > 0)
                {
                    // Zoom steps are multiplicative, so one notch in and then one notch out
                    // returns to the same zoom, apart from floating-point rounding.
                    this.DesignOptions.Zoom *= multiplicativeZoomIncrement;
                }
                else if (e.Delta < 0)
                {
                    this.DesignOptions.Zoom /= multiplicativeZoomIncrement;
                }

                // Marking the event handled stops the ScrollViewer from also scrolling for the
                // same notch.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the MouseLeftButtonUp event of the Workspace control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Workspace_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Release ends the drag and detaches the drag handlers, which were attached only by
            // the left-press handler.
            this.WorkspaceButtonUp();
        }

        /// <summary>
        /// Catalog is checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CatalogMenuButton_Checked(object sender, RoutedEventArgs e)
        {
            // The open side panel is kept on the project object, not in this view.
            this.project.CurrentOpenSidePanel = SidePanelEnum.OmegaProduct;
        }

        /// <summary>
        /// Catalog is unchecked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CatalogMenuButton_Unchecked(object sender, RoutedEventArgs e)
        {
            this.project.CurrentOpenSidePanel = SidePanelEnum.Undefined;
        }

        /// <summary>
        /// Method called when a channel is clicked to see channel parameters
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void HandleChannelClickToSeeParams(object sender, RoutedEventArgs e)
        {
            // The cast assumes the routed event carries ChannelClickedEventArgs; any other args
            // type throws InvalidCastException.
            ChannelClickedEventArgs args = (ChannelClickedEventArgs)e;
            ProductViewModel device = args.Channel.ParentDevice;

            // In scene or solution mode channel clicks are ignored here; in scene mode
            // HandleChannelClickedSceneMode receives them instead.
            if (device != null && !this.DesignOptions.SceneMode && !this.DesignOptions.SolutionMode)
            {
                this.UpdateSelectedItem(device, null, args.Channel);
            }
        }

        /// <summary>
        /// Called when [selection scene changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void SceneCatalog_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is matched as a string, so renaming that property on the catalog
            // stops this handler from running without any compile error.
            if (e.PropertyName == "SelectedCatalogItem")
            {
                this.ParametersMenuButton.IsChecked = true;
                // A new parameters view model is built each time the catalog selection changes;
                // DesignViewModel_NotifySceneParamChanged refreshes whichever instance is shown.
                this.ParametersSceneContent.Content = new SceneParametersViewModel(this.designViewModel.SelectedScene);
            }
        }

        /// <summary>
        /// Called when [zoom changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnZoomChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The cast assumes DataContext is a DesignViewModel; the rest of the method uses the
            // designViewModel field and treats it as the same object.
            var model = (DesignViewModel)this.DataContext;
            var selectedFloor = model.SelectedFloor;

            if (selectedFloor != null)
            {
                // The 0.001 tolerance keeps a value from being written back when the floor already
                // holds it, e.g. right after a floor's stored zoom was copied into DesignOptions.
                if (Math.Abs(selectedFloor.Zoom - this.DesignOptions.Zoom) > 0.001)
                {
                    selectedFloor.Zoom = this.DesignOptions.Zoom;
                }
            }

            // The old value comes from the event args because DesignOptions.Zoom already holds the
            // new one, and CenterViewAfterZoom needs both.
            var oldZoom = (double)e.OldValue;
            var newZoom = (double)e.NewValue;

            // The canvas is resized before scrolling, so the new offsets refer to the new canvas
            // size.
            this.ApplyZoom();
            this.CenterViewAfterZoom(oldZoom, newZoom);
            // The solution catalog gets the final zoom only after resizing and scrolling are done.
            this.designViewModel.SolutionCatalog.SetZoom(this.DesignOptions.Zoom);
        }

        /// <summary>
        /// Applies the zoom.
        /// </summary>
        private void ApplyZoom()
        {
            // workspace width depends on floor plan width
            if ((this.designViewModel.SelectedFloor != null) && (this.designViewModel.SelectedFloor.Plan != null) && IsMoreRecentThan12())
            {
                // With a plan the canvas is the plan size times the zoom; e.g. a 2000x1000 plan at
                // zoom 0.5 gives a 1000x500 canvas.
                this.DesignCanvas.Width = this.FloorPlanWidth * this.DesignOptions.Zoom;
                this.DesignCanvas.Height = this.FloorPlanHeight * this.DesignOptions.Zoom;
            }
            else
            {
                // Otherwise a fixed base size is scaled by the zoom; e.g. zoom 2 gives 3840x2880.
                this.DesignCanvas.Width = 1920 * this.DesignOptions.Zoom;
                this.DesignCanvas.Height = 1440 * this.DesignOptions.Zoom;
            }

            // The polygon being drawn is stored unzoomed and rebuilt into the polyline at each
            // zoom, so the unfinished outline stays on the plan.
            if (this.newPolygonPoints != null)
            {
                var newPoints = this.newPolygonPoints.Select(i => new Point(i.X * this.DesignOptions.Zoom, i.Y * this.DesignOptions.Zoom)).ToList();
                this.NewZonePolyline.Points = new PointCollection(newPoints);
            }

            var floor = this.designViewModel.SelectedFloor;
            if (floor != null && floor.Plan != null)
            {
                // The backdrop is set to the same zoomed plan size before CenterView uses it for
                // placement and ApplyDisplay uses it for the fit check; with no plan the backdrop
                // is neither resized nor centered.
                this.Backdrop.Width = this.FloorPlanWidth * this.DesignOptions.Zoom;
                this.Backdrop.Height = this.FloorPlanHeight * this.DesignOptions.Zoom;
                this.CenterView();
                this.ApplyDisplay();
            }
        }

        /// <summary>
        /// Centers the view.
        /// </summary>
        public void CenterView()
        {
            // Centering subtracts half the backdrop from half the canvas; e.g. canvas 3840 wide
            // and backdrop 1000 give left 1420. When the canvas matches the plan size, both are 0.
            var left = this.DesignCanvas.Width / 2 - this.Backdrop.Width / 2;
            var top = this.DesignCanvas.Height / 2 - this.Backdrop.Height / 2;

            Canvas.SetLeft(this.Backdrop, left);
            Canvas.SetTop(this.Backdrop, top);

            // The multifloor channel control shares the backdrop's top-left corner, so it moves
            // with the plan.
            Canvas.SetLeft(MultifloorChannelControl, left);
            Canvas.SetTop(MultifloorChannelControl, top);

            // The link line's start point must follow the control, or it would point at the old
            // position.
            this.UpdateMultifloorLinkStartPoint(left, top);
        }

        /// <summary>
        /// Scrolls the workspace to the center of the scrollable area.
        /// </summary>
        private void CenterViewToImageCenter()
        {
            // ScrollableWidth is the content extent minus the viewport, so half of it puts the
            // middle of the content in the middle of the viewport.
            this.WorkspaceScrollToOffset(this.Workspace.ScrollableWidth / 2, this.Workspace.ScrollableHeight / 2);
        }

        /// <summary>
        /// To avoid ZIndex issue, just remove and insert another newLine in container.
        /// Line can be created, include multifloor feature, but can't be deleted.
        /// Reference: Brush ZIndex issue.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        private void UpdateMultifloorLinkStartPoint(double x, double y)
        {
            // This does nothing when there is no link line or when the line is not on the canvas.
            if (this.newLine == null || !this.DesignCanvas.Children.Contains(this.newLine))
            {
                return;
            }

            // Adding the line again puts it last in Children, which draws it after its siblings.
            this.DesignCanvas.Children.Remove(this.newLine);
            // The start point is the center of the multifloor control; e.g. left 100 and width 40
            // give X1 120. ActualWidth comes from the last layout pass and is 0 before the first
            // one.
            this.newLine.X1 = (x + this.MultifloorChannelControl.ActualWidth / 2);
            this.newLine.Y1 = (y + this.MultifloorChannelControl.ActualHeight / 2);
            this.DesignCanvas.Children.Add(this.newLine);
        }

        /// <summary>
        /// Applies the display.
        /// </summary>
        private void ApplyDisplay()
        {
            // Before the first layout the workspace size is 0, so no fit can be decided.
            if (this.Workspace.ActualWidth.Equals(0) || this.Workspace.ActualHeight.Equals(0))
            {
                return;
            }

            if (this.designViewModel.SelectedFloor == null)
            {
                return;
            }

            // displayBackdrop is true when the zoomed backdrop fits inside the workspace in both
            // width and height; e.g. workspace 1200x800 with backdrop 1000x700 gives true, and
            // backdrop 1300x700 gives false.
            var displayBackdrop = ((this.Backdrop.Width <= this.FloorPlanWidth) && (this.Backdrop.Width <= this.Workspace.ActualWidth) && (this.Backdrop.Height <= this.FloorPlanHeight) && (this.Backdrop.Height <= this.Workspace.ActualHeight)) ||
                ((this.Backdrop.Width <= this.Workspace.ActualWidth) && (this.Backdrop.Height <= this.Workspace.ActualHeight));

            this.designViewModel.ApplyDisplay(displayBackdrop);
        }

        /// <summary>
        /// Applies the offset.
        /// </summary>
        private void ApplyWorkspaceOffset()
        {
            // Applying to the workspace Scroll Offset (including IsLoaded check) causes problems with screen placements during
            // initialisation as Viewport has not been fully "laid out" yet.   This also seems to work during zoom/scroll
            // but a future enhancement may be to centralize it further for this.
            if (this.Workspace.IsLoaded && this.designViewModel.SelectedFloor != null)
            {
                // The floor stores its offsets relative to the canvas margin, so the margin is
                // added; e.g. margin left 200 and stored offset 150 scroll to 350.
                var horizontalOffset = this.designViewModel.DesignCanvasMargin.Left + this.designViewModel.SelectedFloor.HorizontalOffset;
                var verticalOffset = this.designViewModel.DesignCanvasMargin.Top + this.designViewModel.SelectedFloor.VerticalOffset;

                this.WorkspaceScrollToOffset(horizontalOffset, verticalOffset);
            }
        }

        /// <summary>
        /// Uses ScrollViewer to scroll to the horizontal and vertical offset.
        /// </summary>
        /// <param name="horizontalOffset"> The horizontal offset value.</param>
        /// <param name="verticalOffset"> The vertical offset value.</param>
        private void WorkspaceScrollToOffset(double horizontalOffset, double verticalOffset)
        {
            // ScrollViewer applies these requests on its next layout pass, so HorizontalOffset and
            // VerticalOffset can still show the old values right after this call.
            this.Workspace.ScrollToHorizontalOffset(horizontalOffset);
            this.Workspace.ScrollToVerticalOffset(verticalOffset);
        }

        /// <summary>
        /// Centers the view after zoom.
        /// </summary>
        private void CenterViewAfterZoom(double oldZoom, double newZoom)
        {
            Point fromPoint;
            Point toPoint;

            if (this.isZoomChangeCausedByMousewheel)               // If mouse wheel, then the canvas zoom (center) should be mouse position.
            {
                // The mouse position in the viewport is where the anchor should stay on screen.
                fromPoint = Mouse.GetPosition(this.Workspace);                  // From workspace.
                // The code treats this canvas position as measured at the old zoom, since it is
                // divided by oldZoom below.
                toPoint = Mouse.GetPosition(this.DesignCanvas);                 // To canvas..
            }
            else                                                                // Not mouse wheel, default use the center point.
            {
                // Without the wheel, the anchor is the middle of the viewport.
                fromPoint = new Point(this.Workspace.ActualWidth / 2, this.Workspace.ActualHeight / 2);
                // This is the canvas point under the viewport middle: scroll offset plus the anchor, minus the canvas margin.
                toPoint = new Point(
                               this.Workspace.HorizontalOffset + fromPoint.X - this.designViewModel.DesignCanvasMargin.Left,
                               this.Workspace.VerticalOffset + fromPoint.Y - this.designViewModel.DesignCanvasMargin.Top);
            }

            // start is the scroll that would place canvas point zero at fromPoint; adding the
            // zoomed anchor position gives the new offset.
            var startX = designViewModel.DesignCanvasMargin.Left - fromPoint.X;
            var startY = designViewModel.DesignCanvasMargin.Top - fromPoint.Y;

            // The anchor is scaled from the old zoom to the new one. Example: margin 0, mouse 300
            // px into the viewport, canvas point 600 at zoom 1 and new zoom 2 give end 1200, start
            // -300 and offset 900, so the same plan point stays under the mouse.
            var endX = toPoint.X / oldZoom * newZoom;
            var endY = toPoint.Y / oldZoom * newZoom;

            this.WorkspaceScrollToOffset(
                startX + endX, startY + endY);

            // Reset zoom by mousehweel flag.
            this.isZoomChangeCausedByMousewheel = false;
        }

        /// <summary>
        /// Handles the OnSelectionChanged event of the BuildingComboBox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void BuildingComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // ZoomChanged is detached so that zoom assignments during the floor switch neither
            // write back to the floor nor scroll from the mouse; it is attached again at the end.
            this.DesignOptions.ZoomChanged -= this.OnZoomChanged;
            var floor = ((DesignViewModel)this.DataContext).SelectedFloor;
            if (floor != null)
            {
                // The project records which floor is current.
                project.CurrentFloorId = floor.Id;
                // Switching floors always leaves multiple-selection mode.
                this.MultipleSelectionButton.IsChecked = false;

                if (floor.IsNewPlan)          // compute automatic zoom to fit floorplan on container for new floors
                {
                    // Before layout the workspace has no size, so the fit cannot be computed; the
                    // one-shot Workspace_SizeChanged finishes the job once a size exists.
                    if ((Math.Abs(this.Workspace.ActualWidth) < 0.001) || (Math.Abs(this.Workspace.ActualHeight) < 0.001))
                    {
                        this.Workspace.SizeChanged += this.Workspace_SizeChanged;
                    }
                    else
                    {
                        // The zoom is computed first because ComputeOffsetForNewFloor reads the
                        // canvas size that this sets; clearing IsNewPlan makes the automatic fit
                        // happen only once per floor.
                        this.ComputeAutomaticZoomForNewFloor();
                        this.ComputeOffsetForNewFloor();
                        floor.IsNewPlan = false;
                    }
                }
                else
                {
                    // An existing floor gets its stored zoom back; since the handler is detached,
                    // the value is not written back to the floor.
                    this.DesignOptions.Zoom = floor.Zoom;
                }

                // The screenshot minimum zoom is recomputed for every selected floor, because plan
                // sizes differ.
                ComputeMinimumZoomForScreenshots(floor);
            }
            else
            {
                // With no floor selected the zoom goes back to 1.
                this.DesignOptions.Zoom = 1;
            }

            // ApplyZoom and ApplyWorkspaceOffset are called directly because OnZoomChanged is
            // detached; the offset restores the floor's saved scroll position.
            this.ApplyZoom();
            this.ApplyWorkspaceOffset();
            this.DesignOptions.ZoomChanged += this.OnZoomChanged;
        }

        /// <summary>
        /// Computes the minimum zoom for screenshots.
        /// </summary>
        /// <param name="selectedFloor">The floor.</param>
        private void ComputeMinimumZoomForScreenshots(FloorViewModel selectedFloor)
        {
            var isFloorImageSelected = selectedFloor.Plan != null;
            // The guard prevents division by zero and skips floors without a plan image, leaving
            // the previous minimum in place.
            if ((!isFloorImageSelected) || (this.Workspace.ActualWidth <= 0) || (this.Workspace.ActualHeight <= 0) || (this.FloorPlanWidth <= 0) || (this.FloorPlanHeight <= 0))
            {
                return;
            }

            // The aspect ratios are compared to find the limiting side. Plan 2000x1000 in a
            // 1000x800 workspace: 2.0 > 1.25, so the minimum is 1000/2000 = 0.5. Plan 1000x2000:
            // 1.0 < 2.5, so the minimum is 800/2000 = 0.4.
            if (this.FloorPlanWidth / this.Workspace.ActualWidth > this.FloorPlanHeight / this.Workspace.ActualHeight)        // Plan is more landscape than container
            {
                this.designViewModel.MinimumZoomForScreenshots = this.Workspace.ActualWidth / this.FloorPlanWidth;
            }
            else     // plan is more portrait than container
            {
                this.designViewModel.MinimumZoomForScreenshots = this.Workspace.ActualHeight / this.FloorPlanHeight;
            }
        }

        /// <summary>
        /// Computes the automatic zoom for a newly created floor.
        /// </summary>
        private void ComputeAutomaticZoomForNewFloor()
        {
            var floor = ((DesignViewModel)this.DataContext).SelectedFloor;
            if (floor != null && floor.Plan != null)
            {
                // This uses the same side test as the screenshot minimum but leaves 40 px of room;
                // e.g. workspace 1040x800 and plan 2000x1000 give (1040-40)/2000 = 0.5. It needs a
                // non-zero workspace size, which BuildingComboBox_OnSelectionChanged checks before
                // calling it.
                if (this.FloorPlanWidth / this.Workspace.ActualWidth > this.FloorPlanHeight / this.Workspace.ActualHeight)
                {
                    // FloorPlan is more landscape than container
                    this.DesignOptions.Zoom = (this.Workspace.ActualWidth - 40) / this.FloorPlanWidth;
                }
                else
                {
                    // Floorplan is more portrait than container
                    this.DesignOptions.Zoom = (this.Workspace.ActualHeight - 40) / this.FloorPlanHeight;
                }

                // force binding update in case of zoom == 1 which has not changed...
                floor.Zoom = this.DesignOptions.Zoom;
            }

            // The canvas is sized here so ComputeOffsetForNewFloor can read Width and Height at
            // once, without waiting for OnZoomChanged or layout.
            this.DesignCanvas.Width = this.FloorPlanWidth * this.DesignOptions.Zoom;
            this.DesignCanvas.Height = this.FloorPlanHeight * this.DesignOptions.Zoom;
        }

        /// <summary>
        /// Computes the offset for a newly created floor.
        /// </summary>
        private void ComputeOffsetForNewFloor()
        {
            // A zero-sized workspace would give an offset that does not center anything, so
            // nothing is stored.
            if (this.Workspace.ActualWidth.Equals(0) || this.Workspace.ActualHeight.Equals(0))
            {
                return;
            }

            var floor = this.designViewModel.SelectedFloor;

            if (floor != null)
            {
                // This centers the canvas in the viewport; e.g. canvas 2000 wide and workspace
                // 1040 give 480. ApplyWorkspaceOffset later adds the canvas margin.
                floor.HorizontalOffset = (this.DesignCanvas.Width - this.Workspace.ActualWidth) / 2;
                floor.VerticalOffset = ((this.DesignCanvas.Height - this.Workspace.ActualHeight) / 2) + 5;      // +5 because of marking shadowing on the edge
            }
        }

        /// <summary>
        /// Handles the Resize event of the Workspace control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
        private void Workspace_Resize(object sender, SizeChangedEventArgs e)
        {
            // This runs on every resize, unlike Workspace_SizeChanged, which runs once per
            // deferral.
            var floor = ((DesignViewModel)this.DataContext).SelectedFloor;
            if (null != floor)
            {
                ComputeMinimumZoomForScreenshots(floor);
            }
        }

        /// <summary>
        /// Handles the SizeChanged event of the Workspace control : this value was used to
        /// compute the backdrop correctly
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
        private void Workspace_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var floor = ((DesignViewModel)this.DataContext).SelectedFloor;
            if (floor != null)
            {
                if (floor.IsNewPlan)
                {
                    // The order matches the immediate path in BuildingComboBox_OnSelectionChanged:
                    // zoom, then offset, then clearing the flag.
                    this.ComputeAutomaticZoomForNewFloor();
                    this.ComputeOffsetForNewFloor();
                    floor.IsNewPlan = false;
                    // The offset is applied here because the floor switch already called
                    // ApplyWorkspaceOffset before the zoom was known.
                    this.ApplyWorkspaceOffset();
                }
                else
                {
                    // A floor that is not new just gets its stored zoom back.
                    this.DesignOptions.Zoom = floor.Zoom;
                }
            }

            // The handler removes itself, so it runs once for each time the floor switch attaches
            // it.
            this.Workspace.SizeChanged -= this.Workspace_SizeChanged;
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Method called when the zone has been moved.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void HandleZoneMove(object sender, RoutedEventArgs e)
        {
            // The mouse position is taken relative to ContainerGrid and passed to AutoScroll while
            // a zone is being dragged.
            var position = Mouse.GetPosition(ContainerGrid);
            AutoScroll(position.X, position.Y);
        }

        /// <summary>
        /// Moves the zone.
        /// </summary>
        /// <param name="zone">The zone.</param>
        /// <param name="moveX">The x to move.</param>
        /// <param name="moveY">The y to move.</param>
        private void MoveZone(ZoneViewModel zone, double moveX, double moveY)
        {
            // The moved points are built without changing the zone, so the bounds check can run
            // first.
            IList<Point> pts = new List<Point>();
            foreach (var point in zone.Points)
            {
                pts.Add(new Point(point.X + moveX, point.Y + moveY));
            }

            // The bounds check uses unzoomed coordinates, the same units as zone.Points.
            var movable = this.CheckPointsInsideFloorPlan(pts);

            if (movable)
            {
                // Only a move that stays inside the plan is passed to the floor, which can still
                // refuse it; a refusal at either step shows the same single warning.
                movable = this.designViewModel.SelectedFloor.MoveZoneIfPossible(zone, moveX, moveY, false, true);
            }

            if (!movable)
            {
                toasterWindow.NewToast(Criticity.Warning, Resources_Design.txtMovementZoneExplanation, Resources_Design.titleMovementImpossible);
            }
        }

        /// <summary>
        /// Check if the points are inside the floorplan
        /// </summary>
        /// <param name="points">Points</param>
        /// <returns>True if all the points are inside</returns>
        private bool CheckPointsInsideFloorPlan(IList<System.Windows.Point> points)
        {
            // The backdrop rectangle is converted to unzoomed units by dividing by the zoom; e.g.
            // left 100 and width 1000 at zoom 2 allow X from 50 to 550. Edges count as inside, and
            // an empty list returns true.
            var result = true;

            foreach (var pt in points)
            {
                if (pt.X < Canvas.GetLeft(Backdrop) / this.DesignOptions.Zoom ||
                    pt.X > (Canvas.GetLeft(Backdrop) / this.DesignOptions.Zoom) + (Backdrop.Width / this.DesignOptions.Zoom) ||
                    pt.Y < Canvas.GetTop(Backdrop) / this.DesignOptions.Zoom ||
                    pt.Y > (Canvas.GetTop(Backdrop) / this.DesignOptions.Zoom) + (Backdrop.Height / this.DesignOptions.Zoom))
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the point for graphical rectangle.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        /// <returns>List of Point.</returns>
        private IList<Point> GetPhysicalPointsForGraphicalRectangle(System.Windows.Shapes.Rectangle rectangle)
        {
            // The rectangle's canvas position and size are converted to unzoomed units; e.g. left
            // 200, top 100, width 400 and height 200 at zoom 2 give corners (100,50), (300,50),
            // (300,150) and (100,150).
            var top = Canvas.GetTop(rectangle) / this.DesignOptions.Zoom;
            var left = Canvas.GetLeft(rectangle) / this.DesignOptions.Zoom;
            var right = left + rectangle.Width / this.DesignOptions.Zoom;
            var bottom = top + rectangle.Height / this.DesignOptions.Zoom;

            Point topLeft = new Point(left, top);
            Point topRight = new Point(right, top);
            Point bottomLeft = new Point(left, bottom);
            Point bottomRight = new Point(right, bottom);

            // The corners go around the outline in order, so the overlap checks see a proper
            // polygon rather than crossed edges.
            return new List<Point>() { topLeft, topRight, bottomRight, bottomLeft };
        }

        /// <summary>
        /// Check if intersecting point with line and polygon
        /// </summary>
        /// <returns>True if intersect</returns>
        private bool CheckLinePolygonOverlap()
        {
            // The line's end points are used exactly as newLineZones holds them, with no zoom
            // conversion.
            var p1 = new Point(this.newLineZones.X1, this.newLineZones.Y1);
            var p2 = new Point(this.newLineZones.X2, this.newLineZones.Y2);

            var linePointList = new List<Point> { p1, p2 };

            // Zones and their sub zones are both checked, and the first overlap found ends the
            // search.
            foreach (var item in this.designViewModel.SelectedFloor.Zones)
            {
                if (this.designZoneHelper.PointCollectionsOverlapForPolygonZone(linePointList, item.Points))
                {
                    return true;
                }

                foreach (var subItem in item.SubZones)
                {
                    if (this.designZoneHelper.PointCollectionsOverlapForPolygonZone(linePointList, subItem.Points))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Method called to creating a new polygon
        /// </summary>
        /// <param name="points">Points of the polygon</param>
        /// <returns>The new polygon</returns>
        private Polygon CreatePolygon(IEnumerable<Point> points)
        {
            // The points are copied into a new PointCollection, so the caller's sequence is not
            // changed.
            var polygon = new Polygon();
            var pointColl = new PointCollection();
            foreach (var point in points)
            {
                pointColl.Add(point);
            }

            polygon.Points = pointColl;
            // TryFindResource returns null when the brush is missing, which leaves the polygon
            // without a visible stroke.
            polygon.Stroke = (Brush)Application.Current.TryFindResource("SEColor_SkyBlue");
            polygon.StrokeThickness = 5;
            this.DesignCanvas.Children.Add(polygon);

            // The polygon is stored in selectedPolygon, which CanvasPolygon_MouseUp later converts
            // and removes.
            this.selectedPolygon = polygon;

            return polygon;
        }

        /// <summary>
        /// Canvases the polygon_ mouse up.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void CanvasPolygon_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The handler detaches itself, so each drawing gesture is finished only once.
            this.DesignCanvas.MouseUp -= this.CanvasPolygon_MouseUp;

            if (this.selectedPolygon == null)
            {
                // Without a polygon, every Line on the canvas is removed, not only the drawing
                // segments.
                var tempLinePolygons = this.DesignCanvas.Children.OfType<Line>().ToList();

                foreach (var item in tempLinePolygons)
                {
                    this.DesignCanvas.Children.Remove(item);
                }

                return;
            }

            // Maximum number of points allowed in a polygon is 100
            if (this.selectedPolygon.Points.Count < 3 || this.selectedPolygon.Points.Count > 100)
            {
                // Only a polygon with too few points shows a warning; both rejected cases discard
                // the shape and the stored drawing points.
                if (this.selectedPolygon.Points.Count < 3)
                {
                    this.toasterWindow.NewToast(Criticity.Warning, Resources_Design.txtErrorPolygon2Points, Resources_Design.titleAddingImpossible);
                }

                this.DesignCanvas.Children.Remove(this.selectedPolygon);
                this.newPolygonPoints = null;
                return;
            }

            // Canvas points are divided by the zoom to get floor units; e.g. (300,200) at zoom 2
            // becomes (150,100).
            var newPoints = new PointCollection();

            foreach (var item in this.selectedPolygon.Points)
            {
                var newPoint = new Point(item.X / this.DesignOptions.Zoom, item.Y / this.DesignOptions.Zoom);
                newPoints.Add(newPoint);
            }

            this.selectedPolygon.Points = newPoints;

            var addResult = this.designViewModel.SelectedFloor.AddNewZone(this.selectedPolygon.Points.ToList(), false);

            // A null result means the floor refused the zone; the warning is the only feedback.
            if (addResult == null)
            {
                toasterWindow.NewToast(Criticity.Warning, Resources_Design.msgInvalidLevelOfRoom, Resources_Design.titleAddingImpossible);
            }

            // The temporary polygon is removed whether or not the zone was added.
            this.DesignCanvas.Children.Remove(this.selectedPolygon);
        }

        /// <summary>
        /// Checks if the rectangle intersect with another zone. (Intersection detection)
        /// </summary>
        /// <returns>True if it intersect</returns>
        private bool IsRectangleIntersect()
        {
           // The rectangle is converted to unzoomed corners before it is compared with zones and
           // sub zones.
           IList<Point> points = this.GetPhysicalPointsForGraphicalRectangle(this.selectedRectangle);
            foreach (var item in this.designViewModel.SelectedFloor.Zones)
            {
                if (this.designZoneHelper.PointCollectionsOverlap(points, item.Points))
                {
                    return true;
                }

                foreach (var subItem in item.SubZones)
                {
                    if (this.designZoneHelper.PointCollectionsOverlap(points, subItem.Points))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Is a subzone inside rectangle
        /// </summary>
        /// <returns>True if at least one sub zone present inside rectangle</returns>
        private bool IsAnySubzoneInsideRectangle()
        {
            IList<Point> points = this.GetPhysicalPointsForGraphicalRectangle(this.selectedRectangle);
            foreach (var item in this.designViewModel.SelectedFloor.Zones)
            {
                foreach (var subItem in item.SubZones)
                {
                    // A sub zone counts as inside when its outline does not overlap the rectangle
                    // and its first point lies within it; with no crossing, testing one vertex is
                    // enough.
                    if (!this.designZoneHelper.PointCollectionsOverlap(points, subItem.Points) &&
                        this.designZoneHelper.IsPointInsidePolygone(points, subItem.Points[0]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Turns scene mode on: it flags the options and the channel controls, listens for scene
        /// parameter changes, redirects channel clicks to scene handling and opens the scene side
        /// panel.
        /// </summary>
        private void ScenesMenuButton_Checked(object sender, RoutedEventArgs e)
        {
            this.DesignOptions.SceneMode = true;
            ProductChannelControl.SceneMode = true;
            // This subscription is removed again in ScenesMenuButton_Unchecked.
            this.designViewModel.NotifySceneParamChanged += this.DesignViewModel_NotifySceneParamChanged;

            this.designViewModel.SwitchToSceneMode();

            // Channel clicks on the canvas now add or remove the channel in the scene;
            // HandleChannelClickToSeeParams ignores them while SceneMode is set.
            this.DesignCanvas.AddHandler(ProductChannelControl.MouseClickEvent, new RoutedEventHandler(this.HandleChannelClickedSceneMode));
            this.project.CurrentOpenSidePanel = SidePanelEnum.SceneProduct;
            // Product parameters are cleared, since scene mode shows scene parameters instead.
            this.ParametersContent.Content = null;

        }

        /// <summary>
        /// Scenes the button is unchecked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ScenesMenuButton_Unchecked(object sender, RoutedEventArgs e)
        {
            // Each step of ScenesMenuButton_Checked is reversed here.
            this.DesignOptions.SceneMode = false;
            ProductChannelControl.SceneMode = false;
            this.designViewModel.NotifySceneParamChanged -= this.DesignViewModel_NotifySceneParamChanged;

            this.designViewModel.Filtering();
            this.designViewModel.SelectedScene = null;
            this.ParametersMenuButton.IsChecked = false;

            // A newly created delegate works for removal because delegates compare equal when they
            // share target and method.
            this.DesignCanvas.RemoveHandler(ProductChannelControl.MouseClickEvent, new RoutedEventHandler(this.HandleChannelClickedSceneMode));

            // Scenes are applied after the scene selection is cleared and filtering has run.
            this.designViewModel.ApplyScenes();

            this.project.CurrentOpenSidePanel = SidePanelEnum.Undefined;
        }

        /// <summary>
        /// Handle the channel clicked event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void HandleChannelClickedSceneMode(object sender, RoutedEventArgs e)
        {
            var args = (ChannelClickedEventArgs)e;
            // The view model decides whether the clicked channel is added to the selected scene or
            // removed from it.
            this.designViewModel.CheckAndAddOrRemoveChannelToScene(args.Channel);
        }

        /// <summary>
        /// Scenes the manager_ notify param changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DesignViewModel_NotifySceneParamChanged(object sender, EventArgs e)
        {
            var child = ParametersSceneContent.Content as SceneParametersViewModel;

            // The refresh happens only when the scene parameters panel holds a
            // SceneParametersViewModel; otherwise this does nothing.
            child?.RefreshParams();
        }

        private void WorkspaceButtonUp()
        {

            // The drag state is reset: cursor, capture and start point, so later moves no longer
            // scroll.
            this.Workspace.Cursor = Cursors.Arrow;
            this.Workspace.ReleaseMouseCapture();
            this.lastDragPoint = null;

            // Removing these handlers is harmless even if they are not attached.
            this.Workspace.MouseMove -= this.Workspace_OnMouseMove;
            this.Workspace.MouseLeftButtonUp -= this.Workspace_OnMouseLeftButtonUp;
            // Selection is cleared at the end of every drag-scroll, since this runs only through
            // the release handler that a drag attaches.
            UpdateSelectedItem(null, null, null);

        }


        #endregion
    }
}
