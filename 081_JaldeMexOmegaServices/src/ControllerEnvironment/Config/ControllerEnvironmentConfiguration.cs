/*
 * Holds the single value that ControllerEnvironmentService serializes to JSON and encrypts.
 */
namespace JaldeMex.Omega.Services.ControllerEnvironment.Config
{
    internal class ControllerEnvironmentConfiguration
    {
        public ControllerEnvironmentType ControllerEnvironment { get; set; }
    }
}
