namespace Cyteza.Ets.Setup
{
    public enum InstallationState
    {
        /// <summary>
        /// Initializing the UI.
        /// </summary>
        Initializing,

        /// <summary>
        /// Ready to install the package for the first time.
        /// </summary>
        DetectedAbsent,

        /// <summary>
        /// The product is installed and the version can be modified or the product uninstalled.
        /// </summary>
        DetectedPresent,

        /// <summary>
        /// Either newer or older version of the product is installed.
        /// </summary>
        DetectedDifferentVersion,

        /// <summary>
        /// Actually installing packages.
        /// </summary>
        Applying,

        /// <summary>
        /// Applying has been comleted successfully. 
        /// May require a restart
        /// </summary>
        Applied,

        /// <summary>
        /// Applying an operation encountered an error. 
        /// May require the record to be refreshed.
        /// </summary>
        Failed,

        RebootRequired,

        /// <summary>
        /// Missing license file
        /// </summary>
        NoLicense
    }
}
