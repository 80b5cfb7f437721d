/*
 * Environments a controller can target; every firmware lookup is scoped by one of these.
 */
namespace JaldeMex.Omega.Services.ControllerEnvironment.Config
{
    /// <summary>
    /// Controller Environment Type
    /// </summary>
    public enum ControllerEnvironmentType
    {
        Production,
        QA,
        Test,
        PreProduction,
    }
}
