/*
 * Struct with native-class attributes whose AssignFrom returns at once without touching either
 * pointer.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct NativeCopyMarkerM
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerM* target, NativeCopyMarkerM* source)
    {
    }
    #endregion
}
