/*
 * Backs the panel that edits a product's basic settings on one floor. It builds one panel for the
 * device or load itself, plus one panel per visible channel that has a function. Each panel is
 * filled from the core model's basic bus parameters through the product parameter helper and a
 * single activation processor made for the device or load. The bound commands write a parameter or
 * preset edit into the core, then look for bus links that are no longer linkable. The user can
 * confirm removing those links or members, or roll the change back. Afterwards the panels are
 * rebuilt from the core, device previews and test commissioning are offered, and panel selection
 * is kept in step with the product icon and channel selection; UnsubscribeEvents detaches the
 * handlers the constructor attaches to the product.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview;
using JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview;
using JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.UI.Design.Widgets;
using Welsaria.Omega.Core.Configuration.SMode;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Library.WidgetTypes;
using Welsaria.Omega.Core.Model;
using NLog;

namespace JaldeMex.Omega.UI.Design.Parameters
{
    /// <summary>
    /// Holds the panel list, the current panel and the current channel for one product. All edits
    /// go through the injected helpers and the shared processor held in Proc.
    /// </summary>
    public class ProductParametersViewModel : NotifyPropertyChangedBase
    {
        #region Logger
        
        /// <summary>
        /// Used only when express commissioning fails.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        #endregion
        #region Fields

        private ProductViewModel selectedProduct;
        private FloorViewModel selectedFloor;
        private bool productDescription;
        private bool isLoad;
        /// <summary>
        /// Created once in the constructor for either the device or the load, and passed to every
        /// helper call so all reads and writes of parameter values go through the same instance.
        /// </summary>
        private ActivationProcessor proc;
        private ChannelViewModel selectedChannel;

        /// <summary>
        /// Readonly so bindings keep one instance; it is rebuilt with Clear, Add and Remove. The
        /// device or load panel is always added first and the channel panels follow in channel
        /// order, so First() means the device panel.
        /// </summary>
        private readonly ObservableCollection<ProductBasicParameters> allProductParams;
        /// <summary>
        /// Filled only for one catalog product id; stays empty for every other product.
        /// </summary>
        private readonly ObservableCollection<ProductWidget> allProductWidgets;

        /// <summary>
        /// The panel shown in the editor; a DeviceBasicParams or a ChannelBasicParams, the only two
        /// kinds this class adds.
        /// </summary>
        private ProductBasicParameters selectedBasicParameter;

        private IConfigSettings configSettings;

        private IProductParameterHelper productParameterHelper;
        private IProductImageHelper productImageHelper;
        private IDialogService dialogService;

        /// <summary>
        /// Command backing fields, created lazily on first access by the properties below and then
        /// reused.
        /// </summary>
        private ICommand paramSelectionChanged;
        private ICommand presetSelectionChanged;
        private ICommand channelSelectionChanged;
        private ICommand commissionExpress;
        private ICommand showPreview;

        #endregion Fields

        #region Properties

        public ProductViewModel SelectedProduct
        {
            get { return selectedProduct; }
            set
            {
                if (selectedProduct != value)
                {
                    selectedProduct = value;
                    OnPropertyChanged("SelectedProduct");
                }
            }
        }

        internal ITreeHelper TreeHelper { get; }

        internal ILinkHelper LinkHelper { get; }

        internal IChannelHelper ChannelHelper { get; }

        public FloorViewModel SelectedFloor
        {
            get { return selectedFloor; }
            set
            {
                if (selectedFloor != value)
                {
                    selectedFloor = value;
                    OnPropertyChanged("SelectedFloor");
                }
            }
        }

        /// <summary>
        /// Set in the constructor from whether the product has a Load. The constructor writes the
        /// field directly, so that first value raises no change notification.
        /// </summary>
        public bool IsLoad
        {
            get { return isLoad; }
            set
            {
                if (isLoad != value)
                {
                    isLoad = value;
                    OnPropertyChanged("IsLoad");
                }
            }
        }

        /// <summary>
        /// Read from the configuration on every access; no change notification is raised for it.
        /// </summary>
        public bool IsIntegratorVersion
        {
            get { return configSettings.IsIntegratorVersion; }
        }

        public bool ProductDescription
        {
            get { return productDescription; }
            set
            {
                if (productDescription != value)
                {
                    productDescription = value;
                    OnPropertyChanged("ProductDescription");
                }
            }
        }

        public ActivationProcessor Proc
        {
            get { return proc; }
            set
            {
                if (proc != value)
                {
                    proc = value;
                    OnPropertyChanged("Proc");
                }
            }
        }

        public ObservableCollection<ProductBasicParameters> AllProductParams
        {
            get { return allProductParams; }
          
        }

        public ObservableCollection<ProductWidget> AllProductWidgets
        {
            get { return allProductWidgets; }
        }

        /// <summary>
        /// The parameters of every widget, as the widgets control lists them (filled with the
        /// widgets, in the constructor).
        /// </summary>
        public IEnumerable<ProductWidgetParameter> WidgetParameters => allProductWidgets.SelectMany(w => w.Parameters);

        /// <summary>
        /// True for exactly one device model string, compared exactly; it needs SelectedProduct to
        /// be set.
        /// </summary>
        public bool AllProductWidgetsVisible
        {
            get
            {
                return SelectedProduct.DeviceModel == "AZX6KNXGTWAY";
            }
        }


        /// <summary>
        /// While true, the setter below ignores every assignment, including one pushed by a bound
        /// list while AllProductParams is cleared and refilled. RefreshAllParams sets it around the
        /// rebuild and then chooses the selection itself.
        /// </summary>
        private bool skipSelectedBasicParameterSet;
        public ProductBasicParameters SelectedBasicParameter
        {
            get { return selectedBasicParameter; }
            set
            {
                if (skipSelectedBasicParameterSet)
                {
                    return;
                }

                if (selectedBasicParameter != value)
                {
                    selectedBasicParameter = value;
                    OnPropertyChanged("SelectedBasicParameter");
                }
            }
        }

        public ChannelViewModel SelectedChannel
        {
            get { return selectedChannel; }
            set
            {
                if (selectedChannel != value)
                {
                    selectedChannel = value;
                    OnPropertyChanged("SelectedChannel");
                }
            }
        }

        #region Commands

        /// <summary>
        /// Runs after a parameter's value was edited in the current panel; the edited
        /// ProductParameters is the command argument.
        /// </summary>
        public ICommand ParamSelectionChanged
        {
            get
            {
                return paramSelectionChanged ??
                       (paramSelectionChanged =
                            new DelegateCommand<ProductParameters>(ParamSelectionChangedExecute,
                                ParamSelectionChangedCanExecute));
            }
        }

        /// <summary>
        /// The argument is the previously selected preset item. The new choice is read from
        /// SelectedBasicParameter.Preset.SelectedItem.
        /// </summary>
        public ICommand PresetSelectionChanged
        {
            get
            {
                return presetSelectionChanged ??
                       (presetSelectionChanged =
                            new DelegateCommand<ComboItem>(PresetSelectionChangedExecute,
                                PresetSelectionChangedCanExecute));
            }
        }


        /// <summary>
        /// Switches the editor to the panel of the channel passed as the argument.
        /// </summary>
        public ICommand ChannelSelectionChanged
        {
            get
            {
                return channelSelectionChanged ??
                       (channelSelectionChanged =
                            new DelegateCommand<ChannelViewModel>(SelectedChannelChangedExecute,
                                SelectedChannelChangedCanExecute));
            }
        }

        /// <summary>
        /// Runs a test configuration of the device; enabled only when the product has a device.
        /// </summary>
        public ICommand CommissionExpress
        {
            get
            {
                return commissionExpress ??
                       (commissionExpress =
                            new DelegateCommand(CommissionExpressExecute, CommissionExpressCanExecute));
            }
        }

        #endregion Commands

        public ICommand ShowPreview
        {
            get
            {
                return showPreview ?? (showPreview = new DelegateCommand(ShowPreviewExecute, ShowPreviewCanExecute));
            }
        }

        /// <summary>
        /// This list must hold the same models as the switch in ShowPreviewExecute. That method
        /// returns without showing anything for a model it does not know.
        /// </summary>
        public bool PreviewDeviceVisible
        {
            get
            {
                return SelectedProduct.DeviceModel == "MTN6191-6010" ||
                       SelectedProduct.DeviceModel == "MTN6192-6010" ||
                       SelectedProduct.DeviceModel == "MTN6193-6010" ||
                       SelectedProduct.DeviceModel == "MTN6194-6010" ||
                       SelectedProduct.DeviceModel == "MTN6215-0410" ||
                       SelectedProduct.DeviceModel == "MTN6215-0310" ||
                       SelectedProduct.DeviceModel == "MTN6215-5910" ||
                       SelectedProduct.DeviceModel == "MEG6215-0310" ||
                       SelectedProduct.DeviceModel == "MEG6215-5910";
            }
        }

        /// <summary>
        /// Checks only that a product is set; whether the preview fits the model is decided by
        /// PreviewDeviceVisible and by the switch below.
        /// </summary>
        private bool ShowPreviewCanExecute()
        {
            return SelectedProduct != null;
        }

        /// <summary>
        /// Picks one of three preview controls by exact device model and shows it in a modal dialog
        /// with only a Close button, passing the product along as the dialog's last argument.
        /// </summary>
        private void ShowPreviewExecute()
        {
            UserControl preview;

            switch (SelectedProduct.DeviceModel)
            {
                case "MTN6191-6010":
                case "MTN6192-6010":
                case "MTN6193-6010":
                case "MTN6194-6010":
                    preview = new DynamicLabelingPreview(SelectedProduct);
                    break;
                case "MTN6215-0310":
                case "MTN6215-5910":
                case "MEG6215-5910":
                case "MEG6215-0310":
                    preview = new MultitouchPreview(SelectedProduct);
                    break;
                case "MTN6215-0410":
                    preview = new FourInchTouchPreview(SelectedProduct);
                    break;
                default:
                    return;
            }

            dialogService.ShowDialog(
                preview,
                true,
                Resources_Design.devicePreviewModalTitle,
                DialogServiceButtons.Close,
                DialogServiceIcon.None,
                "", "",
                null,
                false,
                SelectedProduct);
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Order matters. The helpers must be resolved before the Fill methods call them, and
        /// isLoad and proc must be set before the panels are filled because every fill passes
        /// IsLoad and Proc.
        /// </summary>
        public ProductParametersViewModel(ProductViewModel selectedProduct, FloorViewModel selectedFloor,
            ILinkHelper linkHelper, IChannelHelper channelHelper)
        {
            LinkHelper = linkHelper;
            ChannelHelper = channelHelper;

            configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
            productParameterHelper = DIHelper.GetRequiredService<IProductParameterHelper>() as IProductParameterHelper;
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;


            SelectedProduct = selectedProduct;
            SelectedFloor = selectedFloor;
            isLoad = SelectedProduct.Load != null;
            // True only for a device that is not on BusType.Smi; always false for a load.
            ProductDescription = !IsLoad && selectedProduct.Device.BusType != BusType.Smi;

            if (!IsLoad)
            {
                proc = new ActivationProcessor(SelectedProduct.Device);
            }
            else
            {
                proc = new ActivationProcessor(SelectedProduct.Load);
            }

            allProductParams = new ObservableCollection<ProductBasicParameters>();
            FillProductParams();
            FillChannelParams();

            allProductWidgets = new ObservableCollection<ProductWidget>();
            FillProductWidgets();

            // The first panel with at least one parameter. For a device whose own panel is empty
            // but whose first channel panel holds 3 parameters, this is that channel panel.
            ProductBasicParameters firstPanelParams =
                AllProductParams.FirstOrDefault(p => p.Parameters.Count > 0);

            // A load always starts on its device panel. Otherwise the first non-empty panel is
            // shown, falling back to the device panel when every panel is empty.
            SelectedBasicParameter = IsLoad || firstPanelParams == null ? AllProductParams.First() : firstPanelParams;

            // Only a channel panel has a channel, so SelectedChannel stays null when the device
            // panel is chosen.
            if (firstPanelParams != null && firstPanelParams is ChannelBasicParams)
            {
                SelectedChannel = ((ChannelBasicParams)firstPanelParams).Channel;
            }

            // Both handlers stay attached until UnsubscribeEvents is called; the product keeps a
            // reference to this object until then.
            SelectedProduct.IconRepresentation.PropertyChanged += IconRepresentation_PropertyChanged;
            SelectedProduct.PropertyChanged += SelectedProduct_PropertyChanged;
        }

        private void SelectedProduct_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a rename of the product triggers Change on it; other property changes are
            // ignored.
            if (e.PropertyName == "Name")
                SelectedProduct.Change();
        }
        /// <summary>
        /// Selecting the product icon moves the editor back to the device panel and clears the
        /// channel. Deselecting it does nothing here, so code that sets IsSelected to false does
        /// not loop back.
        /// </summary>
        private void IconRepresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                if (SelectedProduct.IconRepresentation.IsSelected)
                {
                    SelectedChannel = null;
                    SelectedBasicParameter = AllProductParams.FirstOrDefault(p => p is DeviceBasicParams);
                }
            }
        }

        /// <summary>
        /// Detaches the two handlers added by the constructor; does nothing when no product is set.
        /// </summary>
        public void UnsubscribeEvents()
        {
            if (SelectedProduct != null)
            {
                SelectedProduct.IconRepresentation.PropertyChanged -= IconRepresentation_PropertyChanged;
                SelectedProduct.PropertyChanged -= SelectedProduct_PropertyChanged;
            }
        }

        /// <summary>
        /// Rebuilds every panel from the core and reselects the current channel's panel, or the
        /// device panel when no channel is selected.
        /// </summary>
        public void RefreshParamsFromAdvanced()
        {
            RefreshAllParams(SelectedChannel);
        }

        #endregion Constructors

        #region Private and Protected methods

        /// <summary>
        /// Appends a new device panel built only from parameters that have a definition marked
        /// basic, read from the load when IsLoad is true and from the device otherwise. It does not
        /// remove an earlier device panel, so callers clear the list first.
        /// </summary>
        private void FillProductParams()
        {
            if (SelectedProduct == null)
            {
                return;
            }

            DeviceBasicParams deviceParams = new DeviceBasicParams(SelectedProduct);
            IReadOnlyCollection<BusParameter> busParams = (IsLoad ? SelectedProduct.Load.GetParameters(true) : SelectedProduct.Device.GetParameters(true)).Where(p => p.Definition != null && p.Definition.IsBasic).ToList();

            productParameterHelper.FillParams(busParams, deviceParams.Parameters, Proc, IsLoad);
            deviceParams.Preset =
                productParameterHelper.InitPreset(
                    SelectedProduct.Load,
                    SelectedProduct.Device,
                    IsLoad,
                    KonamiCode.Instance.IsAdmin);
            AllProductParams.Add(deviceParams);
        }

        /// <summary>
        /// Adds one widget per widget group selected on the device for product supervision, and
        /// only when the device's catalog product id matches one fixed id.
        /// </summary>
        private void FillProductWidgets()
        {

            if (SelectedProduct == null || SelectedProduct.Device == null)
            {
                return;
            }

            if (SelectedProduct.Device.CatalogProduct.ProductId != "airzone.di6Flexa3App")
            {
                return;
            }

            foreach(var widgetGroup in SelectedProduct.Device.GetSelectedWidgetGroups(SupervisionType.Product))
            {

                // The zone id comes from the parent when it is a zone, or from the parent's parent
                // zone when it is a subzone, and is null otherwise. For a product in subzone 7 of
                // zone 3 the id is 3. It is the same for every group in the loop.
                int? frontProductZoneId = null;
                if (SelectedProduct.Parent?.Type == ZoneType.Zone)
                {
                    frontProductZoneId = SelectedProduct.Parent?.Id;
                }
                else if (SelectedProduct.Parent?.Type == ZoneType.SubZone)
                {
                    frontProductZoneId = SelectedProduct.Parent?.ParentZone?.Id;
                }

                var frontProductId = SelectedProduct.Device.Id;
                var frontProductName = SelectedProduct.Device.Name;

                AllProductWidgets.Add(new ProductWidget(
                                            frontProductZoneId,
                                            frontProductId,
                                            frontProductName,
                                            widgetGroup)
                                      );
            }
        }

        /// <summary>
        /// Appends one panel per channel after the existing entries, so the device panel stays
        /// first. Channels without a function or not visible get no panel, so panel lookups by
        /// channel can return null.
        /// </summary>
        private void FillChannelParams()
        {
            foreach (ChannelViewModel channel in SelectedProduct.Channels)
            {
                if (channel.Function == null || !channel.IsVisible) continue;

                ChannelBasicParams channelParams = new ChannelBasicParams(channel);
                IReadOnlyCollection<BusParameter> busParams = channel.Function.GetParameters(true).Where(p => p.Definition != null && p.Definition.IsBasic).ToList();

                // The trailing true marks these as channel parameters, unlike the device panel
                // fill.
                productParameterHelper.FillParams(busParams, channelParams.Parameters, Proc, IsLoad, true);
                channelParams.Preset = productParameterHelper.InitChannelPreset(
                    channel.BusFunction,
                    IsLoad, 
                    KonamiCode.Instance.IsAdmin);
                // Channel panels are always editable once built.
                channelParams.IsParamsEnabled = true;
                AllProductParams.Add(channelParams);
            }
        }

        /// <summary>
        /// A preset change needs a panel with a preset, a current selection and at least one
        /// possible item.
        /// </summary>
        public bool PresetSelectionChangedCanExecute(ComboItem obj)
        {
            return SelectedBasicParameter != null
                && SelectedBasicParameter.Preset != null
                && SelectedBasicParameter.Preset.SelectedItem != null
                && SelectedBasicParameter.Preset.PossibleItems.Count > 0;
        }

        /// <summary>
        /// Writes the chosen preset to the core, first for the device or load and otherwise for the
        /// channel's function. It then drops design links that vanished from the core and checks a
        /// connected load and the bus links for incompatibility. Cancelling any confirmation writes
        /// the earlier preset back; finally the panels and the load icon are refreshed.
        /// </summary>
        public void PresetSelectionChangedExecute(ComboItem oldValue)
        {
            ChannelViewModel channel = null;
            string previousValue = oldValue.Value;
            string newValue = SelectedBasicParameter.Preset.SelectedItem.Value;
            // Choosing the same preset again does nothing.
            if (previousValue == newValue) return;

            if (SelectedBasicParameter is DeviceBasicParams)
            {
                // newValue now holds the preset the core had before this change. The rollback
                // further down writes this value back.
                newValue = IsLoad? SelectedProduct.Load.PresetId : SelectedProduct.Device.PresetId;
                if (newValue != SelectedBasicParameter.Preset.SelectedItem.Value)
                {
                    // When the helper rejects the preset, the combo box goes back to the old item.
                    if (!productParameterHelper.UpdateProductPreset(
                        SelectedBasicParameter.Preset.SelectedItem.Value,
                        SelectedProduct.Load,
                        SelectedProduct.Device,
                        Proc,
                        IsLoad,
                        previousValue))
                    {
                        SelectedBasicParameter.Preset.SelectedItem = oldValue;
                    }
                }
            }
            else
            {
                // Anything that is not a DeviceBasicParams here is a ChannelBasicParams. A
                // non-null channel later selects the full rebuild path and limits link removal to
                // that channel's member.
                channel = ((ChannelBasicParams)SelectedBasicParameter).Channel;
                newValue = channel.Function.PresetId;
                if (newValue != SelectedBasicParameter.Preset.SelectedItem.Value)
                {
                    productParameterHelper.UpdateChannelPreset(
                        SelectedBasicParameter.Preset.SelectedItem.Value,
                        channel.BusFunction,
                        IsLoad,
                        Proc);
                }
            }

            // Link view models on this floor whose core link no longer exists in the floor's core
            // links are removed from the design; multifloor links are left alone.
            var linksInModel = selectedFloor.Floor.GetLinks();

            foreach (LinkViewModel linkInDesign in
                SelectedFloor.Links
                    .Where(l => l.IsMultifloorLink == false)
                    .ToList())
            {
                if (!linksInModel.Any(l => l.Id == linkInDesign.CoreLink.Id))
                {
                    SelectedFloor.Links.Remove(linkInDesign);
                }
            }

            bool updateParams = false;
            // A connected load is checked against its first connected function. OK disconnects the
            // load through SetPanel with null; Cancel marks the change for rollback.
            if (SelectedProduct.Load != null && SelectedProduct.Load.IsConnected)
            {
                BusFunction function = SelectedProduct.Load.GetConnectedFunctions().FirstOrDefault() as BusFunction;

                if (function != null && PowerDesigner.IsConnectable(SelectedProduct.Load, function) != ConnectabilityStatus.IsConnectable)
                {
                    UserInputResult dialogResult =
                        dialogService.ShowDialog(Resources_Design.errorIncompatibleLoadPreset, true,
                            Resources_Design.errorModalTitle,
                            DialogServiceButtons.OKCancel,
                            DialogServiceIcon.Warning,
                            "", "", null,
                            true);

                    if (dialogResult == UserInputResult.OK)
                    {
                        PowerDesigner.SetPanel(SelectedProduct.Load, null);
                    }
                    else
                    {
                        updateParams = true;
                    }
                }
            }
            // Bus links of this product in which some function is no longer linkable. An empty
            // list skips the dialog.
            var linksToRemove = ProductLinksValidity();
            if (linksToRemove.Count > 0)
            {
                UserInputResult confirmPresetChange =
                    dialogService.ShowDialog(
                        Resources_Design.errorIncompatiblePreset,
                        true,
                        Resources_Design.errorModalTitle,
                        DialogServiceButtons.OKCancel,
                        DialogServiceIcon.Warning,
                        "", "", null,
                        true);
                if (confirmPresetChange == UserInputResult.OK)
                {
                    // Null for a device or load preset, so every invalid link is deleted whole.
                    IFunction selectedFunction = channel?.Function;
                    foreach (Link linkToRemove in linksToRemove)
                    {
                        LinkViewModel linkViewModel = SelectedFloor.Links.FirstOrDefault(l => l.CoreLink.Id == linkToRemove.Id);
                        if (linkViewModel == null)
                        {
                            continue;
                        }
                        // The whole link goes when there is no selected function or SelectAllLink
                        // returns true. Otherwise only this function's member is removed from both
                        // the view model and the core link.
                        if (selectedFunction == null || LinkHelper.SelectAllLink(selectedFunction, linkViewModel))
                        {
                            SelectedFloor.Links.Remove(linkViewModel);
                            LinkDesigner.DeleteLink(SelectedFloor.Floor, linkToRemove);
                        }
                        else
                        {
                            // Assumes the link view model has a member for the selected function;
                            // First throws otherwise.
                            ChannelViewModel channelViewModel = linkViewModel.Members.First(m => m.Function.Id == selectedFunction.Id);
                            ILinkMember member = linkToRemove.GetMember(selectedFunction);
                            linkViewModel.Members.Remove(channelViewModel);

                            LinkDesigner.DeleteMember(linkToRemove, member);
                        }
                    }
                }
                else
                {
                    updateParams = true;
                }
            }

            // Set when the user cancelled either dialog. The preset held in newValue, the one the
            // core had before the change, is written back the same way the forward change was
            // applied.
            if (updateParams)
            {
                if (SelectedBasicParameter is DeviceBasicParams)
                {
                    if (!productParameterHelper.UpdateProductPreset(newValue, SelectedProduct.Load, SelectedProduct.Device, Proc,
                        IsLoad, previousValue))
                    {
                        SelectedBasicParameter.Preset.SelectedItem = oldValue;
                    }
                }
                else
                {
                    channel = ((ChannelBasicParams)SelectedBasicParameter).Channel;
                    productParameterHelper.UpdateChannelPreset(
                        newValue,
                        channel.BusFunction,
                        IsLoad,
                        Proc);
                }
            }

            // After a device or load preset, the device panel object is kept and refilled in
            // place, so SelectedBasicParameter still points at it. All channel panels are removed,
            // the channels updated and their panels rebuilt.
            if (channel == null)
            {
                // Clean the product parameters
                SelectedBasicParameter.Parameters.Clear();

                // Clean channel parameters
                foreach (ChannelBasicParams channelParam in
                    AllProductParams.Where(p => p is ChannelBasicParams).ToList())
                {
                    var param =
                        AllProductParams.FirstOrDefault(
                            p => p is ChannelBasicParams && ((ChannelBasicParams)p).Channel.Id == channelParam.Channel.Id);

                    AllProductParams.Remove(param);
                }

                IReadOnlyCollection<BusParameter> busParams = (IsLoad ? SelectedProduct.Load.GetParameters(true) : SelectedProduct.Device.GetParameters(true)).Where(p => p.Definition != null && p.Definition.IsBasic).ToList();

                // Fill again the product params
                productParameterHelper.FillParams(busParams, SelectedBasicParameter.Parameters, Proc, IsLoad);

                // Only a load gets its preset list re-initialised here.
                if (isLoad)
                {
                    SelectedBasicParameter.Preset = productParameterHelper.InitPreset(SelectedProduct.Load, SelectedProduct.Device, this.IsLoad, KonamiCode.Instance.IsAdmin);
                }
                // Refresh the channels and remove as needed from the selected floor
                ChannelHelper.TryUpdateChannels(IsLoad, SelectedProduct, Proc);

                // Fill the channel params again
                FillChannelParams();
            }
            else
            {
                // After a channel preset the whole list is rebuilt and that channel's panel is
                // reselected.
                RefreshAllParams(channel);
            }

            // Data points are updated only for devices, never for loads.
            if (!IsLoad)
            {
                ChannelHelper.UpdateChannelDataPoints(SelectedProduct);
            }

            // Refresh the icon for the load
            if (SelectedProduct.Load != null)
            {
                // Takes the icon of the preset whose id equals the load's PresetId among the
                // presets of the load product's first channel type. The lookup throws when no such
                // preset exists.
                Icon presetIcon =
                    SelectedProduct.Load.Product.Channels.First().Type.Presets.First(
                        p => p.Id == SelectedProduct.Load.PresetId).Icon;
                SelectedProduct.IconRepresentation.IconSource =
                    this.productImageHelper.LoadIcon(presetIcon.ImageMedium, true);
            }
        }

        /// <summary>
        /// Rebuilds every panel in a fixed order. The device panel comes first, then channels are
        /// updated, so the channel panels built afterwards reflect the channels that remain.
        /// Selection changes are ignored until the end.
        /// </summary>
        private void RefreshAllParams(ChannelViewModel selectedChannel)
        {
            skipSelectedBasicParameterSet = true;

            // Clear the parameters
            AllProductParams.Clear();

          

            // Fill the product paramters again
            FillProductParams();

            // Check the channels and remove as needed from the selected floor
            ChannelHelper.TryUpdateChannels(IsLoad, SelectedProduct, Proc);

            // Fill the channels parameters
            FillChannelParams();

            
            skipSelectedBasicParameterSet = false;

            // Select the channel panel, or the first panel
            if (selectedChannel != null)
            {
                // Matched by function id because every panel is a new instance. Null when that
                // channel no longer has a visible function.
                SelectedBasicParameter =
                    AllProductParams.FirstOrDefault(
                        p => p is ChannelBasicParams && ((ChannelBasicParams)p).Channel.Function.Id == selectedChannel.Function.Id);
            }
            else
            {
                // With no channel, the device panel, always first, is selected.
                SelectedBasicParameter = AllProductParams.First();
            }
        }

        /// <summary>
        /// Clears and refills the widget list; it stays empty for every product except the one id
        /// checked in FillProductWidgets.
        /// </summary>
        private void RefreshAllWidgets()
        {
            AllProductWidgets.Clear();
            FillProductWidgets();
        }

        /// <summary>
        /// Enabled only when the edited parameter's kind matches the current panel: channel
        /// parameters need a channel panel, device parameters need the device panel, and the panel
        /// must have parameters.
        /// </summary>
        public bool ParamSelectionChangedCanExecute(ProductParameters obj)
        {
            return SelectedBasicParameter != null
                && SelectedBasicParameter.Parameters.Count > 0 && obj != null
                && ((obj.IsChannelParam && SelectedBasicParameter is ChannelBasicParams) ||
                    (!obj.IsChannelParam && SelectedBasicParameter is DeviceBasicParams));
        }

        /// <summary>
        /// Writes the edited value to the core and restores it when the write is rejected or the
        /// user cancels removing links. For a load it reapplies power settings to connected
        /// functions, then rebuilds the panels, widgets and icons in every case.
        /// </summary>
        private void ParamSelectionChangedExecute(ProductParameters obj)
        {
            // Write the value in core
            bool updated = productParameterHelper.SelectedParamUpdated(obj, IsLoad, Proc, SelectedProduct.Device, SelectedProduct.Load);

            if (!updated)
            {
                productParameterHelper.RestoreParamValue(Proc, obj);
            }
            else
            {
                var linksToRemove = ProductLinksValidity();
                if (linksToRemove.Count>0)
                {
                    UserInputResult confirmParamChange =
                        dialogService.ShowDialog(
                            Resources_Design.errorIncompatibleParameter,
                            true,
                            Resources_Design.errorModalTitle,
                            DialogServiceButtons.OKCancel,
                            DialogServiceIcon.Warning,
                            "", "", null,
                            true);
                    if (confirmParamChange == UserInputResult.OK)
                    {
                        // Null while the device panel is shown, in which case each invalid link is
                        // deleted whole.
                        IFunction selectedFunction = selectedChannel?.Function;
                        foreach (Link linkToRemove in linksToRemove)
                        {
                            LinkViewModel linkViewModel = SelectedFloor.Links.FirstOrDefault(l => l.CoreLink.Id == linkToRemove.Id);
                            if (linkViewModel == null)
                            {
                                continue;
                            }
                            if (selectedFunction == null || LinkHelper.SelectAllLink(selectedFunction, linkViewModel))
                            {
                                SelectedFloor.Links.Remove(linkViewModel);
                                LinkDesigner.DeleteLink(SelectedFloor.Floor, linkToRemove);
                            }
                            else
                            {
                                ChannelViewModel channelViewModel = linkViewModel.Members.First(m => m.Function.Id == selectedFunction.Id);
                                ILinkMember member = linkToRemove.GetMember(selectedFunction);
                                linkViewModel.Members.Remove(channelViewModel);

                                LinkDesigner.DeleteMember(linkToRemove, member);
                            }
                        }
                    }
                    else
                    {
                        productParameterHelper.RestoreParamValue(Proc, obj);
                    }
                }
               
              
            }

            #region Update bus functions power parameters
            // Only an accepted load edit pushes power values to each function the load is
            // connected to.
            if (IsLoad && updated)
            {
                if(SelectedProduct.Load.IsConnected)
                foreach (BusFunction function in SelectedProduct.Load.GetConnectedFunctions())
                {
                    PowerDesigner.ApplyToBusFunction(SelectedProduct.Load, function,null);
                }                
            }
            #endregion

            // Clean the product parameters
            SelectedBasicParameter.Parameters.Clear();

            // For a channel parameter the channel is read from the current panel before
            // RefreshAllParams replaces it, so the same channel's new panel is selected
            // afterwards.
            if (obj.IsChannelParam)
            {
                ChannelViewModel selectedChannel = ((ChannelBasicParams)SelectedBasicParameter).Channel;

                RefreshAllParams(selectedChannel);
            }
            else
            {
                // Unfiltered here; only parameters with a basic definition are kept further down.
                IReadOnlyCollection<BusParameter> busParams;

                if (IsLoad)
                {
                    busParams = SelectedProduct.Load.GetParameters(true);
                }
                else
                {
                    busParams = SelectedProduct.Device.GetParameters(true);
                }
                

                #region Multitouch channels

                // Applies only when the device's catalog product id starts with a given prefix and
                // the edited parameter's definition id starts with "screen-name-". The helper
                // returns the id of the channel it renamed, and the matching view model channel
                // takes the same name.
                if (SelectedProduct.Device != null &&
                        SelectedProduct.Device.CatalogProduct.ProductId.StartsWith("MTN6215") &&
                        (obj.ProcParamDevice.Parameter.Definition.Id.StartsWith("screen-name-")))
                {
                    string value = productParameterHelper.valueToCoreFromParam(obj);
                    string channelId = productParameterHelper.ChangeChannelNameForMultitouch(obj, value, SelectedProduct.Device);

                    if (!string.IsNullOrEmpty(channelId))
                    {
                        foreach (ChannelViewModel channel in SelectedProduct.Channels)
                        {
                            // Channels are matched by the string form of their Id against the id
                            // the helper returned.
                            if (channel.Id.ToString() == channelId)
                            {
                                channel.Name = value;
                            }
                        }
                    }
                    
                }
                #endregion
                             


                // Keeps only parameters with a definition marked basic, the same filter the
                // initial fill uses.
                var busParamsWithDefinition = busParams.Where(p => p.Definition != null && p.Definition.IsBasic).ToList();
                if (busParams.Count > 0)
                {
                    productParameterHelper.FillParams(busParamsWithDefinition, SelectedBasicParameter.Parameters,
                        Proc, IsLoad);
                }

                // Clean channel parameters
                foreach (ChannelBasicParams channelParam in
                    AllProductParams.Where(p => p is ChannelBasicParams).ToList())
                {
                    // Channel panels are removed so FillChannelParams below can add fresh ones
                    // after the device panel without duplicates.
                    var param =
                        AllProductParams.FirstOrDefault(
                            p => p is ChannelBasicParams && ((ChannelBasicParams)p).Channel.Id == channelParam.Channel.Id);

                    AllProductParams.Remove(param);
                }

                
                // Refresh the channels and remove as needed from the selected floor
                ChannelHelper.TryUpdateChannels(IsLoad, SelectedProduct, Proc);

                // Fill the channel params again
                FillChannelParams();


            }

            // isLoad and IsLoad hold the same value; data points are updated for devices only.
            if (!isLoad)
                this.ChannelHelper.UpdateChannelDataPoints(SelectedProduct);

            // Widgets are rebuilt after every parameter edit, device or channel.
            RefreshAllWidgets();

            // For a load the product icon is re-initialised, since the edit may have changed its
            // parameters.
            if (isLoad)
            {
                SelectedProduct.InitializePowerDeviceIcon();
            }
        }

        /// <summary>
        /// Disabled for loads and for products without channels.
        /// </summary>
        private bool SelectedChannelChangedCanExecute(ChannelViewModel channel)
        {
            return SelectedProduct.Channels.Count > 0 && !IsLoad;
        }

        /// <summary>
        /// Selecting a new channel deselects the product icon, whose handler ignores deselection,
        /// and shows the panel found by function id. The panel is null for a channel without a
        /// visible panel.
        /// </summary>
        private void SelectedChannelChangedExecute(ChannelViewModel obj)
        {
            if (obj != SelectedChannel)
            {
                SelectedChannel = obj;
                SelectedProduct.IconRepresentation.IsSelected = false;

                SelectedBasicParameter =
                    AllProductParams.FirstOrDefault(
                        p => SelectedChannel?.Function != null && p is ChannelBasicParams && ((ChannelBasicParams)p).Channel.Function.Id == SelectedChannel.Function.Id);
            }
        }

        private bool CommissionExpressCanExecute()
        {
            return SelectedProduct.Device != null;
        }

        /// <summary>
        /// async void, so every failure must be caught here. The wait cursor covers only the
        /// awaited configuration, and the token source is disposed once that call finishes. The
        /// result dialog is shown after the cursor is restored.
        /// </summary>
        private async void CommissionExpressExecute()
        {
            try
            {
                using (new WaitCursor())
                {
                    using (var cancellationToken = new CancellationTokenSource())
                    {
                        await new SModeConfigurator(SelectedProduct.Device).ConfigureForTestingAsync(
                            cancellationToken.Token,
                            null, true);
                    }
                }

                dialogService.ShowDialog(
                    Resources_Design.txtCommissioningSuccess,
                    true,
                    string.Empty,
                    DialogServiceButtons.OK,
                    DialogServiceIcon.Information,
                    "", "", null,
                    true);
            }
            catch (Exception ex)
            {
                // Logs the product's name and type with the exception, then shows the exception
                // message after the failure text.
                logger.Error(
                    ex,
                    "Error while express commissioning for device {0} type {1}: {2}",
                    this.SelectedProduct.Name,
                    this.SelectedProduct.Type,
                    ex);

                dialogService.ShowDialog(
                    Resources_Design.txtCommissioningFailed + ":\n" + ex.Message,
                    true,
                    Resources_Design.errorModalTitle,
                    DialogServiceButtons.OK,
                    DialogServiceIcon.Error,
                    "", "", null,
                    true);
            }
        }

        /// <summary>
        /// Updates the selected product and decides if it is a device or a channel param
        /// </summary>
        public void UpdateSelectedProductChannel(bool fromCarouselClick)
        {
            // Does nothing when no panel is selected.
            if (SelectedBasicParameter == null)
            {
                return;
            }

            // For a channel panel the product icon is deselected only when the product still has
            // that channel. A carousel click also clears the selection flag on every channel.
            if (SelectedBasicParameter is ChannelBasicParams)
            {
                var productChannel =
                    SelectedProduct.Channels.FirstOrDefault(c => c.Id == ((ChannelBasicParams)SelectedBasicParameter).Channel.Id);
                if (productChannel != null)
                {
                    SelectedProduct.IconRepresentation.IsSelected = false;
                    if (fromCarouselClick)
                    {
                        SelectedProduct.Channels.ToList().ForEach(c => c.IsSelected = false);
                    }
                }
            }
            else
            {
                if (fromCarouselClick)
                {
                    SelectedProduct.Channels.ToList().ForEach(c => c.IsSelected = false);
                }

                // Only a product with a device gets its icon selected, so a load never does here.
                // Selecting the icon also runs IconRepresentation_PropertyChanged, which reselects
                // the device panel and clears SelectedChannel.
                if (SelectedProduct.Device != null)
                {
                    SelectedProduct.IconRepresentation.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Collects the bus links of the device, or of the load when there is no device, in which
        /// at least one function is no longer linkable. Either a device or a load must be set.
        /// </summary>
        private List<Link> ProductLinksValidity()
        {
            IReadOnlyCollection<Link> links;
            if (SelectedProduct.Device != null)
            {
                links = SelectedProduct.Device.GetLinks();
            }
            else
            {
                links = SelectedProduct.Load.GetLinks();
            }

            return links
                .Where(link => link.LinkType == LinkType.Bus &&
                               link.GetFunctions().Any(func => LinkDesigner.IsLinkable(func, link) == false))
                .ToList();

        }

        #endregion Private and Protected methods
    }
}
