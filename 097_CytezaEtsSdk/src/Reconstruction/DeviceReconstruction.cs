using Cyteza.Ets.Sdk.MasterData;
using Cyteza.Ets.Sdk.Network;
using Cyteza.Ets.Sdk.PlugIn;
using Cyteza.Ets.Sdk.Product;
using Cyteza.Ets.Sdk.Project;

namespace Cyteza.Ets.Sdk.Reconstruction
{
    /// <summary>
    /// Provides support functions that allow a capable BCU plug-in to reconstruct an application program from device memory, 
    /// if its project entry is missing.
    /// <para>
    /// Additional device properties, like GAT1/2, are only available through the the ICommunicationDevice interface.
    /// </para>
    /// </summary>
    public interface IReconstructionSupport
    {
        /// <summary>
        /// Reads the application program image from a device. Optional additional device properties are available from
        /// the device connection object.
        /// </summary>
        /// <param name="applicationProgram">Application program to reconstruct, used to determine the load algorithm 
        /// and the memory areas to reconstruct.</param>
        /// <param name="targetDeviceDescriptor">The target device descriptor is used to check the target device,
        /// telegrams from non-matching devices are discarded.</param>
        /// <param name="additionalProperties">Object containing additional settings.</param>
        /// <param name="deviceAccessType">The medium used to communicate with the target device.</param>
        /// <param name="deviceManagement">The DeviceManagement object to use. It may be that not all of the procedures
        /// of the impl object are called in order to reduce bus traffic or time usage.</param>
        /// <param name="impl">Object providing several operations that are called by the implementation at specified
        /// times with certain parameters. Must not be null.</param>
        /// <returns>The application program from the device.</returns>
        ImageSegments ReadDeviceImageByPlugin(
            ApplicationProgram applicationProgram,
            MaskVersion targetDeviceDescriptor,
            IAdditionalDeviceProperties additionalProperties,
            DeviceAccessType deviceAccessType,
            DeviceManagement deviceManagement,
            IReconstructionImpl impl);

        /// <summary>
        /// Constructs the device image from the device in the project using a plug-in.
        /// </summary>
        /// <param name="device">Device in a project to construct the device image from (that is not present as a
        /// physical device!)</param>
        /// <param name="targetDeviceDescriptor">The target device descriptor is used to check the target device,
        /// telegrams from non-matching devices are discarded.</param>
        /// <param name="additionalProperties">Additional device properties to use (usually the GAT format).</param>
        /// <param name="deviceAccessType">The medium that is used to access the physical device.</param>
        /// <param name="impl">Object providing several operations that are called by the implementation at specified
        /// times with certain parameters. Must not be null.</param>
        /// <returns>The device image.</returns>
        ImageSegments ConstructDeviceImage(
            Device device,
            MaskVersion targetDeviceDescriptor,
            IAdditionalDeviceProperties additionalProperties,
            DeviceAccessType deviceAccessType,
            IReconstructionImpl impl);

        /// <summary>
        /// Reconstructs a device using a plug-in. The effect of this depends on the options.
        /// </summary>
        /// <param name="device">Device in a project.</param>
        /// <param name="targetDeviceDescriptor">The target device descriptor is used to check the target device,
        /// telegrams from non-matching devices are discarded.</param>
        /// <param name="additionalProperties">Additional device properties to use (usually containing the last used
        /// free GAT entry if any).</param>
        /// <param name="deviceAccessType">The medium used to communicate with the target device.</param>
        /// <param name="imageRead">The previously stored device image. This is used for a compare operation.</param>
        /// <param name="operation">An operation to control the behaviour.</param>
        /// <param name="impl">Object providing several operations that are called by the implementation at specified
        /// times with certain parameters. Must not be null.</param>
        void ReconstructDeviceByPlugin(
            Device device,
            MaskVersion targetDeviceDescriptor,
            IAdditionalDeviceProperties additionalProperties,
            DeviceAccessType deviceAccessType,
            ImageSegments imageRead,
            ReconstructDeviceOperation operation,
            IReconstructionImpl impl);
    }

    /// <summary>
    /// Specifies options that cause a reconstruction operation to behave differently.
    /// </summary>
    public enum ReconstructDeviceOperation
    {
        /// <summary>
        /// Normal reconstruction.
        /// </summary>
        Reconstruct = 0,

