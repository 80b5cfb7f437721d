/*
 * Derived classes choose the environment and the sign-in settings. The base constructor calls both
 * overrides, so they run before any derived constructor body and must not rely on state that body
 * sets.
 */
namespace JaldeMex.Omega.Services.Wcs
{
    public abstract class Wcs3CloudEnvironment : ICloudEnvironment
    {
        public CloudUrlProvider CloudUrlProvider { get; private set; }
        public IKeycloakConfig KeycloakConfig { get; private set; }


        protected Wcs3CloudEnvironment()
        {
            var wcs3CloudEnvironmentType = ResolveWcs3CloudEnvironment();
            CloudUrlProvider = new CloudUrlProvider(wcs3CloudEnvironmentType);
            KeycloakConfig = SetupKeycloakConfig();
        }

        public abstract Wcs3CloudEnvironmentType ResolveWcs3CloudEnvironment();
        protected abstract IKeycloakConfig SetupKeycloakConfig();
    }
}
