/*
 * Class attribute carrying one DownloadPlugInCapabilities value that states which kinds of
 * download a plug-in supports. AllowMultiple is true, so a class may carry several instances, each
 * with its own value. The value is fixed in the constructor and only read back afterwards.
 */
using System;

namespace Cyteza.Ets.Sdk.PlugIn
{
    /// <summary>
    /// Enables setting capabilities via attribute instead of interface.
    /// </summary>
    [AttributeUsage(validOn:AttributeTargets.Class, AllowMultiple = true)]
    public sealed class DownloadPlugInInfoAttribute : Attribute
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and stored as given, with no validation of the flags.
        /// </summary>
        private readonly DownloadPlugInCapabilities _plugInCapabilities;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadPlugInInfoAttribute"/> class.
        /// </summary>
        /// <param name="plugInCapabilities">Download plug in capabilities.</param>
        public DownloadPlugInInfoAttribute(DownloadPlugInCapabilities plugInCapabilities)
        {
            _plugInCapabilities = plugInCapabilities;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Determines which type of download is supported by a plug in.
        /// </summary>
        public DownloadPlugInCapabilities PlugInCapabilities
        {
            get { return _plugInCapabilities; }
        }

        #endregion
    }
}
