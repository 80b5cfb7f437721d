/*
 * Hosts the topology view model, shows its toast notifications and handles drag and drop of
 * devices. A toaster window exists only between Loaded and Unloaded, and the adorner layer is
 * first fetched on Loaded. Dragging a device tile takes a snapshot of the tile as a
 * DragDropAdorner. DragOver moves that adorner, and a Drop anywhere in the view removes it. Data
 * in the "Product" format dropped on the segment border adds a device. Data in the
 * "ProductSegment" format dropped on the catalog removes a device from its segment.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using JaldeMex.Omega.Common.Controls.Adorners;
using JaldeMex.Omega.Common.Controls.Toaster;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services.CytezaTopology.Models;
using JaldeMex.Omega.UI.Panels.Domains;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Panels.CytezaTopology
{
    public partial class CytezaTopologyView : UserControl, IDragDropAdornerSupport
    {
        /// <summary>
        /// Belongs to DockPanelContainer and stays null until Loaded, so adorners can only be added
        /// after the view has loaded.
        /// </summary>
        private AdornerLayer adornerLayer;

        private DragDropAdorner adorner;

        private ToasterWindow toasterWindow;

        public CytezaTopologyViewModel CytezaTopologyModel { get; set; }
        public CytezaTopologyView(Installation installation, IEnumerable<OmegaFloor> floors, IEnumerable<Domains.Panel> panels)
        {
            InitializeComponent();

            CytezaTopologyModel = new CytezaTopologyViewModel(installation, floors, panels);
            // Toasts raised before Loaded or after Unloaded are not shown.
            CytezaTopologyModel.NotifyToast += CytezaTopologyModel_NotifyToast;

            DataContext = CytezaTopologyModel;

            Loaded += CytezaTopologyView_Loaded;
            Unloaded += CytezaTopologyView_Unloaded;
            Drop += CytezaTopologyView_Drop;

            // Registers the shared drag-continue handler with this view as its adorner support.
            AddHandler(UIElement.QueryContinueDragEvent, DragHandlerProvider.GetHandlerForSupport(this));
        }

        private void CytezaTopologyView_Drop(object sender, DragEventArgs e)
        {
            // Child Drop handlers do not mark the event handled, so it bubbles up here and the
            // adorner is removed after they run.
            RemoveAdorner();
        }

        private void CytezaTopologyView_Loaded(object sender, RoutedEventArgs e)
        {
            adornerLayer = AdornerLayer.GetAdornerLayer(DockPanelContainer);
            toasterWindow = new ToasterWindow();
            toasterWindow.Show();
        }

        private void CytezaTopologyView_Unloaded(object sender, RoutedEventArgs e)
        {
            toasterWindow.Close();
            toasterWindow = null;
        }

        public void AddAdorner(Adorner newAdorner)
        {
            // Only DragDropAdorner is accepted, because DragOver calls UpdatePosition on the typed
            // field.
            if (!(newAdorner is DragDropAdorner dragDropAdorner))
            {
                throw new NotSupportedException("Adorners that are not of type DragDropAdorner are not supported.");
            }

            adorner = dragDropAdorner;
            adornerLayer.Add(newAdorner);
        }

        public UIElement GetUIElement()
        {
            return this;
        }

        public void RemoveAdorner()
        {
            // Calling this when no adorner is present does nothing, so a repeated Drop does no
            // harm.
            if (adorner != null)
            {
                adornerLayer.Remove(adorner);
            }
            adorner = null;
        }

        private void ButtonPreviousFloor_Click(object sender, RoutedEventArgs e)
        {
            if (TabControlFloors.HasItems)
            {
                // Navigation wraps around: with three floors, Previous at index 0 selects 2 and
                // Next at index 2 selects 0. The HasItems check stops an index of -1 being set on
                // an empty list.
                if (TabControlFloors.SelectedIndex == 0)
                {
                    TabControlFloors.SelectedIndex = TabControlFloors.Items.Count - 1;
                }
                else
                {
                    TabControlFloors.SelectedIndex--;
                }
            }
        }

        private void ButtonNextFloor_Click(object sender, RoutedEventArgs e)
        {
            if (TabControlFloors.HasItems)
            {
                if (TabControlFloors.Items.Count - 1 == TabControlFloors.SelectedIndex)
                {
                    TabControlFloors.SelectedIndex = 0;
                }
                else
                {
                    TabControlFloors.SelectedIndex++;
                }
            }
        }

        private void TopologyView_DragOver(object sender, DragEventArgs e)
        {
            if (adorner == null)
            {
                return;
            }
            Point position = e.GetPosition(DockPanelContainer);
            // Positions are relative to DockPanelContainer. The ghost is hidden within 20 units of
            // its left or top edge and shown elsewhere.
            if (position.X > 20.0 && position.Y > 20.0)
            {
                adorner.Visibility = Visibility.Visible;
            }
            else
            {
                adorner.Visibility = Visibility.Hidden;
            }
            adorner.UpdatePosition(position);
            // Forces the layer to re-render so the moved adorner is redrawn at once.
            adornerLayer.Update(adorner.AdornedElement);
        }

        private void Border_Drop(object sender, DragEventArgs e)
        {
            if (e.Data is DataObject dataObject)
            {
                // Only catalog drags carry "Product". Segment tiles use "ProductSegment", so
                // dropping a tile back on the segment finds null here and does nothing.
                CytezaDevice cytezaDevice = (CytezaDevice)dataObject.GetData("Product");
                if (cytezaDevice != null)
                {
                    CytezaTopologyModel.AddProductToSegmentExecute(cytezaDevice);
                }
            }
        }

        private void DeviceActuator_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement frameworkElement = (FrameworkElement)sender;

            CytezaDevice cytezaDevice = (CytezaDevice)frameworkElement.DataContext;

            // The item template's DataContext is the CytezaDevice shown by the tile. The distinct
            // format lets the catalog's drop handler tell segment devices apart from catalog
            // products.
            DataObject data = new DataObject("ProductSegment", cytezaDevice);

            FrameworkElement dragDropAdornerElement = BitmapHelpers.CaptureVisual(frameworkElement, new Rect(0.0, 0.0, frameworkElement.ActualWidth, frameworkElement.ActualHeight));
            // If the snapshot fails, no adorner is added and no drag starts.
            if (dragDropAdornerElement == null)
            {
                return;
            }

            dragDropAdornerElement.Opacity = 0.8;
            dragDropAdornerElement.Width = frameworkElement.ActualWidth;
            dragDropAdornerElement.Height = frameworkElement.ActualHeight;

            var newAdorner = new DragDropAdorner(this, dragDropAdornerElement, true);
            AddAdorner(newAdorner);

            // DoDragDrop blocks until the drop or cancel, and it only allows a move.
            DragDrop.DoDragDrop(frameworkElement, data, DragDropEffects.Move);
        }

        private void CatalogControl_Drop(object sender, DragEventArgs e)
        {
            if (!(e.Data is DataObject dataObject))
            {
                return;
            }

            // The as-cast yields null when the data holds no "ProductSegment" entry, so
            // catalog-to-catalog drops are ignored.
            CytezaDevice cytezaDevice = dataObject.GetData("ProductSegment") as CytezaDevice;
            if (cytezaDevice != null)
            {
                CytezaTopologyModel.RemoveProductFromSegment.Execute(cytezaDevice);
            }
        }

        private void CytezaTopologyModel_NotifyToast(object sender, NotificationToasterEventArgs e)
        {
            // Forwards the severity, message and title unchanged.
            toasterWindow?.NewToast(e.Criticity, e.Message, e.Title);
        }
    }
}
