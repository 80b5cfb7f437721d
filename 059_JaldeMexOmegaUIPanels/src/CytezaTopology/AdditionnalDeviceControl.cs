/*
 * Hosts the controls for one bus topology device. Outside code sets CytezaTopologyModel, PanelsList
 * and Product, and setting Product picks the matching panel in the combo box. The buttons open the
 * advanced parameter dialog or a catalog picker. A picked product becomes a new bus device, which
 * the topology view model swaps in for the current one. Changing the combo selection moves the
 * device into that panel's domain.
 */
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Entries;
using JaldeMex.Omega.Services.CytezaTopology.Models;
using JaldeMex.Omega.UI.Panels.ActuatorModal;
using JaldeMex.Omega.UI.Panels.Domains;
using JaldeMex.Omega.UI.Panels.Resources;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Panel = JaldeMex.Omega.UI.Panels.Domains.Panel;

namespace JaldeMex.Omega.UI.Panels.CytezaTopology
{
    /// <summary>
    /// Logique d'interaction pour AdditionnalDeviceControl.xaml
    /// </summary>
    public partial class AdditionnalDeviceControl : UserControl
    {
        public CytezaTopologyViewModel CytezaTopologyModel
        {
            get { return (CytezaTopologyViewModel)GetValue(CytezaTopologyModelProperty); }
            set { SetValue(CytezaTopologyModelProperty, value); }
        }

        public CytezaDevice Product
        {
            get { return (CytezaDevice)GetValue(ProductProperty); }
            set { SetValue(ProductProperty, value); }
        }

        public bool IsArea
        {
            get { return (bool)GetValue(IsAreaProperty); }
            set { SetValue(IsAreaProperty, value); }
        }

        public static readonly DependencyProperty CytezaTopologyModelProperty =
            DependencyProperty.Register("CytezaTopologyModel", typeof(CytezaTopologyViewModel), typeof(AdditionnalDeviceControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ProductProperty =
            DependencyProperty.Register("Product", typeof(CytezaDevice), typeof(AdditionnalDeviceControl), new PropertyMetadata(null, OnProductPropertyChanged));

        public static readonly DependencyProperty IsAreaProperty =
                    DependencyProperty.Register("IsArea", typeof(bool), typeof(AdditionnalDeviceControl), new PropertyMetadata(false));

        public IList<Panel> PanelsList
        {
            get { return (IList<Panel>)GetValue(PanelsListProperty); }
            set { SetValue(PanelsListProperty, value); }
        }

        public static readonly DependencyProperty PanelsListProperty =
                DependencyProperty.Register("PanelsList", typeof(IList<Panel>), typeof(AdditionnalDeviceControl), new PropertyMetadata(null));

        public Panel SelectedPanel
        {
            get { return (Panel)GetValue(SelectedPanelProperty); }
            set { SetValue(SelectedPanelProperty, value); }
        }

        public static readonly DependencyProperty SelectedPanelProperty =
                    DependencyProperty.Register("SelectedPanel", typeof(Panel), typeof(AdditionnalDeviceControl), new PropertyMetadata(null));

        public AdditionnalDeviceControl()
        {
            InitializeComponent();
            // Bindings in the XAML, such as the panel combo's ItemsSource and SelectedItem,
            // resolve against this control's own dependency properties rather than an outer view
            // model.
            DataContext = this;
        }

        /// <summary>
        /// Runs only when Product changes, so PanelsList must already be set by then; assigning
        /// PanelsList later leaves SelectedPanel unchanged.
        /// </summary>
        private static void OnProductPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(sender is AdditionnalDeviceControl deviceControl))
            {
                return;
            }
            deviceControl.SelectPanel();
        }

        private void SelectPanel()
        {
            if (PanelsList == null) return;
            if (PanelsList.Count > 0 && Product != null)
            {
                // Takes the panel whose domain id equals the device's DomainId, else the first
                // panel. Setting SelectedPanel updates the combo through its two-way binding,
                // which raises ComboBox_SelectionChanged; on the fallback the ids differ, so the
                // device is moved into the first panel's domain.
                SelectedPanel = PanelsList.FirstOrDefault(p => p.DomainPanel.Id == Product.BusDevice.DomainId)
                     ?? PanelsList.FirstOrDefault(p => p.DomainPanel.Id == Product.BusDevice.DomainId) ?? PanelsList.First();
            }
        }

