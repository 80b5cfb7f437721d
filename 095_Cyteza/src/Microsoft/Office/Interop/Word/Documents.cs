/*
 * Declares the one member of Word's Documents COM collection that the label code calls: Add, which
 * creates a new document from the given template. TypeIdentifier and the GUID tie this local
 * interface to Word's own type.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [ComImport, TypeIdentifier, Guid("0002096C-0000-0000-C000-000000000046"), DefaultMember("Item")]
    public interface Documents : IEnumerable
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(14)]
        Document Add([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Template, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object NewTemplate, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object DocumentType, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Visible);
    }
}
