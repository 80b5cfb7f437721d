/*
 * Native-class struct with an empty AssignFrom, so neither pointer is ever dereferenced by it.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct NativeCopyMarkerK
{
    #region Constructors
    [SpecialName]
    public static unsafe void AssignFrom(NativeCopyMarkerK* target, NativeCopyMarkerK* source)
    {
    }
    #endregion
}
