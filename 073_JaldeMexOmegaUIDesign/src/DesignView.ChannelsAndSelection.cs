/*
 * Drives the floor-plan canvas of the design screen. While a multifloor link is being drawn,
 * Canvas_MouseMove hit-tests the pointer, records the candidate target in hitConnector and
 * highlights compatibility against firstMember. HandleChannelClicked then reads that target to
 * finish the link across floors, and CleanStateChannelClicked tears the drawing mode down.
 * Grid_MouseDown, Grid_MouseMove and Grid_MouseUp run box selection through mouseDown,
 * mouseDownPos and SelectionBox. UpdateSelectedItem forwards each click to the selected floor and
 * fills the parameters panel. The rest handles the drag adorner, JPEG thumbnails for reports,
 * project version checks, the resize-solution preview, help panels and view options.
 */
using NLog;
using JaldeMex.Omega.Common;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Adorners;
using JaldeMex.Omega.Common.Controls.Toaster;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Commands;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Modules.Import;
using JaldeMex.Omega.UI.Design.Controls;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Parameters;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.UI.Design.Scene;
using JaldeMex.Omega.Services;
using System;using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using Windows = System.Windows;
using System.Drawing.Imaging;

namespace JaldeMex.Omega.UI.Design
{
    /// <summary>
    ///     Interaction logic for DesignView.xaml
    /// </summary>
    public partial class DesignView : UserControl, IDragDropAdornerSupport
    {
        /// <summary>
        ///     Tracks the pointer while a link is being drawn.
        /// </summary>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            // Tracking runs only while drawing is off. Each move first clears the previous
            // compatibility marks on the selected floor, then checks the element under the pointer
            // against firstMember so the valid targets can be shown.
            if (!DesignOptions.CanDraw)
            {
                designViewModel.SelectedFloor.DisableLinkMemberCompatibility();
                DesignOptions.ShowCompatibility = true;
                // InputHitTest returns the topmost element under the pointer in canvas
                // coordinates. Its shape type and DataContext decide which kind of target the
                // pointer is over.
                DependencyObject hitElement = DesignCanvas.InputHitTest(Mouse.GetPosition(DesignCanvas)) as DependencyObject;

                if (hitElement is Rectangle)
                {
                    // A multifloor channel is stored as the target but gets no compatibility
                    // check.
                    if (((Rectangle)hitElement).DataContext is MultifloorChannelViewModel)
                    {
                        hitConnector = hitElement as Rectangle;
                    }
                    else if (((Rectangle)hitElement).DataContext is ChannelViewModel)
                    {
                        // hitConnector is the state HandleChannelClicked reads on the next click,
                        // so it must always hold the last element hovered.
                        hitConnector = hitElement as Rectangle;
                        ProductViewModel parentProduct = ((ChannelViewModel)hitConnector.DataContext).ParentDevice;
                        linkHelper.CheckLinkMemberCompatibility(firstMember, parentProduct, null, designViewModel.SelectedFloor.Links);
                    }
                }

                else if (hitElement is Ellipse)
                {
                    // Ellipses carry links, so hovering one checks whether firstMember could join
                    // that existing link rather than a product.
                    if (((Ellipse)hitElement).DataContext is LinkViewModel)
                    {
                        hitConnector = hitElement as Ellipse;
                        LinkViewModel theLink = hitConnector.DataContext as LinkViewModel;
                        linkHelper.CheckLinkMemberCompatibility(firstMember, null, theLink, designViewModel.SelectedFloor.Links);
                    }
                }

                else if (hitElement is Image)
                {
                    // Images clear hitConnector, so a click over a product icon never completes a
                    // link; they only drive the compatibility display.
                    hitConnector = null;

                    if (((Image)hitElement).DataContext is ProductIconRepresentation)
                    {
                        ProductIconRepresentation theProductIcon = ((Image)hitElement).DataContext as ProductIconRepresentation;
                        linkHelper.CheckLinkMemberCompatibility(firstMember, theProductIcon.Parentdevice, null, designViewModel.SelectedFloor.Links);
                    }

                    // for legacy configuration file 
                    if (((Image)hitElement).DataContext is ProductViewModel)
                    {
                        ProductViewModel theProduct = ((Image)hitElement).DataContext as ProductViewModel;
                        linkHelper.CheckLinkMemberCompatibility(firstMember, theProduct, null, designViewModel.SelectedFloor.Links);
                    }
                }
                else
                {
                    // Any other element clears the target, so a click over empty space cancels the
                    // link being drawn.
                    hitConnector = null;
                }

                // The start of the temporary line stays fixed and its end follows the pointer. The
                // link line and the zone line are each updated when present.
                if (newLine != null)
                {
                    endPoint = Mouse.GetPosition(DesignCanvas);

                    newLine.X2 = endPoint.X;
                    newLine.Y2 = endPoint.Y;
                }


                if (newLineZones != null)
                {
                    endPoint = Mouse.GetPosition(DesignCanvas);

                    newLineZones.X2 = endPoint.X;
                    newLineZones.Y2 = endPoint.Y;
                }
            }
        }

