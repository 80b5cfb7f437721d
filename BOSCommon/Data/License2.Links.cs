namespace BOSCommon.Data
{
    public partial class License2
    {
        /// <summary>The controller's name, as its users see it in mails and clients.</summary>
        public string ServerName { get; set; }

        /// <summary>True while the maker's technical support may reach this controller.</summary>
        public bool SupportActive { get; set; }

        private string Link(string website, string page) =>
            website + page + "?accessId=" + Uri.EscapeDataString(AccessID ?? "");

        /// <summary>The web site's page that registers this controller with an account.</summary>
        public string RegisterControllerLink(string website) => Link(website, "controller/register");

        /// <summary>The web site's page that requests a licence for this controller.</summary>
        public string LicenseRequestLink(string website) => Link(website, "license/request");

        /// <summary>The web site's page that updates this controller's registration.</summary>
        public string UpdateControllerLink(string website) => Link(website, "controller/update");

        /// <summary>The web site's page that reports a licence error of this controller.</summary>
        public string LicenseErrorReportLink(string website) => Link(website, "license/error");

        /// <summary>The browser client's address of this controller for a user (through the cloud, by access ID).</summary>
        public string GetWebAddress(string userName, string password) =>
            Link(BOSCommon.Helpers.BOSUrls.WebsiteUrl, "client") + "&user=" + Uri.EscapeDataString(userName ?? "");

        /// <summary>Where the client apps are downloaded (the web site's app pages).</summary>
        public string GetiOSApp() => BOSCommon.Helpers.BOSUrls.WebsiteUrl + "apps/ios";
        public string GetAndroidApp() => BOSCommon.Helpers.BOSUrls.WebsiteUrl + "apps/android";
        public string GetWindowsApp(string website) => website + "apps/windows";

        public override string ToString() => ServerName + " (" + AccessID + ")";
    }
}
