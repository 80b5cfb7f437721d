/*
 * Native C++ value type whose CopyFrom has an empty body, so copying leaves the target unchanged.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[MiscellaneousBits(64)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct NativeCopyableStruct
{
	public unsafe static void CopyFrom(NativeCopyableStruct* target, NativeCopyableStruct* source)
	{
	}
}