        /// <summary>
        /// Reconstruct the application program without touching other settings such as parameters.
        /// </summary>
        Update = 1,

        /// <summary>
        /// Compare to the data in the project, only reporting differences.
        /// </summary>
        Compare = 2,
    }

    /// <summary>
    /// Specifies the error reason for a <see cref="ReconstructionException"/>.
    /// </summary>
    public enum ReconstructionExceptionReason
    {
        /// <summary>
        /// Other unspecified errors.
        /// </summary>
        Generic = 0,

        /// <summary>
        /// The plug-in does not support a required operation.
        /// </summary>
        PluginDoesNotSupportReconstruction = 1,
    }

    /// <summary>
    /// Additional device properties the plug-in may need before constructing a device image.
    /// </summary>
    public interface IAdditionalDeviceProperties
    {
        /// <summary>
        /// Gets or sets the use of GAT1 or GAT2 in binding the addresses into the program image during construction.
        /// </summary>
        bool BigAssociationTableFormat { get; set; }
    }

    /// <summary>
    /// Object providing several operations that are called by the implementation at specified times with certain parameters. 
    /// </summary>
    /// <remarks>
    /// NOTE: This is only to be used internal to the device construction methods, thus only exposed read-only.
    /// </remarks>
    public interface IReconstructionImpl
    {
        /// <summary>
        /// Gets the object to perform ReconstructionHelper operations.
        /// </summary>
        IReconstructionHelper ReconstructionHelper { get; }

        /// <summary>
        /// Loads all DownloadSteps of a procedure at once.
        /// </summary>
        /// <param name="procedure">DownloadProcedure to load.</param>
        /// <returns>The resulting ImageSegments object.</returns>
        ImageSegments HandlePreDownloadProcedure(DownloadProcedure procedure);

        /// <summary>
        /// Loads (possibly) multiple DownloadSteps of a procedure until the AfterExecution of a step indicates an
        /// early exit is requested (<see cref="MultiPassResult"/>).
        /// </summary>
        /// <param name="procedure">DownloadProcedure to load.</param>
        /// <returns>The resulting ImageSegments object.</returns>
        ImageSegments HandleMultiPassProcedure(DownloadProcedure procedure);
    }

    /// <summary>
    /// Object providing several additional operations to plug-ins performing reconstruction operations.
    /// </summary>
    public interface IReconstructionHelper
    {
        /// <summary>
        /// Reports to Reconstruction plugin caller the description of the found difference.
        /// </summary>
        /// <param name="text">Description of an found difference.</param>
        void ReportDifference(string text);

        /// <summary>
        /// Percentage of progress towards operation.
        /// </summary>
        /// <param name="percent">Percentage of progress.</param>
        void SetProgressPercent(double percent);

        /// <summary>
        /// Text to display with the progress bar.
        /// </summary>
        /// <param name="text">Text to display with the progress bar.</param>
        void SetProgressText(string text);

        /// <summary>
        /// Loads the application program image from the device after the program specified the read addresses.
        /// </summary>
        /// <param name="applicationProgram">The application program.</param>
        /// <param name="targetDeviceDescriptor">Target device descriptor.</param>
        /// <param name="deviceAccessType">Medium type for device access.</param>
        /// <param name="imageReadSoFar">Image segments known already.</param>
        /// <returns>MultiPassResult result code.</returns>
        MultiPassResult StdSpecifyNextImageRead(
            ApplicationProgram applicationProgram,
            DeviceDescriptor targetDeviceDescriptor,
            DeviceAccessType deviceAccessType,
            ImageSegments imageReadSoFar);

        /// <summary>
        /// Reconstructs a device, called by a plug-in.
        /// </summary>
        /// <param name="device">Device to reconstruct.</param>
        /// <param name="targetDeviceDescriptor">Target device descriptor.</param>
        /// <param name="deviceAccessType">Device access type.</param>
        /// <param name="imageRead">Image of the application program.</param>
        /// <param name="operation">Operation to perform in the application program.</param>
        void StdReconstructDevice(
            Device device,
            DeviceDescriptor targetDeviceDescriptor,
            DeviceAccessType deviceAccessType,
            ImageSegments imageRead,
            ReconstructDeviceOperation operation);
    }
}
