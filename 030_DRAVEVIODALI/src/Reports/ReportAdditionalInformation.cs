/*
 * Plain settable strings that the emergency report prints HTML-encoded; the creation date stays
 * text, so its format is whatever the caller supplies.
 */
namespace DRAVEVIO.DALI.Reports
{
    /// <summary>
    /// Simple class which represents the additional information that will be included in the Emergency Test Report.
    /// </summary>
    public class ReportAdditionalInformation
    {
        public string UserName { get; set; }

        public string UserEmail { get; set; }

        public string BuildingInformation { get; set; }

        public string DateOfCreation { get; set; }
    }
}
