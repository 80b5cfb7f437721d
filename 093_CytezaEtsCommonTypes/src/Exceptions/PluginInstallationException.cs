using System;

namespace Cyteza.Ets.Common.Types.Exceptions
{
	/// <summary>
	/// Denotes the exception situation found during installation of the plug-in file
	/// when the plug-in is validated to confirm to structural specification.
	/// </summary>
	public class PluginInstallationException : ObjectModelException
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PluginInstallationException"/> class
		/// with a resource name for localized error message.
		/// </summary>
		/// <param name="messageResourceName">Resource name for localized error message.</param>
		public PluginInstallationException(Type resourceType, String messageResourceName)
			: base(resourceType, messageResourceName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PluginInstallationException"/> class
		/// with a resource name for localized error message and format parameters.
		/// </summary>
		/// <param name="formatResourceName">Resource name for localized error message.</param>
		/// <param name="arguments">Format parameters for localized error message.</param>
		public PluginInstallationException(Type resourceType, string formatResourceName, params object[] arguments)
			: base(resourceType, formatResourceName, arguments)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginInstallationException"/> class
        /// with a resource name for localized error message and reference to inner exception.
        /// </summary>
        /// <param name="messageResourceName">Resource name for localized error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public PluginInstallationException(Type resourceType, string messageResourceName, Exception innerException)
            : base(resourceType, messageResourceName, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginInstallationException"/> class
        /// with a resource name for localized error message, format parameters and reference to inner exception.
        /// </summary>
        /// <param name="formatResourceName">Resource name for localized error message.</param>
        /// <param name="innerException">Inner exception.</param>
        /// <param name="arguments">Format parameters for localized error message.</param>
        public PluginInstallationException(Exception innerException, Type resourceType, string formatResourceName, params object[] arguments)
            : base(innerException, resourceType, formatResourceName, arguments)
        {
        }
        #endregion
    }
}
