/*
 * Sets the current controller environment, one of four ControllerEnvironmentType values with no
 * simulator, and loads or saves its configuration; the order of these calls is left to
 * implementations.
 */
using JaldeMex.Omega.Configuration.ControllerEnvironment.Config;
using System;

namespace JaldeMex.Omega.Configuration.ControllerEnvironment
{
    public interface IControllerEnvironmentService
    {
        /// <summary>
        /// Get or set the current controller environment.
        /// </summary>
        ControllerEnvironmentType Environment { get; set; }

        /// <summary>
        /// Load the controller configuration.
        /// </summary>
        void LoadConfiguration();

        /// <summary>
        /// Save the controller configuration.
        /// </summary>
        void SaveConfiguration();
    }
}