        /// <summary>
        ///     Function called by the event HandleChannelClicked.
        /// </summary>
        private void HandleChannelClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Compatibility marks are hidden first, so they disappear whether the link is then
                // created, refused or cancelled.
                DesignOptions.ShowCompatibility = false;
                this.DesignCanvas.Cursor = Cursors.Arrow;
                ChannelViewModel theChannel = null;
                bool isMember = false;

                if (hitConnector != null)
                {
                    if (hitConnector is Rectangle)
                    {
                        // A multifloor channel is not accepted as a target, and the handler
                        // returns here without creating a link.
                        if (((Rectangle)hitConnector).DataContext is MultifloorChannelViewModel)
                        {
                            Console.WriteLine("HACK_NGN : not possible to create a link from another floor to the multifloor channel => check user behavior is correct");
                            return;
                        }
                        else if (((Rectangle)hitConnector).DataContext is ChannelViewModel)
                        {
                            theChannel = hitConnector.DataContext as ChannelViewModel;
                        }
                    }

                    if (hitConnector is Ellipse)
                    {
                        // Dropping onto a link ellipse turns the operation into a membership
                        // change. The channel passed on is firstMember itself, isMember is set,
                        // and the link becomes the floor's SelectedLink.
                        isMember = true;
                        theChannel = this.firstMember;

                        LinkViewModel l = hitConnector.DataContext as LinkViewModel;
                        designViewModel.SelectedFloor.SelectedLink = l;
                    }
                }

                // With no usable target, only the temporary line is removed. The mouse and click
                // handlers stay attached, so the user can click another target.
                if (hitConnector == null || theChannel == null)
                {
                    // Delete temporary arrow
                    this.DesignCanvas.Children.Remove(newLine);
                    newLine = null;
                    return;
                }

                // Source connector is valid
                this.secondMember = theChannel;

                // These links must span two floors, so a target on the floor where drawing began
                // is refused with a dialog and the drawing state is reset.
                if (designViewModel.SelectedFloor == firstFloor)
                {
                    this.dialogService.ShowDialog(Resources_Design.msgErrorCreateMultiFloorLinkOnSameFloor,
                        true,
                        Resources_Design.errorModalTitle,
                        DialogServiceButtons.OK,
                        DialogServiceIcon.None);
                    CleanStateChannelClicked();
                    return;
                }

                string errMessage;
                // At this point the selected floor is the target floor. It is passed together with
                // rootPointSecondFloor, while firstFloor goes with rootPointFirstFloor. A
                // non-empty errMessage means the helper refused the addition or change.
                this.linkHelper.AddOrUpdateLink(designViewModel.DefaultBuilding,
                                                    firstFloor,
                                                    this.firstMember,
                                                    this.secondMember,
                                                    rootPointFirstFloor,
                                                    isMember,
                                                    out errMessage,
                                                    designViewModel.SelectedFloor, // current floor
                                                    rootPointSecondFloor);

                // Display an error message if the addition or modification refused.
                if (!String.IsNullOrEmpty(errMessage))
                {
                    toasterWindow.NewToast(Criticity.Warning, errMessage, Resources_Design.titleWarning);
                }

                // The view switches back to the floor where the link was started.
                designViewModel.SelectedFloor = firstFloor;

