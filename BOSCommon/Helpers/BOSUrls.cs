using System.Configuration;

namespace BOSCommon.Helpers;

/// <summary>
/// Addresses of the cloud services. The cloud API (controller lookup by access id, a web account's controllers)
/// is read from the program's configuration file (appSettings "BOSApiUrl"); "-local" (Development.LocalCloud)
/// points it at this machine.
/// </summary>
public static class BOSUrls
{
    public const string LocalApiUrl = "https://localhost:44380/";

    public static string APIUrl
    {
        get
        {
            if (Development.LocalCloud)
                return LocalApiUrl;
            var url = ConfigurationManager.AppSettings["BOSApiUrl"];
            return string.IsNullOrEmpty(url) ? LocalApiUrl : url.EndsWith("/") ? url : url + "/";
        }
    }
}
