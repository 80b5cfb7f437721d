/*
 * Native-layout marker struct; AssignFrom has no body, so assigning through it changes no memory.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[DebugInfoInPDB]
[MiscellaneousBits(64), NativeCppClass]
internal struct NativeCopyMarkerG
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerG* target, NativeCopyMarkerG* source)
    {
    }
    #endregion
}
