/*
 * Supplies the string keys for per-actuator view state, per-floor view state and shared editor
 * settings such as name display, validation tools, link filter, user interfaces and trusted
 * certificates. Two keys carry a number, and the rest are fixed strings returned unchanged on
 * every call.
 */
namespace JaldeMex.Omega.Services.ProjectManagement.UiState
{
    public class BlobIdentifiers
    {
        private const string ActuatorsUiStateBlobKey = "ActuatorsUiState_{0}";
        /// <summary>
        /// Puts the actuator id into the pattern, so id 12 gives "ActuatorsUiState_12" and a
        /// negative id keeps its minus sign, as in "ActuatorsUiState_-3".
        /// </summary>
        public static string GetActuatorsUiStateBlobId(int actuatorId)
        {
            return string.Format(ActuatorsUiStateBlobKey, actuatorId);
        }

        private const string FloorsUiStateBlobKey = "FloorsUiState_{0}";
        /// <summary>
        /// Uses the same scheme per floor, so floor 2 gives "FloorsUiState_2". Actuator and floor
        /// keys never collide because their prefixes differ.
        /// </summary>
        public static string GetFloorsUiStateBlobId(int floorId)
        {
            return string.Format(FloorsUiStateBlobKey, floorId);
        }

        private const string ShowNamesBlobKey = "ShowNames";
        public static string GetShowNamesBlobId()
        {
            return ShowNamesBlobKey;
        }

        private const string ValidationIdentifyDevBlobKey = "ValidationIdentifyDev";
        public static string GetValidationIdentifyDevBlobId()
        {
            return ValidationIdentifyDevBlobKey;
        }

        private const string ValidationScanLineBlobKey = "ValidationScanLine";
        public static string GetValidationScanLineBlobId()
        {
            return ValidationScanLineBlobKey;
        }

        private const string ValidationScanBusBlobKey = "ValidationScanBus";
        public static string GetValidationScanBusBlobId()
        {
            return ValidationScanBusBlobKey;
        }

        private const string ValidationSelectedToolBlobKey = "ValidationSelectedTool";
        public static string GetValidationSelectedToolBlobId()
        {
            return ValidationSelectedToolBlobKey;
        }

        /// <summary>
        /// The key returned is "linkFilterId" as written, lowercase first, and not a form of the
        /// method's name.
        /// </summary>
        private const string LinkfilterKey = "linkFilterId";
        public static string GetLinkFilterBlobId()
        {
            return LinkfilterKey;
        }

        private const string UserInterfacesBlobKey = "UserInterfaces";
        public static string GetUserInterfacesBlobId()
        {
            return UserInterfacesBlobKey;
        }

        private const string SelectedInterfaceBlobKey = "SelectedInterface";
        public static string GetSelectedInterfaceBlobId()
        {
            return SelectedInterfaceBlobKey;
        }

        private const string TrustedCertificatesBlobKey = "TrustedCertificates";
        public static string GetTrustedCertificatesBlobId()
        {
            return TrustedCertificatesBlobKey;
        }
    }
}
