using System;

namespace de.cyteza.config_lib.Addons
{
	/// <summary>
	/// Indicates that one or more graphic library items
	/// are required for the current project.
	/// </summary>
	[Serializable()]
	public enum TrackingType : byte
	{
		/// <summary>
		/// This empty reference becomes invalid.
		/// This symbol is not referenced. Its a local symbol
		/// used as default symbol.
		/// </summary>
		none = 0,

		/// <summary>
		/// One or several entries of the current symbol file
		/// are selected that serve for controlling the interface.
		/// </summary>
		last,

		/// <summary>
		/// The whole graphic library of the current symbol file is
		/// must be kept, for example because it's image data is used
		/// as background of panels.
		/// </summary>
		all
	}
}
