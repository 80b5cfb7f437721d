/*
 * Builds and edits a device's advanced parameter view: it walks the product's ordered sections and
 * their subsections, keeps only those showing at least one of the device's bus parameters, and
 * wraps them with the preset chooser in one ProductAdvancedParameters entry. The parameter helper,
 * the ActivationProcessor bound to the bus device, and the selected entry are shared by every
 * step. Choosing a preset applies it and rebuilds the view; editing one parameter clears the
 * device's preset, saves the device, rebuilds, then reopens the section that was shown.
 */
using NLog;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.CytezaTopology.Models;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Panels.CytezaTopology
{
    public class AdditionalDeviceParametersViewModel : NotifyPropertyChangedBase
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private CytezaDevice selectedDevice;
        /// <summary>
        /// Holds the entry built by FillDeviceParams; it is cleared and refilled on every rebuild,
        /// so its items must not be kept across a preset or parameter change.
        /// </summary>
        private readonly ObservableCollection<ProductAdvancedParameters> allProductParams;
        private ProductAdvancedParameters selectedAdvancedParameter;
        private ActivationProcessor proc;
        private IProductParameterHelper productParameterHelper;
        private ICommand presetSelectionChanged;
        private ICommand paramSelectionChanged;

        public CytezaDevice SelectedDevice
        {
            get => selectedDevice;
            set { selectedDevice = value; OnPropertyChanged("SelectedDevice"); }
        }

        public ObservableCollection<ProductAdvancedParameters> AllProductParams => allProductParams;

        public ProductAdvancedParameters SelectedAdvancedParameter
        {
            get => selectedAdvancedParameter;
            set { selectedAdvancedParameter = value; OnPropertyChanged("SelectedAdvancedParameter"); }
        }

        public ActivationProcessor Proc
        {
            get => proc;
            set { proc = value; OnPropertyChanged("proc"); }
        }

        public ICommand PresetSelectionChanged => presetSelectionChanged ?? (presetSelectionChanged = new DelegateCommand(new System.Action(PresetSelectionChangedExecute), new System.Func<bool>(PresetSelectionChangedCanExecute)));

        public ICommand ParamSelectionChanged => paramSelectionChanged ?? (paramSelectionChanged = new DelegateCommand<ProductParameters>(new System.Action<ProductParameters>(ParamSelectionChangedExecute), new System.Func<ProductParameters, bool>(ParamSelectionChangedCanExecute)));

        /// <summary>
        /// Order matters: the helper and Proc must exist before FillDeviceParams, which passes Proc
        /// to FillParams, and the collection must exist before it is filled.
        /// </summary>
        public AdditionalDeviceParametersViewModel(CytezaDevice selectedDevice)
        {
            this.productParameterHelper = DIHelper.GetRequiredService<IProductParameterHelper>() as IProductParameterHelper;
            this.SelectedDevice = selectedDevice;
            this.proc = new ActivationProcessor(this.SelectedDevice.BusDevice);
            this.allProductParams = new ObservableCollection<ProductAdvancedParameters>();
            this.FillDeviceParams();
            // Selects the entry just built, so the view opens on its first shown section.
            this.SelectedAdvancedParameter = this.AllProductParams.FirstOrDefault<ProductAdvancedParameters>();
        }

        private void FillDeviceParams()
        {
            if (this.SelectedDevice == null)
                return;

            // Every section goes into this one entry, so each fill adds exactly one item to
            // AllProductParams.
            var productAdvancedParameters = new ProductAdvancedParameters();

            // Sections are taken by ascending Order, e.g. Order 3, 1, 2 shows as 1, 2, 3; each
            // one's subsections follow it in the same order, one level deep only.
            using (var sectionEnumerator = this.SelectedDevice.BusDevice.Product.Sections.OrderBy<Welsaria.Omega.Core.Library.Commons.Section, int>(s => s.Order).GetEnumerator())
            {
                while (sectionEnumerator.MoveNext())
                {
                    var section = sectionEnumerator.Current;
                    var parameterSection = new ParameterSection(section.Id, LocalizationManager.Label(section), section, false);
                    // Keeps the device's bus parameters whose definition Id appears in this
                    // section; a section none of whose parameters the device carries gives an
                    // empty list and is left out.
                    var sectionParameters = this.SelectedDevice.BusDevice.GetParameters(true).Where<BusParameter>(p => section.Parameters.Any<Welsaria.Omega.Core.Library.Commons.Parameter>(sp => sp.Id == p.Definition.Id)).ToList<BusParameter>();

                    if (sectionParameters.Count > 0)
                    {
                        productParameterHelper.FillParams(sectionParameters, parameterSection.Parameters, this.Proc, false, false, false);
                        // FillParams may still add nothing, so the section is shown only when it
                        // holds at least one displayed parameter.
                        if (parameterSection.Parameters.Count > 0)
                        {
                            productAdvancedParameters.Sections.Add(parameterSection);
                        }
                    }

                    foreach (var subSection in section.Sections.OrderBy(s => s.Order))
                    {
                        var subSectionParam = new ParameterSection(subSection.Id, LocalizationManager.Label(subSection), subSection, true);
                        var subSectionList = this.SelectedDevice.BusDevice.GetParameters(true).Where<BusParameter>(p => subSection.Parameters.Any<Welsaria.Omega.Core.Library.Commons.Parameter>(sp => sp.Id == p.Definition.Id)).ToList<BusParameter>();

                        if (subSectionList.Count > 0)
                        {
                            this.productParameterHelper.FillParams(subSectionList, subSectionParam.Parameters, this.Proc, false, true, false);
                            if (subSectionParam.Parameters.Count > 0)
                            {
                                productAdvancedParameters.Sections.Add(subSectionParam);
                            }
                        }
                    }
                }
            }
            // Opens on the first non-empty section, or on none when the product shows no
            // parameters at all.
            productAdvancedParameters.SelectedSection = productAdvancedParameters.Sections.Count > 0 ? productAdvancedParameters.Sections.First<ParameterSection>() : null;
            // The preset list is built from the bus device as it is now, after any preset or
            // parameter change.
            productAdvancedParameters.Preset = this.productParameterHelper.InitPreset(null, this.SelectedDevice.BusDevice, false, KonamiCode.Instance.IsAdmin);
            this.AllProductParams.AddSorted<ProductAdvancedParameters>(productAdvancedParameters, null);
        }

        /// <summary>
        /// Needs an entry whose preset has a current choice and a non-empty list of options;
        /// otherwise the command stays disabled.
        /// </summary>
        private bool PresetSelectionChangedCanExecute()
        {
            return this.SelectedAdvancedParameter != null && this.SelectedAdvancedParameter.Preset != null && this.SelectedAdvancedParameter.Preset.SelectedItem != null && this.SelectedAdvancedParameter.Preset.PossibleItems.Count > 0;
        }

        private void PresetSelectionChangedExecute()
        {
            // The None choice stands for no preset and leaves the device unchanged.
            if (this.SelectedAdvancedParameter.Preset.SelectedItem.Value == "None")
            {
                return;
            }
            // Only a preset differing from the one recorded on the device is applied, but the view
            // is rebuilt either way so shown values match the device.
            if (this.SelectedDevice.BusDevice.PresetId != this.SelectedAdvancedParameter.Preset.SelectedItem.Value)
            {
                this.productParameterHelper.UpdateProductPreset(this.SelectedAdvancedParameter.Preset.SelectedItem.Value, null, this.SelectedDevice.BusDevice, this.Proc, false, null);
            }
            this.RefreshAllParams(this.SelectedAdvancedParameter.SelectedSection);
        }

        private void RefreshAllParams(ParameterSection selectedSection)
        {
            // The selection is cleared before the collection so the view drops the old entry
            // first; the rebuild creates new section and parameter objects, so old references go
            // stale.
            this.SelectedAdvancedParameter = null;
            this.AllProductParams.Clear();
            this.FillDeviceParams();
            // First finds an entry because FillDeviceParams adds one whenever a device is set.
            this.SelectedAdvancedParameter = this.AllProductParams.First<ProductAdvancedParameters>();
        }

        private bool ParamSelectionChangedCanExecute(ProductParameters obj)
        {
            return this.selectedAdvancedParameter?.SelectedSection != null && this.selectedAdvancedParameter.SelectedSection.Parameters.Count > 0 && obj != null;
        }

        private void ParamSelectionChangedExecute(ProductParameters obj)
        {
            ParameterSection selectedSection;
            // The helper reports whether the change took effect; nothing else happens when it did
            // not.
            if (!this.productParameterHelper.SelectedParamUpdated(obj, false, this.Proc, null, null))
            {
                return;
            }
            // The open section is remembered here because RefreshAllParams replaces the entry and
            // all its sections.
            selectedSection = this.SelectedAdvancedParameter.SelectedSection;
            // A hand-edited parameter no longer matches a preset, so the device is marked None
            // before it is saved.
            this.SelectedDevice.BusDevice.PresetId = "None";
            BusDeviceDesigner.ModifyDevice(this.SelectedDevice.BusDevice);
            // Rebuilding the preset list makes the chooser show None instead of the earlier
            // preset.
            this.SelectedAdvancedParameter.Preset = this.productParameterHelper.InitPreset(null, this.SelectedDevice.BusDevice, false, KonamiCode.Instance.IsAdmin);
            this.SelectedAdvancedParameter.SelectedSection.Parameters.Clear();
            var sectionParameters = this.SelectedDevice.BusDevice.GetParameters(true).Where<BusParameter>(p => this.selectedAdvancedParameter.SelectedSection.CoreSection.Parameters.Any<Welsaria.Omega.Core.Library.Commons.Parameter>(sp => sp.Id == p.Definition.Id)).ToList<BusParameter>();
            if (sectionParameters.Count > 0)
            {
                this.selectedAdvancedParameter.SelectedSection.Parameters.Clear();
                this.productParameterHelper.FillParams(sectionParameters, this.selectedAdvancedParameter.SelectedSection.Parameters, this.Proc, false, false, false);
            }
            this.RefreshAllParams(null);
            // Sections are matched by Id since the rebuilt ones are new objects; the result is
            // null when that section no longer shows any parameter.
            this.SelectedAdvancedParameter.SelectedSection = this.SelectedAdvancedParameter.Sections.FirstOrDefault<ParameterSection>(s => s.Id == selectedSection.Id);
        }
    }
}
