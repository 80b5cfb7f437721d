/*
 * Native-layout marker whose AssignFrom copy hook is empty, so copies leave the target untouched.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass]
[DebugInfoInPDB, MiscellaneousBits(64)]
internal struct NativeCopyMarkerE
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerE* target, NativeCopyMarkerE* source)
    {
    }
    #endregion
}
