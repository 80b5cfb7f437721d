using System.Linq;

namespace DRAVEVIO.DALI.Reports
{
    /// <summary>
    /// This enum represents format of the output that is sent from the report generator.
    /// </summary>
    public enum ReportOutputType
    {
        /// <summary>
        /// The output is in txt format.
        /// </summary>
        Txt,

        /// <summary>
        /// The output is in pdf format.
        /// </summary>
        Pdf,

        /// <summary>
        /// The output is in html format.
        /// </summary>
        Html
    }
}
