using System;

namespace de.cyteza.config_lib
{
	/// <summary>
	/// Specifies if and how page- and/or device-specific additional
	/// files has to be released on a client. 
	/// </summary>
	[Serializable()]
	public enum AppendMode
	{
		/// <summary>
		/// In this case the additional files will be allways
		/// downloaded to the client.
		/// </summary>
		Always = 0,

		/// <summary>
		/// In this case the additional files will neither be downloaded
		/// nor released, i.e. the clients cache will be cleared in case
		/// a new project is loaded.
		/// </summary>
		Never,

		/// <summary>
		/// In this case the files will be handles as defined by the flags
		/// in the <see cref="TrackingType"/>.
		/// </summary>
		Manual
	}
}
