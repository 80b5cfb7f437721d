/*
 * Settings a sign-in client needs: host, realm, client ID and redirect address.
 */
namespace JaldeMex.Omega.Services.Wcs
{
    public interface IKeycloakConfig
    {
        string Host { get; }

        string Realm { get; }

        string ClientId { get; }

        string RedirectUri { get; }
    }
}
