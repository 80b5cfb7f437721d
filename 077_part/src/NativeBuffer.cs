/*
 * Fixed 28-byte native layout. Its static helpers reset the fields at offsets 0, 16 and 20, then
 * either copy from a source via Module1.a or release storage via Module1.j.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[DebugInfoInPDB]
[UnsafeValueType, NativeCppClass, MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 0x1c)]
internal struct NativeBuffer
{
    #region Constructors
    [SpecialName]
    public static unsafe void CopyFrom(NativeBuffer* target, NativeBuffer* source)
    {
        *((int*)((byte*)target + 20)) = 7;
        *((int*)((byte*)target + 16)) = 0;
        *((short*)target) = 0;
        Module1.a(target, source, 0, uint.MaxValue);
    }
    
    [SpecialName]
    public static unsafe void Release(NativeBuffer* target)
    {
        // Module1.j receives the pointer in the first four bytes only when the value at offset 20
        // is 8 or more. The reset below sets that value to 7, so a second Release skips the call.
        if (8u <= (uint)(*((int*)((byte*)target + 20))))
        {
            Module1.j((void*)(*((int*)((byte*)target))));
        }

        *((int*)((byte*)target + 20)) = 7;
        *((int*)((byte*)target + 16)) = 0;
        *((short*)target) = 0;
    }
    #endregion
}
