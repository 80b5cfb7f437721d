/*
 * Native-layout struct whose AssignFrom copy hook has an empty body, so assigning changes nothing.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct NativeCopyMarkerA
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerA* target, NativeCopyMarkerA* source)
    {
    }
    #endregion
}