        private void ShowParam_Click(object sender, RoutedEventArgs e)
        {
            AdditionnalDeviceParameters addParams = new(Product);
            ModalDialogWindow.ShowModalDialog(Application.Current.MainWindow, addParams, true, Resources_Panel.btnShowAdvParams, DialogButtons.Ok);
        }

        private bool ChangeSelectedItem(CatalogProduct catalogProduct)
        {
            if (Product == null || SelectedPanel == null)
            {
                return false;
            }
            // The new bus device is created in the selected panel's domain, on the topology's
            // current line model and segment, so SelectedPanel, SelectedLine and SelectedSegment
            // must be non-null here.
            var newBusDevice = CommonProtocol.DeviceHelper.CreateDevice(SelectedPanel.DomainPanel, catalogProduct, Product.Name, CytezaTopologyModel.SelectedLine.LineModel,
                CytezaTopologyModel.SelectedSegment.Id, 0);

            // Keeps the old name and type and wraps only the new bus device; ChangeSpecialDevice
            // then swaps the old device for this one and reports the outcome as a bool.
            CytezaDevice newProduct = new(Product.Name, Product.Type, newBusDevice);
            return CytezaTopologyModel.ChangeSpecialDevice(Product, newProduct);
        }

        private void ChangeCoupler_Click(object sender, RoutedEventArgs e)
        {
            if (CytezaTopologyModel == null || Product == null)
            {
                return;
            }
            // Only IP couplers and line couplers, as judged by BusDeviceDesigner, can be swapped;
            // any other device leaves the click without effect.
            if (!BusDeviceDesigner.IsIpCoupler(Product.BusDevice) && !BusDeviceDesigner.IsLineCoupler(Product.BusDevice))
            {
                return;
            }

            // The picker is sized to half the main window's width and seven eighths of its height,
            // e.g. a 1600 by 900 window gives 800 by 787.5.
            double actualWidth = Application.Current.MainWindow.ActualWidth - (Application.Current.MainWindow.ActualWidth / 2);
            double actualHeight = Application.Current.MainWindow.ActualHeight - (Application.Current.MainWindow.ActualHeight / 8);

            ModalDialogWindowChangeCouplerActuator modalDialogWindow = new(Application.Current.MainWindow, CytezaTopologyModel.ActuatorCatalogCouplerVM, actualWidth, actualHeight);

            // The replacement happens only when ShowModalDialog returns false and an actuator was
            // picked; its DeviceModel catalog product becomes the new device.
            if (!modalDialogWindow.ShowModalDialog())
            {
                if (modalDialogWindow.SelectedActuator != null)
                {
                    ChangeSelectedItem(modalDialogWindow.SelectedActuator.DeviceModel);
                    modalDialogWindow.close();
                }
            }
        }

        private void ChangePowerSupply_Click(object sender, RoutedEventArgs e)
        {
            if (CytezaTopologyModel == null || Product == null)
            {
                return;
            }
            // Only devices whose bus type is Ip get a power supply picker; a null bus device also
            // ends the click.
            if (Product.BusDevice == null || Product.BusDevice.BusType != Welsaria.Omega.Core.Library.Products.BusType.Ip)
            {
                return;
            }
            double actualWidth = Application.Current.MainWindow.ActualWidth - (Application.Current.MainWindow.ActualWidth / 2);
            double actualHeight = Application.Current.MainWindow.ActualHeight - (Application.Current.MainWindow.ActualHeight / 8);

            ModalDialogWindowChangePowerSupplyActuator modalDialogWindow = new(Application.Current.MainWindow, CytezaTopologyModel.ActuatorCatalogPowerSupplyVM, actualWidth, actualHeight);

            if (!modalDialogWindow.ShowModalDialog())
            {
                if (modalDialogWindow.SelectedActuator != null)
                {
                    // Same replacement path as the coupler swap, with the picked power supply as
                    // the catalog product.
                    ChangeSelectedItem(modalDialogWindow.SelectedActuator.DeviceModel);
                    modalDialogWindow.close();
                }
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Compares ids so that a selection equal to the device's current domain, such as the
            // one SelectPanel sets for a matching panel, does not move it again.
            if (SelectedPanel != null && Product != null && SelectedPanel.DomainPanel.Id != Product.BusDevice.DomainId)
            {
                DomainDesigner.MoveDevice(SelectedPanel.DomainPanel, Product.BusDevice);
            }
        }
    }
}
