using System.Configuration;

namespace BOSCommon.Helpers;

/// <summary>
/// Addresses of the cloud services. The cloud API (controller lookup by access id, a web account's controllers)
/// is read from the environment variable BOS_API_URL or else the program's configuration file (appSettings
/// "BOSApiUrl"); "-local" (Development.LocalCloud) points it at this machine.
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
            var url = Environment.GetEnvironmentVariable("BOS_API_URL") ?? ConfigurationManager.AppSettings["BOSApiUrl"];
            return string.IsNullOrEmpty(url) ? LocalApiUrl : url.EndsWith("/") ? url : url + "/";
        }
    }
}
