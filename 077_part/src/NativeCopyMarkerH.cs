/*
 * Struct marked as a native class whose AssignFrom hook ignores both pointers and returns
 * immediately.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[MiscellaneousBits(64), NativeCppClass, DebugInfoInPDB]
internal struct NativeCopyMarkerH
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerH* target, NativeCopyMarkerH* source)
    {
    }
    #endregion
}