                CleanStateChannelClicked();
            }
            catch (Exception ex)
            {
                // On any exception, firstMember is cleared before the cleanup, so no half-built
                // link carries over into the next attempt.
                logger.Error(ex, "Exception in HandleChannelClicked: {0}", ex);
                // Remove the link creation and reset CurrentlyDrawnLink
                firstMember = null;
                CleanStateChannelClicked();

                dialogService.ShowDialog(Resources_Design.msgErrorCreateLink,
                      true,
                      Resources_Design.errorModalTitle,
                      DialogServiceButtons.OK,
                      DialogServiceIcon.None);
            }
        }

        /// <summary>
        /// Ends the multifloor drawing mode after a success, a refusal or an error. It clears the
        /// static creation flag on ProductChannelControl and detaches the canvas mouse handlers and
        /// the channel click handler, so later canvas clicks no longer complete links. It also
        /// removes the temporary line.
        /// </summary>
        private void CleanStateChannelClicked()
        {
            DesignOptions.ShowCompatibility = false;
            JaldeMex.Omega.UI.Design.Controls.ProductChannelControl.MultifloorLinkCreationMode = false;
            DesignCanvas.MouseMove -= Canvas_MouseMove;
            DesignCanvas.MouseLeftButtonDown -= Canvas_MouseLeftButtonDown;

            // RemoveHandler compares delegates by target and method, so a new RoutedEventHandler
            // over the same method detaches the one added earlier.
            DesignCanvas.RemoveHandler(Controls.ProductChannelControl.MouseClickEvent, new RoutedEventHandler(HandleChannelClicked));

            DesignCanvas.Cursor = Cursors.Arrow;
            // Delete temporary arrow
            DesignCanvas.Children.Remove(newLine);
            newLine = null;
        }

        /// <summary>
        ///     Function called when an item is clicked.
        /// </summary>
        private void UpdateSelectedItem(SelectableItem newSelectedItem = null, LinkViewModel parentLink = null, ChannelViewModel channelClicked = null)
        {
            // The filtering refresh runs only outside scene mode.
            if (!DesignOptions.SceneMode)
            {
                designViewModel.Filtering();
            }           
            (ParametersContent.Content as ProductParametersViewModel)?.UnsubscribeEvents();

            // The previous product panel's subscriptions are released just above, before the
            // content is cleared, so an old panel stops reacting to floor events.
            ParametersContent.Content = null;

            // Multiple selection is on when Shift alone or Control alone is held, or when the
            // toolbar toggle is checked. Holding Shift and Control together matches neither
            // comparison and does not count.
            bool multipleSelection = Keyboard.Modifiers == ModifierKeys.Shift ||
                                     Keyboard.Modifiers == ModifierKeys.Control ||
                                     MultipleSelectionButton.IsChecked.Value;

            // The floor applies the selection change itself; the rest of this method only decides
            // what the parameters panel shows.
            designViewModel.SelectedFloor?.UpdateSelectedItemOnFloor(newSelectedItem, parentLink, multipleSelection);

            ProductParametersViewModel productVM = null;
            ProductViewModel productToSelect = newSelectedItem as ProductViewModel;
            bool shouldUnselectProductChannels = false;


            // A product panel is built only for a single product selection. In multiple selection,
            // a product falls through to the branches below.
            if (productToSelect != null && !multipleSelection)
            {
                if (productToSelect.Channels.Count > 0)
                {
                    // All channels of the product are deselected first. Then, when a channel was
                    // clicked and the product has a Device, only that channel is marked selected.
                    productToSelect.Channels.ToList().ForEach(c => c.IsSelected = false);

                    if (channelClicked != null && productToSelect.Device != null)
                    {
                        productToSelect.Channels.ToList().Where(c => c == channelClicked).FirstOrDefault().IsSelected = true;

                        shouldUnselectProductChannels = true;
                    }
                }

                productVM = new ProductParametersViewModel(productToSelect, designViewModel.SelectedFloor, linkHelper, channelHelper);
            }

            if (productVM != null)
            {
                ParametersContent.Content = productVM;

                // The clicked channel is also sent through the panel's ChannelSelectionChanged
                // command, when it can execute, so the panel opens on that channel.
                if (shouldUnselectProductChannels)
                {
                    if (channelClicked != null && productVM.ChannelSelectionChanged.CanExecute(channelClicked))
                    {
                        productVM.ChannelSelectionChanged.Execute(channelClicked);
                    }
                }

                ParametersMenuButton.IsChecked = true;
            }
            else if (newSelectedItem is ChannelViewModel && (configSettings.IsIntegratorVersion || AppPreferences.AppSettings.KonamiCode.Instance.IsAdmin))
            {
                // A clicked channel shows its parent link in the panel only for the integrator
                // version or for admin users.
                ParametersContent.Content = parentLink;
                ParametersMenuButton.IsChecked = true;
            }
            else if (newSelectedItem == null && parentLink != null)
            {
                // A link clicked on its own, with no item, opens the panel on that link.
                ParametersMenuButton.IsChecked = true;
                ParametersContent.Content = parentLink;
            }
            else
            {
                // In scene mode the panel stays open even when nothing is selected.
                if (!DesignOptions.SceneMode)
                {
                    ParametersMenuButton.IsChecked = false;
                }
            }
        }

        private void UpdateSelectedItem(Controls.LinkAutoConnect.UpdateSelectedItemEventMessage message)
        {
            // Forwards a LinkAutoConnect message as if its product, link and channel had been
            // clicked.
            UpdateSelectedItem(message.Product, message.Link, message.Channel);
        }

        private void FloorViewModel_OnEmptyAndCloseParametersPanel()
        {
            // Empties and closes the panel without changing the floor's selection.
            ParametersContent.Content = null;
            ParametersMenuButton.IsChecked = false;
        }

        /// <summary>
        ///     Start the selection system.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Routed event args.</param>
        private void StartSelection(object sender, RoutedEventArgs e)
        {
            // Entering selection mode abandons any polygon zone being drawn and clears all item
            // and link selections. It also unchecks both zone-creation buttons, so only one tool
            // is active.
            AbortPolygon();

            DesignCanvas.Cursor = Cursors.Hand;

            designViewModel.SelectedFloor.UnselectItems();
            designViewModel.SelectedFloor.UnselectAllLinks();

            ZoneRCreationButton.IsChecked = false;
            ZonePCreationButton.IsChecked = false;
        }

        /// <summary>
        ///     Stop the selection system.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Routed event args.</param>
        private void StopSelection(object sender, RoutedEventArgs e)
        {
            DesignCanvas.Cursor = Cursors.Arrow;
        }

        /// <summary>
        ///     Detect right click on canvas # Selection System.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Mouse Button event args.</param>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A box selection starts only in multiple-selection mode and only from the background.
            // A press on a product, a zone or a Border is left to those elements.
            FrameworkElement source = (FrameworkElement)e.Source;
            object originalSource = e.OriginalSource;

            bool isProduct = (source.DataContext is ProductViewModel);
            bool isZone = (source.DataContext is ZoneViewModel);
            bool isBorder = (originalSource is Border);

            if (MultipleSelectionButton.IsChecked.Value && !isProduct && !isZone && !isBorder)
            {
                designViewModel.SelectedFloor.UnselectItems();
                designViewModel.SelectedFloor.UnselectAllLinks();

                mouseDown = true;
                // mouseDownPos is the fixed corner of the box. Capturing the mouse keeps move and
                // release events coming to the canvas even after the pointer leaves it.
                mouseDownPos = e.GetPosition(DesignCanvas);
                DesignCanvas.CaptureMouse();

                Canvas.SetLeft(SelectionBox, mouseDownPos.X);
                Canvas.SetTop(SelectionBox, mouseDownPos.Y);

                // The box starts at zero size and grows in Grid_MouseMove.
                SelectionBox.Width = 0;
                SelectionBox.Height = 0;
                SelectionBox.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        ///     Adapt the size of the zone to move during the move of the mouse.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Mouse Button event args.</param>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // The pointer position is recorded on every move. Dividing by Zoom gives unzoomed
            // floor coordinates for the domain lookup: canvas point (300, 150) at zoom 1.5 is
            // looked up at (200, 100).
            designViewModel.MouseOnDesignCanvas = e.GetPosition(DesignCanvas);
            var point = designViewModel.MouseOnDesignCanvas;
            point.X /= DesignOptions.Zoom;
            point.Y /= DesignOptions.Zoom;
            designViewModel.MouseDomain = designViewModel.GetTheDomainOfTheItem(point);
            // The box is resized only between a background press and its release.
            if (mouseDown)
            {
                if (MultipleSelectionButton.IsChecked.Value)
                {
                    Point mousePos = e.GetPosition(DesignCanvas);

                    // On each axis, the box's left or top edge takes the smaller coordinate and
                    // its size takes the difference, so dragging in any direction works. Pressing
                    // at X = 200 and moving to X = 120 gives Left 120 and Width 80.
                    if (mouseDownPos.X < mousePos.X)
                    {
                        Canvas.SetLeft(SelectionBox, mouseDownPos.X);
                        SelectionBox.Width = mousePos.X - mouseDownPos.X;
                    }
                    else
                    {
                        Canvas.SetLeft(SelectionBox, mousePos.X);
                        SelectionBox.Width = mouseDownPos.X - mousePos.X;
                    }

                    if (mouseDownPos.Y < mousePos.Y)
                    {
                        Canvas.SetTop(SelectionBox, mouseDownPos.Y);
                        SelectionBox.Height = mousePos.Y - mouseDownPos.Y;
                    }
                    else
                    {
                        Canvas.SetTop(SelectionBox, mousePos.Y);
                        SelectionBox.Height = mouseDownPos.Y - mousePos.Y;
                    }
                }
            }
        }

        /// <summary>
        ///     Selection of items present in the selection box.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Mouse Button event args.</param>
        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (MultipleSelectionButton.IsChecked.Value)
            {
                // Releasing ends the drag and hides the box. Every item on the floor is then
                // tested against the box's points, used as a polygon.
                mouseDown = false;

                DesignCanvas.ReleaseMouseCapture();

                SelectionBox.Visibility = Visibility.Collapsed;

                var EverythingOnCanvas = GetEverythingOnCanvas();

                IList<Point> SelectionPoints = GetPhysicalPointsForGraphicalRectangle(SelectionBox);

                foreach (SelectableItem item in EverythingOnCanvas)
                {
                    // Each item is tested by one reference point: its X and Y, or the first vertex
                    // for polygon zones. Items other than zones use that single point as their
                    // area.
                    var UpLeftCornerCoords = new Point(item.X, item.Y);
                    ObservableCollection<Point> AreaPoints;

                    var PointForInside = new List<Point>();
                    PointForInside.Add(UpLeftCornerCoords);
                    ZoneViewModel SelectedZone = item as ZoneViewModel;
                    if (SelectedZone != null)
                    {
                        AreaPoints = SelectedZone.Points;
                        if (SelectedZone.ShapeType == ZoneShapeType.Polygon)
                        {
                            UpLeftCornerCoords = SelectedZone.Points.FirstOrDefault();
                        }
                    }
                    else
                    {
                        AreaPoints = new ObservableCollection<Point>(PointForInside);
                    }

                    // An item is added to the selection only when its reference point lies inside
                    // the box and PointCollectionsOverlap returns false for the box and the item's
                    // points.
                    bool Skip = designZoneHelper.PointCollectionsOverlap(SelectionPoints, AreaPoints);

                    if ((designZoneHelper.IsPointInsidePolygone(SelectionPoints, UpLeftCornerCoords) && !Skip))
                    {
                        designViewModel.SelectedFloor.UpdateSelectedItemOnFloor(item, null, true, true);
                    }
                }
            }
        }

        /// <summary>
        ///     Function called when we select on the Canvas.
        /// </summary>
        /// <returns>Everything on Canvas.</returns>
        private ObservableCollection<SelectableItem> GetEverythingOnCanvas()
        {
            // Collects the floor's links, products and zones, then the products and sub-zones of
            // each zone and the products of each sub-zone, two levels deep. Union drops items
            // already present, so an item reached twice appears once.
            var EverythingOnCanvas = new ObservableCollection<SelectableItem>();
            EverythingOnCanvas =
                new ObservableCollection<SelectableItem>(EverythingOnCanvas.Union(designViewModel.SelectedFloor.Links));
            EverythingOnCanvas = new ObservableCollection<SelectableItem>(EverythingOnCanvas.Union(designViewModel.SelectedFloor.Products));
            EverythingOnCanvas = new ObservableCollection<SelectableItem>(EverythingOnCanvas.Union(designViewModel.SelectedFloor.Zones));
            foreach (ZoneViewModel zone in designViewModel.SelectedFloor.Zones)
            {
                EverythingOnCanvas =
                    new ObservableCollection<SelectableItem>(EverythingOnCanvas.Union(zone.Products));
                EverythingOnCanvas = new ObservableCollection<SelectableItem>(EverythingOnCanvas.Union(zone.SubZones));
                foreach (ZoneViewModel subZone in zone.SubZones)
                {
                    EverythingOnCanvas =
                        new ObservableCollection<SelectableItem>(EverythingOnCanvas.Union(subZone.Products));
                }
            }
            return EverythingOnCanvas;
        }

        private void SelectEverythingOnCanvas()
        {
            // Replaces the floor's selection with every item found. It sets IsSelected on each
            // item directly rather than through UpdateSelectedItemOnFloor.
            if (designViewModel.SelectedFloor != null)
            {
                designViewModel.SelectedFloor.SelectedItems.Clear();
                foreach (SelectableItem item in GetEverythingOnCanvas())
                {
                    item.IsSelected = true;
                    designViewModel.SelectedFloor.SelectedItems.Add(item);
                }
            }
        }

        /// <summary>
        ///     Function to show an adorner.
        /// </summary>
        /// <param name="newAdorner">New adorner.</param>
        public void AddAdorner(Adorner newAdorner)
        {
            // Only DragDropAdorner instances are accepted; any other type throws. The field keeps
            // the latest adorner, which is the one RemoveAdorner takes off the layer.
            DragDropAdorner theNewAdorner = newAdorner as DragDropAdorner;

            if (theNewAdorner == null)
            {
                throw new NotSupportedException("Adorners that are not of type DragDropAdorner are not supported.");
            }

            adorner = theNewAdorner;

            adornerLayer.Add(adorner);
        }

        /// <summary>
        ///     Function to remove the shown adorner
        /// </summary>
        public void RemoveAdorner()
        {
            // With no adorner shown, the call only leaves the field null.
            if (adorner != null)
            {
                adornerLayer.Remove(adorner);
            }

            adorner = null;
        }

        /// <summary>
        ///     Gets the actual UI Element.
        /// </summary>
        /// <returns>UIElement of the Design View</returns>
        public UIElement GetUIElement()
        {
            return this;
        }

        public bool GetThumbnailForReport(string reportFolder)
        {
            // Returns false when the canvas has no fixed width or its height is infinite, because
            // no render size can be derived from it.
            if (double.IsNaN(DesignCanvas.Width) || double.IsInfinity(DesignCanvas.Height))
            {
                return false;
            }

            try
            {
                // Invalid file-name characters become underscores. For example, project "Site A"
                // with floor "Level 1/2" gives "Site A_Level 1_2.jpg".
                string projectAndFloorKey = project.ProjectName + "_" + designViewModel.SelectedFloor.Name + ".jpg";
                foreach (char invalidPathChar in System.IO.Path.GetInvalidFileNameChars())
                {
                    projectAndFloorKey = projectAndFloorKey.Replace(invalidPathChar, '_');
                }

                // create a file to save the image
                string saveToPath = reportFolder + "\\" + projectAndFloorKey;

                // A locked file skips the capture and write, but the method still returns true.
                if (saveToPath != null && !IsFileLocked(saveToPath))
                {
                    UIElement target = (UIElement)Workspace.Content;

                    // The capture starts at (5, 5), and its width and height are each reduced by 5
                    // from the workspace content's render size.
                    var height = target.RenderSize.Height - 5;
                    var width = target.RenderSize.Width - 5;

                    FrameworkElement newVisual = BitmapHelpers.CaptureVisual(target, new Rect(5, 5, width, height));

                    if (newVisual == null)
                    {
                        return false;
                    }

                    //get width and height 0f floor plan canvas
                    newVisual.Width = width;
                    newVisual.Height = height;

                    // The capture is placed in a Viewbox that is measured and arranged at its own
                    // size, because RenderTargetBitmap draws only laid-out visuals. The bitmap
                    // uses 96 DPI, so it has one pixel per device-independent unit.
                    var container = new Viewbox();
                    var containerSize = new Size(newVisual.Width, newVisual.Height);
                    container.Child = newVisual;

                    container.Measure(containerSize);
                    container.Arrange(new Rect(containerSize));

                    var bitmapTarget = new RenderTargetBitmap((int)containerSize.Width, (int)containerSize.Height, 96, 96, Windows.Media.PixelFormats.Default);
                    bitmapTarget.Render(container);

                    //free memory
                    newVisual.Measure(new Size());
                    newVisual.Arrange(new Rect());
                    newVisual.UpdateLayout();

                    //save to image
                    var encoder = new JpegBitmapEncoder();
                    // The JPEG is first encoded into memory by WPF, then loaded through
                    // System.Drawing and saved again as JPEG into the file.
                    var memoryStream = new MemoryStream();
                    encoder.Frames.Add(BitmapFrame.Create(bitmapTarget));
                    encoder.Save(memoryStream);
                    using (System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream))
                    {
                        using (var fileStream = new FileStream(saveToPath, FileMode.Create))
                        {
                            image.Save(fileStream, ImageFormat.Jpeg);
                        }
                    }
                    memoryStream.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                logger.Error("error on thumbnail creation" + e.ToString());
                Console.Write("error on thumbnail creation" + e.ToString());
                return false;
            }
        }


        /// <summary>
        /// Returns true only when opening the file raises IOException. Opening with OpenOrCreate
        /// creates an empty file when none exists. Other exceptions pass to the caller, where
        /// GetThumbnailForReport catches them.
        /// </summary>
        public bool IsFileLocked(string filePath)
        {
            try
            {
                using (File.Open(filePath, FileMode.OpenOrCreate)) { }
            }
            catch (IOException e)
            {
                logger.Error("thumbnail file lock issue " + e);
                Console.Write("thumbnail file lock issue " + e);
                return true;
            }
            return false;
        }
        private bool IsOldZoomVersion()
        {
            // Returns true when the project version equals the default application version. A
            // project with no version string counts as the default and also returns true. A
            // malformed string makes the Version constructor throw.
            Version projectVersion;
            if (string.IsNullOrEmpty(project.ProjectApplicationVersion))
            {
                projectVersion = configSettings.DefaultApplicationVersion;
            }
            else
            {
                projectVersion = new Version(project.ProjectApplicationVersion);
            }
            return projectVersion.CompareTo(configSettings.DefaultApplicationVersion) == 0;
        }

        private bool IsMoreRecentThan12()
        {
            if (string.IsNullOrEmpty(project.ProjectApplicationVersion))
            {
                return false;
            }
            Version projectVersion;
            if (!Version.TryParse(project.ProjectApplicationVersion, out projectVersion))
                return false;
            Version unknownVersion = new Version("0.0.0.0");
            Version maxVersion = new Version("1.2.0.0");

            if (projectVersion == unknownVersion || projectVersion > maxVersion)
                return true;

            return false;
        }

        private void ValidateSelectionResize()
        {
            // Applies the previewed resize to the selected floor, hides the preview, leaves
            // solution mode and re-enables the toolbar. PreviewResize.DataContext must hold a
            // SelectionResizeViewModel.
            var sVM = PreviewResize.DataContext as SelectionResizeViewModel;
            sVM.ApplyResize(designViewModel.SelectedFloor);
            PreviewResize.Visibility = Visibility.Collapsed;
            PreviewResize.DataContext = null;
            DesignOptions.SolutionMode = false;
            EnableDisableMenuToolbar(true);
        }

        private void CancelSelectionResize()
        {
            var result = dialogService.ShowDialog(Resources_Design.txtSolutionCancel, true, Resources_Design.txtSolutionCancelTitle,
                DialogServiceButtons.YesNo,
                DialogServiceIcon.Warning);
            // The preview's items are deleted only when the answer is neither Yes nor Cancel;
            // otherwise the preview and solution mode stay as they are.
            if (result == UserInputResult.Cancel || result == UserInputResult.Yes) return;
            var sVM = PreviewResize.DataContext as SelectionResizeViewModel;
            List<SelectableItem> itemsToDel = sVM.Items;
            designViewModel.DeleteItems(itemsToDel, false);
            PreviewResize.Visibility = Visibility.Collapsed;
            PreviewResize.DataContext = null;
            DesignOptions.SolutionMode = false;
            EnableDisableMenuToolbar(true);
        }

        private void HandleSelectionResize(object sender, RoutedEventArgs e)
        {
            // While a selection is resized, AutoScroll receives the pointer position relative to
            // ContainerGrid, so the workspace can scroll near its edges.
            var mousePos = Mouse.GetPosition(ContainerGrid);
            AutoScroll(mousePos.X, mousePos.Y);
        }

        private void HandleSelectionMoved(object sender, RoutedEventArgs e)
        {
            // A move stores the event's X and Y as the double-click position; other event argument
            // types are ignored.
            var e_cast = e as SelectionMovedEventArgs;
            if (e_cast != null)
            {
                SetDoubleClickPosition(e_cast.X, e_cast.Y);
            }
        }

        private void OnDeleteSolutionClicked(object sender, RoutedEventArgs e)
        {
            CancelSelectionResize();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            // Scene mode opens the scene help, and every other mode opens the catalog help.
            if(DesignOptions.SceneMode)
            {
                _sceneHelpProvider.Show();
            }
            else
            {
                _catalogHelpProvider.Show();
            }
        }

        private object ProvideSceneHelp()
        {
            // Help panels take three quarters of the main window's width and seven eighths of its
            // height, capped at 1200 by 1000. A 1600 by 900 window gives 1200 by 787.5.
            return new SceneHelp()
            {
                Width = Application.Current.MainWindow.ActualWidth - Application.Current.MainWindow.ActualWidth / 4,
                Height = Application.Current.MainWindow.ActualHeight - Application.Current.MainWindow.ActualHeight / 8,
                MaxWidth = 1200,
                MaxHeight = 1000,
            };
        }

        private object ProvideDesignHelp()
        {
            return new DesignHelp()
            {
                Width = Application.Current.MainWindow.ActualWidth - Application.Current.MainWindow.ActualWidth / 4,
                Height = Application.Current.MainWindow.ActualHeight - Application.Current.MainWindow.ActualHeight / 8,
                MaxWidth = 1200,
                MaxHeight = 1000,
            };
        }

        private void OnBorderMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A click on the border confirms a pending resize solution; otherwise it cancels every
            // ongoing operation.
            if (DesignOptions.SolutionMode)
            { 
                ValidateSelectionResize();
            }
            else
            {
                AbortEverything();
            }
        }

        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            designViewModel?.CategoriesChanged();
        }

        private void ToggleButton_OnUnchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking a checkbox that is not visible does not refresh the categories; only
            // visible unchecks do.
            if((sender as CheckBox).IsVisible)
            {
                designViewModel?.CategoriesChanged();
            }
        }

        private void ViewOptionsButton_Click(object sender, RoutedEventArgs e)
        {
            var buttonSender = sender as ToggleButton;
            // The menu is closed first and reopened under the button only when the toggle ends up
            // checked, so unchecking the button leaves the menu closed.
            buttonSender.ContextMenu.IsOpen = false;
            if (buttonSender.IsChecked.Value)
            {
                buttonSender.ContextMenu.IsEnabled = true;
                buttonSender.ContextMenu.PlacementTarget = buttonSender;
                buttonSender.ContextMenu.Placement = PlacementMode.Bottom;
                buttonSender.ContextMenu.IsOpen = true;
            }
        }

        private void OnShowNamesChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The new value goes both to the view model and to the view's own name-display state.
            designViewModel.ShowNames((bool)e.NewValue);
            SetShowNamesState((bool)e.NewValue);
        }

        private void Workspace_MouseMove(object sender, MouseEventArgs e)
        {
            // The pointer position and, below, the scroll offsets of the workspace are kept in the
            // view model.
            designViewModel.MouseOnWorkspace = e.GetPosition(Workspace);
        }

        private void Workspace_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            designViewModel.ScrollOnWorkspace = new Point(e.HorizontalOffset, e.VerticalOffset);
        }
    }
}
