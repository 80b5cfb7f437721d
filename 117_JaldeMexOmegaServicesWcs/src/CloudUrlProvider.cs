/*
 * Maps a cloud environment choice to fixed public-service and sign-in host addresses, and builds
 * per-controller remote access links. The constructor resolves both host addresses once from the
 * stored environment value, so they stay fixed for the object's lifetime. The remote link is built
 * fresh on each call from that same value. Every switch sends enum values it doesn't list to the
 * production hosts.
 */
using System;

namespace JaldeMex.Omega.Services.Wcs
{
    public class CloudUrlProvider
    {
        private const string JaldeMexDomain = "vendor-cloud.example";
        private readonly string _wcs3BaseServicesUrl;
        private readonly string _wcs3AuthHostUrl;
        /// <summary>
        /// Kept after construction so GetRemoteControllerAccessUri can pick its host on each call.
        /// </summary>
        private readonly Wcs3CloudEnvironmentType _wcs3CloudEnvironmentType;

        public string Wcs3BaseServicesUrl => _wcs3BaseServicesUrl;

        public string Wcs3AuthHostUrl => _wcs3AuthHostUrl;

        public CloudUrlProvider(Wcs3CloudEnvironmentType wcs3CloudEnvironmentType)
        {
            _wcs3CloudEnvironmentType = wcs3CloudEnvironmentType;
            // Order matters: both resolvers read _wcs3CloudEnvironmentType, so it must be assigned
            // first.
            _wcs3BaseServicesUrl = ResolveWcs3BaseServicesUrl();
            _wcs3AuthHostUrl = ResolveWcs3AuthHostUrl();
        }

        private string ResolveWcs3BaseServicesUrl()
        {
            switch (_wcs3CloudEnvironmentType)
            {
                case Wcs3CloudEnvironmentType.Production:
                    return $"https://public.wcs.{JaldeMexDomain}";
                case Wcs3CloudEnvironmentType.Test:
                    return $"https://public.wcs-test.{JaldeMexDomain}";
                case Wcs3CloudEnvironmentType.QualityAssurance:
                    return $"https://public.wcs-qa.{JaldeMexDomain}";
                case Wcs3CloudEnvironmentType.PreProduction:
                    return $"https://public.wcs-pp.{JaldeMexDomain}";
                // The simulator is reached locally over plain HTTP on port 5000.
                case Wcs3CloudEnvironmentType.Simulator:
                    return "http://localhost:5000";
                default:
                    return $"https://public.wcs.{JaldeMexDomain}";
            }
        }

        /// <summary>
        /// Gives the sign-in host including the /auth path, and mirrors the base URL switch except
        /// for Simulator.
        /// </summary>
        private string ResolveWcs3AuthHostUrl()
        {
            switch (_wcs3CloudEnvironmentType)
            {
                case Wcs3CloudEnvironmentType.Production:
                    return $"https://auth.wcs.{JaldeMexDomain}/auth";
                case Wcs3CloudEnvironmentType.Test:
                    return $"https://auth.wcs-test.{JaldeMexDomain}/auth";
                case Wcs3CloudEnvironmentType.QualityAssurance:
                    return $"https://auth.wcs-qa.{JaldeMexDomain}/auth";
                case Wcs3CloudEnvironmentType.PreProduction:
                    return $"https://auth.wcs-pp.{JaldeMexDomain}/auth";
                // Simulator signs in against the QA auth host, not a local one.
                case Wcs3CloudEnvironmentType.Simulator:
                    return $"https://auth.wcs-qa.{JaldeMexDomain}/auth";
                default:
                    return $"https://auth.wcs.{JaldeMexDomain}/auth";
            }
        }

        public Uri GetRemoteControllerAccessUri(string macAddress, string accessToken)
        {
            switch (_wcs3CloudEnvironmentType)
            {
                case Wcs3CloudEnvironmentType.Production:
                    return new Uri($"https://{macAddress}.homelynk.wcs.{JaldeMexDomain}?oauth-bearer={Uri.EscapeDataString(accessToken)}");
                case Wcs3CloudEnvironmentType.Test:
                    return new Uri($"https://{macAddress}.homelynk.wcs-test.{JaldeMexDomain}?oauth-bearer={Uri.EscapeDataString(accessToken)}");
                case Wcs3CloudEnvironmentType.QualityAssurance:
                    return new Uri($"https://{macAddress}.homelynk.wcs-qa.{JaldeMexDomain}?oauth-bearer={Uri.EscapeDataString(accessToken)}");
                case Wcs3CloudEnvironmentType.PreProduction:
                    return new Uri($"https://{macAddress}.homelynk.wcs-pp.{JaldeMexDomain}?oauth-bearer={Uri.EscapeDataString(accessToken)}");
                // Simulator reuses the QA controller host.
                case Wcs3CloudEnvironmentType.Simulator:
                    return new Uri($"https://{macAddress}.homelynk.wcs-qa.{JaldeMexDomain}?oauth-bearer={Uri.EscapeDataString(accessToken)}");
                default:
                    return new Uri($"https://{macAddress}.homelynk.wcs.{JaldeMexDomain}?oauth-bearer={Uri.EscapeDataString(accessToken)}");
            }
        }
    }
}
