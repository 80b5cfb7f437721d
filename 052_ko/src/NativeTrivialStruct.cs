/*
 * Native C++ value type whose CopyFrom has an empty body, so copying leaves the target unchanged.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct NativeTrivialStruct
{
	public unsafe static void CopyFrom(NativeTrivialStruct* target, NativeTrivialStruct* source)
	{
	}
}
