/*
 * Holds whether one actuator's details are shown, as a changeable flag.
 */
namespace JaldeMex.Omega.Services.ProjectManagement.UiState
{
    public class ActuatorUiState
    {
        public bool ShowDetails { get; set; }

        public ActuatorUiState(bool showDetails)
        {
            ShowDetails = showDetails;
        }
    }
}
