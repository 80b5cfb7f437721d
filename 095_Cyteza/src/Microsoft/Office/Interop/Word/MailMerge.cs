/*
 * Declares the three members of Word's MailMerge object that the label code uses. OpenDataSource
 * attaches the CSV, Destination selects where merged output goes, and Execute performs the merge.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [Guid("00020920-0000-0000-C000-000000000046"), TypeIdentifier, ComImport]
    public interface MailMerge
    {
        /// <summary>
        /// Getter and setter share dispatch id 3, as one property.
        /// </summary>
        WdMailMergeDestination Destination { [DispId(3)] get; [param: In] [DispId(3)] set; }

        /// <summary>
        /// Pause is the only argument; callers pass it by reference as an object.
        /// </summary>
        [DispId(0x69)]
        void Execute([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Pause);
        /// <summary>
        /// Arguments are positional, so this order has to follow Word's definition. Name is the
        /// data file path; callers pass Missing.Value by reference for each optional argument they
        /// leave at Word's default.
        /// </summary>
        [DispId(0x70)]
        void OpenDataSource([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Format, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object ConfirmConversions, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object ReadOnly, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object LinkToSource, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object AddToRecentFiles, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object PasswordDocument, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object PasswordTemplate, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Revert, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object WritePasswordDocument, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object WritePasswordTemplate, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Connection, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object SQLStatement, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object SQLStatement1, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object OpenExclusive, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object SubType);
    }
}
