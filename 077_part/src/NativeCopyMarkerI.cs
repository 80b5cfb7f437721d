/*
 * Native-layout struct whose AssignFrom is empty, so no bytes move from source to target.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
internal struct NativeCopyMarkerI
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerI* target, NativeCopyMarkerI* source)
    {
    }
    #endregion
}
