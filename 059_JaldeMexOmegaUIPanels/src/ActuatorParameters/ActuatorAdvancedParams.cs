/*
 * Holds the actuator view model for one advanced-parameters entry and raises a change notification
 * when a different one is assigned. The constructor assigns through the property, so the same rule
 * applies at creation.
 */
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;

namespace JaldeMex.Omega.UI.Panels.ActuatorParameters
{
    public class ActuatorAdvancedParams : ProductAdvancedParameters
    {
        private ActuatorViewModel selectedActuator;
        public ActuatorViewModel SelectedActuator
        {
            get => selectedActuator;
            set
            {
                // Compares references, so assigning the same view model again raises no
                // notification.
                if (selectedActuator != value)
                {
                    selectedActuator = value;
                    OnPropertyChanged(nameof(SelectedActuator));
                }
            }
        }

        public ActuatorAdvancedParams(ActuatorViewModel selectedActuator)
        {
            SelectedActuator = selectedActuator;
        }
    }
}
