using System;

namespace de.cyteza.config_lib
{
	/// <summary>
	/// This enum specifies the constrain that has been violated
	/// </summary>
	[Serializable()]
	public enum ConstrainType
	{
		/// <summary>
		/// A slot is out of range
		/// </summary>
		Slot = 0,
		/// <summary>
		/// A param is out of range
		/// </summary>
		Parameter
	}
}
