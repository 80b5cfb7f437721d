/*
 * How the manifest server is contacted, and the credentials for basic authentication, read from
 * the application's appSettings (ManifestManager.UserName, ManifestManager.Password).
 */
using System.Configuration;

namespace Cyteza.Updater.Configuration
{
    public enum AuthenticationType
    {
        Anonymous,
        Basic,
        Integrated
    }

    public class UpdaterConfigurationView
    {
        public ManifestManagerSettings ManifestManager
        {
            get
            {
                return new ManifestManagerSettings
                {
                    UserName = ConfigurationManager.AppSettings["ManifestManager.UserName"],
                    Password = ConfigurationManager.AppSettings["ManifestManager.Password"]
                };
            }
        }
    }

    public class ManifestManagerSettings
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
