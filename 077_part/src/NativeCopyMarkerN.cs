/*
 * Native-layout marker struct; AssignFrom has no statements, so copying through it changes
 * nothing.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass, DebugInfoInPDB, MiscellaneousBits(64)]
internal struct NativeCopyMarkerN
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerN* target, NativeCopyMarkerN* source)
    {
    }
    #endregion
}
