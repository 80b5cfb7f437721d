using System;

namespace Cyteza.Ets.Sdk.PlugIn
{
    /// <summary>
    /// Enumeration of a plug-in's pre-download capabilities
    /// </summary>
    [Flags]
    public enum DownloadPlugInCapabilities : byte
    {
        /// <summary>
        /// Plug-in can do a device comparison
        /// </summary>
        CompareDevice = 1,

        /// <summary>
        /// Plug-in can read device information
        /// </summary>
        DeviceInfo = 2,

        /// <summary>
        /// Plug-in can download an application program or program fragment
        /// </summary>
        Download = 4,

        /// <summary>
        /// Plug-in can unload a device
        /// </summary>
        Unload = 8,

        /// <summary>
        /// Plug-in can read back an application program from a device
        /// </summary>
        Reconstruction = 16,
    }

    /// <summary>
    /// Enumeration of a plug-in's UI capabilities
    /// </summary>
    [Flags]
    public enum UiPlugInCapabilities
    {
        /// <summary>
        /// Plug-in is capable of displaying a parameter dialog
        /// </summary>
        ParameterDialog = 1,

        /// <summary>
        /// Plug-in is capable of populating or modifying the context menu
        /// </summary>
        ContextMenu = 2,
    }

    /// <summary>
    /// Options for device loader operations
    /// </summary>
    [Flags]
    public enum LoadDeviceOptions
    {
        /// <summary>
        /// create parameter FPI image in memory, even if none is given (partial download: parameters)
        /// set to convert parameters into registers, reserves in memory
        /// </summary>
        PartialLoadParameters = 1,

        /// <summary>
        /// create parameter FPI image in memory, even if none is given (partial download: group communication)
        /// set to convert group communication into registers, reserves in memory
        /// </summary>
        PartialLoadGroupCommunication = 2,

        /// <summary>
        /// load the application program
        /// </summary>
        LoadApplicationProgram = 0xFF,

        /// <summary>
        /// perform a lock at the end (re-enables download protection)
        /// </summary>
        LockDevice = 256,

        /// <summary>
        /// Download medium couplers? Medium Couplers TP/RF
        /// </summary>
        PartialLoadMediumConfiguration = 0xC0008,


        /// <summary>
        /// Load networking components
        /// </summary>
        LoadNetworkConfiguration = 0xFF0000,

        /// <summary>
        /// reject the download if the target is not in programming mode
        /// </summary>
        ExpectDeviceInProgrammingMode = 0x2000000,

        /// <summary>
        /// enable programming by means of serial number, implies ObjectModel.DeviceLoadOptions.ReProgNetwork
        /// </summary>
        ProgramNetworkConfigurationBySerialNumber = 4*16*1024*1024,

        /// <summary>
        /// The device was master-reset before the download.
        /// </summary>
        DeviceInMasterResetState = 8*16*1024*1024,

        /// <summary>
        /// all
        /// </summary>
        All = ExpectDeviceInProgrammingMode + LoadNetworkConfiguration + LoadApplicationProgram,

        /// <summary>
        /// Partial
        /// </summary>
        Partial = 0xFF000B,

        // Names of the download parts as the remote configuration service (062) chooses them.
        /// <summary>central assignment of the individual (and tunnelling) address: the network configuration</summary>
        CentralLoadIAAndTAAssignment = LoadNetworkConfiguration,
        /// <summary>assignment of the individual address to the device in programming mode</summary>
        DecentralAssignIA = ExpectDeviceInProgrammingMode,
        /// <summary>load the IP configuration, the device found by its serial number</summary>
        IpConfigLoadIp = ProgramNetworkConfigurationBySerialNumber,
        /// <summary>everything</summary>
        Complete = All,
    }

    /// <summary>
    /// Options for device unload operation
    /// </summary>
    [Flags]
    public enum UnloadDeviceOptions
    {
        /// <summary>
        /// unload everything
        /// </summary>
        UnloadApplicationProgram = 0xFF,

        /// <summary>
        /// Expect the device to be in programming mode
        /// </summary>
        DeviceMustBeInProgrammingMode = 0x2000000,
    }

    /// <summary>
    /// Options for device compare
    /// </summary>
    [Flags]
    public enum CompareDeviceOptions
    {
        CompareApplicationProgram = 0xFF,
        CompareParameters = 1,
        CompareGroupCommunication = 2
    }

    /// <summary>
    /// Options for device info operation
    /// </summary>
    [Flags]
    public enum DeviceInfoOptions : ushort
    {
        /// <summary>
        /// default
        /// </summary>
        Basic = 0,

        /// <summary>
        /// parameter file image is converted into a row of register values
        /// </summary>
        GroupCommunication = 0x0002
    }
}
