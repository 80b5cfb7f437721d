/*
 * Builds and maintains the advanced parameter view for one selected product. The constructor turns
 * the product's device or load parameters, and then each channel's function parameters, into lists
 * of sections. It gathers these entries in AllProductParams and selects the first entry of the
 * sorted collection. The preset and parameter commands write each change through the product
 * parameter helper, rebuild every entry so the sections show the values left after the change, and
 * then reselect the entry and section the user was on. After a preset change, device links whose
 * group-address functions are no longer linkable are collected, and the dialog answer decides
 * whether they are removed or the preset is applied again. A third command runs an asynchronous
 * test configuration of the device and reports the outcome in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using NLog;
using Welsaria.Omega.Core.Configuration.SMode;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Commons;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.Common.Toolkit.Wpf;

namespace JaldeMex.Omega.UI.Design.Parameters
{
    public class AdvancedDeviceParameterViewModel : NotifyPropertyChangedBase
    {
        #region attributes

        /// <summary>
        /// Logger
        /// </summary>
        readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Product whose parameters are shown; whether its Load is non-null at construction fixes
        /// isLoad for the life of this view model.
        /// </summary>
        private ProductViewModel selectedProduct;

        private FloorViewModel selectedFloor;

        /// <summary>
        /// True when the product has a load: parameters are then read from Load, proc stays null,
        /// and channel data points are never updated.
        /// </summary>
        private bool isLoad;

        /// <summary>
        /// One entry for the product plus one per channel. The collection is readonly, so refreshes
        /// replace its contents with Clear and the Fill methods while the bound instance stays the
        /// same.
        /// </summary>
        private readonly ObservableCollection<ProductAdvancedParameters> allProductParams;

        /// <summary>
        /// Entry whose sections are shown; whether it is a DeviceAdvancedParams or a
        /// ChannelAdvancedParams steers both the preset and the parameter commands.
        /// </summary>
        private ProductAdvancedParameters selectedAdvancedParameter;

        private ILinkHelper linkHelper;

        private IChannelHelper channelHelper;

        private IProductParameterHelper productParameterHelper;

        private IDialogService dialogService;

        /// <summary>
        /// Set only for a device, not for a load, and passed to every helper call, so for a load
        /// the helpers always receive null here.
        /// </summary>
        private ActivationProcessor proc;

        /// <summary>
        /// Raised for the whole of ParamSelectionChangedExecute and checked by its CanExecute, so
        /// the command cannot start again while the collections are being rebuilt.
        /// </summary>
        private bool paramSelectionChangedExecuting;

        #endregion attributes

        #region properties

        public ProductViewModel SelectedProduct
        {
            get
            {
                return this.selectedProduct;
            }

            set
            {
                if (this.selectedProduct != value)
                {
                    this.selectedProduct = value;
                    this.OnPropertyChanged("SelectedProduct");
                }
            }
        }

        public FloorViewModel SelectedFloor
        {
            get
            {
                return this.selectedFloor;
            }

            set
            {
                if (this.selectedFloor != value)
                {
                    this.selectedFloor = value;
                    this.OnPropertyChanged("SelectedFloor");
                }
            }
        }

        public bool IsLoad
        {
            get
            {
                return this.isLoad;
            }

            set
            {
                if (this.isLoad != value)
                {
                    this.isLoad = value;
                    this.OnPropertyChanged("IsLoad");
                }
            }
        }

        public ObservableCollection<ProductAdvancedParameters> AllProductParams
        {
            get
            {
                return this.allProductParams;
            }
        }

        /// <summary>
        /// The refresh code sets this to null before clearing and then to a new entry; the equality
        /// check means that assigning the same instance raises no notification.
        /// </summary>
        public ProductAdvancedParameters SelectedAdvancedParameter
        {
            get
            {
                return this.selectedAdvancedParameter;
            }

            set
            {
                if (this.selectedAdvancedParameter != value)
                {
                    this.selectedAdvancedParameter = value;
                    this.OnPropertyChanged("SelectedAdvancedParameter");
                }
            }
        }

        /// <summary>
        /// The constructor writes the field directly, so a load keeps a null processor unless
        /// something assigns one through this setter.
        /// </summary>
        public ActivationProcessor Proc
        {
            get
            {
                return this.proc;
            }
            set
            {
                if (this.proc != value)
                {
                    this.proc = value;
                    this.OnPropertyChanged("Proc");
                }
            }
        }

        #endregion properties

        /// <summary>
        /// The product must not be null, because isLoad reads its Load right away. The fields and
        /// isLoad are set before the Fill calls because both Fill methods read IsLoad and Proc.
        /// </summary>
        internal AdvancedDeviceParameterViewModel(ProductViewModel selectedProduct, FloorViewModel selectedFloor, ActivationProcessor proc, ILinkHelper linkHelper, IChannelHelper channelHelper)
        {
            this.linkHelper = linkHelper;
            this.channelHelper = channelHelper;

            // These two helpers come from the service container, unlike the link and channel
            // helpers, which the caller passes in.
            this.productParameterHelper = DIHelper.GetRequiredService<IProductParameterHelper>() as IProductParameterHelper;
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            this.selectedProduct = selectedProduct;
            this.selectedFloor = selectedFloor;
            this.isLoad = this.SelectedProduct.Load != null;

            // Just create actvationProcessor if product is device not load
            if (!this.isLoad)
            {
                this.proc = proc;
            }

            this.allProductParams = new ObservableCollection<ProductAdvancedParameters>();

            this.FillProductParams();

            this.FillChannelParams();

            // Selects the first entry in sorted order, which relies on FillProductParams having
            // added one for the non-null product.
            this.SelectedAdvancedParameter = this.AllProductParams.First();
        }

        #region methods

        /// <summary>
        /// Fill product's params
        /// </summary>
        private void FillProductParams()
        {
            // Builds one DeviceAdvancedParams. For each top-level section in Order, and then for
            // each of its direct subsections, it picks the product parameters whose definition id
            // is listed in that section and lets the helper turn them into the section's parameter
            // list. A section is kept only if that list ends up non-empty. Subsections are added
            // flat right after their parent, flagged by the constructor's last argument, so two
            // levels of sections become one ordered list; deeper levels are not visited.
            if (this.SelectedProduct != null)
            {
                DeviceAdvancedParams deviceAdvParams = new DeviceAdvancedParams(this.SelectedProduct);
                // The section layout always comes from the device's product, even for a load; only
                // the parameter values come from the Load.
                foreach (Section section in this.SelectedProduct.Device.Product.Sections.OrderBy(s => s.Order))
                {
                    ParameterSection newSection = new ParameterSection(section.Id, LocalizationManager.Label(section), section, false);

                    var parameterOfDevice = new List<BusParameter>();
                    if (this.IsLoad == true)
                    {
                        // For example, if a section lists ids A and B and the load's parameters
                        // are A and C, only A is kept for this section.
                        parameterOfDevice = this.SelectedProduct.Load.GetParameters(true).Where(p => section.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();
                    }
                    else
                    {
                        parameterOfDevice = this.SelectedProduct.Device.GetParameters(true).Where(p => section.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();

                    }

                    // A section is skipped in two cases: when no parameter matches it, or when the
                    // helper adds nothing to its list.
                    if (parameterOfDevice.Count > 0)
                    {
                        productParameterHelper.FillParams(parameterOfDevice, newSection.Parameters, this.Proc, this.IsLoad, false, false);

                        if (newSection.Parameters.Count > 0)
                        {
                            deviceAdvParams.Sections.Add(newSection);
                        }
                    }


                    // Only the direct subsections of each top-level section are read here.
                    foreach (Section subSection in section.Sections.OrderBy(s => s.Order))
                    {
                        ParameterSection newSubSection = new ParameterSection(subSection.Id, LocalizationManager.Label(subSection), subSection, true);

                        var parameterOfSection = new List<BusParameter>();
                        if (this.IsLoad == true)
                        {
                            parameterOfSection = this.SelectedProduct.Load.GetParameters(true).Where(p => subSection.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();
                        }
                        else
                        {
                            parameterOfSection = this.SelectedProduct.Device.GetParameters(true).Where(p => subSection.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();

                        }
                        if (parameterOfSection.Count > 0)
                        {
                            productParameterHelper.FillParams(parameterOfSection, newSubSection.Parameters, this.Proc, this.IsLoad, false, false);

                            if (newSubSection.Parameters.Count > 0)
                            {
                                deviceAdvParams.Sections.Add(newSubSection);
                            }
                        }
                    }
                }

                // Starts on the first section added, or on null when the product produced no
                // section at all.
                deviceAdvParams.SelectedSection = deviceAdvParams.Sections.Count > 0 ? deviceAdvParams.Sections.First() : null;
                // The preset is built from both the load and the device, with the admin flag read
                // from KonamiCode.Instance.
                deviceAdvParams.Preset = this.productParameterHelper.InitPreset(this.SelectedProduct.Load, this.SelectedProduct.Device, this.IsLoad, KonamiCode.Instance.IsAdmin);

                // AddSorted decides the position of the entry, so entries are not necessarily in
                // insertion order.
                this.AllProductParams.AddSorted(deviceAdvParams);
            }
        }

        /// <summary>
        /// Fill channels's params
        /// </summary>
        private void FillChannelParams()
        {
            // Adds one ChannelAdvancedParams per channel, passing the channel's IsVisible.
            // Sections come from the channel type and parameter values from channel.Function,
            // using the same two-level section logic as the product fill. The preset, however, is
            // built from channel.BusFunction.
            foreach (ChannelViewModel channel in this.SelectedProduct.Channels)
            {
                ChannelAdvancedParams channelAdvParams = new ChannelAdvancedParams(channel, channel.IsVisible);
                foreach (Section section in channel.Function.Channel.Type.Sections.OrderBy(s => s.Order))
                {
                    ParameterSection newSection = new ParameterSection(section.Id, LocalizationManager.Label(section), section, false);
                    var parameterOfChannel = channel.Function.GetParameters(true).Where(p => section.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();
                    if (parameterOfChannel.Count > 0)
                    {
                        // The call differs from the device fill only in its fifth argument, true
                        // here and false there.
                        productParameterHelper.FillParams(parameterOfChannel, newSection.Parameters, this.Proc, this.IsLoad, true, false);

                        if (newSection.Parameters.Count > 0)
                        {
                            channelAdvParams.Sections.Add(newSection);
                        }
                    }

                    // As with the device, only direct subsections are read and each one is added
                    // flat after its parent.
                    foreach (Section subSection in section.Sections.OrderBy(s => s.Order))
                    {
                        ParameterSection newSubSection = new ParameterSection(subSection.Id, LocalizationManager.Label(subSection), subSection, true);
                        var parameterOfSubSection = channel.Function.GetParameters(true).Where(p => subSection.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();
                        if (parameterOfSubSection.Count > 0)
                        {
                            productParameterHelper.FillParams(parameterOfSubSection, newSubSection.Parameters, this.Proc, this.IsLoad, true, false);

                            if (newSubSection.Parameters.Count > 0)
                            {
                                channelAdvParams.Sections.Add(newSubSection);
                            }
                        }
                    }
                }

                channelAdvParams.SelectedSection = channelAdvParams.Sections.Count > 0 ? channelAdvParams.Sections.First() : null;
                channelAdvParams.Preset = productParameterHelper.InitChannelPreset(channel.BusFunction, this.IsLoad, KonamiCode.Instance.IsAdmin);
                // Channel entries are always marked as having parameters enabled.
                channelAdvParams.IsParamsEnabled = true;

                this.allProductParams.AddSorted(channelAdvParams);
            }
        }

        #endregion methods

        #region PresetSelectionChanged

        private ICommand presetSelectionChanged;

        public ICommand PresetSelectionChanged
        {
            get
            {
                // Created on first use and cached, so bindings always get the same command
                // instance.
                return this.presetSelectionChanged ?? (this.presetSelectionChanged = new DelegateCommand<ComboItem>(this.PresetSelectionChangedExecute, this.PresetSelectionChangedCanExecute));
            }
        }

        /// <summary>
        /// Requires a selected entry whose preset has a selected item and at least one possible
        /// item.
        /// </summary>
        public bool PresetSelectionChangedCanExecute(ComboItem cbIt)
        {
            return this.SelectedAdvancedParameter != null && this.SelectedAdvancedParameter.Preset != null && this.SelectedAdvancedParameter.Preset.SelectedItem != null && this.SelectedAdvancedParameter.Preset.PossibleItems.Count > 0;
        }

        /// <summary>
        /// oldValue is the item selected before the change, while Preset.SelectedItem already holds
        /// the new one; oldValue is used to revert the combo when an update fails.
        /// </summary>
        public void PresetSelectionChangedExecute(ComboItem oldValue)
        {
            ChannelViewModel chanComp = null;
            string newValue = this.SelectedAdvancedParameter.Preset.SelectedItem.Value;
            string oldRealPreset = oldValue.Value;

            // Choosing "None" changes nothing: no preset is applied, no link is checked and
            // nothing is refreshed.
            if (newValue == "None")
            {
                return;
            }

            if (this.SelectedAdvancedParameter is DeviceAdvancedParams)
            {
                if (this.IsLoad == false)
                {
                    // For a device, newValue is replaced by the preset stored on the device, so
                    // the test below compares the stored preset with the selection. For a load,
                    // newValue stays the selected value, so that test is false and no update
                    // happens in this branch.
                    newValue = this.SelectedProduct.Device.PresetId;
                }
                // The && short-circuits, so the helper runs only when the selection differs from
                // the stored preset. If it returns false, the combo is set back to the old item.
                if (newValue != this.SelectedAdvancedParameter.Preset.SelectedItem.Value && !productParameterHelper.UpdateProductPreset(selectedAdvancedParameter.Preset.SelectedItem.Value, this.SelectedProduct.Load, this.SelectedProduct.Device, this.Proc, this.IsLoad, oldRealPreset))
                {
                    this.SelectedAdvancedParameter.Preset.SelectedItem = oldValue;
                }
            }
            else
            {
                // AllProductParams only receives DeviceAdvancedParams and ChannelAdvancedParams,
                // so any other entry is treated as a channel entry. A non-null chanComp later
                // makes the refresh reselect this channel.
                chanComp = ((ChannelAdvancedParams)selectedAdvancedParameter).Channel;
                newValue = chanComp.Function.PresetId;
                // The channel update runs only when the selection differs from the function's
                // stored preset; its result is not checked, so this branch never reverts the
                // combo.
                if (newValue != this.SelectedAdvancedParameter.Preset.SelectedItem.Value)
                {
                    productParameterHelper.UpdateChannelPreset(selectedAdvancedParameter.Preset.SelectedItem.Value, chanComp.BusFunction, IsLoad, this.Proc);
                }
            }

            // Incompatible links are looked for whenever the product has a device, whichever kind
            // of entry was changed.
            if (this.selectedProduct.Device != null)
            {
                List <Link> LinkToDelete = new List<Link>();
                // Only DeviceLink links are checked.
                var allLink = this.SelectedProduct.Device.GetLinks().Where(l => l.LinkType == LinkType.DeviceLink);
                foreach (Link link in allLink)
                {
                    var groupAddFunc = link.GetFunctions(FunctionType.GroupAddress);
                    foreach (IFunction function in groupAddFunc)
                    {
                        // The break stops checking a link once one of its group-address functions
                        // fails, so each link is added to the list at most once.
                        if (!LinkDesigner.IsLinkable(function, link, true))
                        {
                            LinkToDelete.Add(link);
                            break;
                        }
                    }
                }
                if (LinkToDelete.Count > 0)
                {
                    // The same dialog result splits the flow: Cancel removes the collected links
                    // or members, and any other answer applies the preset again.
                    UserInputResult deleteLink = this.dialogService.ShowDialog(Resources_Design.errorIncompatiblePreset, true, Resources_Design.errorModalTitle);
                    if (deleteLink == UserInputResult.Cancel)
                    {
                        // func is null after a device preset change, because chanComp was never
                        // set; then whole links are removed.
                        var func = chanComp?.Function;
                        foreach (Link linkToRemove in LinkToDelete)
                        {
                            // Links that have no view model on the selected floor are left alone,
                            // both in the view and in the core model.
                            var linkVM = SelectedFloor.Links.FirstOrDefault(l => l.CoreLink.Id == linkToRemove.Id);
                            if (linkVM != null)
                            {
                                // For a channel, the whole link goes only when SelectAllLink
                                // returns true; otherwise only this channel's member is removed.
                                if (func == null || this.linkHelper.SelectAllLink(func, linkVM))
                                {
                                    // The view model and the core link are removed together so the
                                    // floor view and the model stay in step.
                                    SelectedFloor.Links.Remove(linkVM);
                                    LinkDesigner.DeleteLink(SelectedFloor.Floor, linkToRemove);
                                }
                                else
                                {
                                    // Expects the link view model to contain a member whose
                                    // function id equals func's id.
                                    var channelVMTodelete = linkVM.Members.First(m => m.Function.Id == func.Id);
                                    var memberTodelete = linkToRemove.GetMember(func);

                                    linkVM.Members.Remove(channelVMTodelete);
                                    LinkDesigner.DeleteMember(linkToRemove, memberTodelete, true);
                                }
                            }
                        }
                    }
                    else if (this.SelectedAdvancedParameter is DeviceAdvancedParams)
                    {
                        // newValue is here the device PresetId read before the update above, or
                        // the selected value for a load. The combo reverts to the old item if the
                        // helper returns false.
                        if (!productParameterHelper.UpdateProductPreset(newValue, this.SelectedProduct.Load, this.SelectedProduct.Device, this.Proc, this.IsLoad, oldRealPreset))
                        {
                            this.SelectedAdvancedParameter.Preset.SelectedItem = oldValue;
                        }
                    }
                    else
                    {
                        chanComp = ((ChannelAdvancedParams)this.SelectedAdvancedParameter).Channel;
                        // newValue is the function's PresetId read before the channel update
                        // above.
                        productParameterHelper.UpdateChannelPreset(newValue, chanComp.BusFunction, this.IsLoad, this.Proc);
                    }
                }
            }

            // Rebuilds every entry. A channel change reselects that channel and its section by id;
            // a device change selects the first entry.
            this.RefreshAllParams(chanComp, this.SelectedAdvancedParameter.SelectedSection);

            // Channel data points are updated only for a device, never for a load.
            if (IsLoad == false)
            {
                this.channelHelper.UpdateChannelDataPoints(this.SelectedProduct);
            }
        }
        #endregion PresetSelectionChanged

        #region CommissionExpress

        private ICommand commissionExpress;

        public ICommand CommissionExpress
        {
            get
            {
                // Built without a CanExecute, so the command is always enabled.
                return this.commissionExpress ?? (this.commissionExpress = new DelegateCommand(CommissionExpressExecute));
            }
        }

        /// <summary>
        /// async void lets the command delegate start the method; every exception from the
        /// configuration is caught here, because an async void method has no task that a caller
        /// could observe.
        /// </summary>
        private async void CommissionExpressExecute()
        {
            try
            {
                // The wait cursor and the token source are disposed when the await finishes,
                // before any dialog is shown.
                using (new WaitCursor())
                using (CancellationTokenSource cancellationToken = new CancellationTokenSource())
                {
                    SModeConfigurator sModeConfigurator = new SModeConfigurator(SelectedProduct.Device);
                    await sModeConfigurator.ConfigureForTestingAsync(cancellationToken.Token, null, true, true);
                }
                // The success dialog appears only when the configuration completed without
                // throwing.
                this.dialogService.ShowDialog(Resources_Design.txtCommissioningSuccess, true, string.Empty, DialogServiceButtons.OK, DialogServiceIcon.Notify);
            }
            catch (Exception ex)
            {
                // The product name and type are logged with the exception, and the user sees the
                // exception message after the failure text.
                this.logger.Error(ex, "Error while express commissioning for device {0} type {1}: {2}", SelectedProduct.Name, this.SelectedProduct.Type, ex);
                this.dialogService.ShowDialog(Resources_Design.txtCommissioningFailed + ":\n" + ex.Message, true, Resources_Design.errorModalTitle, DialogServiceButtons.OK, DialogServiceIcon.Error);
            }
        }
        #endregion CommissionExpress

        #region paramSelectionChange

        private ICommand paramSelectionChanged;

        public ICommand ParamSelectionChanged
        {
            get
            {
                // Created on first use and cached, like the preset command.
                return this.paramSelectionChanged ?? (this.paramSelectionChanged = new DelegateCommand<ProductParameters>(this.ParamSelectionChangedExecute, this.ParamSelectionChangedCanExecute));
            }
        }

        /// <summary>
        /// Rebuilds every entry from the model and reselects the user's place. The selection is
        /// cleared first, so no removed entry stays selected while the collection is emptied.
        /// </summary>
        private void RefreshAllParams(ChannelViewModel selectedChannel, ParameterSection selectedSection)
        {
            this.SelectedAdvancedParameter = null;
            this.AllProductParams.Clear();
            this.FillProductParams();
            // Channels are updated between the two fills, so FillChannelParams iterates the
            // updated channel list.
            this.channelHelper.TryUpdateChannels(this.isLoad, this.SelectedProduct, this.Proc);
            this.FillChannelParams();
            
            if (selectedChannel != null)
            {
                // All entries are new objects after the rebuild, so the channel is found by its
                // function id rather than by reference.
                this.SelectedAdvancedParameter = this.AllProductParams.FirstOrDefault(p => p is ChannelAdvancedParams && ((ChannelAdvancedParams)p).Channel.Function.Id == selectedChannel.Function.Id);

                if (selectedSection != null)
                {
                   // Sections are rebuilt too, so the section is matched by Id; when no section
                   // matches, FirstOrDefault leaves the selection null.
                   this.SelectedAdvancedParameter.SelectedSection = this.SelectedAdvancedParameter.Sections.FirstOrDefault(s => s.Id == selectedSection.Id);
                }
            }
            else
            {
                // With no channel to restore, the first entry in sorted order is selected.
                this.SelectedAdvancedParameter = this.AllProductParams.First();
            }
        }

        public bool ParamSelectionChangedCanExecute(ProductParameters obj)
        {
            // Runs only when not already executing, when the selected entry has a selected section
            // with parameters, and when the parameter's IsChannelParam matches the entry type:
            // channel parameters need a channel entry and device parameters need a device entry.
            return
                  !this.paramSelectionChangedExecuting && this.selectedAdvancedParameter != null
                  && this.selectedAdvancedParameter.SelectedSection != null
                  && this.selectedAdvancedParameter.SelectedSection.Parameters.Count > 0
                  && obj != null
                  &&
                (
                    (obj.IsChannelParam == true && this.selectedAdvancedParameter is ChannelAdvancedParams)
                    || (obj.IsChannelParam == false && this.selectedAdvancedParameter is DeviceAdvancedParams)
                );
        }

        /// <summary>
        /// The finally block clears the re-entrancy flag even if an update or a rebuild throws.
        /// </summary>
        private void ParamSelectionChangedExecute(ProductParameters obj)
        {
            try
            {
                this.paramSelectionChangedExecuting = true;
                // When the helper reports that the update was not accepted, the previous value is
                // restored; the rebuild below runs in either case.
                if (this.productParameterHelper.SelectedParamUpdated(obj, this.IsLoad, this.Proc, this.SelectedProduct.Device, this.SelectedProduct.Load) == false)
                {
                    this.productParameterHelper.RestoreParamValue(this.Proc, obj);
                }

                if (obj.IsChannelParam == true)
                {
                    ChannelViewModel chanComp = ((ChannelAdvancedParams)(this.SelectedAdvancedParameter)).Channel;

                    // Unless the parameter's parent is a BusFunction whose preset is a scene, the
                    // channel's preset is set to "None" and the function is saved, so a manual
                    // edit takes the channel off its preset.
                    var functionPreset = obj.BusParamLoad.Parent as BusFunction;
                    if (functionPreset == null || functionPreset.Preset == null || !functionPreset.Preset.IsScene)
                    {
                        chanComp.Function.PresetId = "None";
                        BusFunctionDesigner.ModifyBusFunction(chanComp.Function as BusFunction);
                    }
                    // The section object is kept only for its Id, which the refresh uses to
                    // reselect the same section.
                    SelectedAdvancedParameter.SelectedSection.Parameters.Clear();
                    RefreshAllParams(chanComp, SelectedAdvancedParameter.SelectedSection);
                }
                else
                {
                    // The section is saved before the entries are replaced, so the same section
                    // can be reselected by Id afterwards.
                    var paramSection = this.SelectedAdvancedParameter.SelectedSection;

                    // Any device parameter change takes the device off its preset and saves the
                    // device.
                    this.SelectedProduct.Device.PresetId = "None";
                    BusDeviceDesigner.ModifyDevice(this.SelectedProduct.Device);

                    this.SelectedAdvancedParameter.Preset = this.productParameterHelper.InitPreset(this.SelectedProduct.Load, this.SelectedProduct.Device, this.IsLoad, KonamiCode.Instance.IsAdmin);
                    this.SelectedAdvancedParameter.SelectedSection.Parameters.Clear();
                    // This repeats the RefreshAllParams rebuild, but always selects the first
                    // entry and then the section with the saved Id.
                    this.SelectedAdvancedParameter = null;
                    this.AllProductParams.Clear();
                    this.FillProductParams();
                    this.channelHelper.TryUpdateChannels(this.isLoad, this.SelectedProduct, this.Proc);
                    this.FillChannelParams();
                    this.SelectedAdvancedParameter = this.AllProductParams.First();
                    this.SelectedAdvancedParameter.SelectedSection = this.SelectedAdvancedParameter.Sections.FirstOrDefault(s => s.Id == paramSection.Id);

                    // For this catalog product prefix, a parameter whose definition id starts with
                    // "screen-name-" also renames a channel; the helper converts the value and
                    // returns the id of the channel concerned.
                    if (this.SelectedProduct.Device != null && this.SelectedProduct.Device.CatalogProduct.ProductId.StartsWith("MTN6215") && obj.ProcParamDevice.Parameter.Definition.Id.StartsWith("screen-name-"))
                    {
                        var screenName = this.productParameterHelper.valueToCoreFromParam(obj);
                        var channelId = this.productParameterHelper.ChangeChannelNameForMultitouch(obj, screenName, this.SelectedProduct.Device);

                        // A null or empty channel id renames nothing; otherwise every channel
                        // whose Id in string form equals it takes the new name.
                        if (!string.IsNullOrEmpty(channelId))
                        {
                            foreach (var channel in this.SelectedProduct.Channels)
                            {
                                if (channel.Id.ToString() == channelId)
                                {
                                    channel.Name = screenName;
                                }
                            }
                        }
                    }
                }

                // As after a preset change, channel data points are refreshed only for a device.
                if (this.IsLoad == false)
                {
                    this.channelHelper.UpdateChannelDataPoints(this.SelectedProduct);
                }
            }
            finally
            {
                this.paramSelectionChangedExecuting = false;
            }
        }
        #endregion paramSelectionChange

        /// <summary>
        /// Update the products parameters
        /// </summary>
        private void UpdateProductParams()
        {
            // Adds sections to the selected entry, taken as DeviceAdvancedParams. Unlike
            // FillProductParams, it reads only top-level sections, ignores subsections and Order,
            // and places each section with AddSorted.
            if (this.SelectedProduct != null)
            {
                DeviceAdvancedParams deviceAdvParams = (this.selectedAdvancedParameter as DeviceAdvancedParams);
                foreach (Section section in this.SelectedProduct.Device.Product.Sections)
                {
                    ParameterSection newSection = new ParameterSection(section.Id, LocalizationManager.Label(section), section, false);

                    var parameterOfDevice = new List<BusParameter>();
                    if (this.IsLoad == true)
                    {
                        parameterOfDevice = this.SelectedProduct.Load.GetParameters(true).Where(p => section.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();
                    }
                    else
                    {
                        parameterOfDevice = this.SelectedProduct.Device.GetParameters(true).Where(p => section.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();
                    }

                    if (parameterOfDevice.Count > 0)
                    {
                        productParameterHelper.FillParams(parameterOfDevice, newSection.Parameters, this.Proc, this.IsLoad, false, false);

                        if (newSection.Parameters.Count > 0)
                        {
                            deviceAdvParams.Sections.AddSorted(newSection);
                        }
                    }
                }

                // Selection moves to the first section of the entry, or to null when the entry has
                // none.
                deviceAdvParams.SelectedSection = deviceAdvParams.Sections.Count > 0 ? deviceAdvParams.Sections.First() : null;
            }
        }
    }
}
