/*
 * Struct carrying native-class attributes; its AssignFrom takes two pointers and performs no work
 * at all.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[MiscellaneousBits(64), NativeCppClass, DebugInfoInPDB]
internal struct NativeCopyMarkerF
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerF* target, NativeCopyMarkerF* source)
    {
    }
    #endregion
}
