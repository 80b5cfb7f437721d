/*
 * Handles mouse-driven editing on the floor design canvas: moving a multi-item selection by one
 * offset, starting a drag-and-drop of a single product with a translucent image, drawing a new
 * link from a device channel, dragging the node of an existing link, and starting a link between
 * floors. Link creation runs as a chain of handlers that share fields. DragStarted sets
 * firstMember, startPoint and a temporary black Line. DragDelta stretches that line and records
 * the element under the cursor in hitConnector. DragCompleted reads both to build the link, or
 * hands over to CreateMultifloorLink_step1, which switches floors and waits for a click. Node
 * dragging follows the same pattern: the original position is saved, handlers are attached, and
 * NodeMoveDone detaches them.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using NLog;
using NLog.Fluent;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Adorners;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Controls.Toaster;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Options;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.UI.Design.Controls;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.Multifloor;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Solution;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.UI.Design.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Line = System.Windows.Shapes.Line;

namespace JaldeMex.Omega.UI.Design
{
    /// <summary>
    /// Interaction logic for DesignView.xaml
    /// </summary>
    public partial class DesignView : UserControl, IDragDropAdornerSupport
    {
        #region Methods

        #region SelectAll


        /// <summary>
        /// Shifts every selected item by the same offset, in unzoomed floor coordinates. Products
        /// go through MoveDevice. Link nodes get new X/Y values and are saved straight to the
        /// floor. A zone moves only if all of its shifted corners stay inside the floor plan;
        /// otherwise it stays where it was while the other items still move. Example: a
        /// displacement of (10, -5) moves a node at (40, 30) to (50, 25).
        /// </summary>
        private void RetrieveProductsCoordinatesOnMultiProductsDrop(double displacementX, double displacementY)
        {
            foreach (SelectableItem selectedItem in designViewModel.SelectedFloor.SelectedItems)
            {
                // The checks are separate ifs, not else-ifs, so an item is tested against all
                // three view-model types.
                if (selectedItem is ProductViewModel)
                {
                    ProductViewModel productVM = selectedItem as ProductViewModel;
                    // The new position is absolute: the item's current X/Y plus the displacement.
                    // MoveDevice receives a target position, not a delta.
                    double x = displacementX + selectedItem.X;
                    double y = displacementY + selectedItem.Y;
                    designViewModel.SelectedFloor.MoveDevice(productVM, x, y);
                }
                if (selectedItem is LinkViewModel)
                {
                    LinkViewModel linkVM = selectedItem as LinkViewModel;
                    double x = displacementX + selectedItem.X;
                    double y = displacementY + selectedItem.Y;
                    linkVM.X = x;
                    linkVM.Y = y;
                    // Without SaveCoordinates only the view model moves, and the floor domain
                    // keeps the old node position.
                    linkVM.SaveCoordinates(designViewModel.SelectedFloor.Floor);
                }
                if (selectedItem is ZoneViewModel)
                {
                    ZoneViewModel zoneVM = selectedItem as ZoneViewModel;
                    // Builds a shifted copy of the outline purely for the bounds check. The real
                    // move is left to MoveZoneIfPossible, which receives the raw displacement.
                    IList<System.Windows.Point> ptsTemp = new List<System.Windows.Point>();
                    foreach (var point in zoneVM.Points)
                    {
                        System.Windows.Point newPts = new System.Windows.Point(point.X + displacementX, point.Y + displacementY);
                        ptsTemp.Add(newPts);
                    }
                    if (CheckPointsInsideFloorPlan(ptsTemp))
                    {
                        designViewModel.SelectedFloor.MoveZoneIfPossible(zoneVM, displacementX, displacementY, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Handle the MouseMove event for a product, triggering the drag-and-drop process.
        /// </summary>
        /// <param name="sender">The source object that raised the event.</param>
        /// <param name="e">The event data for the MouseMove event.</param>
        private void HandleProductMouseMove(object sender, RoutedEventArgs e)
        {
            // A drag starts only after a mouse-down position was recorded and a single-item drag
            // was flagged, and never while a multi-selection drag is running.
            if (mouseDownPosition.HasValue
                && !multiDragStarted
                && singleDragStarted)
            {
                // Moves below the system drag threshold return early and leave mouseDownPosition
                // set, so a later MouseMove can still start the drag.
                if (!IsMovementBigEnough(mouseDownPosition.Value, Mouse.GetPosition(DesignCanvas)))
                {
                    return;
                }

                FrameworkElement frameworkElement = (FrameworkElement)e.OriginalSource;
                ProductViewModel productVM;
                // Icon overlays carry a ProductIconRepresentation, not the product itself, so the
                // product is reached through Parentdevice.
                if (frameworkElement.DataContext is ProductIconRepresentation icon)
                {
                    productVM = icon.Parentdevice;
                    // When the icon sits in a Grid overlay, the whole Grid is captured and used as
                    // the drag source, so the drag image shows the full overlay and not just the
                    // icon.
                    if (((ProductIconControl)frameworkElement).Parent is Grid overlay)
                    {
                        frameworkElement = overlay;
                    }
                }
                else
                {
                    // Any other source must have a ProductViewModel as DataContext, or this cast
                    // throws.
                    productVM = (ProductViewModel)frameworkElement.DataContext;
                }

                // Create a drag data object containing the product
                var data = new DataObject("Device", productVM);

                // Keep a visual image of the control that will be shown
                // after the cursor (adorner).
                var frameworkElementVisual = frameworkElement.CaptureVisual(
                    new Rect(0, 0, frameworkElement.ActualWidth, frameworkElement.ActualHeight)
                );
                if (frameworkElementVisual == null)
                {
                    // To avoid lauching a drag-and-drop on products that are not in a floor area.
                    return;
                }
                // The snapshot is sized to the element's rendered size and made slightly
                // transparent before it is wrapped in the adorner that follows the cursor.
                frameworkElementVisual.Opacity = 0.8;
                frameworkElementVisual.Width = frameworkElement.ActualWidth;
                frameworkElementVisual.Height = frameworkElement.ActualHeight;
                DragDropAdorner dddAdorner = new DragDropAdorner(this, frameworkElementVisual, true);
                AddAdorner(dddAdorner);

                // Only start dragging if the product was indeed dragged and not
                // released (no cancellation) or stealed to an other handler
                mouseDownPosition = null;

                // DoDragDrop blocks until the drop finishes or is cancelled. The drop side must
                // read the payload under the same "Device" format key. Clearing mouseDownPosition
                // beforehand keeps MouseMove events raised during the drag from starting a second
                // one.
                DragDrop.DoDragDrop(frameworkElement, data, DragDropEffects.Move);
            }
        }

        private void HandleProductMouseUp(object sender, RoutedEventArgs e)
        {
            // Outside scene and solution modes, a mouse-up ends any pending single drag and
            // refreshes the property view for the product. In those modes only the pending
            // mouse-down is cleared, and singleDragStarted keeps its value.
            if (!DesignOptions.SceneMode && !DesignOptions.SolutionMode)
            {
                mouseDownPosition = null;
                singleDragStarted = false;

                FrameworkElement frameworkElement = (FrameworkElement)e.OriginalSource;
                ProductViewModel productVM;
                if (frameworkElement.DataContext is ProductIconRepresentation icon)
                {
                    productVM = icon.Parentdevice;
                }
                else
                {
                    productVM = (ProductViewModel)frameworkElement.DataContext;
                }

                // The property view is updated only for products backed by a device or a load.
                // Other products are released without changing the selection.
                if (productVM.Device != null || productVM.Load!=null)
                {
                    // Update the property view
                    UpdateSelectedItem(productVM);
                }
            }
            else
            {
                mouseDownPosition = null;
            }
        }

        /// <summary>
        /// Check if the mouse movement was enough to start a drag and drop.
        /// </summary>
        /// <param name="initialMousePosition">The initial mouse position.</param>
        /// <param name="currentPosition">The current mouse position.</param>
        /// <returns></returns>
        public bool IsMovementBigEnough(Point initialMousePosition, Point currentPosition)
        {
            // Either axis alone can start a drag. With a threshold of 4 on both axes, a move of
            // (3, 5) qualifies because of Y, while (3, 3) does not.
            return Math.Abs(currentPosition.X - initialMousePosition.X) >= SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(currentPosition.Y - initialMousePosition.Y) >= SystemParameters.MinimumVerticalDragDistance;
        }
        #endregion

        #region Link creation

        /// <summary>
        /// Handle the DragStarted event on a channel, starting the link creation.
        /// </summary>
        /// <param name="sender">The source object that raised the event.</param>
        /// <param name="e">The event data for the DragStarted event.</param>
        private void HandleChannelDragStarted(object sender, RoutedEventArgs e)
        {
            // Links can be drawn only outside drawing mode and scene mode. In every other case
            // firstMember is left untouched, so the Delta and Completed handlers, which check it,
            // do nothing.
            if (!DesignOptions.CanDraw && !DesignOptions.SceneMode)
            {
                selectedConnector = (ProductChannelControl)e.OriginalSource;

                var channelVM = selectedConnector.DataContext as ChannelViewModel;

                if (channelVM != null)
                {
                    // A power-supply channel that is part of a central command can start a link
                    // only if it can pass scene data. Otherwise the handler returns before any
                    // link state is set up.
                    if (channelVM.ParentDevice.Type == ProductType.PowerSupply)
                    {
                        if (channelVM.IsInCentralCommand &&
                            // If PS in central command, can't create link if it's non transmittable for scenes
                            !channelVM.IsLinkableAndSceneCompatible)
                        {
                            return;
                        }
                    }

                    // Clears any target left over from an earlier drag. DragCompleted creates
                    // nothing unless DragDelta sets a new one.
                    hitConnector = null;

                    designViewModel.SelectedFloor.UnselectAllLinks();

                    // Reset the mutual compatibility highlighting in case the application seems to "freeze"
                    designViewModel.SelectedFloor.DisableLinkMemberCompatibility();

                    // OverrideCursor forces the pen cursor over the whole application until
                    // DragCompleted clears it.
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Pen;

                    // The start point is the centre of the channel control in DesignCanvas
                    // coordinates. These are zoomed coordinates, which is why the link midpoint is
                    // later divided by Zoom.
                    System.Windows.Point channelCoordinates = selectedConnector.TransformToAncestor(DesignCanvas).Transform(
                        new System.Windows.Point(selectedConnector.ActualWidth / 2, selectedConnector.ActualHeight / 2));

                    // A fresh LinkViewModel becomes the floor's selected link. It takes the
                    // floor's selected-link opacity, so it is drawn like other selected links
                    // while being built.
                    designViewModel.SelectedFloor.SelectedLink = new LinkViewModel(linkHelper)
                    {
                        Opacity = designViewModel.SelectedFloor.SelectedLinkOpacityForFloor
                    };
                    firstMember = channelVM;
                    startPoint = channelCoordinates;
                    // The rubber-band line starts at zero length, with both ends on the channel
                    // centre. DragDelta moves its second end.
                    newLine = new Line
                    {
                        Stroke = Brushes.Black,
                        StrokeThickness = 1,
                        X1 = startPoint.X,
                        Y1 = startPoint.Y,
                        X2 = startPoint.X,
                        Y2 = startPoint.Y,
                    };

                    DesignCanvas.Children.Add(newLine);
                    // If line is below the connector, the two start points will be covered...
                    // Do not know why it works anyway
                    Panel.SetZIndex(newLine, 0);
                }
            }
        }

        /// <summary>
        /// Returns every UIElement under the point, in WPF hit-test order with the topmost first.
        /// Hits that are not UIElements are skipped, but the walk continues past them. Collecting
        /// everything lets callers look past the temporary link line, which always lies under the
        /// cursor during a drag.
        /// </summary>
        private List<UIElement> GetElementsAtPoint(Visual visual, System.Windows.Point point)
        {
            // I know it is not sexy but I tried other VisualHelper classes.
            // And I did not find a simple way to look through or to not take into account
            // Certain objects (the line created for link)
            List<UIElement> invisibleElements = new List<UIElement>();

            // Filtering doesn't seem usefull because to go through the line we need to hit all the possible visual...
            // So we need to use no filter and just filter the useless thing manually
            VisualTreeHelper.HitTest(visual, null,
                (HitTestHelper) =>
                {
                    // Get visual
                    UIElement element = HitTestHelper.VisualHit as UIElement;
                    if (element != null)
                        invisibleElements.Add(element);

                    // Continue even if the visual isn't an UIElement
                    return HitTestResultBehavior.Continue;
                },
                new PointHitTestParameters(point));

            return invisibleElements;
        }

        /// <summary>
        /// Handle the DragDelta event on a channel, adjusting the target compatibility nodes.
        /// </summary>
        /// <param name="sender">The source object that raised the event.</param>
        /// <param name="e">The event data for the DragDelta event.</param>
        private void HandleChannelDragDelta(object sender, RoutedEventArgs e)
        {
            // Matches the entry conditions of DragStarted. The firstMember check also stops this
            // handler when the drag was refused, for example for a power supply that is not scene
            // compatible.
            if (DesignOptions.CanDraw || DesignOptions.SceneMode || firstMember == null)
            {
                return;
            }
            // Reset the mutual compatibility highlighting in case the application seems to "freeze"
            designViewModel.SelectedFloor.DisableLinkMemberCompatibility();

            DesignOptions.ShowCompatibility = true;
            Point newLineEnd = Mouse.GetPosition(DesignCanvas);

            // Take in account only visible elements excluding the created line
            UIElement hit = GetElementsAtPoint(DesignCanvas, newLineEnd).FirstOrDefault((o) => !(o is Line));

            Rectangle rectangle = hit as Rectangle;
            if (rectangle != null)
            {
                // A multifloor channel becomes the target without any compatibility check. Its
                // link is finished across floors in CreateMultifloorLink_step1.
                if (rectangle.DataContext is MultifloorChannelViewModel)
                {
                    hitConnector = rectangle;
                }
                else
                {
                    // For an ordinary channel, the target is recorded and compatibility is checked
                    // against the channel's whole parent product, not against the single channel.
                    ChannelViewModel channelVM = rectangle.DataContext as ChannelViewModel;
                    if (channelVM != null)
                    {
                        hitConnector = rectangle;

                        ProductViewModel endProduct = channelVM.ParentDevice;

                        linkHelper.CheckLinkMemberCompatibility(firstMember, endProduct, null, designViewModel.SelectedFloor.Links);
                    }
                }
            }
            else
            {
                // Ellipses are link nodes. Hovering over one checks the first channel against the
                // existing link instead of against a product.
                Ellipse path = hit as Ellipse;
                if (path != null)
                {
                    LinkViewModel endLink = path.DataContext as LinkViewModel;
                    if (endLink != null)
                    {
                        hitConnector = path;

                        linkHelper.CheckLinkMemberCompatibility(firstMember, null, endLink, designViewModel.SelectedFloor.Links);
                    }
                }
                else
                {
                    // Hovering over a device image highlights compatibility but clears
                    // hitConnector, so releasing over an image creates no link. Only channel
                    // rectangles and nodes are valid drop targets.
                    if (hit is System.Windows.Controls.Image image)
                    {
                        hitConnector = null;

                        if (image.DataContext is ProductIconRepresentation icon)
                        {
                            linkHelper.CheckLinkMemberCompatibility(firstMember, icon.Parentdevice, null, designViewModel.SelectedFloor.Links);
                        }
                        else if (image.DataContext is ProductViewModel product)
                        {
                            linkHelper.CheckLinkMemberCompatibility(firstMember, product, null, designViewModel.SelectedFloor.Links);
                        }
                    }
                    else
                    {
                        hitConnector = null;
                    }
                }
            }

            // The line follows the cursor in canvas coordinates, while auto-scrolling uses the
            // position relative to ContainerGrid, so dragging near the visible edge scrolls the
            // view.
            if (newLine != null)
            {
                newLine.X2 = newLineEnd.X;
                newLine.Y2 = newLineEnd.Y;

                Point positionGrid = Mouse.GetPosition(ContainerGrid);
                AutoScroll(positionGrid.X, positionGrid.Y);
            }
        }

        /// <summary>
        /// Handle the DragCompleted event on a channel, creating the link.
        /// </summary>
        /// <param name="sender">The source object that raised the event.</param>
        /// <param name="e">The event data for the DragCompleted event.</param>
        private void HandleChannelDragCompleted(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!DesignOptions.CanDraw && !DesignOptions.SceneMode && firstMember != null)
                {
                    // Compatibility highlighting and the pen cursor are turned off before any
                    // outcome is handled, so every path below leaves them reset.
                    DesignOptions.ShowCompatibility = false;
                    System.Windows.Input.Mouse.OverrideCursor = null;

                    ChannelViewModel secondMember = null;
                    bool isToNode = false;

                    if (hitConnector != null)
                    {
                        if (hitConnector is Rectangle)
                        {
                            // A multifloor target leaves newLine in place and returns at once.
                            // CreateMultifloorLink_step1 removes it and draws a new line from the
                            // multifloor channel on the target floor.
                            if (((Rectangle)hitConnector).DataContext is MultifloorChannelViewModel)
                            {
                                CreateMultifloorLink_step1();
                                return;
                            }
                            else if (((Rectangle)hitConnector).DataContext is ChannelViewModel)
                            {
                                secondMember = hitConnector.DataContext as ChannelViewModel;
                            }
                        }
                        // Dropping on a node joins an existing link. firstMember is passed as both
                        // members, and that link becomes the selected link for AddOrUpdateLink.
                        if (hitConnector is Ellipse)
                        {
                            isToNode = true;
                            secondMember = firstMember;
                            LinkViewModel existingLinkVM = hitConnector.DataContext as LinkViewModel;
                            designViewModel.SelectedFloor.SelectedLink = existingLinkVM;
                        }
                    }

                    // A release over empty space, an image or an unknown rectangle only removes
                    // the temporary line.
                    if (hitConnector == null || secondMember == null)
                    {
                        DesignCanvas.Children.Remove(newLine);
                        newLine = null;
                        firstMember = null;
                        return;
                    }

                    double xCoord = 0;
                    double yCoord = 0;
                    // Only a channel-to-channel link gets a position: the midpoint of the two
                    // channel centres, converted to unzoomed floor coordinates. Example: start
                    // (100, 60), target (300, 140), zoom 2 gives (100, 50). For a node drop the
                    // point stays (0, 0).
                    if (hitConnector is Rectangle)
                    {
                        System.Windows.Point hitConnectorCoordinates = hitConnector.TransformToAncestor(DesignCanvas).Transform(
                            new System.Windows.Point(hitConnector.ActualWidth / 2, hitConnector.ActualHeight / 2));
                        xCoord = (startPoint.X + hitConnectorCoordinates.X) / 2 / DesignOptions.Zoom;
                        yCoord = (startPoint.Y + hitConnectorCoordinates.Y) / 2 / DesignOptions.Zoom;
                    }
                    System.Windows.Point coords = new System.Windows.Point(xCoord, yCoord);
                    // Stores the target channel in a field, so it is still available after this
                    // handler returns.
                    this.secondMember = secondMember;

                    string errorText;
                    LinkCreationStatus linkStatus = linkHelper.AddOrUpdateLink(
                        designViewModel.SelectedFloor.Floor, designViewModel.SelectedFloor, firstMember, secondMember, coords, isToNode, out errorText);

                    // AddOrUpdateLink can both return a status and report extra error text. Each
                    // is shown as its own warning toast, so one drop can raise two toasts.
                    if (!string.IsNullOrEmpty(errorText))
                    {
                        this.toasterWindow.NewToast(Criticity.Warning, errorText, Resources_Design.titleWarning);
                    }

                    if (linkStatus == LinkCreationStatus.NotCompatible)
                    {
                        this.toasterWindow.NewToast(Criticity.Warning, Resources_Design.txtLinkError, Resources_Design.errorIncompatibleLink);
                    }
                    if (linkStatus == LinkCreationStatus.SingleLinkAllowed)
                    {
                        this.toasterWindow.NewToast(Criticity.Warning, Resources_Design.txtSingleLinkAllowedError, Resources_Design.errorIncompatibleLink);
                    }

                    // On every normal exit past this point, the temporary line is removed and
                    // firstMember cleared, which stops later DragDelta calls for this drag.
                    DesignCanvas.Children.Remove(newLine);
                    newLine = null;
                    firstMember = null;
                }
            }
            catch (Exception e2)
            {
                // Any exception during link creation is logged, the temporary line and first
                // member are cleared as on success, and a modal error dialog is shown. The
                // exception does not leave this handler.
                logger.Error(e2, "Exception in HandleChannelDragCompleted: {0}", e2);
                DesignCanvas.Children.Remove(newLine);
                newLine = null;
                firstMember = null;
                dialogService.ShowDialog(Resources_Design.msgErrorCreateLink
                                        , true
                                        , Resources_Design.errorModalTitle
                                        , DialogServiceButtons.OK
                                        , DialogServiceIcon.Error,
                                        "", "");
            }
        }

        /// <summary>
        /// Callback for an extern MoveMouse which invalid some links to device.
        /// </summary>
        /// <param name="sender">The source object that raised the event.</param>
        /// <param name="e">The event data for the LinkInvalidationSuggested event.</param>
        private void HandleLinkInvalidationSuggested(object sender, RoutedEventArgs e)
        {
            // Passes the routed event to LinkCanvas so links attached to the channel get
            // refreshed. The cast requires the raiser to send LinkInvalidationSuggestedEventArgs.
            LinkCanvas.UpdateLinksToChannel((LinkInvalidationSuggestedEventArgs)e);
        }

        #endregion

        #region Interaction with link & links points

        /// <summary>
        /// Handle a selected link and update the selected item.
        /// </summary>
        /// <param name="sender">The source object that raised the event.</param>
        /// <param name="e">The event data for the LinkClicked event.</param>
        private void HandleLineClicked(object sender, RoutedEventArgs e)
        {
            // Link clicks are ignored in solution mode. Otherwise the view takes keyboard focus
            // and the clicked channel and link become the selection.
            if (DesignOptions.SolutionMode)
            {
                return;
            }
            this.Focus();
            var args = (LinkClickedEventArgs)e;
            UpdateSelectedItem(args.Channel, args.Link);
        }

        private void HandleNodeClicked(object sender, RoutedEventArgs e)
        {
            // Clicking a node selects its link right away. Setting up the drag is queued on the
            // dispatcher, so the handlers attach only after this click has finished routing.
            // e.Handled stops the click from reaching parent handlers.
            if (DesignOptions.CanDraw || DesignOptions.SolutionMode)
            {
                return;
            }

            var args = (LinkClickedEventArgs)e;
            UpdateSelectedItem(null, args.Link);
            
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
            {
                // The original position is kept so the node can snap back when the move is
                // cancelled or ends outside the floor plan.
                nodeBeingDraggedVM = args.Link;
                nodeBeingDraggedOriginalPosition = new System.Windows.Point(nodeBeingDraggedVM.X, nodeBeingDraggedVM.Y);

                nodeBeingDraggedControl = (UserControl)e.OriginalSource;
                nodeBeingDraggedControl.MouseMove += this.HandleNodeMouseMove;
                nodeBeingDraggedControl.MouseUp += this.HandleNodeMouseUp;
                // The Workspace handler also follows the mouse when it leaves the node control, so
                // fast moves do not lose the node.
                Workspace.MouseMove += Workspace_HandleNodeMouseMove;
            }));

            e.Handled = true;
        }

        private void Workspace_HandleNodeMouseMove(object sender, MouseEventArgs e)
        {
            //Calculate position in Design
            Point imagePosition = e.GetPosition(DesignCanvas);
            if (nodeBeingDraggedControl != null)
            {
                // Converts the canvas position to unzoomed floor coordinates. Example: with zoom
                // 2, a mouse at (300, 140) puts the node at (150, 70).
                nodeBeingDraggedVM.X = (imagePosition.X / DesignOptions.Zoom);
                nodeBeingDraggedVM.Y = (imagePosition.Y / DesignOptions.Zoom);
            }
        }

        private void HandleNodeMouseMove(object sender, MouseEventArgs e)
        {
            // This handler is attached only while a node drag is active. Being called without a
            // dragged node throws right away.
            if (nodeBeingDraggedVM == null)
            {
                e.Handled = true;
                throw new InvalidOperationException("Should never be called!");
            }

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point mousePosition = System.Windows.Input.Mouse.GetPosition(DesignCanvas);
                // Outside the canvas bounds the cursor shows "No", but the node still follows the
                // mouse. MoveNode later decides whether the final position is kept.
                if (mousePosition.X < 0 || mousePosition.Y < 0
                    || mousePosition.X > DesignCanvas.ActualWidth || mousePosition.Y > DesignCanvas.ActualHeight)
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.No;
                }
                else
                {
                    System.Windows.Input.Mouse.OverrideCursor = null;
                }
                
                nodeBeingDraggedVM.X = (mousePosition.X/DesignOptions.Zoom);
                nodeBeingDraggedVM.Y = (mousePosition.Y / DesignOptions.Zoom);
            }
            else
            {
                // Something went wrong, cancel node move
                nodeBeingDraggedVM.X = nodeBeingDraggedOriginalPosition.X;
                nodeBeingDraggedVM.Y = nodeBeingDraggedOriginalPosition.Y;
                NodeMoveDone();
            }
            
            e.Handled = true;
        }

        private void HandleNodeMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The original position is passed as the fallback. MoveNode restores it if the drop
            // point lies outside the floor plan.
            MoveNode(nodeBeingDraggedOriginalPosition, designViewModel.SelectedFloor.Floor);
            NodeMoveDone();

            e.Handled = true;
        }

        /// <summary>
        /// Detaches all three handlers attached in HandleNodeClicked and clears the cursor
        /// override. It dereferences nodeBeingDraggedControl, so it must run exactly once per node
        /// drag.
        /// </summary>
        private void NodeMoveDone()
        {
            nodeBeingDraggedControl.MouseMove -= this.HandleNodeMouseMove;
            nodeBeingDraggedControl.MouseUp -= this.HandleNodeMouseUp;
            nodeBeingDraggedControl = null;
            nodeBeingDraggedVM = null;
            this.Workspace.MouseMove -= Workspace_HandleNodeMouseMove;
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Save the new coordinates of the moved node.
        /// </summary>
        private bool MoveNode(System.Windows.Point oldPosition, Domain floor)
        {
            // Checks the node position against the floor plan as a one-point list. A position
            // outside is replaced by oldPosition and the method returns false.
            bool success = true;
            System.Windows.Point nodePoint = new System.Windows.Point(nodeBeingDraggedVM.X, nodeBeingDraggedVM.Y);
            var linkportPointList = new List<System.Windows.Point>
            {
                nodePoint
            };
            if (!CheckPointsInsideFloorPlan(linkportPointList))
            {
                nodeBeingDraggedVM.X = oldPosition.X;
                nodeBeingDraggedVM.Y = oldPosition.Y;
                success = false;
            }

            // Coordinates are saved in both cases, so a rejected move writes the restored position
            // back to the floor.
            nodeBeingDraggedVM.SaveCoordinates(floor);
            return success;
        }
        #endregion

        #region Multifloor link creation
        /// <summary>
        /// Create a link between multifloor channel.
        /// </summary>
        private void CreateMultifloorLink_step1()
        {
            // With fewer than two floors there is no other floor to link to. Multifloor mode is
            // torn down, exactly as a cancelling canvas click does, and the temporary line is
            // removed.
            if (designViewModel.Floors.Count < 2)
            {
                DesignOptions.ShowCompatibility = false;
                DesignCanvas.Cursor = System.Windows.Input.Cursors.Arrow;
                ProductChannelControl.MultifloorLinkCreationMode = false;
                DesignCanvas.MouseMove -= this.Canvas_MouseMove;
                DesignCanvas.MouseLeftButtonDown -= this.Canvas_MouseLeftButtonDown;
                DesignCanvas.RemoveHandler(ProductChannelControl.MouseClickEvent, new RoutedEventHandler(this.HandleChannelClicked));
                DesignCanvas.Children.Remove(newLine);
                newLine = null;
                return;
            }
            else if (designViewModel.Floors.Count > 2)
            {
                // floor switch
                // get multifloor channel association
                MultifloorSwitchingControl msControl = new MultifloorSwitchingControl(designViewModel);
                // With three or more floors the user picks the target floor in a modal dialog.
                // Cancelling it runs the same teardown as above.
                dialogService.ShowDialog(msControl, msControl.ViewModel, true, Resources_Design.titleMultifloorSwitchingControl, "", "");
                if (msControl.ViewModel.ButtonResult == DialogResult.OK)
                {
                    // swith between floors
                    rootPointFirstFloor = GetMultifloorRootPoint();
                    firstFloor = designViewModel.SelectedFloor;
                    designViewModel.SelectedFloor = msControl.ViewModel.SelectedFloor;
                }
                else
                {
                    DesignOptions.ShowCompatibility = false;
                    DesignCanvas.Cursor = System.Windows.Input.Cursors.Arrow;
                    ProductChannelControl.MultifloorLinkCreationMode = false;
                    DesignCanvas.MouseMove -= this.Canvas_MouseMove;
                    DesignCanvas.MouseLeftButtonDown -= this.Canvas_MouseLeftButtonDown;
                    DesignCanvas.RemoveHandler(ProductChannelControl.MouseClickEvent, new RoutedEventHandler(this.HandleChannelClicked));
                    DesignCanvas.Children.Remove(newLine);
                    newLine = null;
                    return;
                }
            }
            else if (designViewModel.Floors.Count == 2)
            {
                rootPointFirstFloor = GetMultifloorRootPoint();
                firstFloor = designViewModel.SelectedFloor;
                // With exactly two floors the other floor is chosen without asking.
                designViewModel.SelectedFloor = designViewModel.Floors.Where(f => f != firstFloor).FirstOrDefault();
            }

            designViewModel.SelectedFloor.UnselectAllLinks();

            // Reset the mutual compatibility highlighting in case the application seems to "freeze"
            designViewModel.SelectedFloor.DisableLinkMemberCompatibility();

            // From here on the view is on the target floor. The pen cursor is set on DesignCanvas,
            // not through OverrideCursor, because DragCompleted already cleared the override.
            DesignCanvas.Cursor = System.Windows.Input.Cursors.Pen;

            MultifloorChannelViewModel multifloorChannelVM = designViewModel.MultifloorChannelVM;

            // The new line starts at the centre of the multifloor channel control as laid out on
            // the target floor.
            System.Windows.Point channelCoordinates = MultifloorChannelControl.TransformToAncestor(DesignCanvas).Transform(
               new System.Windows.Point(MultifloorChannelControl.ActualWidth / 2, MultifloorChannelControl.ActualHeight / 2));
            rootPointSecondFloor = GetMultifloorRootPoint();

            if (multifloorChannelVM != null)
            {
                designViewModel.SelectedFloor.SelectedLink = new LinkViewModel(linkHelper)
                {
                    Opacity = designViewModel.SelectedFloor.SelectedLinkOpacityForFloor
                };
                // The new link is named for its multifloor node from the default building before
                // any second channel is chosen.
                designViewModel.SelectedFloor.SelectedLink.ComputeMultifloorLinkNodeName(designViewModel.DefaultBuilding);
                
                startPoint = channelCoordinates;
                // Removes the line left from the first floor before a new one is created, so only
                // one temporary line exists at a time.
                DesignCanvas.Children.Remove(newLine);
                newLine = new Line
                {
                    Stroke = Brushes.Black,
                    StrokeThickness = 1,
                    X1 = startPoint.X,
                    Y1 = startPoint.Y,
                    X2 = startPoint.X,
                    Y2 = startPoint.Y,
                };

                DesignCanvas.Children.Add(newLine);
                // If line is below the connector, the two start points will be covered...
                // Do not know why it works anyway
                Panel.SetZIndex(newLine, 0);

                // Enters multifloor mode: mouse moves go to Canvas_MouseMove, a left click on the
                // canvas cancels, and channel clicks are routed to HandleChannelClicked. Every
                // teardown path in this file removes exactly these three subscriptions.
                ProductChannelControl.MultifloorLinkCreationMode = true;
                DesignCanvas.MouseMove += Canvas_MouseMove;
                DesignCanvas.MouseLeftButtonDown += Canvas_MouseLeftButtonDown;
                DesignCanvas.AddHandler(ProductChannelControl.MouseClickEvent, new RoutedEventHandler(this.HandleChannelClicked));
            }
        }

        private Point GetMultifloorRootPoint()
        {
            // The root point is the control's Canvas position plus twice its size, both divided by
            // zoom. Example: left 100, width 20, zoom 2 gives 50 + 20 = 70.
            double x = (Canvas.GetLeft(MultifloorChannelControl) / DesignOptions.Zoom) + ((MultifloorChannelControl.ActualWidth * 2)/ DesignOptions.Zoom);
            double y = (Canvas.GetTop(MultifloorChannelControl) / DesignOptions.Zoom) + ((MultifloorChannelControl.ActualHeight * 2) / DesignOptions.Zoom);
            return new Point(x, y);
        }

        /// <summary>
        /// Cancel the multifloor link creation.
        /// </summary>
        private void Canvas_MouseLeftButtonDown(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Outside drawing mode, any left click on the canvas cancels multifloor link creation.
            // The handler unsubscribes itself, so it runs once per creation attempt.
            if (!DesignOptions.CanDraw)
            {
                DesignOptions.ShowCompatibility = false;
                DesignCanvas.Cursor = System.Windows.Input.Cursors.Arrow;
                ProductChannelControl.MultifloorLinkCreationMode = false;
                DesignCanvas.MouseMove -= this.Canvas_MouseMove;
                DesignCanvas.MouseLeftButtonDown -= this.Canvas_MouseLeftButtonDown;
                // RemoveHandler works with a new delegate instance because delegates compare equal
                // when target and method match.
                DesignCanvas.RemoveHandler(ProductChannelControl.MouseClickEvent, new RoutedEventHandler(this.HandleChannelClicked));
                DesignCanvas.Children.Remove(newLine);
                newLine = null;
            }
        }
        #endregion
        #endregion
    }
}
