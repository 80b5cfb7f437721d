/*
 * Native-layout struct with an empty AssignFrom body; neither target nor source is read or
 * written.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass, DebugInfoInPDB, MiscellaneousBits(64)]
internal struct NativeCopyMarkerD
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerD* target, NativeCopyMarkerD* source)
    {
    }
    #endregion
}
