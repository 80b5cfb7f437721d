/*
 * Draws, resizes and moves zones on a floor's design canvas, and captures a report image of every
 * floor. Starting rectangle or polygon drawing attaches mouse handlers to the canvas and
 * workspace, and stopping or aborting detaches them. Between those calls the handlers share the
 * drawing fields below. Mouse-move handlers check the shape in progress and mark a blocked state
 * by setting the override cursor to Cursors.No and filling ErrorMessage. Mouse-down and mouse-up
 * handlers read that cursor to either show a warning toast or commit the zone to the selected
 * floor. Canvas positions are divided by DesignOptions.Zoom to get map coordinates before any
 * domain lookup or zone creation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Toaster;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.Controls;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.Geometry;
using JaldeMex.Omega.UI.Design.Helpers;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Resources;
using Keyboard = System.Windows.Input.Keyboard;
using Mouse = System.Windows.Input.Mouse;
using Line = System.Windows.Shapes.Line;
using Point = System.Windows.Point;
using UserControl = System.Windows.Controls.UserControl;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design
{
    public partial class DesignView : IDragDropAdornerSupport
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set to true only when a zone click is accepted in plain edit mode.
        /// </summary>
        private bool isZoneSelected;
        /// <summary>
        /// Holds canvas (zoomed) coordinates for rectangles but map coordinates (already divided by
        /// zoom) for polygons, so each handler must use it in its own unit.
        /// </summary>
        private Point startPoint;
        
        /// <summary>
        /// Current polygon edge in map coordinates: X1/Y1 is the last placed vertex and X2/Y2
        /// follows the pointer. While it is null no vertex has been placed, and mouse-move only
        /// updates the hover cursor.
        /// </summary>
        private Line newLineZones;
        /// <summary>
        /// Preview rectangle of the drag in progress, in canvas coordinates; null when no drag is
        /// running.
        /// </summary>
        private Rectangle selectedRectangle;
        private Polygon selectedPolygon;
        /// <summary>
        /// Vertices placed so far, in map coordinates. It is null before the first click and after
        /// the outline is closed, aborted or rejected.
        /// </summary>
        private List<Point> newPolygonPoints; 
        /// <summary>
        /// Becomes true when a click lands within 10 canvas pixels of the first vertex. Mouse-move
        /// then stops updating the preview.
        /// </summary>
        private bool polygonFinished;

        /// <summary>
        /// Armed once the pointer moves right of the left scroll margin and disarmed over the left
        /// side menu. A drag that starts inside the margin therefore does not scroll left until the
        /// pointer has left it once.
        /// </summary>
        private bool canMoveMapHorizontallyWhileDragging;

        private readonly DesignViewModel designViewModel;
        private ToasterWindow toasterWindow;
        private IDesignZoneHelper designZoneHelper;

        /// <summary>
        /// End of the preview edge from the last mouse move, in map coordinates and possibly
        /// snapped with Shift. The next click uses it as the vertex so the placed point matches
        /// what was shown.
        /// </summary>
        private Point? straightLinePolygonPreviousPoint;


        #region Public

        //Need to ensure that all the pictures will be done at the right time and then change back the zoom to the initial value of the designoption zoom.
        public void ScreenshotAllFloors(string reportFolder)
        {
            // Shadow stays off for every capture and is switched back on only after the loop.
            designViewModel.IsCanvasShadowEnabled = false;
            foreach (var floor in designViewModel.Floors)
            {
                // Selecting the floor switches the canvas to it. Its scroll offsets are saved so
                // they can be put back after the capture.
                designViewModel.SelectedFloor = floor;
                double xOffset = designViewModel.SelectedFloor.HorizontalOffset;
                double yOffset = designViewModel.SelectedFloor.VerticalOffset;
                double padding = 2;
                double newZoom = 0;
                // Zoom changes only when the minimum is non-zero and the current zoom is not
                // already twice the minimum. For example, a minimum of 0.4 captures at 0.8, and
                // the old zoom is kept in newZoom; a newZoom of 0 means there is nothing to
                // restore.
                if ((DesignOptions.Zoom != (designViewModel.MinimumZoomForScreenshots * padding)) && (designViewModel.MinimumZoomForScreenshots != 0))
                {
                    newZoom = DesignOptions.Zoom;
                    DesignOptions.Zoom = designViewModel.MinimumZoomForScreenshots * padding;
                }
                
                CenterViewToImageCenter();
                // Physical addresses are refreshed and shown for floor-level products and for
                // products in every zone and subzone, so they appear in the image.
                ShowProducts(floor.Products, true);
                foreach (var zone in floor.Zones)
                {
                    ShowProducts(zone.Products, true);
                    foreach (var sz in zone.SubZones)
                    {
                        ShowProducts(sz.Products, true);
                    }
                }
                // Pumps the dispatcher so the new zoom, centring and address labels are rendered
                // before the image is taken.
                ApplicationExtensions.DoEvents(Application.Current);
                GetThumbnailForCurrentFloor(reportFolder);
                if (newZoom != 0)
                {
                    DesignOptions.Zoom = newZoom;
                }

                designViewModel.SelectedFloor.HorizontalOffset = xOffset;
                designViewModel.SelectedFloor.VerticalOffset = yOffset;
            }
            designViewModel.IsCanvasShadowEnabled = true;
        }

        #endregion

        #region Colors

        /// <summary>
        /// Products without a device are skipped. For the others the address is refreshed from the
        /// device before its visibility is set.
        /// </summary>
        private void ShowProducts(ObservableCollection<ProductViewModel> prods, bool show)
        {
            foreach (var prod in prods.Where(c => c.Device != null))
            {
                prod.UpdatePhysicalAddress(prod.Device);
                prod.ShowPhysicalAddress = show;
            }
        }

        /// <summary>
        /// A failed capture is only logged with the floor name and nothing is thrown, so
        /// ScreenshotAllFloors goes on to the next floor.
        /// </summary>
        private void GetThumbnailForCurrentFloor(string reportFolder)
        {
            var hasWorked = GetThumbnailForReport(reportFolder);
            if (!hasWorked)
            {
                logger.Error("This thumbnail did not work: " + designViewModel.SelectedFloor.Name);
                Console.WriteLine("This thumbnail did not work: " + designViewModel.SelectedFloor.Name);
            }


        }
        /// <summary>
        /// Does nothing when no rectangle is being dragged. The drawing handlers stay attached.
        /// </summary>
        private void AbortRectangle()
        {
            if (selectedRectangle != null)
            {
                DesignCanvas.Children.Remove(selectedRectangle);
                selectedRectangle = null;
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Detaches all three polygon handlers, including MouseUp, which is only attached once an
        /// outline is closed. Removing a handler that was never added has no effect on a .NET
        /// event.
        /// </summary>
        private void AbortPolygon()
        {
            Workspace.MouseMove -= CanvasPolygon_MouseMove;
            DesignCanvas.MouseLeftButtonDown -= CanvasPolygon_MouseDown;
            DesignCanvas.MouseUp -= CanvasPolygon_MouseUp;

            if (selectedPolygon != null)
            {
                DesignCanvas.Children.Remove(selectedPolygon);
            }

            selectedPolygon = null;
            newPolygonPoints = null;
            NewZonePolyline.Points.Clear();
            straightLinePolygonPreviousPoint = null;
            Mouse.OverrideCursor = null;
        }

        #endregion

        #region Drawing Rectangles

        /// <summary>
        /// Ignored when there is no floor or in scene mode. Unchecking the polygon and
        /// multiple-selection buttons keeps the tools exclusive. Move and up are handled on
        /// Workspace, so the drag keeps being tracked when the pointer leaves the canvas.
        /// </summary>
        private void StartDrawRectangle(object sender, RoutedEventArgs e)
        {
            if (designViewModel.SelectedFloor == null || DesignOptions.SceneMode)
            {
                return;
            }
            ZonePCreationButton.IsChecked = false;
            MultipleSelectionButton.IsChecked = false;
            selectedRectangle = null;
            DesignOptions.CanDraw = true;
            DesignCanvas.Cursor = Cursors.Cross;

            DesignCanvas.MouseLeftButtonDown += CanvasRectangle_MouseDown;
            Workspace.MouseMove += CanvasRectangle_MouseMove;
            Workspace.MouseUp += CanvasRectangle_MouseUp;
        }

        /// <summary>
        /// Reverses StartDrawRectangle: clears the drawing flags and cursors, unselects items,
        /// re-enables the toolbar and both creation buttons, and detaches the same three handlers.
        /// </summary>
        private void StopDrawRectangle(object sender, RoutedEventArgs e)
        {
            designViewModel.DrawingRectangleRoom = false;
            DesignOptions.CanDraw = false;
            DesignCanvas.Cursor = null;
            Mouse.OverrideCursor = null;

            if (designViewModel.SelectedFloor != null)
            {
                designViewModel.SelectedFloor.UnselectItems();
            }
            
            EnableDisableMenuToolbar(true);
            ZoneRCreationButton.IsEnabled = true;
            ZonePCreationButton.IsEnabled = true;
            DesignCanvas.MouseLeftButtonDown -= CanvasRectangle_MouseDown;
            Workspace.MouseMove -= CanvasRectangle_MouseMove;
            Workspace.MouseUp -= CanvasRectangle_MouseUp;
        }

        #endregion

        #region Drawing Polygons

        /// <summary>
        /// Only down and move are attached here; CanvasPolygon_MouseDown adds MouseUp when the
        /// outline closes. The menus stay disabled for the whole polygon session.
        /// </summary>
        private void StartDrawPolygon(object sender, RoutedEventArgs e)
        {
            if (designViewModel.SelectedFloor == null || DesignOptions.SceneMode)
            {
                return;
            }
            ZoneRCreationButton.IsChecked = false;
            MultipleSelectionButton.IsChecked = false;
            toasterWindow.NewToast(Criticity.Info, Resources_Design.txtShiftForStraightLines, Resources_Design.titleZoneTip);
            newLineZones = null;
            newPolygonPoints = null;
            NewZonePolyline.Points.Clear();
            straightLinePolygonPreviousPoint = null;
            DesignOptions.CanDraw = true;
            DesignCanvas.Cursor = Cursors.Cross;
            EnableDisableMenuToolbar(false);

            DesignCanvas.MouseLeftButtonDown += CanvasPolygon_MouseDown;
            Workspace.MouseMove += CanvasPolygon_MouseMove;
            
        }

        /// <summary>
        /// In-progress vertices are discarded only if the outline was not closed. Closing already
        /// clears them in CanvasPolygon_MouseDown.
        /// </summary>
        private void StopDrawPolygon(object sender, RoutedEventArgs e)
        {
            DesignOptions.CanDraw = false;
            DesignCanvas.Cursor = null;
            Mouse.OverrideCursor = null;

            if (designViewModel.SelectedFloor != null)
            {
                designViewModel.SelectedFloor.UnselectItems();
                designViewModel.SelectedFloor.UnselectAllLinks();
            }
            if (!polygonFinished)
            {
                newLineZones = null;
                newPolygonPoints = null;
                NewZonePolyline.Points.Clear();
                straightLinePolygonPreviousPoint = null;
            }
            EnableDisableMenuToolbar(true);
            ZoneRCreationButton.IsEnabled = true;
            ZonePCreationButton.IsEnabled = true;
            DesignCanvas.MouseUp -= CanvasPolygon_MouseUp;
            DesignCanvas.MouseLeftButtonDown -= CanvasPolygon_MouseDown;
            Workspace.MouseMove -= CanvasPolygon_MouseMove;
        }

        #endregion

        #region Common

        /// <summary>
        /// Enables or disables the side menus, building selector and delete button together, so
        /// nothing can switch floor or context during polygon drawing.
        /// </summary>
        private void EnableDisableMenuToolbar(bool isEnabled)
        {
            CatalogMenuButton.IsEnabled = isEnabled;
            ProductCatalog.IsEnabled = isEnabled;
            ScenesMenuButton.IsEnabled = isEnabled;
            BuildingComboBox.IsEnabled = isEnabled;
            ParametersMenuButton.IsEnabled = isEnabled;
            Parameters.IsEnabled = isEnabled;
            DeleteButton.IsEnabled = isEnabled;

        }

        #endregion

        #region Rect

        private void CanvasRectangle_MouseDown(object sender, MouseButtonEventArgs e)
        {

            if (!DesignOptions.CanDraw)
            {
                return;
            }

            // Stays disabled until CanvasRectangle_MouseUp re-enables it in its finally block, or
            // until mouse-move sees the button released.
            MainToolBar.IsEnabled = false;

            UpdateSelectedItem(null, null, null);

            // Solution mode is ended and the pending selection resize is validated before a new
            // rectangle is started.
            if (DesignOptions.SolutionMode)
            {
                DesignOptions.SolutionMode = false;
                ValidateSelectionResize();
            }

            startPoint = e.GetPosition(DesignCanvas);
            toasterWindow.RemoveToast();

            // Converts to map coordinates. A start point that lies inside an existing zone is
            // rejected before any preview is created.
            var mapPoint = new Point(startPoint.X / DesignOptions.Zoom, startPoint.Y / DesignOptions.Zoom);
            var d = designViewModel.GetTheDomainOfTheItem(mapPoint);
            if (d != null && d.DomainType == DomainType.ZONE)
            {
                toasterWindow.NewToast(Criticity.Warning, Resources_Design.msgInvalidLevelOfRoom, Resources_Design.titleAddingImpossible);
                return;
            }

            // The preview starts at 0x0 at the click point.
            selectedRectangle = new Rectangle
               {
                   Stroke = (Brush)Application.Current.TryFindResource("SEColor_SkyBlue"),
                   StrokeThickness = 5,
                   Focusable = true,
                   Width = 0,
                   Height = 0
               };
            Canvas.SetLeft(selectedRectangle, startPoint.X); 
            Canvas.SetTop(selectedRectangle, startPoint.Y);
            DesignCanvas.Children.Add(selectedRectangle);
            // Starts in the blocked state with the too-small message, because a zero-area
            // rectangle is too small. A click without a drag is therefore rejected at mouse up.
            Mouse.OverrideCursor = Cursors.No;
            designViewModel.ErrorMessage = Resources_Design.txtZoneTooSmall;
            designViewModel.DrawingRectangleRoom = true;
        }

        private void CanvasRectangle_MouseMove(object sender, MouseEventArgs e)
        {
            if (!DesignOptions.CanDraw)
            {
                return;
            }

            var currentPoint = e.GetPosition(DesignCanvas);
            // If rect is null draws the mouse cursor normally and check if zone can be drawn
            if (selectedRectangle == null)
            {
                var mapPoint = new Point(currentPoint.X / DesignOptions.Zoom, currentPoint.Y / DesignOptions.Zoom);
                var d = designViewModel.GetTheDomainOfTheItem(mapPoint);
                if (d != null && d.DomainType == DomainType.ZONE)
                {
                    Mouse.OverrideCursor = Cursors.No;
                }
                else
                {
                    Mouse.OverrideCursor = null;
                }
            }

            if (selectedRectangle == null)
            {
                return;
            }

            // If the button was released without a MouseUp reaching this view, the preview is
            // dropped and the toolbar re-enabled.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                designViewModel.DrawingRectangleRoom = false;
                DesignCanvas.Children.Remove(selectedRectangle);
                selectedRectangle = null;
                MainToolBar.IsEnabled = true;
                return;
            }

            // Checks run in order: outside canvas, overlap, subzone inside, too small. The first
            // match sets the message that mouse up will show. The checks see the size from the
            // previous move, because the new size is applied below.
            if (currentPoint.X < 0 || 
                currentPoint.Y < 0 ||
                currentPoint.X > DesignCanvas.ActualWidth ||
                currentPoint.Y > DesignCanvas.ActualHeight)
            {
                Mouse.OverrideCursor = Cursors.No;
                designViewModel.ErrorMessage = Resources_Design.txtCreationZoneExplanation;
            }
                // Draws the rectangle blocked
            else if (IsRectangleIntersect())
            {
                Mouse.OverrideCursor = Cursors.No;
                designViewModel.ErrorMessage = Resources_Design.txtCreationZoneExplanation;

            }
            else if (IsAnySubzoneInsideRectangle())
            {
                Mouse.OverrideCursor = Cursors.No;
                designViewModel.ErrorMessage = Resources_Design.msgInvalidLevelOfRoom;
            }
                // check if area is too small
            else if (((selectedRectangle.Width / DesignOptions.Zoom) * (selectedRectangle.Height / DesignOptions.Zoom)) < 1000)
            {
                Mouse.OverrideCursor = Cursors.No;
                designViewModel.ErrorMessage = Resources_Design.txtZoneTooSmall;

            }
                // Normal drawing of the rectangle
            else
            {
                Mouse.OverrideCursor = null;
                designViewModel.ErrorMessage = null;
            }
            // Create the rectangle using coordinates of mouse vs starting point so you can draw towards any direction.
            var left = Math.Min(currentPoint.X, startPoint.X);
            var top = Math.Min(currentPoint.Y, startPoint.Y);
            var width = Math.Max(currentPoint.X, startPoint.X) - left;
            var height = Math.Max(currentPoint.Y, startPoint.Y) - top;

            selectedRectangle.Width = width;
            selectedRectangle.Height = height;

            Canvas.SetLeft(selectedRectangle, left);
            Canvas.SetTop(selectedRectangle, top);
            // Uses ContainerGrid coordinates because AutoScroll measures its margins from the
            // visible area, not from the canvas.
            var pos1 = e.GetPosition(ContainerGrid);
            AutoScroll(pos1.X, pos1.Y);
        }

        #endregion

        #region Polygon

        private void CanvasPolygon_MouseMove(object sender, MouseEventArgs e)
        {
            if (!DesignOptions.CanDraw) return;
            var currentPoint = e.GetPosition(DesignCanvas);

            var currentPointMap = new Point(currentPoint.X / DesignOptions.Zoom, currentPoint.Y / DesignOptions.Zoom);
            
            // Before the first vertex, only the hover cursor is updated.
            if (newLineZones == null)
            {
                // If rect is null draws the mouse cursor normally and check if zone can be drawn
                var d = designViewModel.GetTheDomainOfTheItem(currentPointMap);
                if (d != null && d.DomainType == DomainType.ZONE)
                {
                    Mouse.OverrideCursor = Cursors.No;
                }
                else
                {
                    Mouse.OverrideCursor = null;
                }
            }
            // After the outline closes, the preview is frozen until drawing stops.
            if (newLineZones == null || polygonFinished)
            {
                return;
            }

            if (currentPoint.X < 0 || 
                currentPoint.Y < 0 || 
                currentPoint.X > DesignCanvas.ActualWidth || 
                currentPoint.Y > DesignCanvas.ActualHeight)
            {
                Mouse.OverrideCursor = Cursors.No;
                designViewModel.ErrorMessage = Resources_Design.txtCreationZoneExplanation;

            }
            else if (newPolygonPoints != null && newPolygonPoints.Count > 100)
            {
                designViewModel.ErrorMessage = Resources_Design.txtPolygonFacesLimit;
                Mouse.OverrideCursor = Cursors.No;
            }
            else if (newPolygonPoints != null && newPolygonPoints.Count > 0 && CheckLinePolygonOverlap())
            {
                Mouse.OverrideCursor = Cursors.No;
                designViewModel.ErrorMessage = Resources_Design.txtCreationZoneExplanation;

            }
            else if (newPolygonPoints != null && newPolygonPoints.Count > 2 && designZoneHelper.LineCollectionsOverlap(currentPointMap, newPolygonPoints))
            {
                Mouse.OverrideCursor = Cursors.No;
                designViewModel.ErrorMessage = Resources_Design.txtCreationZoneExplanation;
            }
            else
            {
                Mouse.OverrideCursor = null;
                designViewModel.ErrorMessage = null;
            }

            // Converted to map units because the edge line is stored in map coordinates.
            currentPoint.X /= DesignOptions.Zoom;
            currentPoint.Y /= DesignOptions.Zoom;

            // With Shift held, the end point is snapped from the last vertex by GeometryHelper. If
            // that throws, the error is printed and the edge keeps its previous end.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                var S = new Point(newLineZones.X1, newLineZones.Y1);
                var D = new Point(currentPoint.X, currentPoint.Y);
                try
                {
                    //Calculate the straight line with the given points - S, D.  (S)->(D)
                    Point finalPoint = GeometryHelper.StraigthLineForPolygon(S, D);
                    newLineZones.X2 = finalPoint.X;
                    newLineZones.Y2 = finalPoint.Y;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("ERROR:" + ex.ToString());
                }
            }
            else
            {
                newLineZones.X2 = currentPoint.X;
                newLineZones.Y2 = currentPoint.Y;
            }

            // The preview polyline is drawn in canvas units: every vertex is scaled by zoom and
            // the moving end is appended. At zoom 1.5, vertex (50,20) is drawn at (75,30).
            if (newPolygonPoints != null)
            {
                var pointCollection =
                    newPolygonPoints.Select(
                        i => new Point(i.X * DesignOptions.Zoom, i.Y * DesignOptions.Zoom)).ToList();
                var lastPoint = new Point(newLineZones.X2 * DesignOptions.Zoom,
                    newLineZones.Y2 * DesignOptions.Zoom);
                NewZonePolyline.Points = new PointCollection(pointCollection) { lastPoint };
            }

            // Remembered so that the next click commits exactly the snapped or tracked point.
            straightLinePolygonPreviousPoint = new Point(newLineZones.X2, newLineZones.Y2);

            //CENTER VIEW START
            if (newPolygonPoints != null && newPolygonPoints.Count > 0)
            {
                var pos1 = e.GetPosition(ContainerGrid);
                AutoScroll(pos1.X, pos1.Y);
            }
            //CENTER VIEW END
        }

        private void CanvasRectangle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The finally block re-enables the toolbar on every path, including these early
                // returns.
                if (e.ChangedButton != MouseButton.Left)
                {
                    return;
                }

                if ((selectedRectangle == null))
                {
                    return;
                }
                if (!designViewModel.DrawingRectangleRoom)
                {
                    return;
                }
                // If Mouse cursor is No, it must not be able to add a zone because it intersects
                if (Mouse.OverrideCursor == Cursors.No)
                {
                    Mouse.OverrideCursor = null;
                    designViewModel.DrawingRectangleRoom = false;
                    DesignCanvas.Children.Remove(selectedRectangle);
                    selectedRectangle = null;
                    
                    toasterWindow.NewToast(Criticity.Warning, designViewModel.ErrorMessage, Resources_Design.titleAddingImpossible);
                    return;
                }

                // Canvas values are divided by zoom into map units: at zoom 2, a rectangle at left
                // 200 with width 120 becomes left 100 with width 60.
                var create = designViewModel.SelectedFloor.AddNewZone(Canvas.GetLeft(selectedRectangle) / DesignOptions.Zoom,
                                Canvas.GetTop(selectedRectangle) / DesignOptions.Zoom,
                                selectedRectangle.Width / DesignOptions.Zoom,
                                selectedRectangle.Height / DesignOptions.Zoom, false);

                if (create == null)
                {
                    toasterWindow.NewToast(Criticity.Warning, Resources_Design.msgInvalidLevelOfRoom, Resources_Design.titleAddingImpossible);
                }
                
                // The preview is removed whether or not the floor accepted the zone.
                DesignCanvas.Children.Remove(selectedRectangle);
                designViewModel.DrawingRectangleRoom = false;
            }
            finally
            {
                MainToolBar.IsEnabled = true;
            }
        }

        private void CanvasPolygon_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var canvas = (Canvas)sender;

            if (!DesignOptions.CanDraw)
            {
                return;
            }

            // If Mouse cursor is No, it is trying to add a zone in a blocked area
            if (Mouse.OverrideCursor == Cursors.No)
            {
                toasterWindow.NewToast(Criticity.Warning, designViewModel.ErrorMessage, Resources_Design.titleAddingImpossible);
                return;

            }

            if (newPolygonPoints != null)
            {
                // Point is a struct, so scaling p leaves the stored vertex unchanged. The
                // comparison is in canvas pixels: at zoom 2 the first vertex (100,50) becomes
                // (200,100), and a click near it closes the outline.
                var p = newPolygonPoints.First();
                p.X *= DesignOptions.Zoom;
                p.Y *= DesignOptions.Zoom;
                var p2 = e.GetPosition(DesignCanvas);
                var dist = designZoneHelper.PointsDistance(p, p2);
                polygonFinished = dist < 10;
            }
            else
            {
                // The first click clears the selection and starts a new vertex list.
                UpdateSelectedItem(null, null, null);
                newPolygonPoints = new List<Point>();
                polygonFinished = false;
            }

            if (polygonFinished)
            {
                // Closing snaps the edge to the first vertex, builds the polygon from the vertices
                // scaled to canvas units and clears all drawing state. It then attaches MouseUp to
                // finish the zone.
                startPoint = newPolygonPoints.First();
                newLineZones.X2 = startPoint.X;
                newLineZones.Y2 = startPoint.Y;
                var pointCollection = newPolygonPoints.Select(i => new Point(i.X * DesignOptions.Zoom, i.Y * DesignOptions.Zoom));
                selectedPolygon = CreatePolygon(pointCollection);
                newLineZones = null;
                newPolygonPoints = null;
                NewZonePolyline.Points.Clear();
                straightLinePolygonPreviousPoint = null;
                DesignCanvas.MouseUp += CanvasPolygon_MouseUp;
            }
            else if (newPolygonPoints != null)
            {
                // Prefers the point tracked by mouse-move, which may be Shift-snapped. Otherwise
                // the click is converted to map units.
                if (straightLinePolygonPreviousPoint != null)
                {
                    startPoint = straightLinePolygonPreviousPoint.Value;
                }
                else
                {
                    startPoint = e.GetPosition(DesignCanvas);
                    startPoint.X /= DesignOptions.Zoom;
                    startPoint.Y /= DesignOptions.Zoom;

                }

                var mapPoint = startPoint;
                var d = designViewModel.GetTheDomainOfTheItem(mapPoint);
                // A vertex inside an existing zone discards the vertex list, so the next click
                // starts a new polygon.
                if (d != null && d.DomainType == DomainType.ZONE)
                {
                    toasterWindow.NewToast(Criticity.Warning, Resources_Design.msgInvalidLevelOfRoom, Resources_Design.titleAddingImpossible);
                    newPolygonPoints = null;
                    newLineZones = null;
                    NewZonePolyline.Points.Clear();
                    straightLinePolygonPreviousPoint = null;

                    return;
                }
                // A repeated vertex, as from a double click on the same spot, is not added twice.
                if (!newPolygonPoints.Contains(startPoint))
                {
                    newPolygonPoints.Add(startPoint);
                }
                // The new edge starts with zero length at the vertex; mouse-move stretches it
                // toward the pointer.
                newLineZones = new Line
                {
                    X1 = startPoint.X,
                    Y1 = startPoint.Y,
                    X2 = startPoint.X,
                    Y2 = startPoint.Y
                };
            }
            // Cleared so that the next click uses only a point from a newer move.
            straightLinePolygonPreviousPoint = null;
            toasterWindow.RemoveToast();
        }

        #endregion

        #region HandleZoneClicked

        private void HandleZoneClicked(object sender, RoutedEventArgs e)
        {
            var args = (ZoneClickedEventArgs)e;
            // Zone clicks select only in plain edit mode, not while drawing or in scene or
            // solution mode.
            if (!DesignOptions.CanDraw && !DesignOptions.SceneMode && !DesignOptions.SolutionMode)
            {
                UpdateSelectedItem(args.Zone, null, null);
                isZoneSelected = true;
            }
        }

        #endregion

        #region Resizing/Moving

        /// <summary>
        /// Scrolls the workspace when the pointer comes near the edges of the visible area.
        /// </summary>
        private void AutoScroll(double horizontalPos, double verticalPos)
        {
            // Open side panels move the scroll margins inward by their width.
            double leftMenuWidth;

            if (ScenesMenuButton.IsChecked == true)
            {
                leftMenuWidth = Scenes.ActualWidth;
            }
            else if (CatalogMenuButton.IsChecked == true)
            {
                leftMenuWidth = ProductCatalog.ActualWidth;
            }
            else
            {
                leftMenuWidth = 0;
            }

            double rightMenuWidth;

            if (ParametersMenuButton.IsChecked == true)
            {
                rightMenuWidth = Parameters.ActualWidth;
            }
            else
            {
                rightMenuWidth = 0;
            }


            // Example with a 250-wide left menu: the pointer at 310 arms horizontal scrolling.
            // Between 250 and 300 the map scrolls left by 20, and within 50 of the right panel
            // edge it scrolls right by 20.
            if (horizontalPos > 50 + leftMenuWidth) canMoveMapHorizontallyWhileDragging = true;
            if (canMoveMapHorizontallyWhileDragging)
            {
                if (horizontalPos < 50 + leftMenuWidth && horizontalPos > leftMenuWidth) Workspace.ScrollToHorizontalOffset(Workspace.HorizontalOffset - 20);
                else if (horizontalPos > ContainerGrid.ActualWidth - rightMenuWidth - 50) Workspace.ScrollToHorizontalOffset(Workspace.HorizontalOffset + 20);
            }

            if (canMoveMapHorizontallyWhileDragging && horizontalPos < leftMenuWidth) canMoveMapHorizontallyWhileDragging = false;

            // Vertically, nothing scrolls at 50 or above the top. Between 50 and 60 the map
            // scrolls up, and within 60 of the bottom it scrolls down, 20 per move.
            if (verticalPos > 50)
            {
                if (verticalPos < 60) Workspace.ScrollToVerticalOffset(Workspace.VerticalOffset - 20);
                else if (verticalPos > ContainerGrid.ActualHeight - 60) Workspace.ScrollToVerticalOffset(Workspace.VerticalOffset + 20);
            }

        }


        /// <summary>
        /// Handles the X/Y or Width/Height of a zone when a new rectangle forming is made.
        /// </summary>
        private void HandleZoneRectResized(object sender, EventArgs e)
        {

            // Builds the four corners clockwise from the top-left so the floor-plan check covers
            // the whole new rectangle.
            var sel = (ZoneRectResizedEventArgs)e;
            var rectPoints = new List<Point>()
                                {
                                    new Point(sel.X, sel.Y),
                                    new Point(sel.X + sel.Width, sel.Y),
                                    new Point(sel.X + sel.Width, sel.Y + sel.Height),
                                    new Point(sel.X, sel.Y + sel.Height)
                                };
            var insideCheckPassed = CheckPointsInsideFloorPlan(rectPoints);
            var area = sel.Width * sel.Height;
            // NaN sizes and areas below 1000 are rejected first. For example, 40x20 gives 800 and
            // shows the too-small toast without any resize.
            if (double.IsNaN(sel.Width) || double.IsNaN(sel.Height) || area < 1000)
            {
                toasterWindow.NewToast(Criticity.Warning, Resources_Design.txtZoneTooSmall, Resources_Design.titleMovementImpossible);
                return;
            }

            // The floor is asked to resize only when every corner passed. Failing either check
            // shows the same movement toast.
            if (insideCheckPassed)
            {
                insideCheckPassed = designViewModel.SelectedFloor.ResizeZoneIfPossible(designViewModel.SelectedFloor.SelectedZone, sel.X, sel.Y, sel.Width, sel.Height);
            }

            if (!insideCheckPassed)
            {
                toasterWindow.NewToast(Criticity.Warning, Resources_Design.txtMovementZoneExplanation, Resources_Design.titleMovementImpossible);
            }

        }

        private void HandleZonePolyReshaped(object sender, EventArgs e)
        {

            var sel = (ZonePolyReshapedEventArgs)e;
            var insideCheckPassed = CheckPointsInsideFloorPlan(sel.Points);
            var isPolyValid = designZoneHelper.IsPolygonValid(sel.Points);
            // Both the floor-plan check and the polygon check must pass before the floor is asked
            // to reshape the selected zone.
            var moveZone = insideCheckPassed && isPolyValid;
            if (moveZone)
            {
                moveZone = designViewModel.SelectedFloor.ResizeZoneIfPossible(designViewModel.SelectedFloor.SelectedZone, sel.Points);
            }

            if (!moveZone)
            {
                toasterWindow.NewToast(Criticity.Warning, Resources_Design.txtMovementZoneExplanation, Resources_Design.titleMovementImpossible);
            }
        }

        private void HandleZoneMoved(object sender, EventArgs e)
        {
            // Moves are ignored in scene mode. Otherwise the selected zone of the current floor is
            // moved to the reported position.
            if (DesignOptions.SceneMode) return;
            var args = (ZoneMovedEventArgs)e;
            MoveZone(designViewModel.SelectedFloor.SelectedZone, args.X, args.Y);
        }

        #endregion
    }
}
