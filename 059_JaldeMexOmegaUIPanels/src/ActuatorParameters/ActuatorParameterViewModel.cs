/*
 * Builds the editable parameter list for one bus device and rebuilds it after every change. The
 * constructor resolves the shared parameter helper, creates an ActivationProcessor for the device,
 * fills ProductParams and builds the preset combo. Both commands follow one pattern: they hand the
 * change to the helper together with the processor, then clear ProductParams and fill it again
 * from the device.
 */
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Panels.ActuatorParameters
{
    public class ActuatorParameterViewModel : NotifyPropertyChangedBase
    {
        #region fields
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private ICommand paramSelectionChanged;
        private ICommand presetSelectionChanged;
        #endregion


        #region properties
        /// <summary>
        /// The actuator we are currently referring to.
        /// </summary>
        private BusDevice actuatorDevice;
        public BusDevice ActuatorDevice
        {
            get => actuatorDevice;
            set
            {
                if (actuatorDevice != value)
                {
                    actuatorDevice = value;
                    OnPropertyChanged(nameof(ActuatorDevice));
                }
            }
        }

        private ActivationProcessor proc;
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


        /// <summary>
        /// Only the constructor creates this collection, and only when a device is given; otherwise
        /// it stays null, which the parameter command's CanExecute checks for.
        /// </summary>
        private readonly ObservableCollection<ProductParameters> productParams;
        public ObservableCollection<ProductParameters> ProductParams => productParams;


        private ComboInput preset;
        public ComboInput Preset
        {
            get => preset;
            set
            {
                if (preset != value)
                {
                    preset = value;
                    OnPropertyChanged(nameof(Preset));
                }
            }
        }

        /// <summary>
        /// Resolved from the dependency container in the constructor; every fill, preset change and
        /// parameter update goes through it.
        /// </summary>
        private IProductParameterHelper productParameterHelper;

        #endregion properties

        #region commands
        public ICommand ParamSelectionChanged
        {
            get
            {
                return paramSelectionChanged ??
                    (paramSelectionChanged
                    = new DelegateCommand<ProductParameters>(ParamSelectionChangedExecute, ParamSelectionChangedCanExecute));
            }
        }

        public ICommand PresetSelectionChanged
        {
            get
            {
                return presetSelectionChanged ??
                    (presetSelectionChanged
                    = new DelegateCommand(PresetSelectionChangedExecute, PresetSelectionChangedCanExecute));
            }
        }

        #endregion commands

        public ActuatorParameterViewModel(BusDevice actuatorDevice)
        {
            productParameterHelper = Configuration.DIHelper.GetRequiredService<IProductParameterHelper>() as IProductParameterHelper;

            // A null device leaves the object empty: Proc, Preset and ProductParams all stay null.
            if (actuatorDevice is not null)
            {
                try
                {
                    ActuatorDevice = actuatorDevice;
                    // The processor must exist before the first fill, because FillParams receives
                    // Proc.
                    proc = new ActivationProcessor(actuatorDevice);

                    // The collection must exist before FillProductParams, which fills it in place
                    // rather than returning a new one.
                    productParams = [];
                    FillProductParams();

                    // Built after the list, from the device alone; the current admin flag from the
                    // app settings is passed through to the helper.
                    Preset = productParameterHelper.InitPreset(null, ActuatorDevice, false, Omega.AppPreferences.AppSettings.KonamiCode.Instance.IsAdmin);
                }
                catch (Exception ex)
                {
                    // Rethrows after logging, so a failing device still makes construction fail
                    // for the caller.
                    logger.Error(ex, "error loading an actuator: {0}", ex);
                    throw;
                }
            }
        }

        private void FillProductParams()
        {
            if (ActuatorDevice is not null)
            {
                // The parameters are read from the device on every call, so a rebuild shows the
                // device's current state rather than the old items.
                IReadOnlyCollection<BusParameter> list = ActuatorDevice.GetParameters(true);
                productParameterHelper.FillParams(list, productParams, Proc, false, false, false);
            }
        }

        #region Commands CanExecute/Execute
        private bool PresetSelectionChangedCanExecute()
        {
            // Needs a selected preset and a non-empty choice list; the null-conditional access
            // covers a Preset that was never built.
            return preset?.SelectedItem != null && preset.PossibleItems.Count > 0;
        }

        private void PresetSelectionChangedExecute()
        {
            // The chosen item's Value goes to the device through the helper before the list is
            // rebuilt.
            productParameterHelper.UpdateProductPreset(preset.SelectedItem.Value, null, ActuatorDevice, Proc, false);

            productParams.Clear();
            FillProductParams();
        }

        private void SelectedParamUpdated(ProductParameters obj)
        {
            productParameterHelper.SelectedParamUpdated(obj, false, Proc);
        }

        private bool ParamSelectionChangedCanExecute(ProductParameters obj)
        {
            // Only the list's presence and size are checked; the passed parameter itself is not
            // inspected.
            return ProductParams != null && ProductParams.Count > 0;
        }

        private void ParamSelectionChangedExecute(ProductParameters obj)
        {
            SelectedParamUpdated(obj);

            // Clearing before the fill leaves the list holding only what the helper adds from the
            // current device parameters.
            productParams.Clear();
            FillProductParams();
        }
        #endregion
    }
}
