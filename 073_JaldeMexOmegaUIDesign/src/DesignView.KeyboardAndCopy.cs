/*
 * Routes keyboard input on the design workspace to drawing, selection, copy, paste, delete and
 * arrow-key moves, depending on whether solution mode, scene mode or the normal design state is
 * active. An arrow move first measures the bounding box of everything being moved and refuses the
 * step if any part would leave the backdrop. Otherwise it shifts products, zones, links or the
 * solution resize frame by one zoom-scaled step. Copying rebuilds the view model's three copy
 * lists from the floor's selection, descending into zones so their products and one-to-many links
 * come along, and records preview geometry in shared fields. The abort methods reset the drawing
 * buttons, the link-creation handlers and any pending paste so that the next action starts from a
 * known state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extensions;
using JaldeMex.Omega.Common.Toolkit.Wpf;
using JaldeMex.Omega.UI.Design.Controls;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.Geometry;
using RoomShapeType = JaldeMex.Omega.UI.Design.Domains.ZoneShapeType;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design
{
    /// <summary>
    /// Interaction logic for DesignView.xaml
    /// </summary>
    public partial class DesignView : IDragDropAdornerSupport
    {
        /// <summary>
        /// Keys are ignored while the left mouse button is down, so a drag in progress is not
        /// disturbed by a move or a mode change.
        /// </summary>
        private void Workspace_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                return;
            }

            // In solution mode every key is marked handled, even keys with no case in the switch,
            // so nothing else in the view reacts while the resize frame is being edited.
            if (DesignOptions.SolutionMode)
            {
                switch (e.Key)
                {
                    // Delete and Escape both discard the resize frame, while Enter turns solution
                    // mode off before validating it.
                    case Key.Delete:
                    case Key.Escape :
                        CancelSelectionResize();
                        break;
                    case Key.Enter:
                        DesignOptions.SolutionMode = false;
                        ValidateSelectionResize();
                        break;
                    // Arrows here move only the resize frame, because MoveWithArrows picks the
                    // frame instead of the floor selection while solution mode is on.
                    case Key.Up:
                        MoveWithArrows(MoveType.Up);
                        break;
                    case Key.Down:
                        MoveWithArrows(MoveType.Down);
                        break;
                    case Key.Left:
                        MoveWithArrows(MoveType.Left);
                        break;
                    case Key.Right:
                        MoveWithArrows(MoveType.Right);
                        break;
                }

                e.Handled = true;
            }
            else if (!DesignOptions.SceneMode)
            {
                // Scene mode gets no keyboard handling at all. Ctrl shortcuts apply only while the
                // main toolbar is enabled. With the toolbar disabled, a Ctrl combination falls
                // through to the plain-key switch below, so Ctrl plus an arrow still moves the
                // selection.
                if (MainToolBar.IsEnabled)
                {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) 
                        || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        switch (e.Key)
                        {
                            // These keys match a case but do nothing and are not marked handled.
                            case Key.O:
                            case Key.Q:
                            case Key.T:
                            case Key.U:
                                // reserved shortcuts, nothing to do
                                break;
                            case Key.A:
                            {
                                SelectEverythingOnCanvas();
                                e.Handled = true;
                                break;
                            }

                            // Ctrl+P toggles polygon zone drawing. All three aborts run before
                            // IsChecked is read, so a half-drawn shape or a pending link never
                            // survives the mode switch.
                            case Key.P:
                            {
                                AbortPolygon();
                                AbortRectangle();
                                AbortLinkCreation();

                                if (!(bool)ZonePCreationButton.IsChecked)
                                {
                                    ZonePCreationButton.IsChecked = true;
                                }
                                else
                                {
                                    ZonePCreationButton.IsChecked = false;
                                }

                                e.Handled = true;
                                break;
                            }

                            // Ctrl+R does the same for rectangle zone drawing, with the same
                            // aborts first.
                            case Key.R:
                            {
                                AbortPolygon();
                                AbortRectangle();
                                AbortLinkCreation();

                                if (!(bool)ZoneRCreationButton.IsChecked)
                                {
                                    ZoneRCreationButton.IsChecked = true;
                                }
                                else
                                {
                                    ZoneRCreationButton.IsChecked = false;
                                }

                                e.Handled = true;
                                break;
                            }

                            // Ctrl+S only flips the multiple-selection button and, unlike Ctrl+P
                            // and Ctrl+R, does not abort drawing or link creation first.
                            case Key.S:
                            {
                                if (!(bool)MultipleSelectionButton.IsChecked)
                                {
                                    MultipleSelectionButton.IsChecked = true;
                                }
                                else
                                {
                                    MultipleSelectionButton.IsChecked = false;
                                }

                                e.Handled = true;
                                break;
                            }

                            // The copy runs only when the view model's command allows it, but the
                            // key is marked handled either way.
                            case Key.C:
                            {
                                if (designViewModel.CopySelectedItems.CanExecute(null))
                                {
                                    CopyObjects();
                                }

                                e.Handled = true;
                                break;
                            }

                            // AbortEverything runs before pasting, clearing drawing modes, link
                            // creation and any earlier paste state, so the new paste starts from
                            // the plain selection state.
                            case Key.V:
                            {
                                if (designViewModel.PasteSelectedItems.CanExecute(null))
                                {
                                    AbortEverything();
                                    PasteObjects();
                                }

                                e.Handled = true;
                                break;
                            }
                            
                            // Ctrl+N creates a solution through the view model command, guarded by
                            // CanExecute like copy and paste.
                            case Key.N:
                            {
                                if (designViewModel.CreateSolution.CanExecute(null))
                                {
                                    designViewModel.CreateSolution.Execute(null);
                                }

                                e.Handled = true;
                                break;
                            }
                        }
                        
                        // Returning here means a Ctrl combination never also runs the plain-key
                        // handling below, even for keys that have no Ctrl case.
                        return;
                    }
                }

                // Reached for keys pressed without Ctrl, or with Ctrl while the toolbar is
                // disabled.
                switch (e.Key)
                {
                    case Key.Escape:
                        AbortEverything();
                        break;

                    case Key.Up:
                        {
                            MoveWithArrows(MoveType.Up);
                            e.Handled = true;
                            break;
                        }

                    case Key.Down:
                        {
                            MoveWithArrows(MoveType.Down);
                            e.Handled = true;
                            break;
                        }

                    case Key.Left:
                        {
                            MoveWithArrows(MoveType.Left);
                            e.Handled = true;
                            break;
                        }

                    case Key.Right:
                        {
                            MoveWithArrows(MoveType.Right);
                            e.Handled = true;
                            break;
                        }
                    
                    // Delete goes through the command guard, and focus is put back on the design
                    // surface after deleting.
                    case Key.Delete:
                        {
                            if (designViewModel.DeleteSelectedItems.CanExecute(null))
                            {
                                designViewModel.DeleteSelectedItems.Execute(null);
                                Design.Focus();
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Chooses what the arrows move. Normally that is a snapshot list of the floor selection.
        /// In solution mode it is only the resize frame's view model, and the floor selection is
        /// ignored.
        /// </summary>
        private void MoveWithArrows(MoveType move)
        {
            List<object> itemsToMove;
            if (!DesignOptions.SolutionMode)
            {
                itemsToMove = new List<object>(designViewModel.SelectedFloor.SelectedItems);
            }
            else
            {
                itemsToMove = new List<object>();
                itemsToMove.Add((SelectionResizeViewModel)PreviewResize.DataContext);
            }

            MoveSelectionWithArrows(itemsToMove, move);
        }

        /// <summary>
        /// Moves all items by the same step or not at all. The first pass builds one bounding box
        /// over every item in design units. The second pass applies the offset only if that box
        /// stays inside the backdrop.
        /// </summary>
        private void MoveSelectionWithArrows(IList<object> items, MoveType move)
        {
            // The start values are extremes, so the first item's bounds replace them.
            var minX = 10000d;
            var minY = 10000d;
            var maxX = -10000d;
            var maxY = -10000d;
            foreach (var selItem in items)
            {
                double itsWidth = 0;
                double itsHeight = 0;
                var xMin = 0d;
                var xMax = 0d;
                var yMin = 0d;
                var yMax = 0d;
                // Zones and the resize frame are measured from their top-left corner with their
                // own width and height. Other selectable items are centred on X and Y and use half
                // their displayed size divided by the zoom. Example: at zoom 2, an item displayed
                // 40 wide at X 100 spans 90 to 110.
                var zoneItem = selItem as ZoneViewModel;
                if (zoneItem != null)
                {
                    itsWidth = zoneItem.Width;
                    itsHeight = zoneItem.Height;
                    xMin = zoneItem.X;
                    xMax = zoneItem.X + itsWidth;
                    yMin = zoneItem.Y;
                    yMax = zoneItem.Y + itsHeight;
                }
                else
                {
                    var item = selItem as SelectableItem;
                    if (item != null)
                    {
                        itsWidth = item.DisplayWidth / DesignOptions.Zoom / 2;
                        itsHeight = item.DisplayHeight / DesignOptions.Zoom / 2;
                        xMin = item.X - itsWidth;
                        xMax = item.X + itsWidth;
                        yMin = item.Y - itsHeight;
                        yMax = item.Y + itsHeight;
                    }
                    else
                    {
                        var resize = selItem as SelectionResizeViewModel;
                        if (resize != null)
                        {
                            itsWidth = resize.Width;
                            itsHeight = resize.Height;
                            xMin = resize.X;
                            xMax = resize.X + itsWidth;
                            yMin = resize.Y;
                            yMax = resize.Y + itsHeight;
                        }
                    }
                }

                if (xMin < minX)
                {
                    minX = xMin;
                }

                if (yMin < minY)
                {
                    minY = yMin;
                }

                if (xMax > maxX)
                {
                    maxX = xMax;
                }

                if (yMax > maxY)
                {
                    maxY = yMax;
                }
            }

            // note: 8 pixels per move
            var delta = 8.0 / DesignOptions.Zoom;

            // The step delta is the screen step converted to design units, so at zoom 2 it is 4
            // units and at zoom 0.5 it is 16.
            var dx = 0.0;
            var dy = 0.0;
            var condition = false;
            // Only the edge facing the move is tested: Up and Left against zero, Down and Right
            // against the backdrop size divided by the zoom. Example: at zoom 2 with the box top
            // at Y 3, Up gives 3 - 4 = -1, so condition is true and nothing moves.
            switch (move)
            {
                case MoveType.Up:
                    dy -= delta;
                    condition = minY + dy < 0;
                    break;
                case MoveType.Down:
                    dy += delta;
                    condition = maxY + dy > Backdrop.Height / DesignOptions.Zoom;
                    break;
                case MoveType.Left:
                    dx -= delta;
                    condition = minX + dx < 0;
                    break;
                case MoveType.Right:
                    dx += delta;
                    condition = maxX + dx > Backdrop.Width / DesignOptions.Zoom;
                    break;
                default:
                    break;
            }

            // Rejecting the whole move keeps the items' relative layout intact, instead of some
            // items stopping at the edge while others continue.
            if (condition)
            {
                return;
            }

            foreach (var selItem in items)
            {
                // Products are moved through the floor's MoveDevice and zones through MoveZone.
                // Links are moved by shifting X and Y and then calling SaveCoordinates.
                var product = selItem as ProductViewModel;
                if(product != null)
                {
                    designViewModel.SelectedFloor.MoveDevice(product, product.X + dx, product.Y + dy);
                }
                else
                {
                    var zone = selItem as ZoneViewModel;
                    if(zone != null)
                    {
                        MoveZone(zone, dx, dy);
                    }
                    else
                    {
                        var link = selItem as LinkViewModel;
                        if(link != null)
                        {
                            link.X += dx;
                            link.Y += dy;
                            link.SaveCoordinates();
                        }
                        else
                        {
                            // For the resize frame, dx or dy is added to X and Y, the sum is
                            // multiplied by the zoom, and the result is passed to UpdatePosition.
                            var selection = selItem as SelectionResizeViewModel;
                            if(selection != null)
                            {
                                var x = (selection.X + dx) * DesignOptions.Zoom;
                                var y = (selection.Y + dy) * DesignOptions.Zoom;
                                selection.UpdatePosition(x, y);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Function that will abort any job/action in progress on the Design Module.
        /// To be called when ESC key is pressed.
        /// </summary>
        private void AbortEverything()
        {
            // Clearing PasteInProgress first means a later CopyObjects call performs a new copy
            // rather than only ending a paste.
            designViewModel.PasteInProgress = false;
            AbortRoomDrawing();
            AbortLinkCreation();

            // Unchecking multiple selection, collapsing the selection box and clearing
            // straightLinePolygonPreviousPoint leaves no partial selection box or polygon point
            // behind.
            MultipleSelectionButton.IsChecked = false;
            SelectionBox.Width = 0;
            SelectionBox.Height = 0;
            straightLinePolygonPreviousPoint = null;
            SelectionBox.Visibility = Visibility.Collapsed;

            // If a zone is selected, unselect all products, links and channels
            if (designViewModel.SelectedFloor != null)
            {
                // A zone counts as selected when any top-level zone, or any direct subzone of one,
                // is selected. Deeper nesting is not examined.
                isZoneSelected = designViewModel.SelectedFloor.Zones.FirstOrDefault(z => z.IsSelected) != null ||
                                 designViewModel.SelectedFloor.Zones.FirstOrDefault(z => z.SubZones.FirstOrDefault(sz => sz.IsSelected) != null) != null;
            }
            else
            {
                isZoneSelected = false;
            }

            // Passing all nulls to UpdateSelectedItem drops the current selection whenever a zone
            // was part of it.
            if (isZoneSelected)
            {
                UpdateSelectedItem(null, null, null);
            }

            // Non-empty copy lists lead to the workspace's preview mouse handlers being detached
            // and EndPaste being called. Removing a handler that is not attached does nothing, so
            // this is harmless when no paste was running.
            if (designViewModel.SelectedZonesForCopy.Any() || designViewModel.SelectedItemsForCopy.Any())
            {
                Workspace.PreviewMouseLeftButtonDown -= Workspace_OnMouseLeftButtonDown;
                Workspace.PreviewMouseRightButtonDown -= Workspace_OnMouseRightButtonDown;
                EndPaste();
            }
        }

        /// <summary>
        /// Unchecking both zone creation buttons leaves neither rectangle nor polygon drawing
        /// active.
        /// </summary>
        private void AbortRoomDrawing()
        {
            ZoneRCreationButton.IsChecked = false;
            ZonePCreationButton.IsChecked = false;
        }

        /// <summary>
        /// Resets everything tied to link creation: it hides compatibility, restores the arrow
        /// cursor, leaves multi-floor link mode, detaches the mouse and channel-click handlers, and
        /// removes newLine from the canvas. Detaching absent handlers is a no-op, so this can run
        /// whether or not link creation was started.
        /// </summary>
        private void AbortLinkCreation()
        {
            DesignOptions.ShowCompatibility = false;
            DesignCanvas.Cursor = Cursors.Arrow;
            ProductChannelControl.MultifloorLinkCreationMode = false;
            DesignCanvas.MouseMove -= Canvas_MouseMove;
            DesignCanvas.MouseLeftButtonDown -= Canvas_MouseLeftButtonDown;
            DesignCanvas.RemoveHandler(ProductChannelControl.MouseClickEvent, new RoutedEventHandler(HandleChannelClicked));
            DesignCanvas.Children.Remove(newLine);
            newLine = null;
        }

        /// <summary>
        /// Runs the same copy as Ctrl+C, started from the toolbar button.
        /// </summary>
        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            CopyObjects();
        }

        /// <summary>
        /// Rebuilds the copy lists and preview state from the current floor selection. Calling it
        /// while a paste is in progress only ends that paste and copies nothing, and with no
        /// selected floor it changes nothing.
        /// </summary>
        private void CopyObjects()
        {
            if (designViewModel.PasteInProgress)
            {
                designViewModel.PasteInProgress = false;
                return;
            }

            if (designViewModel.SelectedFloor == null)
            {
                return;
            }

            // All preview flags and copy lists are reset first, so nothing from an earlier copy
            // carries into this one.
            productImageFilled = false;
            previewRectangleImageFilled = false;
            previewPolygonImageFilled = false;
            previewRectangleMultiProductFilled = false;
            designViewModel.SelectedItemsForCopy.Clear();
            designViewModel.SelectedZonesForCopy.Clear();
            designViewModel.SelectedLinksForCopy.Clear();
            // Items whose parent zone is also selected are not counted, because copying the parent
            // brings them along. Example: a zone plus one of its products counts as 1, so the
            // single-zone preview is used.
            var previewItemsCount = designViewModel.SelectedFloor.SelectedItems.Count(i => !IsParentSelected(i));
            if (previewItemsCount == 1)
            {
                var item = designViewModel.SelectedFloor.SelectedItems.First(i => !IsParentSelected(i));
                // A single zone is previewed by its outline, as a rectangle size or as polygon
                // points. A single product is previewed by its icon.
                if (IsZone(item) || IsSubzone(item))
                {
                    if (item is ZoneViewModel previewZone)
                    {
                        if (previewZone.ShapeType == RoomShapeType.Rectangle)
                        {
                            ProvidePreviewRectangle(previewZone.Width, previewZone.Height);
                        }
                        else
                        {
                            ProvidePreviewPolygon(previewZone.Points);
                        }
                    }
                }
                else if (item is ChannelViewModel)
                {
                    // A single channel is not copied, and returning here leaves the copy lists
                    // empty after the clearing above.
                    return;
                }
                else
                {
                    var previewProduct = item as ProductViewModel;
                    if (previewProduct != null)
                    {
                        GetProductCopiedIcon(previewProduct);
                        productImageFilled = true;
                    }
                }
            }

            // Copy each selection
            var selsCopy = designViewModel.SelectedFloor.SelectedItems.ToList();
            foreach (var sel in selsCopy)
            {
                if (sel is ZoneViewModel)
                {
                    bool briefSubzone =  false;

                    // Check the subzone wasn't selected together with its the parent
                    if (IsSubzone(sel))
                    {
                        // Only top-level selected zones are checked as parents, and only their
                        // direct subzones are compared.
                        foreach(var select in designViewModel.SelectedFloor.SelectedItems)
                        {
                            if(select is ZoneViewModel && !IsSubzone(select))
                            {
                                foreach(var subzoneItem in (select as ZoneViewModel).SubZones)
                                {
                                    if(subzoneItem == sel)
                                    {
                                        briefSubzone = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // If so, we do not need the subzone anymore
                    if (briefSubzone)
                    {
                        continue;
                    }

                    // The zone itself goes into the zone list. Its products and one-to-many links,
                    // including those of its subzones, go into the item and link lists.
                    ZoneViewModel zoneForCopy = (ZoneViewModel)sel;
                    AddProductsAndLinksForCopy(zoneForCopy);
                    designViewModel.SelectedZonesForCopy.Add(zoneForCopy);
                }
                else if (sel is ProductViewModel)
                {
                    // A product selected on its own is added unless it was already collected
                    // through its zone.
                    AddProductItemForCopy(sel);
                }
                else
                {
                    LinkViewModel link = sel as LinkViewModel;
                    // Only one-to-many links are copied, each once by Id, together with the link's
                    // map on the current floor.
                    if (link != null && link.CoreLink.LinkType == Welsaria.Omega.Core.Model.LinkType.OneMemberToMany
                        && !designViewModel.SelectedLinksForCopy.Exists(x => x.Item1.Id == link.CoreLink.Id))
                    {
                        var map = link.CoreLink.GetMap(designViewModel.SelectedFloor.Floor);
                        designViewModel.SelectedLinksForCopy.Add(new Tuple<Welsaria.Omega.Core.Model.Link, Welsaria.Omega.Core.Model.LinkMap>(link.CoreLink, map));
                    }
                }
            }

            // Several items get one bounding rectangle built from the whole selection, not just
            // from the counted top-level items.
            if (previewItemsCount > 1)
            {
                ProvideMultiProductsPreviewRectangle(designViewModel.SelectedFloor.SelectedItems);
            }
        }

        /// <summary>
        /// Recurses through the zone tree, adding every product and gathering the links of each
        /// product's device and load functions. Links are filtered to one-to-many and deduplicated
        /// by Id against the shared list, so a link reached from several products or zones is
        /// stored once.
        /// </summary>
        private void AddProductsAndLinksForCopy(ZoneViewModel zoneForCopy)
        {
            List<Welsaria.Omega.Core.Model.Link> linksInZone = new List<Welsaria.Omega.Core.Model.Link>();
            foreach (var prod in zoneForCopy.Products)
            {
                AddProductItemForCopy(prod);

                if (prod.Device != null)
                {
                    foreach (var func in prod.Device.GetFunctions())
                    {
                        linksInZone.AddRange(func.GetLinks().ToList());
                    }
                }

                if (prod.Load != null)
                {
                    foreach (Welsaria.Omega.Core.Model.IFunction function in prod.Load.GetFunctions())
                    {
                        linksInZone.AddRange(function.GetLinks().ToList());
                    }
                }
            }

            foreach (var link in linksInZone)
            {
                if (link.LinkType == Welsaria.Omega.Core.Model.LinkType.OneMemberToMany
                    && !designViewModel.SelectedLinksForCopy.Exists(x => x.Item1.Id == link.Id))
                {
                    Welsaria.Omega.Core.Model.LinkMap linkMap = link.GetMap(designViewModel.SelectedFloor.Floor);
                    designViewModel.SelectedLinksForCopy.Add(new Tuple<Welsaria.Omega.Core.Model.Link, Welsaria.Omega.Core.Model.LinkMap>(link, linkMap));
                }
            }

            if (zoneForCopy.SubZones != null && zoneForCopy.SubZones.Any())
            {
                foreach (var subZone in zoneForCopy.SubZones)
                {
                    AddProductsAndLinksForCopy(subZone);
                }
            }
        }

        /// <summary>
        /// Keeps the copy list free of duplicates when a product is reached both directly and
        /// through its zone.
        /// </summary>
        private void AddProductItemForCopy(SelectableItem item)
        {
            if (!designViewModel.SelectedItemsForCopy.Contains(item))
            {
                designViewModel.SelectedItemsForCopy.Add(item);
            }
        }

        /// <summary>
        /// Top-level zones have no ParentZone, while subzones have one.
        /// </summary>
        private static bool IsZone(SelectableItem item)
        {
            return item is ZoneViewModel zone && zone.ParentZone == null;
        }

        private static bool IsSubzone(SelectableItem item)
        {
            return item is ZoneViewModel zone && zone.ParentZone != null;
        }

        /// <summary>
        /// Returns true when a subzone's parent, or a product's containing zone, is also in the
        /// selection, matching by Id. Anything else, including a product with no Parent, gives
        /// false.
        /// </summary>
        private bool IsParentSelected(SelectableItem item)
        {
            if (IsSubzone(item))
            {
                if (item is ZoneViewModel subzone)
                {
                    return designViewModel.SelectedFloor.SelectedItems.FirstOrDefault(i =>
                        i is ZoneViewModel && ((ZoneViewModel)i).Id == subzone.ParentZone.Id) != null;
                }
            }
            else if (item is ProductViewModel product)
            {
                if (product.Parent == null)
                {
                    return false;
                }

                return designViewModel.SelectedFloor.SelectedItems.FirstOrDefault(i =>
                (IsZone(i) || IsSubzone(i)) && ((ZoneViewModel)i).Id == product.Parent.Id) != null;
            }

            return false;
        }

        /// <summary>
        /// Fills the single-product preview image from the product icon's size and source.
        /// </summary>
        private void GetProductCopiedIcon(ProductViewModel product)
        {
            ProductImage.Width = product.IconRepresentation.Width;
            ProductImage.Height = product.IconRepresentation.Height;
            ProductImage.Source = product.IconRepresentation.IconSource;
        }

        /// <summary>
        /// Records the rectangle size and marks the rectangle preview as filled.
        /// </summary>
        private void ProvidePreviewRectangle(double width, double height)
        {
            previewRectangleWidth = width;
            previewRectangleHeight = height;
            previewRectangleImageFilled = true;
        }

        /// <summary>
        /// Computes the multi-item preview size from item positions, plus a border that makes room
        /// for labels. Products and qualifying links are taken at their X and Y, with label extents
        /// reaching half their display size to each side. Zones use their point extents for both.
        /// </summary>
        private void ProvideMultiProductsPreviewRectangle(IEnumerable<SelectableItem> selectedItems)
        {
            // Link has two members selected
            bool HasLinkTwoMembersSelected(LinkViewModel link)
            {
                // Counts the selected products that own a member of the link. The link joins the
                // preview only when more than one such product is selected.
                int count = 0;
                foreach (var select in selectedItems)
                {
                    var selectedProduct = select as ProductViewModel;
                    if (selectedProduct != null && link.Members.Any(ch => ch.ParentDevice.Id == selectedProduct.Id))
                    {
                        count++;
                    }
                }

                return count > 1;
            }

            var minX = 10000.0;
            var minY = 10000.0;
            var maxX = -10000.0;
            var maxY = -10000.0;

            // Size of the preview frame should also contain labels
            var minLabelX = 10000.0;
            var minLabelY = 10000.0;
            var maxLabelX = -10000.0;
            var maxLabelY = -10000.0;
            foreach (var selItem in selectedItems)
            {
                // Example: products at (100, 50) and (200, 80), each displayed 40 by 20, give a
                // 100 by 30 rectangle. Label extents reach 80 to 220 and 40 to 90, so the left and
                // right borders are 20 and the top and bottom borders are 10.
                var isTwoMembersSelected = selItem is LinkViewModel link && HasLinkTwoMembersSelected(link);
                if (selItem is ProductViewModel || (selItem is LinkViewModel && isTwoMembersSelected))
                {
                    minX = Math.Min(minX, selItem.X);
                    minY = Math.Min(minY, selItem.Y);
                    maxX = Math.Max(maxX, selItem.X);
                    maxY = Math.Max(maxY, selItem.Y);

                    // Same for labels but with corrections
                    minLabelX = Math.Min(minLabelX, selItem.X - selItem.DisplayWidth / 2);
                    minLabelY = Math.Min(minLabelY, selItem.Y - selItem.DisplayHeight / 2);
                    maxLabelX = Math.Max(maxLabelX, selItem.X + selItem.DisplayWidth / 2);
                    maxLabelY = Math.Max(maxLabelY, selItem.Y + selItem.DisplayHeight / 2);
                }
                else
                {
                    // Zone label extents equal the zone's own extents, so zones alone add no
                    // border.
                    var zone = selItem as ZoneViewModel;
                    if (zone != null)
                    {
                        var xmin = designZoneHelper.GetMinX(zone.Points);
                        var xmax = designZoneHelper.GetMaxX(zone.Points);
                        var ymin = designZoneHelper.GetMinY(zone.Points);
                        var ymax = designZoneHelper.GetMaxY(zone.Points);

                        minX = Math.Min(minX, xmin);
                        maxX = Math.Max(maxX, xmax);
                        minY = Math.Min(minY, ymin);
                        maxY = Math.Max(maxY, ymax);

                        // Same for labels but with corrections
                        minLabelX = Math.Min(minLabelX, xmin);
                        minLabelY = Math.Min(minLabelY, ymin);
                        maxLabelX = Math.Max(maxLabelX, xmax);
                        maxLabelY = Math.Max(maxLabelY, ymax);
                    }
                }
            }

            previewRectangleMultiProductWidth = maxX - minX;
            previewRectangleMultiProductHeight = maxY - minY;

            // We need to update the Thickness values
            previewRectangleMultiProductFilled = true;
            // Each border is the distance from the item extents out to the label extents, taken as
            // an absolute value.
            previewRectangleMultiProductBorder.Left = Math.Abs(minLabelX - minX);
            previewRectangleMultiProductBorder.Right = Math.Abs(maxLabelX - maxX);
            previewRectangleMultiProductBorder.Top = Math.Abs(minLabelY - minY);
            previewRectangleMultiProductBorder.Bottom = Math.Abs(maxLabelY - maxY);
        }

        /// <summary>
        /// Measures products by half their display size divided by the zoom, and zones by X, Y,
        /// Width and Height. It then stores the size and the far corner in maxXmaxYmultiMove.
        /// Example: at zoom 1, a product at (50, 50) shown 20 by 20 and a zone at (100, 0) that is
        /// 40 wide and 30 high give 100 by 60, with corner (140, 60).
        /// </summary>
        protected void ProvideMultiObjectsPreviewRectangle(IList<SelectableItem> sels)
        {
            var minX = 10000.0;
            var minY = 10000.0;
            var maxX = -10000.0;
            var maxY = -10000.0;

            foreach (var item in sels)
            {
                if (item is ProductViewModel)
                {
                    var hDelta = item.DisplayWidth / DesignOptions.Zoom / 2;
                    var vDelta = item.DisplayHeight / DesignOptions.Zoom / 2;
                    if (item.X - hDelta < minX)
                    {
                        minX = item.X - hDelta;
                    }

                    if (item.Y - vDelta < minY)
                    {
                        minY = item.Y - vDelta;
                    }

                    if (item.X + hDelta > maxX)
                    {
                        maxX = item.X + hDelta;
                    }

                    if (item.Y + vDelta > maxY)
                    {
                        maxY = item.Y + vDelta;
                    }
                }

                if (item is ZoneViewModel)
                {
                    var zone = item as ZoneViewModel;
                    if (zone.X < minX)
                    {
                        minX = zone.X;
                    }

                    if (zone.Y < minY)
                    {
                        minY = zone.Y;
                    }

                    if (zone.X + zone.Width > maxX)
                    {
                        maxX = zone.X + zone.Width;
                    }

                    if (zone.Y + zone.Height > maxY)
                    {
                        maxY = zone.Y + zone.Height;
                    }
                }
            }

            previewRectangleMultiProductWidth = maxX - minX;
            previewRectangleMultiProductHeight = maxY - minY;
            previewRectangleMultiProductFilled = true;
            maxXmaxYmultiMove = new[] { maxX, maxY };
        }

        /// <summary>
        /// Copies each point into a new collection, so later changes to the source zone's points do
        /// not alter the stored preview.
        /// </summary>
        private void ProvidePreviewPolygon(IEnumerable<System.Windows.Point> pointsFromOriginalPolygon)
        {
            previewPolygonPoints = new PointCollection();
            foreach (var item in pointsFromOriginalPolygon)
            {
                System.Windows.Point point = new System.Windows.Point(item.X, item.Y);
                previewPolygonPoints.Add(point);
            }

            previewPolygonImageFilled = true;
        }

        /// <summary>
        /// Takes the same steps as the Ctrl+V path, but without checking the paste command's
        /// CanExecute.
        /// </summary>
        private void PasteButton_Click(object sender, RoutedEventArgs e)
        {
            AbortEverything();
            PasteObjects();
        }
    }
}
