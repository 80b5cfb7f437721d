/*
 * Native-layout marker whose AssignFrom body is empty, making assignment through it a no-op.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
internal struct NativeCopyMarkerL
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerL* target, NativeCopyMarkerL* source)
    {
    }
    #endregion
}
