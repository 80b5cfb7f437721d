using System.Configuration;

namespace BOSCommon.Helpers
{
    /// <summary>
    /// Base addresses (ending with '/') of the maker's web site and of its cloud API, which the server and the
    /// client programs call. They are settings: the web site from the environment variable BOS_WEBSITE_URL or
    /// what the program sets from its configuration; the cloud API (controller lookup by access id, a web
    /// account's controllers) from BOS_API_URL or else the program's configuration file (appSettings "BOSApiUrl"),
    /// and "-local" (Development.LocalCloud) points it at this machine. Unset, both point at this machine.
    /// </summary>
    public static class BOSUrls
    {
        public const string LocalApiUrl = "https://localhost:44380/";

        public static string WebsiteUrl { get; set; } = Environment.GetEnvironmentVariable("BOS_WEBSITE_URL") ?? "http://localhost/";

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
}
