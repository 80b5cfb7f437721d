/*
 * Builds and edits the parameter pages for one actuator on a configuration screen. It produces one
 * entry for the device and one for each channel, each holding sections filtered to basic
 * parameters when requested. Preset and parameter-change commands write through the helper and the
 * designers, then rebuild the whole list and restore the previous entry and section. A shared
 * ActivationProcessor is handed to every fill and update call, and its activation-change flag
 * decides whether the channel list is rebuilt. Express commissioning runs the test configuration
 * asynchronously and reports success or failure in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;
using JaldeMex.Omega.UI.Panels.Resources;
using Welsaria.Omega.Core.Configuration.SMode;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;
using NLog;

namespace JaldeMex.Omega.UI.Panels.ActuatorParameters
{
    public class ActuatorAdvancedParametersViewModel : NotifyPropertyChangedBase
    {
        #region Private Fields

        private ActuatorViewModel selectedActuator;
        private readonly ObservableCollection<ProductAdvancedParameters> allProductParams;
        private ProductAdvancedParameters selectedAdvancedParameter;
        private bool isBasic;
        private ActivationProcessor proc;
        /// <summary>
        /// True only while the SelectedAdvancedParameter change notification is being raised, so
        /// that commands fired by bindings reacting to the new selection can recognise the event
        /// and ignore it.
        /// </summary>
        private bool changingSelection;
        private readonly IProductParameterHelper productParameterHelper;
        private readonly IDialogService dialogService;
        /// <summary>
        /// One logger per class, shared by all instances.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        #endregion Private Fields

        #region Public Properties
        public ActuatorViewModel SelectedActuator
        {
            get => selectedActuator;
            set
            {
                if (selectedActuator != value)
                {
                    selectedActuator = value;
                    OnPropertyChanged(nameof(SelectedActuator));
                }
            }
        }

        public bool IsBasic
        {
            get => isBasic;
            set
            {
                if (isBasic != value)
                {
                    isBasic = value;
                    OnPropertyChanged(nameof(IsBasic));
                }
            }
        }
        public ObservableCollection<ProductAdvancedParameters> AllProductParams => allProductParams;

        public ProductAdvancedParameters SelectedAdvancedParameter
        {
            get => selectedAdvancedParameter;
            set
            {
                if (selectedAdvancedParameter != value)
                {
                    selectedAdvancedParameter = value;
                    // The flag brackets the notification alone, so only handlers that run
                    // synchronously inside OnPropertyChanged see it set.
                    changingSelection = true;
                    OnPropertyChanged(nameof(SelectedAdvancedParameter));
                    changingSelection = false;
                }
            }
        }

        public ActivationProcessor Proc
        {
            get => proc;
            set
            {
                if (proc != value)
                {
                    proc = value;
                    OnPropertyChanged(nameof(Proc));
                }
            }
        }

        private ICommand presetSelectionChanged;

        /// <summary>
        /// Built lazily on first access and then reused, so every binding sees the same command
        /// instance.
        /// </summary>
        public ICommand PresetSelectionChanged => presetSelectionChanged
     ?? (presetSelectionChanged = new DelegateCommand(PresetSelectionChangedExecute, PresetSelectionChangedCanExecute));

        private ICommand paramSelectionChanged;

        /// <summary>
        /// Takes the edited ProductParameters as its argument; CanExecute also decides whether a
        /// device-level or channel-level parameter is accepted.
        /// </summary>
        public ICommand ParamSelectionChanged => paramSelectionChanged
         ?? (paramSelectionChanged = new DelegateCommand<ProductParameters>(ParamSelectionChangedExecute, ParamSelectionChangedCanExecute));

        private ICommand commissionExpress;

        public ICommand CommissionExpress => commissionExpress ?? (commissionExpress = new DelegateCommand(CommissionExpressExecute));


        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// The order matters: the services must be resolved before the fills call
        /// productParameterHelper, IsBasic must be set before the fills read it, and the processor
        /// and collection must exist before any parameter is filled.
        /// </summary>
        public ActuatorAdvancedParametersViewModel(ActuatorViewModel selectedActuator, bool basic)
        {
            productParameterHelper = DIHelper.GetRequiredService<IProductParameterHelper>() as IProductParameterHelper;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            IsBasic = basic;
            SelectedActuator = selectedActuator;
            // Assigned to the field directly, so no Proc change notification is raised during
            // construction.
            proc = new ActivationProcessor(SelectedActuator.Actuator);

            allProductParams = [];
            FillActuatorParams();
            FillActuatorChannelParams();
            // Selects the first entry, or null when neither the device nor any channel has a
            // section to show.
            SelectedAdvancedParameter = AllProductParams.FirstOrDefault();
        }

        #endregion Public Methods

        #region Private methods

        /// <summary>
        /// Produces at most one device entry: each top-level section in Order is followed by its
        /// own subsections, all flattened into a single section list, and a section is kept only if
        /// the helper actually produced parameters for it.
        /// </summary>
        private void FillActuatorParams()
        {
            if (SelectedActuator != null)
            {
                var actuatorAdvancedParams = new ActuatorAdvancedParams(SelectedActuator);
                foreach (var section in SelectedActuator.Actuator.Product.Sections.OrderBy(s => s.Order))
                {
                    var parameterSection = new ParameterSection(section.Id, LocalizationManager.Label(section), section);
                    // Matches the device's parameter values to this section by definition Id. For
                    // example, a section that lists definitions 10 and 12 picks up only the values
                    // whose Definition.Id is 10 or 12.
                    var parametersModel = SelectedActuator.Actuator.GetParameters().Where(p => section.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();

                    if (IsBasic)
                    {
                        // In basic mode only parameters whose definition is marked basic stay. A
                        // section with 3 matching parameters of which 1 is basic is filled with
                        // that 1, and a section with none basic is skipped.
                        parametersModel = [.. parametersModel.Where(p => p.Definition != null && p.Definition.IsBasic)];
                    }

                    if (parametersModel.Count > 0)
                    {
                        // Product parameters are filled with false in the fifth argument, while
                        // channel parameters pass true there.
                        productParameterHelper.FillParams(parametersModel, parameterSection.Parameters, Proc, false, false, IsBasic);
                        if (parameterSection.Parameters.Count > 0)
                        {
                            actuatorAdvancedParams.Sections.Add(parameterSection);
                        }
                    }

                    foreach (var subSection in section.Sections.OrderBy(s => s.Order))
                    {
                        // Subsections are built with the extra true flag, so they can be told
                        // apart from top-level sections in the same flat list.
                        var subParameterSection = new ParameterSection(subSection.Id, LocalizationManager.Label(subSection), subSection, true);
                        var subParametersModel = SelectedActuator.Actuator.GetParameters().Where(p => subSection.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();

                        if (IsBasic)
                        {
                            subParametersModel = [.. subParametersModel.Where(p => p.Definition != null && p.Definition.IsBasic)];
                        }

                        if (subParametersModel.Count > 0)
                        {
                            productParameterHelper.FillParams(subParametersModel, subParameterSection.Parameters, Proc, false, false, IsBasic);
                            if (subParameterSection.Parameters.Count > 0)
                            {
                                actuatorAdvancedParams.Sections.Add(subParameterSection);
                            }
                        }
                    }
                }
                // With no surviving section the device gets no entry at all, rather than an empty
                // page.
                if (actuatorAdvancedParams.Sections.Count > 0)
                {
                    actuatorAdvancedParams.SelectedSection = actuatorAdvancedParams.Sections.First();
                    // The preset list depends on the admin state read at fill time, so it is
                    // re-evaluated on every rebuild.
                    actuatorAdvancedParams.Preset = productParameterHelper.InitPreset(null, SelectedActuator.Actuator, false, KonamiCode.Instance.IsAdmin);
                    AllProductParams.AddSorted(actuatorAdvancedParams);
                }
            }
        }

        /// <summary>
        /// Mirrors the device fill for each channel, using the sections of the channel's type and
        /// the values of its function. Each channel is added separately, so channels without
        /// visible parameters drop out of the list.
        /// </summary>
        private void FillActuatorChannelParams()
        {
            foreach (var channel in SelectedActuator.ChannelList)
            {
                var parameters = new ActuatorChannelAdvancedParams(channel);
                foreach (var section in channel.Function.Channel.Type.Sections.OrderBy(s => s.Order))
                {
                    var parameterSection = new ParameterSection(section.Id, LocalizationManager.Label(section), section);
                    var parametersModel = channel.Function.GetParameters().Where(p => section.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();

                    if (IsBasic)
                    {
                        parametersModel = [.. parametersModel.Where(p => p.Definition != null && p.Definition.IsBasic)];
                    }

                    if (parametersModel.Count > 0)
                    {
                        productParameterHelper.FillParams(parametersModel, parameterSection.Parameters, Proc, false, true, IsBasic);
                        if (parameterSection.Parameters.Count > 0)
                        {
                            parameters.Sections.Add(parameterSection);
                        }
                    }

                    foreach (var subSection in section.Sections.OrderBy(s => s.Order))
                    {
                        var subParameterSection = new ParameterSection(subSection.Id, LocalizationManager.Label(subSection), subSection, true);
                        var subParametersModel = channel.Function.GetParameters().Where(p => subSection.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();

                        if (IsBasic)
                        {
                            subParametersModel = [.. subParametersModel.Where(p => p.Definition != null && p.Definition.IsBasic)];
                        }

                        if (subParametersModel.Count > 0)
                        {
                            productParameterHelper.FillParams(subParametersModel, subParameterSection.Parameters, Proc, false, true, IsBasic);
                            if (subParameterSection.Parameters.Count > 0)
                            {
                                parameters.Sections.Add(subParameterSection);
                            }
                        }
                    }
                }
                if (parameters.Sections.Count > 0)
                {
                    // The count was already checked above, so this always picks the first section.
                    parameters.SelectedSection = parameters.Sections.Count > 0 ? parameters.Sections.First() : null;
                    parameters.Preset = productParameterHelper.InitChannelPreset(channel.Function, false, KonamiCode.Instance.IsAdmin);
                    AllProductParams.AddSorted(parameters);
                }
            }
        }

        /// <summary>
        /// Enabled only when the current entry has a preset with a selected item and at least one
        /// possible value.
        /// </summary>
        private bool PresetSelectionChangedCanExecute()
        {
            return SelectedAdvancedParameter != null && SelectedAdvancedParameter.Preset != null && SelectedAdvancedParameter.Preset.SelectedItem != null && SelectedAdvancedParameter.Preset.PossibleItems.Count > 0;
        }

        private void PresetSelectionChangedExecute()
        {
            // A preset change raised by the selection switch itself would otherwise reapply that
            // entry's preset.
            if (changingSelection)
            {
                return;
            }
            ChannelContainer channel = null;
            // Choosing "None" changes nothing and does not rebuild. "None" is also the value the
            // parameter editor writes once a value is edited by hand.
            if (SelectedAdvancedParameter.Preset.SelectedItem.Value == "None")
            {
                return;
            }

            if (SelectedAdvancedParameter is ActuatorAdvancedParams)
            {
                // A device preset is applied only when it differs from the one already stored, so
                // reselecting the current preset does no work.
                if (SelectedActuator.Actuator.PresetId != SelectedAdvancedParameter.Preset.SelectedItem.Value)
                {
                    productParameterHelper.UpdateProductPreset(SelectedAdvancedParameter.Preset.SelectedItem.Value, null, SelectedActuator.Actuator, Proc, false);
                }
            }
            else
            {
                channel = ((ActuatorChannelAdvancedParams)selectedAdvancedParameter).Channel;
                // A channel with no stored preset is only marked "NoPreset" and returns without
                // applying or refreshing. A later selection then compares against "NoPreset" and
                // does apply.
                if (channel.Function.PresetId == null)
                {
                    channel.Function.PresetId = "NoPreset";
                    return;
                }
                else if (channel.Function.PresetId != SelectedAdvancedParameter.Preset.SelectedItem.Value)
                {
                    productParameterHelper.UpdateChannelPreset(SelectedAdvancedParameter.Preset.SelectedItem.Value, channel.Function, false, Proc);
                }
            }
            // For a device preset channel is still null, so the rebuild selects the first entry.
            // For a channel preset the rebuild returns to that channel and its section.
            RefreshAllParams(channel, SelectedAdvancedParameter.SelectedSection);
        }

        /// <summary>
        /// The method is async void, so every exception is caught here; otherwise it would escape
        /// to the dispatcher instead of reaching the error dialog.
        /// </summary>
        private async void CommissionExpressExecute()
        {
            try
            {
                // The wait cursor is disposed once configuration ends, before either dialog opens.
                using (new WaitCursor())
                {
                    using var cancellationToken = new System.Threading.CancellationTokenSource();
                    await new SModeConfigurator(SelectedActuator.Actuator).ConfigureForTestingAsync(cancellationToken.Token);
                }
                // Reached only after the configuration task completed without throwing.
                dialogService.ShowDialog(Resources_Panel.txtCommissioningSuccess);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error while express commissioning for actuator {0}: {1}", SelectedActuator.ActuatorName, ex);
                dialogService.ShowDialog(Resources_Panel.txtCommissioningFailed + ":\n" + ex.Message, true, Resources_Controllers.txtErrorTitle, DialogServiceButtons.OK, DialogServiceIcon.Error);
            }
        }

        /// <summary>
        /// Clears the selection before the collection, so nothing bound keeps pointing at entries
        /// that are being discarded. Channels are re-synchronised between the device fill and the
        /// channel fill, because a preset can change which functions are active.
        /// </summary>
        private void RefreshAllParams(ChannelContainer selectedChannel, ParameterSection selectedSection)
        {
            SelectedAdvancedParameter = null;
            AllProductParams.Clear();
            FillActuatorParams();
            TryUpdateChannels(SelectedActuator);
            FillActuatorChannelParams();
            if (selectedChannel != null)
            {
                // The channel is found again by function Id, because the rebuild creates new entry
                // objects.
                SelectedAdvancedParameter = AllProductParams.FirstOrDefault(p => p is ActuatorChannelAdvancedParams c && c.Channel.Function.Id == selectedChannel.Function.Id);
                if (selectedSection != null && SelectedAdvancedParameter != null)
                {
                    // The section is matched by Id for the same reason; if the new entry no longer
                    // has it, the section selection becomes null.
                    SelectedAdvancedParameter.SelectedSection = SelectedAdvancedParameter.Sections.FirstOrDefault(s => s.Id == selectedSection.Id);
                }
            }
            else
            {
                SelectedAdvancedParameter = AllProductParams.FirstOrDefault();
            }
        }


        /// <summary>
        /// Blocks the command while this view model or any entry is switching selection, so edits
        /// replayed by bindings during a switch are not treated as user changes.
        /// </summary>
        private bool ParamSelectionChangedCanExecute(ProductParameters obj)
        {
            if (changingSelection)
            {
                return false;
            }
            if (allProductParams.Any(p => p.ChangingSelection))
            {
                return false;
            }

            // The parameter's kind must match the kind of the selected entry. A channel parameter
            // arriving while the device entry is selected returns false, and so does the reverse.
            return selectedAdvancedParameter != null && selectedAdvancedParameter.SelectedSection != null
                    && selectedAdvancedParameter.SelectedSection.Parameters.Count > 0 && obj != null
                    && (obj.IsChannelParam && selectedAdvancedParameter is ActuatorChannelAdvancedParams
                        || !obj.IsChannelParam && selectedAdvancedParameter is ActuatorAdvancedParams);
        }

        private void ParamSelectionChangedExecute(ProductParameters obj)
        {
            using (new WaitCursor())
            {
                // The helper decides whether the value really changed; when it returns false
                // nothing is rebuilt.
                if (!productParameterHelper.SelectedParamUpdated(obj, false, Proc, null, null))
                {
                    return;
                }

                if (obj.IsChannelParam)
                {
                    if (SelectedAdvancedParameter is ActuatorChannelAdvancedParams param)
                    {
                        var channel = param.Channel;
                        //channel refresh
                        channel.Function.PresetId = "None";
                        BusFunctionDesigner.ModifyBusFunction(channel.Function);
                        channel.UpdateDatapoints();

                        // Emptied before the rebuild, so the old section stops showing stale
                        // editors.
                        SelectedAdvancedParameter.SelectedSection.Parameters.Clear();
                        if (channel.Function.IsConnected)
                        {
                            // Every load connected to this channel is updated to match the changed
                            // function.
                            foreach (var connectedFunction in channel.Function.GetConnectedFunctions())
                            {
                                PowerDesigner.ApplyToPowerDevice(channel.Function, connectedFunction);
                            }
                        }
                        RefreshAllParams(channel, SelectedAdvancedParameter.SelectedSection);
                    }
                }
                else
                {
                    // Captured first, because the selection is set to null further down.
                    var selectedSection = SelectedAdvancedParameter.SelectedSection;
                    //actuator product refresh
                    SelectedActuator.Actuator.PresetId = "None";
                    BusDeviceDesigner.ModifyDevice(SelectedActuator.Actuator);
                    SelectedAdvancedParameter.Preset = productParameterHelper.InitPreset(null, SelectedActuator.Actuator, false, KonamiCode.Instance.IsAdmin);

                    SelectedAdvancedParameter.SelectedSection.Parameters.Clear();
                    SelectedAdvancedParameter = null;
                    AllProductParams.Clear();
                    // Same rebuild as RefreshAllParams, but it always reselects the first entry
                    // and then tries to restore the section by its Id.
                    FillActuatorParams();
                    TryUpdateChannels(SelectedActuator);
                    FillActuatorChannelParams();
                    SelectedAdvancedParameter = AllProductParams.FirstOrDefault();
                    if (SelectedAdvancedParameter != null)
                    {
                        SelectedAdvancedParameter.SelectedSection = SelectedAdvancedParameter.Sections.FirstOrDefault(s => s.Id == selectedSection.Id);
                    }
                }
            }
        }

        private void UpdateProductParams()
        {
            if (SelectedActuator == null)
            {
                return;
            }
            var actuatorAdvancedParams = selectedAdvancedParameter as ActuatorAdvancedParams;
            foreach (var section in SelectedActuator.Actuator.Product.Sections.OrderBy(s => s.Order))
            {
                var parameterSection = new ParameterSection(section.Id, LocalizationManager.Label(section), section);
                var parametersModel = SelectedActuator.Actuator.GetParameters().Where(p => section.Parameters.Any(sp => sp.Id == p.Definition.Id)).ToList();

                if (IsBasic)
                {
                    parametersModel = [.. parametersModel.Where(p => p.Definition != null && p.Definition.IsBasic)];
                }

                if (parametersModel.Count > 0)
                {
                    productParameterHelper.FillParams(parametersModel, parameterSection.Parameters, Proc, false, false, IsBasic);
                    if (parameterSection.Parameters.Count > 0)
                    {
                        actuatorAdvancedParams.Sections.AddSorted(parameterSection);
                    }
                }
            }
            actuatorAdvancedParams.SelectedSection = actuatorAdvancedParams.Sections.Count > 0 ? actuatorAdvancedParams.Sections.First() : null;
        }

        /// <summary>
        /// Runs only when the processor reports changed function activations. In that case it
        /// rebuilds the channel list from the device's current functions and moves added loads
        /// across by identity.
        /// </summary>
        public void TryUpdateChannels(ActuatorViewModel selectedProduct)
        {
            if (Proc != null && Proc.HasFunctionActivationsChanged)
            {
                var newChannelList = new List<ChannelContainer>();
                var functions = selectedProduct.Actuator.GetFunctions();
                // Channel numbers count only BusFunctions and start at 1. Functions [bus, other,
                // bus] give channels 1 and 2; the other function is logged and skipped.
                var i = 1;
                foreach (var funct in functions)
                {
                    if (funct is BusFunction busF)
                    {
                        newChannelList.Add(new ChannelContainer(busF, busF.Id, selectedProduct, i));
                        i++;
                    }
                    else
                    {
                        logger.Error("ParamSelectionChangedExecute : funct is not a BusFunction");
                    }
                }

                var allChannels = new ObservableCollection<ChannelContainer>();
                foreach (var channel in newChannelList)
                {
                    // A new channel keeps the load of the old channel with the same Identity, so a
                    // reactivated channel retains its assigned load.
                    var oldChannel = selectedProduct.ChannelList.FirstOrDefault(c => c.Identity == channel.Identity);
                    if (oldChannel != null && oldChannel.IsLoadAdded)
                    {
                        channel.LoadAdded = oldChannel.LoadAdded;
                    }
                    allChannels.Add(channel);
                }

                //Remove old Loads !
                foreach (var oldChannel in selectedProduct.ChannelList)
                {
                    var identity = oldChannel.Identity;
                    var dbChannel = !allChannels.Any(c => c.Identity == identity);
                    if (dbChannel && oldChannel.IsLoadAdded)
                    {
                        PowerDesigner.SetPanel(oldChannel.LoadAdded.Load, null);
                        var panel = selectedProduct.Panel.DomainPanel;
                        var connectorToRemove = oldChannel.Function.GetPanelConnectors().FirstOrDefault();
                        if (connectorToRemove != null)
                        {
                            PanelDesigner.DeletePanelConnector(panel, connectorToRemove);
                        }
                    }
                }

                // The existing collection is cleared and refilled in sorted order rather than
                // replaced, so anything bound to ChannelList stays attached.
                selectedProduct.ChannelList.Clear();
                foreach (var channel in allChannels)
                {
                    selectedProduct.ChannelList.AddSorted(channel);
                }
                // Only visible channels are counted, and the count is stored as a string.
                selectedProduct.TotalChannelNumber = selectedProduct.ChannelList.Count(c => c.IsVisible).ToString();

            }
        }
        #endregion Private methods
    }
}
