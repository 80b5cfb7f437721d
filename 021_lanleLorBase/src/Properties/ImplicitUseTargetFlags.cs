using System;

namespace lanleLor.Base.Properties
{
	/// <summary>
	///     Specify what is considered to be used implicitly
	///     when marked with <seealso cref="ImplicitUseKindFlags.Access" /> or <seealso cref="ImplicitUseKindFlags.Assign" /> .
	/// </summary>
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		Default = Itself,
		Itself = 1,
		Members = 2,
		WithMembers = Itself | Members
	}
}
