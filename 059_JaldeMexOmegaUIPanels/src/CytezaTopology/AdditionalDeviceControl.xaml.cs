/*
 * Lets the user replace, configure and reassign one special CYTEZA device. Product, CytezaTopologyModel
 * and PanelsList come in through dependency properties, and the XAML binds to them on the control
 * itself. Setting Product picks a switchboard panel, and that selection, or one the user makes,
 * moves the device into the chosen panel's domain. The change buttons open a catalog dialog and
 * build a replacement bus device that CytezaTopologyModel swaps in. The parameter buttons open
 * AdditionalDeviceParameters for the current device.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.CommonProtocol;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.CytezaTopology.Models;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;
using JaldeMex.Omega.UI.Panels.ActuatorModal;
using JaldeMex.Omega.UI.Panels.Domains;
using JaldeMex.Omega.UI.Panels.Resources;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Panels.CytezaTopology
{
  /// <summary>
  /// Logique d'interaction pour AdditionalDeviceControl.xaml
  /// </summary>
  public partial class AdditionalDeviceControl : UserControl
  {
    #region Static Fields

    public static readonly DependencyProperty CytezaTopologyModelProperty =
      DependencyProperty.Register("CytezaTopologyModel",
          typeof(CytezaTopologyViewModel),
          typeof(AdditionalDeviceControl),
          new PropertyMetadata(null)
      );

    /// <summary>
    /// Only this property has a change callback, so panel selection is recomputed when the device
    /// changes, not when PanelsList changes.
    /// </summary>
    public static readonly DependencyProperty ProductProperty =
      DependencyProperty.Register(
          nameof(Product),
          typeof(CytezaDevice),
          typeof(AdditionalDeviceControl),
          new PropertyMetadata(null, new PropertyChangedCallback(OnProductPropertyChanged))
      );

    public static readonly DependencyProperty IsAreaProperty =
      DependencyProperty.Register(
          nameof(IsArea),
          typeof(bool),
          typeof(AdditionalDeviceControl),
          new PropertyMetadata(false)
      );

    public static readonly DependencyProperty PanelsListProperty = DependencyProperty.Register(
      nameof(PanelsList),
      typeof(System.Collections.Generic.IList<Domains.Panel>),
      typeof(AdditionalDeviceControl),
      new PropertyMetadata(null)
  );

    public static readonly DependencyProperty SelectedPanelProperty = DependencyProperty.Register(
      nameof(SelectedPanel),
      typeof(Domains.Panel),
      typeof(AdditionalDeviceControl),
      new PropertyMetadata(null)
  );

    #endregion Static Fields

    #region Private Fields

    private IDeviceHelper deviceHelper;
    private IDialogService dialogService;

    #endregion Private Fields

    #region Public Properties

    public CytezaTopologyViewModel CytezaTopologyModel
    {
      get => (CytezaTopologyViewModel)GetValue(CytezaTopologyModelProperty);
      set => SetValue(CytezaTopologyModelProperty, value);
    }

    public CytezaDevice Product
    {
      get => (CytezaDevice)GetValue(ProductProperty);
      set => SetValue(ProductProperty, value);
    }

    public bool IsArea
    {
      get => (bool)GetValue(IsAreaProperty);
      set => SetValue(IsAreaProperty, value);
    }

    /// <summary>
    /// The settings service is resolved on every read and is not cached.
    /// </summary>
    public bool IsIntegratorVersion
    {
      get
      {
        IConfigSettings settings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
        return settings.IsIntegratorVersion;
      }
    }

    public System.Collections.Generic.IList<Domains.Panel> PanelsList
    {
      get => (System.Collections.Generic.IList<Domains.Panel>)GetValue(PanelsListProperty);
      set => SetValue(PanelsListProperty, value);
    }

    public Domains.Panel SelectedPanel
    {
      get => (Domains.Panel)GetValue(SelectedPanelProperty);
      set => SetValue(SelectedPanelProperty, value);
    }
    #endregion Public Properties

    #region Public Constructors

    public AdditionalDeviceControl()
    {
      InitializeComponent();
      // Both services are resolved once per control instance and are used by the click handlers.
      deviceHelper = DIHelper.GetRequiredService<IDeviceHelper>() as IDeviceHelper;
      dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
      // Bindings such as Product.Name and PanelsList resolve against this control's own
      // properties, not against an inherited data context.
      this.DataContext = this;
    }

    #endregion Public Constructors

    #region Private Methods

    private static void OnProductPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      AdditionalDeviceControl control = sender as AdditionalDeviceControl;
      if (control == null)
      {
        return;
      }

      control.SelectPanel();
    }

    private void SelectPanel()
    {
      if (this.PanelsList == null)
      {
        return;
      }

      // Prefers the panel whose DomainPanel.Id equals the device's DomainId and otherwise falls
      // back to the first panel. With panels 3 and 7, a device in domain 7 selects the second
      // panel, while a device in domain 9 selects the first. An empty list or a null Product
      // leaves SelectedPanel unchanged.
      if (this.PanelsList.Count > 0 && this.Product != null)
      {
        this.SelectedPanel = this.PanelsList.FirstOrDefault(
          p => p.DomainPanel.Id == this.Product.BusDevice.DomainId
        ) != null ? this.PanelsList.FirstOrDefault(p => p.DomainPanel.Id == this.Product.BusDevice.DomainId)
        : this.PanelsList.First();
      }
    }

    private void ShowParam_Click(object sender, RoutedEventArgs e)
    {
      // A new parameters view is built from the current Product on each click; all four
      // advanced-parameter buttons share this handler.
      AdditionalDeviceParameters paramView = new AdditionalDeviceParameters(this.Product);
      this.dialogService.ShowDialog(
           paramView,
           true,
           Resources_Panel.btnShowAdvParams,
           DialogServiceButtons.OKCancel,
           DialogServiceIcon.Information,
           String.Empty,
           String.Empty,
           null,
           true,
           null);
    }

    /// <summary>
    /// Replaces the current special device with one created from the chosen catalog product,
    /// keeping its name, type and individual address, and returns what ChangeSpecialDevice reports.
    /// SelectedPanel, SelectedLine and SelectedSegment must all be set.
    /// </summary>
    private bool ChangeSelectedItem(CatalogProduct catalogProduct)
    {
      if (this.Product == null || this.SelectedPanel == null)
      {
        return false;
      }
      //Verify if we should have a LineCoupler device
      var isLineCoupler = Product.BusDevice.IsLineCoupler();
      var isRepeater = Product.BusDevice.IsRepeater();

      int deviceIa = GetDeviceIa(this.Product);

      // Line couplers that are not repeaters always go to segment 1; repeaters and all other
      // devices use the segment currently selected in the topology.
      int segmentId = isLineCoupler && !isRepeater//Only for Line Couplers!, IA of Repeater are managed differently.
        ? 1
        : this.CytezaTopologyModel.SelectedSegment.Id;

      var busDevice = deviceHelper.CreateDevice(
        this.SelectedPanel.DomainPanel,
        catalogProduct,
        this.Product.Name,
        this.CytezaTopologyModel.SelectedLine.LineModel,
        segmentId,
        deviceIa);

      CytezaDevice device = new CytezaDevice(this.Product.Name, this.Product.Type, busDevice);

      // The repeater check comes first, so a device that reports both kinds gets only the repeater
      // setup, with its previous IA.
      if (isRepeater)
      {
        SModeDeviceDesigner.ApplyRepeater(device.BusDevice, deviceIa);
      }
      else if (isLineCoupler)
      {
        SModeDeviceDesigner.ApplyLineCoupler(device.BusDevice);
      }

      return this.CytezaTopologyModel.ChangeSpecialDevice(this.Product, device);
    }

    /// <summary>
    /// Gets the device IA
    /// </summary>
    private int GetDeviceIa(CytezaDevice device)
    {
      // A physical device that is not an SModeDevice, or an SModeDevice with no Ia set, yields
      // address 0.
      if (!(device.BusDevice.PhysicalDevice is SModeDevice sModeDevice))
      {
        return 0;      
      }

      return sModeDevice.Ia;
    }

    private void ChangeCoupler_Click(object sender, RoutedEventArgs e)
    {
      if (this.CytezaTopologyModel == null || this.Product == null)
      {
        return;
      }

      ActuatorCatalogCouplerViewModel catalog;

      // The IP coupler check comes before the line coupler check, so a device matching both opens
      // the IP coupler catalog; any other device leaves the click without effect.
      if (this.Product.BusDevice.IsIpCoupler())
      {
        catalog = this.CytezaTopologyModel.ActuatorCatalogIpCouplerVM;
      }
      else if (this.Product.BusDevice.IsLineCoupler())
      {
        catalog = this.CytezaTopologyModel.ActuatorCatalogLineCouplerVM;
      }
      else
      {
        return;
      }

      // Places the dialog from the main window size: a 1200 by 800 window gives left 600 and top
      // 700.
      var left = Application.Current.MainWindow.ActualWidth - (Application.Current.MainWindow.ActualWidth / 2);
      var top = Application.Current.MainWindow.ActualHeight - (Application.Current.MainWindow.ActualHeight / 8);
      var modal = new ModalDialogWindowChangeCouplerActuator(Application.Current.MainWindow, catalog, left, top);

      // The replacement runs only when the dialog returns false and an actuator was picked.
      if (modal.ShowModalDialog() == false && modal.SelectedActuator != null)
      {
        this.ChangeSelectedItem(modal.SelectedActuator.DeviceModel);
        modal.close();
      }
    }

    private void ChangePowerSupply_Click(object sender, RoutedEventArgs e)
    {
      if (this.CytezaTopologyModel == null || this.Product == null)
      {
        return;
      }

      // Only CYTEZA bus devices can have their power supply changed; anything else returns before the
      // dialog opens.
      if (this.Product.BusDevice == null || this.Product.BusDevice.BusType != BusType.CYTEZA)
      {
        return;
      }

      var left = Application.Current.MainWindow.ActualWidth - (Application.Current.MainWindow.ActualWidth / 2);
      var top = Application.Current.MainWindow.ActualHeight - (Application.Current.MainWindow.ActualHeight / 8);
      var modal = new ModalDialogWindowChangePowerSupplyActuator(
        Application.Current.MainWindow,
        this.CytezaTopologyModel.ActuatorCatalogPowerSupplyVM,
        left,
        top);

      if (modal.ShowModalDialog() == false && modal.SelectedActuator != null)
      {
        this.ChangeSelectedItem(modal.SelectedActuator.DeviceModel);
        modal.close();
      }
    }


    private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Runs for every selection change, including one made by SelectPanel. The device moves only
      // when the chosen panel belongs to another domain, so selecting its own panel does nothing,
      // while the first-panel fallback moves the device to that panel.
      if (this.SelectedPanel == null || this.Product == null)
      {
        return;
      }

      if (this.SelectedPanel.DomainPanel.Id != this.Product.BusDevice.DomainId)
      {
        DomainDesigner.MoveDevice(this.SelectedPanel.DomainPanel, this.Product.BusDevice);
      }
    }
    #endregion Private Methods
  }
}
