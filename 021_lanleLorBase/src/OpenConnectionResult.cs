using System.Globalization;

namespace lanleLor.Base
{
    /// <summary>
    /// Class for returning open connection result
    /// </summary>
    public class OpenConnectionResult
    {
        /// <summary>
        /// Gets or sets the result of open connection request.
        /// </summary>
        /// <value>Open connection result.</value>
        public MediationResult OpenConnectionRequesStatus { get; set; }


        /// <summary>
        /// Status of success of operation.
        /// </summary>
        /// <value><c>true</c> if the operation was successful; otherwise, <c>false</c>.</value>
        public bool IsConnected { get; set; }

        public string ErrorMessage { get; set; }

        #region ToString() Override

        /// <summary>
        /// Returns the content of class.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance as a string.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "IsConnected: {0}, ErrorMessage: {1}, OpenConnectionRequestStatus: {2}", IsConnected, ErrorMessage, OpenConnectionRequesStatus);
        }
        #endregion
    }
}
