/*
 * Declares the Word document members the label code uses: Fields, MailMerge, Saved, Close and
 * Select. Setting Saved to true marks the document as unchanged, so Close does not ask to save it.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [Guid("0002096B-0000-0000-C000-000000000046")]
    [DefaultMember("Name")]
    [ComImport, TypeIdentifier]
    public interface _Document
    {
        Fields Fields
        {
            [DispId(20)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        MailMerge MailMerge
        {
            [DispId(27)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        bool Saved
        {
            [DispId(40)]
            get;
            [param: In]
            [DispId(40)]
            set;
        }

        /// <summary>
        /// All three arguments are optional; callers pass Missing.Value by reference for each one.
        /// </summary>
        [DispId(1105)]
        void Close([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object OriginalFormat, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object RouteDocument);
        [DispId(65535)]
        void Select();
    }
}
