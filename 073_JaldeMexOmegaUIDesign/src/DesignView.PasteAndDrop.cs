/*
 * Handles three pointer-driven edits on the floor plan: pasting copied devices and zones, dropping
 * catalogue items or existing devices, and dragging several selected products at once.
 * PasteObjects starts paste mode by swapping the workspace click handlers for HandleCopyMouseMove
 * and HandleCopyMouseDown, and EndPaste swaps them back and hides every preview. During paste, the
 * move handler sets Mouse.OverrideCursor to No or Hand, and the click handler reads that cursor to
 * decide whether to refuse the click. A multi-product drag stores mouseDownPosition in canvas
 * pixels on mouse down, then converts the pointer travel into plan units on mouse up.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Toaster;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.UI.Design.Controls;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.UI.Design.Solution;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using NLog;

using Point = System.Windows.Point;
using System.Windows.Markup;

namespace JaldeMex.Omega.UI.Design
{
    public partial class DesignView : IDragDropAdornerSupport
    {
        #region Paste

        /// <summary>
        /// Enters paste mode. Each preview shape is only prepared when its "filled" flag is set,
        /// and every later step checks the same pair of shape and flag.
        /// </summary>
        private void PasteObjects()
        {
            designViewModel.PasteInProgress = true;
            MainToolBar.IsEnabled = false;
            // With nothing copied there is nothing to place. The workspace handlers are detached
            // first because EndPaste attaches them again; without that they would be attached
            // twice. EndPaste's removal of the copy handlers is a no-op here, since .NET ignores
            // the removal of a delegate that was never added.
            if (!designViewModel.SelectedItemsForCopy.Any() && !designViewModel.SelectedZonesForCopy.Any())
            {
                Workspace.PreviewMouseLeftButtonDown -= Workspace_OnMouseLeftButtonDown;
                Workspace.PreviewMouseRightButtonDown -= Workspace_OnMouseRightButtonDown;
                EndPaste();
                return;
            }

            // Clears the current selection so the old selection does not stay highlighted next to
            // the pasted items.
            foreach (SelectableItem item in designViewModel.SelectedFloor.SelectedItems)
            {
                item.IsSelected = false;
            }

            designViewModel.SelectedFloor.UnselectAllLinks();
            designViewModel.SelectedFloor.SelectedItems.Clear();

            // Each preview gets a new TranslateTransform, so an offset left over from an earlier
            // paste never shifts this one.
            if (PreviewPolygon != null && this.previewPolygonImageFilled)
            {
                ApplyZoomToPreviewPolygon();

                this.previewPolygonTranslateTransform = new TranslateTransform();
                PreviewPolygon.RenderTransform = this.previewPolygonTranslateTransform;
            }

            if (PreviewRectangle != null && this.previewRectangleImageFilled)
            {
                PreviewRectangle.Width = this.previewRectangleWidth * DesignOptions.Zoom;
                PreviewRectangle.Height = this.previewRectangleHeight * DesignOptions.Zoom;

                this.previewRectangleTranslateTransform = new TranslateTransform();
                PreviewRectangle.RenderTransform = this.previewRectangleTranslateTransform;
            }

            if (ProductImage != null && this.productImageFilled)
            {
                this.productImageTranslateTransform = new TranslateTransform();
                ProductImage.RenderTransform = this.productImageTranslateTransform;
            }

            if (PreviewRectangleMultiProduct != null && this.previewRectangleMultiProductFilled)
            {
                // The outline is the zoomed content plus its border on each side plus one pixel.
                // For example, borders of 2, a width of 100 and a zoom of 1.5 give 1 + 2 + 150 + 2
                // = 155.
                PreviewRectangleMultiProduct.Width = 1.0 + this.previewRectangleMultiProductBorder.Left + (this.previewRectangleMultiProductWidth * DesignOptions.Zoom) + this.previewRectangleMultiProductBorder.Right;
                PreviewRectangleMultiProduct.Height = 1.0 + this.previewRectangleMultiProductBorder.Top + (this.previewRectangleMultiProductHeight * DesignOptions.Zoom) + this.previewRectangleMultiProductBorder.Bottom;
                PreviewRectangleMultiProduct.Margin = new Thickness(0);
                PreviewRectangleMultiProduct.Visibility = Visibility.Visible;

                previewRectangleMultiProductTranslateTransform = new TranslateTransform();
                PreviewRectangleMultiProduct.RenderTransform = previewRectangleMultiProductTranslateTransform;
            }

            // Normal click handling is suspended while pasting, so the next left click on the
            // canvas goes to HandleCopyMouseDown and does not start a selection.
            Workspace.PreviewMouseLeftButtonDown -= Workspace_OnMouseLeftButtonDown;
            Workspace.PreviewMouseRightButtonDown -= Workspace_OnMouseRightButtonDown;
            Workspace.MouseMove += HandleCopyMouseMove;
            DesignCanvas.MouseLeftButtonDown += HandleCopyMouseDown;

            var positionContainerGrid = Mouse.GetPosition(ContainerGrid);
            var position = Mouse.GetPosition(DesignCanvas);

            // Places the preview under the pointer at once, so it shows up before the user moves
            // the mouse.
            HandleCopyMouseMove(positionContainerGrid, position);
        }

        /// <summary>
        /// previewPolygonPoints holds unzoomed coordinates. They are scaled again from those
        /// originals on every paste, so the preview follows the current zoom and the scaling never
        /// builds up.
        /// </summary>
        private void ApplyZoomToPreviewPolygon()
        {
            var points = new PointCollection();
            foreach (var point in this.previewPolygonPoints)
            {
                var zoomedPoint = new Point(point.X * DesignOptions.Zoom, point.Y * DesignOptions.Zoom);
                points.Add(zoomedPoint);
            }

            PreviewPolygon.Points = points;
        }

        private void HandleCopyMouseMove(object sender, MouseEventArgs e)
        {
            var position = e.GetPosition(this.ContainerGrid);
            var canvasPosition = e.GetPosition(DesignCanvas);
            this.HandleCopyMouseMove(position, canvasPosition);
        }

        /// <summary>
        /// ContainerGrid coordinates drive auto-scrolling, and canvas coordinates drive the preview
        /// position and the fit test. When several previews are filled, the cursor is set by the
        /// last block that runs, in the order rectangle, polygon, image, multi-product.
        /// </summary>
        private void HandleCopyMouseMove(Point position, Point canvasPosition)
        {
            AutoScroll(position.X, position.Y);

            if (this.previewRectangleTranslateTransform != null && previewRectangleImageFilled)
            {
                if (PreviewRectangle.Visibility == Visibility.Collapsed)
                {
                    PreviewRectangle.Visibility = Visibility.Visible;
                }

                double previewRectangleWidth = PreviewRectangle.Width;
                double previewRectangleHeight = PreviewRectangle.Height;

                // The preview is anchored at its top-left corner, so it fits only if that corner
                // is inside the canvas and the far corner does not pass ActualWidth or
                // ActualHeight.
                if (canvasPosition.X < 0 || canvasPosition.Y < 0 || canvasPosition.X + previewRectangleWidth > DesignCanvas.ActualWidth || canvasPosition.Y + previewRectangleHeight > DesignCanvas.ActualHeight)
                {
                    Mouse.OverrideCursor = Cursors.No;
                }
                else
                {
                    Mouse.OverrideCursor = Cursors.Hand;
                }

                this.previewRectangleTranslateTransform.X = canvasPosition.X;
                this.previewRectangleTranslateTransform.Y = canvasPosition.Y;
            }

            if (this.previewPolygonTranslateTransform != null && this.previewPolygonImageFilled)
            {
                if (PreviewPolygon.Visibility == Visibility.Collapsed)
                {
                    PreviewPolygon.Visibility = Visibility.Visible;
                }

                // The polygon's size is taken as the span between the largest and smallest X and Y
                // of its points.
                double previewPolygonWidth = this.designZoneHelper.GetMaxX(PreviewPolygon.Points) - this.designZoneHelper.GetMinX(PreviewPolygon.Points);
                double previewPolygonHeight = this.designZoneHelper.GetMaxY(PreviewPolygon.Points) - this.designZoneHelper.GetMinY(PreviewPolygon.Points);

                if (canvasPosition.X < 0 || canvasPosition.Y < 0 || canvasPosition.X + previewPolygonWidth > DesignCanvas.ActualWidth || canvasPosition.Y + previewPolygonHeight > DesignCanvas.ActualHeight)
                {
                    Mouse.OverrideCursor = Cursors.No;
                }
                else
                {
                    Mouse.OverrideCursor = Cursors.Hand;
                }

                // Subtracting the polygon's smallest X and Y moves its bounding box's top-left
                // corner to the pointer, even when the points do not start at the origin.
                this.previewPolygonTranslateTransform.X = canvasPosition.X - this.designZoneHelper.GetMinX(PreviewPolygon.Points);
                this.previewPolygonTranslateTransform.Y = canvasPosition.Y - this.designZoneHelper.GetMinY(PreviewPolygon.Points);
            }

            if (this.productImageTranslateTransform != null && this.productImageFilled)
            {
                if (ProductImage.Visibility == Visibility.Collapsed)
                {
                    ProductImage.Visibility = Visibility.Visible;
                }

                double previewImageWidth = ProductImage.Width;
                double previewImageHeight = ProductImage.Height;

                if (canvasPosition.X - (previewImageWidth / 2) < 0 || canvasPosition.Y - (previewImageHeight / 2) < 0 || canvasPosition.X + (previewImageWidth / 2) > DesignCanvas.ActualWidth || canvasPosition.Y + (previewImageHeight / 2) > DesignCanvas.ActualHeight)
                {
                    Mouse.OverrideCursor = Cursors.No;
                }
                else
                {
                    Mouse.OverrideCursor = Cursors.Hand;
                }

                // The product image is centred on the pointer by moving it back half its width and
                // half its height.
                this.productImageTranslateTransform.X = canvasPosition.X - (ProductImage.Width / 2);
                this.productImageTranslateTransform.Y = canvasPosition.Y - (ProductImage.Height / 2);
            }

            if (this.previewRectangleMultiProductTranslateTransform != null && this.previewRectangleMultiProductFilled)
            {
                if (PreviewRectangleMultiProduct.Visibility == Visibility.Collapsed)
                {
                    PreviewRectangleMultiProduct.Visibility = Visibility.Visible;
                }

                // ActualWidth and ActualHeight are used here, so the test includes the border and
                // the extra pixel that PasteObjects added to the outline's size.
                if (canvasPosition.X < 0 || canvasPosition.Y < 0 || canvasPosition.X + PreviewRectangleMultiProduct.ActualWidth > DesignCanvas.ActualWidth || canvasPosition.Y + PreviewRectangleMultiProduct.ActualHeight > DesignCanvas.ActualHeight)
                {
                    Mouse.OverrideCursor = Cursors.No;
                }
                else
                {
                    Mouse.OverrideCursor = Cursors.Hand;
                }

                this.previewRectangleMultiProductTranslateTransform.X = canvasPosition.X;
                this.previewRectangleMultiProductTranslateTransform.Y = canvasPosition.Y;
            }
        }

        /// <summary>
        /// Commits the paste at the clicked point. A No cursor set by the move handler means the
        /// preview does not fit. The user is told, and paste mode stays on so they can try another
        /// spot.
        /// </summary>
        private void HandleCopyMouseDown(object sender, MouseEventArgs e)
        {
            if (Mouse.OverrideCursor == Cursors.No)
            {
                toasterWindow.NewToast(Criticity.Error, Resources_Design.txtCopiedItemsOutOfFloorPlan, Resources_Design.titleCannotPasteCopiedItems);
                return;
            }

            // minX and minY start at 100000 so that the first copied item or zone always replaces
            // them. They end up as the top-left corner of everything copied, in plan units.
            double minX = 100000;
            double minY = 100000;
            // The paste size defaults to the whole backdrop. Each filled preview then overrides
            // it, and the multi-product outline is checked last, so it wins.
            double pasteWidth = Backdrop.ActualWidth;
            double pasteHeight = Backdrop.ActualHeight;
            if (this.PreviewPolygon != null && this.previewPolygonImageFilled)
            {
                pasteWidth = this.designZoneHelper.GetMaxX(PreviewPolygon.Points) - this.designZoneHelper.GetMinX(PreviewPolygon.Points);
                pasteHeight = this.designZoneHelper.GetMaxY(PreviewPolygon.Points) - this.designZoneHelper.GetMinY(PreviewPolygon.Points);
            }

            if (this.PreviewRectangle != null && previewRectangleImageFilled)
            {
                pasteWidth = PreviewRectangle.Width;
                pasteHeight = PreviewRectangle.Height;
            }

            if (this.ProductImage != null && this.productImageFilled)
            {
                // For the centred product image, only half its size is counted toward the edge.
                pasteWidth = ProductImage.Width / 2;
                pasteHeight = ProductImage.Height / 2;
            }

            if (this.PreviewRectangleMultiProduct != null && previewRectangleMultiProductFilled)
            {
                pasteWidth = PreviewRectangleMultiProduct.Width;
                pasteHeight = PreviewRectangleMultiProduct.Height;
            }

            // A copy larger than the floor plan can never fit anywhere, so paste mode is ended
            // here. The position check below only rejects this one spot and leaves paste mode on.
            if (pasteWidth > Backdrop.ActualWidth || pasteHeight > Backdrop.ActualHeight)
            {
                toasterWindow.NewToast(Criticity.Error, Resources_Design.txtCopiedItemsBiggerThanFloorPlan, Resources_Design.titleCannotPasteCopiedItems);
                EndPaste();
                return;
            }

            // The pointer is measured from the backdrop's own top-left corner on the canvas,
            // because the backdrop is not assumed to start at the canvas origin.
            if ((e.GetPosition(this.DesignCanvas).Y - Canvas.GetTop(Backdrop)) + pasteHeight > Backdrop.ActualHeight || (e.GetPosition(this.DesignCanvas).X - Canvas.GetLeft(Backdrop)) + pasteWidth > Backdrop.ActualWidth)
            {
                toasterWindow.NewToast(Criticity.Error, Resources_Design.txtCopiedItemsOutOfFloorPlan, Resources_Design.titleCannotPasteCopiedItems);
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            designViewModel.CopiedLoads = new List<Tuple<ProductViewModel, int>>();
            designViewModel.CopiedBuses = new List<Tuple<ProductViewModel, int>>();

            // DisplayWidth is in zoomed pixels, and the code treats X as the item's centre in plan
            // units. For example, at zoom 2 an item with X 100 and DisplayWidth 40 gets a
            // half-width of 40 / 2 / 2 = 10, so its left edge is at 90.
            foreach (var item in designViewModel.SelectedItemsForCopy)
            {
                double itemWidth = item.DisplayWidth / this.DesignOptions.Zoom / 2;
                double itemHeigth = item.DisplayHeight / DesignOptions.Zoom / 2;
                if (item.X - itemWidth < minX)
                {
                    minX = item.X - itemWidth;
                }

                if (item.Y - itemHeigth < minY)
                {
                    minY = item.Y - itemHeigth;
                }
            }

            var position = e.GetPosition(DesignCanvas);
            var mouseX = position.X;
            var mouseY = position.Y;

            // Zones join the same minimum: a polygon contributes its smallest point coordinates,
            // and a rectangle its X and Y. Zones and devices therefore keep their positions
            // relative to each other after pasting.
            if (designViewModel.SelectedZonesForCopy.Any())
            {
                foreach (ZoneViewModel zone in designViewModel.SelectedZonesForCopy)
                {
                    if (zone.ShapeType == ZoneShapeType.Polygon)
                    {
                        if (this.designZoneHelper.GetMinX(zone.Points) < minX)
                        {
                            minX = this.designZoneHelper.GetMinX(zone.Points);
                        }

                        if (this.designZoneHelper.GetMinY(zone.Points) < minY)
                        {
                            minY = this.designZoneHelper.GetMinY(zone.Points);
                        }
                    }
                    else
                    {
                        if (zone.X < minX)
                        {
                            minX = zone.X;
                        }

                        if (zone.Y < minY)
                        {
                            minY = zone.Y;
                        }
                    }
                }

                foreach (ZoneViewModel zone in designViewModel.SelectedZonesForCopy)
                {
                    bool pasted;
                    if (zone.ShapeType == ZoneShapeType.Polygon)
                    {
                        pasted = this.PastePolygonZone(zone, mouseX, mouseY, minX, minY);
                    }
                    else
                    {
                        pasted = this.PasteRectangleZone(zone, mouseX, mouseY, minX, minY);
                    }

                    // Sub-zones are only pasted when their parent was pasted. They use the same
                    // mouse position and the same minimum, so they stay in place inside the
                    // parent.
                    if (zone.SubZones != null && zone.SubZones.Any() && pasted)
                    {
                        foreach (ZoneViewModel subZone in zone.SubZones)
                        {
                            if (subZone.ShapeType == ZoneShapeType.Rectangular)
                            {
                                pasted = this.PasteRectangleZone(subZone, mouseX, mouseY, minX, minY);
                            }
                            else
                            {
                                pasted = this.PastePolygonZone(subZone, mouseX, mouseY, minX, minY);
                            }
                        }
                    }

                    // A refused zone stops the paste here. Devices are not copied, links are not
                    // created and EndPaste is not called, so paste mode stays active. Zones
                    // already added remain on the floor.
                    if (!pasted)
                    {
                        return;
                    }
                }
            }

            // Design Canvas new coordinate update when copying between Floor Plans - start
            designViewModel.CopyDevices(mouseX, mouseY, minX, minY, this.DesignOptions.Zoom);

            // When the paste leaves exactly one item selected, that item is refreshed through
            // UpdateSelectedItem.
            if (designViewModel.SelectedFloor.SelectedItems.Count == 1)
            {
                UpdateSelectedItem(designViewModel.SelectedFloor.SelectedItems.First(), null, null);
            }
            // Design Canvas new coordinate update when copying between Floor Plans - end

            // We remove the position of copied products corresponding to the beginning of mouse click and we add the position in the Design Canvas
            var copyiedObjectsPositionX = (position.X / this.DesignOptions.Zoom) - minX;
            // This is the pointer in plan units minus the copied group's top-left corner, which is
            // the shift applied to every copied object. For example, at zoom 2 with the pointer at
            // X 400 and minX 90, the shift is 200 - 90 = 110.
            var copiedObjectsPositionY = (position.Y / this.DesignOptions.Zoom) - minY;
            designViewModel.CreateLinksOnCopiedObjects(copyiedObjectsPositionX, copiedObjectsPositionY);
            EndPaste();
        }

        /// <summary>
        /// Undoes everything PasteObjects set up: handlers, preview visibility, multiple-selection
        /// toggle, paste flag, cursor override and toolbar state. It runs on success, on an empty
        /// copy and on an oversized copy.
        /// </summary>
        private void EndPaste()
        {
            Workspace.MouseMove -= HandleCopyMouseMove;
            DesignCanvas.MouseLeftButtonDown -= HandleCopyMouseDown;
            Workspace.PreviewMouseLeftButtonDown += Workspace_OnMouseLeftButtonDown;
            Workspace.PreviewMouseRightButtonDown += Workspace_OnMouseRightButtonDown;
            PreviewRectangle.Visibility = System.Windows.Visibility.Collapsed;
            PreviewPolygon.Visibility = System.Windows.Visibility.Collapsed;
            ProductImage.Visibility = System.Windows.Visibility.Collapsed;
            PreviewRectangleMultiProduct.Visibility = System.Windows.Visibility.Collapsed;
            MultipleSelectionButton.IsChecked = false;
            designViewModel.PasteInProgress = false;
            Mouse.OverrideCursor = null;
            MainToolBar.IsEnabled = true;
        }

        /// <summary>
        /// Works in plan units: the pointer is divided by the zoom, and the zone's offset from the
        /// group's corner is added to it. For example, at zoom 2 with the mouse at (400, 300), a
        /// zone at (50, 80) and a minimum of (40, 60), the new corner is (210, 170). Despite its
        /// name, zoneCenterX is the top-left corner, and the other three corners follow from the
        /// width and height.
        /// </summary>
        private bool PasteRectangleZone(ZoneViewModel zoneForCopy, double mouseX, double mouseY, double minX, double minY)
        {
            double zoneCenterX = (mouseX / this.DesignOptions.Zoom) + zoneForCopy.X - minX;
            double zoneCenterY = (mouseY / this.DesignOptions.Zoom) + zoneForCopy.Y - minY;

            IList<Point> points = new List<Point>
            {
                new Point(zoneCenterX, zoneCenterY),
                new Point(zoneCenterX + zoneForCopy.Width, zoneCenterY),
                new Point(zoneCenterX + zoneForCopy.Width, zoneCenterY + zoneForCopy.Height),
                new Point(zoneCenterX, zoneCenterY + zoneForCopy.Height),
            };

            return this.PasteZone(zoneForCopy, zoneCenterX, zoneCenterY, points);
        }

        /// <summary>
        /// Each vertex is shifted the same way as a rectangle's corner, so the polygon keeps its
        /// shape. The centre arguments passed to PasteZone are 0 because the polygon branch there
        /// uses only the points.
        /// </summary>
        private bool PastePolygonZone(ZoneViewModel zoneForCopy, double mouseX, double mouseY, double minX, double minY)
        {
            var points = new PointCollection();
            foreach (Point point in zoneForCopy.Points)
            {
                double pointX = (mouseX / this.DesignOptions.Zoom) + point.X - minX;
                double pointY = (mouseY / this.DesignOptions.Zoom) + point.Y - minY;
                var zoomedPoint = new Point(pointX, pointY);
                points.Add(zoomedPoint);
            }

            return this.PasteZone(zoneForCopy, 0, 0, points);
        }

        /// <summary>
        /// Adds the zone only if every corner or vertex passes CheckPointsInsideFloorPlan. Both a
        /// failed check and a null result from AddNewZone produce the same error toast and a false
        /// return, which makes HandleCopyMouseDown stop the paste.
        /// </summary>
        private bool PasteZone(ZoneViewModel zoneForCopy, double zoneCenterX, double zoneCenterY, IList<Point> points)
        {
            bool pastePossible = this.CheckPointsInsideFloorPlan(points);
            ZoneViewModel zone = null;

            if (pastePossible)
            {
                if (zoneForCopy.ShapeType == ZoneShapeType.Polygon)
                {
                    zone = designViewModel.SelectedFloor.AddNewZone(points.ToList(), true);
                }
                else
                {
                    zone = designViewModel.SelectedFloor.AddNewZone(zoneCenterX, zoneCenterY, zoneForCopy.Width, zoneForCopy.Height, true);
                }
            }

            if (zone == null)
            {
                toasterWindow.NewToast(Criticity.Error, Resources_Design.txtMovementZoneExplanation, Resources_Design.titleCannotPasteCopiedItems);
                return false;
            }

            return true;
        }

        #endregion

        #region Zoom In

        /// <summary>
        /// Forwards drag-over events to HandleDragOver.
        /// </summary>
        void DesignView_DragOver(object sender, DragEventArgs e)
        {
            this.HandleDragOver(sender, e);
        }

        /// <summary>
        /// Handles drops from the catalogue ("Product") and moves of devices already on the plan
        /// ("Device"). Pointer coordinates are divided by the zoom to get plan units. Any exception
        /// is logged and shown as a generic error dialog, so a failed drop does not escape the
        /// event handler.
        /// </summary>
        private void Canvas_Drop(object sender, DragEventArgs e)
        {
            try
            {
                string result = string.Empty;
                Point mousePosition = e.GetPosition(this.DesignCanvas);
                var position = new Point(mousePosition.X / DesignOptions.Zoom, mousePosition.Y / DesignOptions.Zoom);
                DataObject dataObject = e.Data as DataObject;

                if (dataObject != null)
                {
                    // AbortEverything and RemoveAdorner both run before the payload is checked, so
                    // an empty drop still cancels whatever was in progress and removes the drag
                    // adorner.
                    AbortEverything();

                    var product = (CatalogProductViewModel)dataObject.GetData("Product");
                    var device = (ProductViewModel)dataObject.GetData("Device");

                    this.RemoveAdorner();
                    if (product != null)
                    {
                        var solutionCatalogProductViewModel = product as SolutionCatalogProductViewModel;
                        if (solutionCatalogProductViewModel != null)
                        {
                            // When the solution has a ghost rectangle, a 3-pixel offset is taken
                            // from both the position and the size.
                            double offset = solutionCatalogProductViewModel.GhostRectWidth > 0 || solutionCatalogProductViewModel.GhostRectHeight > 0 ? 3 : 0;

                            // Margins move the insertion point from the pointer to the solution's
                            // content. For example, with the pointer at X 400, an offset of 3,
                            // MarginLeft 10 and zoom 2, the insertion X is (400 - 3 + 10) / 2 =
                            // 203.5.
                            var solutionOffsetPosition = new Point((mousePosition.X - offset + solutionCatalogProductViewModel.MarginLeft) / DesignOptions.Zoom, (mousePosition.Y - offset + solutionCatalogProductViewModel.MarginTop) / DesignOptions.Zoom);

                            // The footprint is compared in canvas pixels. For example, a ghost
                            // width of 200 with margins of 10 and 10 and an offset of 3 gives 217.
                            double solutionCurrentWidth = solutionCatalogProductViewModel.GhostRectWidth + solutionCatalogProductViewModel.MarginLeft + solutionCatalogProductViewModel.MarginRight - offset;
                            double solutionCurrentHeight = solutionCatalogProductViewModel.GhostRectHeight + solutionCatalogProductViewModel.MarginTop + solutionCatalogProductViewModel.MarginBottom - offset;

                            if (solutionCurrentWidth > this.Backdrop.ActualWidth || solutionCurrentHeight > this.Backdrop.ActualHeight)
                            {
                                toasterWindow.NewToast(Criticity.Error, Resources_Design.txtSolutionBiggerThanFloorPlan, Resources_Design.titleCannotInsertSolution);
                                return;
                            }

                            if ((mousePosition.Y - Canvas.GetTop(this.Backdrop)) + solutionCurrentHeight > this.Backdrop.ActualHeight || (mousePosition.X - Canvas.GetLeft(Backdrop)) + solutionCurrentWidth > Backdrop.ActualWidth)
                            {
                                toasterWindow.NewToast(Criticity.Error, Resources_Design.txtSolutionOutOfFloorPlan, Resources_Design.titleCannotInsertSolution);
                                return;
                            }

                            // AddNewSolutionToMap returns an error text (empty means success) and,
                            // through addedItems, the items it added. When more than one item was
                            // added, they are shown in the resize preview.
                            result = designViewModel.SelectedFloor.AddNewSolutionToMap(solutionCatalogProductViewModel, out var addedItems, solutionOffsetPosition.X, solutionOffsetPosition.Y, designViewModel.IsZoomOut, designViewModel.IsEyeChecked);

                            SetDoubleClickPosition(solutionOffsetPosition.X, solutionOffsetPosition.Y);

                            if (addedItems.Count > 1)
                            {
                                SelectItems(addedItems);
                            }
                        }
                        else
                        {
                            result = designViewModel.SelectedFloor.AddNewDeviceToMap(
                            projectType, product, position.X, position.Y, designViewModel.IsZoomOut, designViewModel.IsEyeChecked);
                            SetDoubleClickPosition(position.X, position.Y);
                        }                      

                        // The bill-of-materials count update is published after every catalogue
                        // drop, even when the returned text reports an error.
                        EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());

                        if (!string.IsNullOrEmpty(result))
                        {
                            dialogService.ShowDialog(result, true, Resources_Design.errorModalTitle);
                        }
                    }
                    else if (device != null)
                    {
                        // A dragged existing device is only moved. No error text or count update
                        // follows.
                        designViewModel.SelectedFloor.MoveDevice(device, position.X, position.Y);
                        this.SetDoubleClickPosition(position.X, position.Y);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error when dropping an item on canvas: {0}", ex);
                string error = Resources_Design.msgErrorCanvasDrop;
                dialogService.ShowDialog(error, true, Resources_Design.errorModalTitle);
            }
        }

        /// <summary>
        /// Wraps the items in a SelectionResizeViewModel sized to the floor plan and shows the
        /// resize preview. It then disables the toolbar and turns on SolutionMode, which makes
        /// HandleProductMouseDown ignore product clicks until that mode is cleared.
        /// </summary>
        public void SelectItems(List<SelectableItem> items)
        {
            var vm = new SelectionResizeViewModel(designZoneHelper)
            {
                DesignOptions = DesignOptions,
                Items = items,
                BackWidth = FloorPlanWidth,
                BackHeight = FloorPlanHeight
            };
            PreviewResize.DataContext = vm;
            PreviewResize.Visibility = Visibility.Visible;
            vm.UpdateRectangle();
            EnableDisableMenuToolbar(false);
            DesignOptions.SolutionMode = true;
        }

        #endregion

        #region OmBlueprint - Zoom In

        /// <summary>
        /// Stores the last drop point, in plan units, on the view model as FloorXPosition and
        /// FloorYPosition.
        /// </summary>
        private void SetDoubleClickPosition(double x, double y)
        {
            this.designViewModel.FloorXPosition = x;
            this.designViewModel.FloorYPosition = y;
        }

        #endregion

        #region Drag and drop

        /// <summary>
        /// Starts either a single-product drag or a multi-product drag, depending on the selection,
        /// the Ctrl keys and the current mode.
        /// </summary>
        private void HandleProductMouseDown(object sender, RoutedEventArgs e)
        {
            // We get here from a right-click in scene mode
            if (DesignOptions.SceneMode)
            {
                return;
            }

            // We get here from a right-click in solution mode
            if (DesignOptions.SolutionMode)
            {
                return;
            }

            // Set the keyboard focus to the canvas, so that ctrl key can be used directly to copy/paste without getting focus in a flyout
            this.Focus();
            // Clicking a product turns off the multiple-selection toggle.
            if (MultipleSelectionButton.IsChecked.Value)
            {
                MultipleSelectionButton.IsChecked = false;
            }

            // Recorded in zoomed canvas pixels. The multi-drag handlers measure the pointer's
            // travel from this point.
            mouseDownPosition = Mouse.GetPosition(this.DesignCanvas);

            var container = (FrameworkElement)e.OriginalSource;
            SelectableItem item;
            if (container.DataContext is ProductIconRepresentation productIcon)
            {
                // In case of floorplan grid product - We have a ProductIconRepresentation
                item = productIcon.Parentdevice;
            }
            else
            {
                // Resource management - We have a ProductViewModel
                item = (SelectableItem)container.DataContext;
            }

            // A group drag starts only when more than one product is selected, the clicked product
            // is one of them and neither Ctrl key is held. A Ctrl+click falls through to the
            // single-drag branch.
            if (designViewModel.SelectedFloor.SelectedItems.Any()
                && designViewModel.SelectedFloor.SelectedItems.Count > 1 && item != null
                && item.IsSelected && !(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                this.multiDragStarted = true;
                this.singleDragStarted = false;
                ProvideMultiObjectsPreviewRectangle(designViewModel.SelectedFloor.SelectedItems);
                // Unlike the paste outline, this size is the zoomed content alone, with no border
                // or extra pixel added.
                PreviewRectangleMultiProduct.Width = this.previewRectangleMultiProductWidth * DesignOptions.Zoom;
                PreviewRectangleMultiProduct.Height = this.previewRectangleMultiProductHeight * DesignOptions.Zoom;

                previewRectangleMultiProductTranslateTransform = new TranslateTransform();
                PreviewRectangleMultiProduct.RenderTransform = previewRectangleMultiProductTranslateTransform;
                // These handlers stay attached until HandleMultiProductMouseUp detaches them.
                Workspace.MouseMove += this.HandleMultiProductMouseMove;
                Workspace.MouseUp += this.HandleMultiProductMouseUp;

                double mouseX = Mouse.GetPosition(DesignCanvas).X;
                double mouseY = Mouse.GetPosition(DesignCanvas).Y;
                this.previewRectangleMultiProductTranslateTransform.X = mouseX;
                this.previewRectangleMultiProductTranslateTransform.Y = mouseY;
            }
            else
            {
                this.singleDragStarted = true;
            }
        }

        /// <summary>
        /// Keeps the outline's bottom-right corner at maxXmaxYmultiMove scaled by the zoom, shifted
        /// by the pointer's travel. For example, at zoom 1 with maxXmaxYmultiMove[0] = 300, a
        /// mouse-down X of 250, a pointer X of 270 and a width of 120, X becomes 200, so the right
        /// edge is at 320.
        /// </summary>
        private void HandleMultiProductMouseMove(object sender, MouseEventArgs e)
        {
            if (designViewModel.SelectedFloor.SelectedItems.Any() && designViewModel.SelectedFloor.SelectedItems.Count > 1
                && mouseDownPosition.HasValue)
            {
                Point position = e.GetPosition(this.ContainerGrid);
                AutoScroll(position.X, position.Y);

                Point mouseDownPosition = this.mouseDownPosition.Value;
                PreviewRectangleMultiProduct.Visibility = Visibility.Visible;
                Point mouseUpPoint = e.GetPosition(DesignCanvas);

                previewRectangleMultiProductTranslateTransform.X = (this.maxXmaxYmultiMove[0] * this.DesignOptions.Zoom) - mouseDownPosition.X + mouseUpPoint.X - PreviewRectangleMultiProduct.Width;
                previewRectangleMultiProductTranslateTransform.Y = (this.maxXmaxYmultiMove[1] * this.DesignOptions.Zoom) - mouseDownPosition.Y + mouseUpPoint.Y - PreviewRectangleMultiProduct.Height;
            }
        }

        /// <summary>
        /// Moves the products only when the button is released over the canvas. The pointer travel
        /// is converted to plan units: at zoom 2, a press at (200, 100) and a release at (260, 80)
        /// give a delta of (30, -10).
        /// </summary>
        private void HandleMultiProductMouseUp(object sender, MouseEventArgs e)
        {
            if (this.mouseDownPosition.HasValue && DesignCanvas.IsMouseOver)
            {
                Point mouseUpPoint = e.GetPosition(DesignCanvas);
                Point mouseDownPosition = this.mouseDownPosition.Value;
                double deltaX = (mouseUpPoint.X / DesignOptions.Zoom) - (mouseDownPosition.X / DesignOptions.Zoom);
                double deltaY = (mouseUpPoint.Y / DesignOptions.Zoom) - (mouseDownPosition.Y / DesignOptions.Zoom);

                this.RetrieveProductsCoordinatesOnMultiProductsDrop(deltaX, deltaY);
            }

            // This cleanup runs whether or not the drop was applied, so releasing outside the
            // canvas cancels the group move. Clearing the filled flag also stops a later paste
            // from reusing this outline.
            this.multiDragStarted = false;
            this.previewRectangleMultiProductFilled = false;
            PreviewRectangleMultiProduct.Visibility = Visibility.Collapsed;
            Workspace.MouseMove -= this.HandleMultiProductMouseMove;
            Workspace.MouseUp -= this.HandleMultiProductMouseUp;
        }

        #endregion
    }
}
