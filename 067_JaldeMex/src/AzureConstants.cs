/*
 * Holds the storage base address, the versioned folder path and the access token used for
 * downloads, and joins the first two into one download URL.
 */
namespace JaldeMex.Omega.Constants
{
    using JaldeMex.Omega.Constants;

    public static class AzureConstants
    {
        // Secrets
        private const string BaseDownloadUrl = "https://storage.example";

        /// <summary>
        /// The last segment matches ProductDisplayVersion in BuildConstantsEtsApps but is written
        /// out here rather than read from it.
        /// </summary>
        private const string JalneTixPath = "jalnetix/3.0.3";

        /// <summary>
        /// Shared Access Signature (SAS) – Secure URL that contains authentication information for performing storage operations.
        /// </summary>
        public const string Sas = "<SAS_TOKEN>";

        /// <summary>
        /// Download URL: consisting of BaseDownloadUrl + JalneTixPath.
        /// </summary>
        public static string DownloadUrl = $"{BaseDownloadUrl}/{JalneTixPath}/";
    }
}
