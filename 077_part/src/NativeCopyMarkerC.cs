/*
 * Marker struct for native copying whose AssignFrom does nothing with either pointer it receives.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[DebugInfoInPDB, NativeCppClass, MiscellaneousBits(64)]
internal struct NativeCopyMarkerC
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerC* target, NativeCopyMarkerC* source)
    {
    }
    #endregion
}
