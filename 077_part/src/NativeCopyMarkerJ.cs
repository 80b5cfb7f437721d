/*
 * Marker struct for native assignment; its AssignFrom does nothing, leaving the target as it was.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct NativeCopyMarkerJ
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerJ* target, NativeCopyMarkerJ* source)
    {
    }
    #endregion
}
