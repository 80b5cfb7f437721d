using System;

namespace Cyteza.Ets.Sdk.Network
{
    /// <summary>
    /// This exception type is thrown on error of the online management API methods.
    /// </summary>
    public class OnlineManagementException : Common.Types.Exceptions.ObjectModelException
    {
        #region Constructors
        
        /// <summary>
        /// Constructor for the OnlineManagementException.
        /// </summary>
        /// <param name="messageResourceName">the message resource name.</param>
        internal OnlineManagementException(string messageResourceName):base(typeof(OnlineManagementException), messageResourceName)
        {
        }

        /// <summary>
        /// Constructor for the OnlineManagementException.
        /// </summary>
        /// <param name="formatResourceName">the format resource name.</param>
        /// <param name="arguments">the arguments.</param>
        internal OnlineManagementException(string formatResourceName, params object[] arguments)
            : base(typeof(OnlineManagementException), formatResourceName, arguments)
        {
        }

        /// <summary>
        /// Constructor for the OnlineManagementException.
        /// </summary>
        /// <param name="messageResourceName">the message resource name.</param>
        /// <param name="innerException">the inner exception.</param>
        internal OnlineManagementException(string messageResourceName, Exception innerException)
            : base(typeof(OnlineManagementException), messageResourceName, innerException)
        {
        }

        /// <summary>
        /// Constructor for the OnlineManagementException.
        /// </summary>
        /// <param name="innerException">the inner exception.</param>
        /// <param name="formatResourceName">the format resource name.</param>
        /// <param name="arguments">the arguments.</param>
        internal OnlineManagementException(Exception innerException, string formatResourceName, params object[] arguments) : 
            base(innerException, typeof(OnlineManagementException), formatResourceName, arguments)
        {
        }

        #endregion
    }
}
