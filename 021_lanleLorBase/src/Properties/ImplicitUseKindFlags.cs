using System;

namespace lanleLor.Base.Properties
{
	/// <summary>
	///     Specify what is considered to be used implicitly when marked with
	///     <seealso cref="ImplicitUseKindFlags.Access" /> or <seealso cref="ImplicitUseKindFlags.Assign" /> .
	/// </summary>
	[Flags]
	public enum ImplicitUseKindFlags
	{
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
		Access = 1,
		Assign = 2,
		InstantiatedWithFixedConstructorSignature = 4,
		InstantiatedNoFixedConstructorSignature = 8
	}
}
