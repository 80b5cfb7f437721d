/*
 * Declares Word's Fields collection with only Update, which the label code calls on the active
 * document after the merge.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [Guid("00020930-0000-0000-C000-000000000046"), TypeIdentifier, ComImport, DefaultMember("Item")]
    public interface Fields : IEnumerable
    {
        [DispId(0x65)]
        int Update();
    }
}
