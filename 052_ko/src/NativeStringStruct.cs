/*
 * Native 28-byte string record handled through raw byte offsets. CopyFrom first resets the
 * target's offset-20 and offset-16 ints and its first two bytes, then copies through
 * NativeModule.AssignString. Destroy frees the block whose address is stored in the first int only
 * when the offset-20 value is 8 or more, then applies the same reset.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
[DebugInfoInPDB]
[UnsafeValueType]
[MiscellaneousBits(64)]
internal struct NativeStringStruct
{
	public unsafe static void CopyFrom(NativeStringStruct* c, NativeStringStruct* d)
	{
		*(int*)((ulong)((long)c) + (ulong)20UL) = 7;
		*(int*)((ulong)((long)c) + (ulong)16UL) = 0;
		*(short*)((byte*)c) = 0;
		NativeModule.AssignString(c, d, 0U, uint.MaxValue);
	}

	public unsafe static void Destroy(NativeStringStruct* c)
	{
		// Values below 8 pass nothing to Delete. The reset afterwards writes the same values
		// CopyFrom starts from.
		bool flag = (uint)(*(int*)((ulong)((long)c) + (ulong)20UL)) >= 8U;
		if (flag)
		{
			NativeModule.Delete(*(int*)c);
		}
		*(int*)((ulong)((long)c) + (ulong)20UL) = 7;
		*(int*)((ulong)((long)c) + (ulong)16UL) = 0;
		*(short*)((byte*)c) = 0;
	}
}
