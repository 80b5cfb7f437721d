/*
 * Bit flags choosing whether the marked symbol, its members, or both count as used.
 */
using System;

namespace lanleLor.Ip.Annotations
{
    /// <summary>
    /// Specify what is considered used implicitly when marked
    /// with <see cref="MeansImplicitUseAttribute"/> or <see cref="UsedImplicitlyAttribute"/>
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default is Itself, 1; WithMembers is 1 | 2 = 3.
        /// </summary>
        Default = Itself,
        Itself = 1,
        /// <summary>Members of entity marked with attribute are considered used</summary>
        Members = 2,
        /// <summary> Entity marked with attribute and all its members considered used </summary>
        WithMembers = Itself | Members
    }
}
