namespace BOSCommon.Helpers
{
    /// <summary>
    /// Base addresses (ending with '/') of the maker's web site and of its cloud API, which the server and the
    /// client programs call. They are settings: the environment variables BOS_WEBSITE_URL and BOS_API_URL, or
    /// what the program sets from its configuration; unset, they point at this machine.
    /// </summary>
    public static class BOSUrls
    {
        public static string WebsiteUrl { get; set; } = Environment.GetEnvironmentVariable("BOS_WEBSITE_URL") ?? "http://localhost/";

        public static string APIUrl { get; set; } = Environment.GetEnvironmentVariable("BOS_API_URL") ?? "http://localhost/";
    }
}
