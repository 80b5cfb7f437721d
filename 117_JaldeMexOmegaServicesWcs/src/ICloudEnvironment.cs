/*
 * Pairs a host-address provider with sign-in client settings for one cloud environment.
 */
namespace JaldeMex.Omega.Services.Wcs
{
    public interface ICloudEnvironment
    {
        CloudUrlProvider CloudUrlProvider { get; }

        IKeycloakConfig KeycloakConfig { get; }
    }
}
