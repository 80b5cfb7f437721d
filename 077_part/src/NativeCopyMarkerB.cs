/*
 * Native-layout struct with an empty AssignFrom; calling it leaves the target exactly as it was.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[MiscellaneousBits(64), NativeCppClass, DebugInfoInPDB]
internal struct NativeCopyMarkerB
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerB* target, NativeCopyMarkerB* source)
    {
    }
    #endregion
}
