using System;

namespace de.cyteza.config_lib.Core
{
	/// <summary>
	/// Enumerates the different states of loaded types of projects. 
	/// </summary>
	[Serializable()]
	public enum ProjectState : byte
	{
		/// <summary>
		/// Default state where nothing is performed.
		/// </summary>
		None = 0,

		// State of transient
		/// <summary>
		/// The project state is under validation.
		/// </summary>
		Validating = 1,

		/// <summary>
		/// The project state validation was done
		/// with a valid document.
		/// </summary>
		Accurate = 2,

		/// <summary>
		/// The project state validation was done
		/// with a defective document.
		/// </summary>
		Imperfect = 3,

		/// <summary>
		/// The project state validation was done
		/// with a invalid document.
		/// </summary>
		Defective = 4
	}
}
