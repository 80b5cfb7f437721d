/*
 * Collects, from all actuators, the master actuators that can still take another extension. An
 * actuator qualifies when its product id equals one of the master tags, or when no tags are given.
 * It must also have a non-null extension list, per OptimusDesigner, that is shorter than its
 * maximum count.
 */
using System.Collections.ObjectModel;

using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Reflection;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;

using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Panels.Actuators
{
    public class MasterActuatorsViewModel : NotifyPropertyChangedBase
    {
        private ObservableCollection<ActuatorViewModel> masterActuators;
        public ObservableCollection<ActuatorViewModel> MasterActuators
        {
            get => masterActuators;
            private set
            {
                masterActuators = value;
                OnPropertyChanged(nameof(MasterActuators));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="allActuators"></param>
        /// <param name="masterTag"></param>
        public MasterActuatorsViewModel(ObservableCollection<ActuatorViewModel> allActuators, string[] masterTag)
        {
            // Created before GetMasterActuators runs, because that method starts by clearing it.
            this.MasterActuators = new ObservableCollection<ActuatorViewModel>();
            GetMasterActuators(allActuators, masterTag);
        }

        public void GetMasterActuators(ObservableCollection<ActuatorViewModel> allActuators, string[] masterTag)
        {
            // Each call rebuilds the list from scratch rather than appending to it.
            MasterActuators.Clear();

            foreach (var actuator in allActuators)
            {
                ActuatorViewModel actuatorMasterProduct = null;

                if ((masterTag == null) || (masterTag.Length < 1))
                {
                    actuatorMasterProduct = actuator;
                }
                else
                {
                    // Tags are compared with exact, case-sensitive equality, and an actuator with
                    // no product or no product id never matches.
                    foreach (var id in masterTag)
                    {
                        if ((actuator.Actuator != null) && (actuator.Actuator.Product != null) && !string.IsNullOrEmpty(actuator.Actuator.Product.Id) && actuator.Actuator.Product.Id.Equals(id))
                        {
                            actuatorMasterProduct = actuator;
                        }
                    }
                }

                // Control ext
                if ((actuatorMasterProduct != null) &&
                    (OptimusDesigner.GetExtensions(actuatorMasterProduct.Actuator) != null) &&
                    (OptimusDesigner.GetExtensions(actuatorMasterProduct.Actuator).Count < OptimusDesigner.GetMaxExtensionsCount(actuatorMasterProduct.Actuator)))
                {
                    // A free slot is required: with a maximum of 3, an actuator with 2 extensions
                    // is listed and one with 3 is not.
                    MasterActuators.Add(actuatorMasterProduct);
                }
            }
        }
    }
}
