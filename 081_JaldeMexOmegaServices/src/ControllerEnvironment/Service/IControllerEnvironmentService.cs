using JaldeMex.Omega.Services.ControllerEnvironment.Config;

namespace JaldeMex.Omega.Services.ControllerEnvironment.Service
{
    /// <summary>
    /// Controller Environment Service
    /// </summary>
    public interface IControllerEnvironmentService
    {
        /// <summary>
        /// Load configuration from configuration file.
        /// </summary>
        void LoadConfiguration();

        /// <summary>
        /// Save configuration to configuration file.
        /// </summary>
        void SaveConfiguration();

        /// <summary>
        /// Environment, Apply immediately.
        /// </summary>
        ControllerEnvironmentType Environment { get; set; }
    }
}
