/*
 * Keeps the bounding box of a group of selected items in design units and applies the control's
 * drags to those items. UpdateRectangle derives the box from item centres and half display sizes
 * and its edges. UpdateResize takes the edges from the items again to pin edge items to the
 * new edges and scale the rest, while UpdatePosition shifts everything by the same offset.
 * ApplyResize then saves each item's coordinates and places products in the zone or sub-zone under
 * their centre.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public class SelectionResizeViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Supplies the point-in-polygon test used by ApplyResize.
        /// </summary>
        private IDesignZoneHelper designZoneHelper;
        // The x and y positions may seem redundant considering
        // that the rectangle itself has a X and Y property but doing it this way
        // makes it easier to update the SelectionResizeControl which may
        // show a different temporary rectangle when dragging X and Y.
        private double x;
        private double y;
        private double width;
        private double height;
        /// <summary>
        /// Edges gathered by UpdateRectangle, in design units.
        /// </summary>
        private double minX;
        private double minY;
        private double maxX;
        private double maxY;

        public List<SelectableItem> Items { get; set; }

        public DesignOptions DesignOptions { get; set; }

        /// <summary>
        /// Limits of the back area in design units; the control multiplies them by the zoom to stop
        /// drags at its right and bottom.
        /// </summary>
        public double BackWidth { get; set; }
        public double BackHeight { get; set; }

        public SelectionResizeViewModel(IDesignZoneHelper designZoneHelper)
        {
            this.designZoneHelper = designZoneHelper;
        }

        /// <summary>
        /// Each setter notifies only on a real change, so the control redraws only when the box
        /// actually moves or resizes.
        /// </summary>
        public double X
        {
            get { return x; }
            set
            {
                if (x.Equals(value))
                {
                    return;
                }
                x = value;
                OnPropertyChanged(nameof(X));
            }
        }
        public double Y
        {
            get { return y; }
            set
            {
                if (y.Equals(value))
                {
                    return;
                }
                y = value;
                OnPropertyChanged(nameof(Y));
            }
        }
        public double Width
        {
            get { return width; }
            set
            {
                if (width.Equals(value))
                {
                    return;
                }
                width = value;
                OnPropertyChanged(nameof(Width));
            }
        }
        public double Height
        {
            get { return height; }
            set
            {
                if (height.Equals(value))
                {
                    return;
                }
                height = value;
                OnPropertyChanged(nameof(Height));
            }
        }

        /// <summary>
        /// Compute the Rectangle
        /// </summary>
        public void UpdateRectangle()
        {
            // Bounds start at opposite extremes so that the first non-null item sets all four.
            minX = 10000;
            minY = 10000;
            maxX = -10000;
            maxY = -10000;

            foreach (var selectable in Items)
            {
                var cur = selectable;
                if (cur != null)
                {
                    // Items keep their centre in X and Y and their display size in zoomed pixels,
                    // so dividing by the zoom and halving gives the half-extent in design units.
                    // At zoom 2, an item at X 40 with DisplayWidth 20 spans 35 to 45.
                    double halfWidth = cur.DisplayWidth / DesignOptions.Zoom / 2;
                    double halfHeight = cur.DisplayHeight / DesignOptions.Zoom / 2;

                    if (cur.X - halfWidth < minX)
                    {
                        minX = cur.X - halfWidth;
                    }
                    if (cur.Y -halfHeight < minY)
                    {
                        minY = cur.Y - halfHeight;
                    }
                    if (cur.X + halfWidth > maxX)
                    {
                        maxX = cur.X + halfWidth;
                    }
                    if (cur.Y + halfHeight > maxY)
                    {
                        maxY = cur.Y + halfHeight;
                    }
                }
            }
            X = minX;
            Y = minY;
            Width = maxX- minX;
            Height = maxY - minY;
        }

        /// <summary>
        /// Updates the resize according to a new rectangle in graphical coordinates.
        /// </summary>
        /// <param name="newWidth"></param>
        /// <param name="newHeight"></param>
        /// <param name="newX"></param>
        /// <param name="newY"></param>
        public void UpdateResize(double newWidth, double newHeight, double newX, double newY)
        {
            // Incoming values are pixels; they become design units, with width and height at least
            // 1.
            newWidth = Math.Max(newWidth / DesignOptions.Zoom, 1);
            newHeight = Math.Max(newHeight / DesignOptions.Zoom, 1);
            newX = newX / DesignOptions.Zoom;
            newY = newY / DesignOptions.Zoom;

            // Edges are taken from the items with the same arithmetic as the tests below, so that
            // every item on an edge matches it exactly.
            double edgeMinX = double.MaxValue;
            double edgeMinY = double.MaxValue;
            double edgeMaxX = double.MinValue;
            double edgeMaxY = double.MinValue;
            foreach (SelectableItem edgeItem in this.Items)
            {
                if (edgeItem != null)
                {
                    var edgeHalfWidth = edgeItem.DisplayWidth / DesignOptions.Zoom / 2;
                    var edgeHalfHeight = edgeItem.DisplayHeight / DesignOptions.Zoom / 2;
                    edgeMinX = Math.Min(edgeMinX, edgeItem.X - edgeHalfWidth);
                    edgeMinY = Math.Min(edgeMinY, edgeItem.Y - edgeHalfHeight);
                    edgeMaxX = Math.Max(edgeMaxX, edgeItem.X + edgeHalfWidth);
                    edgeMaxY = Math.Max(edgeMaxY, edgeItem.Y + edgeHalfHeight);
                }
            }

            foreach (SelectableItem item in this.Items)
            {
                var cur = item;
                if (cur != null)
                {
                    var halfWidth = cur.DisplayWidth / DesignOptions.Zoom / 2;
                    var halfHeight = cur.DisplayHeight / DesignOptions.Zoom / 2;

                    // An item whose left side matches the left edge is pinned to the new
                    // left, and one on the right edge is pinned to the new right. Other items keep
                    // their relative position: with X 0 and Width 100, a centre at 50 under a new
                    // width of 200 at newX 10 moves to 200 * 50 / 100 + 10 = 110.
                    if (edgeMinX.Equals(cur.X - halfWidth))
                    {
                        cur.X = newX + halfWidth;
                    }
                    else if (edgeMaxX.Equals(cur.X + halfWidth))
                    {
                        cur.X = newX +newWidth - halfWidth;
                    }
                    else
                    {
                        // X and Width still hold the old box here, because they are only replaced
                        // after the loop.
                        cur.X = (newWidth * (cur.X - X) / Width) + newX;
                    }
                    // The vertical axis is handled the same way against edgeMinY, edgeMaxY, Y and Height.
                    if (edgeMinY.Equals(cur.Y - halfHeight))
                    {
                        cur.Y = newY + halfHeight;
                    }
                    else if (edgeMaxY.Equals(cur.Y + halfHeight))
                    {
                        cur.Y = newY + newHeight - halfHeight;
                    }
                    else
                    {
                        cur.Y = (newHeight * (cur.Y - Y) / Height) + newY;
                    }
                }
            }

            X = newX;
            Y = newY;
            Width = newWidth;
            Height = newHeight;
        }

        /// <summary>
        /// Updates the rectangle according to a mouse move.
        /// </summary>
        /// <param name="newX"></param>
        /// <param name="newY"></param>
        public void UpdatePosition(double newX, double newY)
        {
            // Pixels become design units, and the offset from the old top-left is added to every
            // item.
            newX /=  DesignOptions.Zoom;
            newY /=  DesignOptions.Zoom;
            var mvtX = newX - X;
            var mvtY = newY - Y;

            foreach (SelectableItem item in this.Items)
            {
                var cur = item;
                if (cur != null)
                {
                    cur.X += mvtX;
                    cur.Y += mvtY;
                }
            }

            X = newX;
            Y = newY;
        }



        /// <summary>
        /// Gets the X and Y in graphical coordinates for the 
        /// top left position of the point in the rectangle.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public bool GetTopLeftPosition(out double x, out double y)
        {
            // Each axis is minimised on its own, so x and y may come from different items; without
            // any non-null item the result is false.
            x = double.MaxValue;
            y = double.MaxValue;
            var found = false;

            foreach (SelectableItem selectable in this.Items)
            {
                var cur = selectable;
                if (cur != null)
                {
                    x = Math.Min(x, cur.X);
                    y = Math.Min(y, cur.Y);
                    found = true;
                }
            }
            
            return found;
        }

        public void ApplyResize(FloorViewModel floorViewModel)
        {
            var isZoneSaved =  false;
            foreach (var item in Items)
            {
                // Every item is asked to save its coordinates whatever its type; only products are
                // then placed in a zone.
                item.SaveCoordinates(null);
                if (item is ProductViewModel)
                {
                    isZoneSaved = false;
                    var point = new Point(item.X, item.Y);
                    // The first zone whose polygon holds the product's centre is used; a product
                    // outside every zone is not placed in any.
                    foreach (var zone in floorViewModel.Zones)
                    {
                        if (designZoneHelper.IsPointInsidePolygone(zone.Points, point))
                        {
                            foreach (var subZone in zone.SubZones)
                            {
                                // A matching sub-zone takes precedence, and the flag then stops
                                // the zone loop so the product is not also saved to the parent
                                // zone.
                                if (designZoneHelper.IsPointInsidePolygone(subZone.Points, point))
                                { floorViewModel.SaveProductInZone((ProductViewModel)item, subZone);
                                    isZoneSaved = true;
                                    break;
                                }
                            }

                            if(isZoneSaved)
                            {
                                break;
                            }
                            // Reached when the flag is still false after the sub-zone scan, so the
                            // product is saved to the zone itself.
                            floorViewModel.SaveProductInZone((ProductViewModel)item, zone);
                            break;
                        }
                    }
                }
            }
        }
    }
}
