using JaldeMex.Omega.Configuration.ControllerEnvironment.Config;

namespace JaldeMex.Omega.Configuration.ControllerEnvironment
{
    /// <summary>
    /// Cloud Environment Service interface.
    /// Allows us to manage a cloud environment that we are working on
    /// </summary>
    public interface ICloudEnvironmentService
    {
        /// <summary>
        /// Gets or sets the current Cloud Environment.
        /// </summary>
        CloudEnvironmentType Environment { get; set; }

        /// <summary>
        /// Loads the cloud configuration.
        /// </summary>
        void LoadConfiguration();

        /// <summary>
        /// Saves the cloud configuration.
        /// </summary>
        void SaveConfiguration();
    }
}
