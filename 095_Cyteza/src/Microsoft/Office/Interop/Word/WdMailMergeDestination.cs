/*
 * Local copy of Word's mail merge destination enumeration; the numbers have to equal Word's
 * values.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdMailMergeDestination")]
    public enum WdMailMergeDestination
    {
        wdSendToFax = 3,
        /// <summary>
        /// The value the label code sets to merge into a new document.
        /// </summary>
        wdSendToNewDocument = 0,
        wdSendToPrinter = 1,
        wdSendToEmail = 2
    }
}
