using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;

using Cyteza.Ets.BusConnection;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Sdk.Network;
using Cyteza.Ets.Sdk.PlugIn;
using Cyteza.Ets.Sdk.MasterData;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Sdk.Product;
using System.Xml;
using Cyteza.Ets.Sdk.Reconstruction;

namespace Cyteza.Ets.Sdk
{
  /// <summary>
  /// Represents a root object.
  /// </summary>
  public sealed class Root : DomObject
  {
    #region Fields
    /// <summary>
    /// The execution context instance.
    /// </summary>
    private readonly ExecutionContext _executionContext;

    /// <summary>
    /// The logger.
    /// </summary>
    private static Logger s_logger;

    /// <summary>
    /// The backing field for the CytezaMasterData property.
    /// </summary>
    private CytezaMasterData _cytezaMasterData;

    /// <summary>
    /// The SDK object cache.
    /// </summary>
    private readonly ObjectCache _cache;

    /// <summary>
    /// The backing field for the Project property.
    /// </summary>
    private ProjectCollection _projects;

    /// <summary>
    /// The backing field for the Manufacturers property.
    /// </summary>
    private ManufacturerCollection _manufacturers;
    #endregion

    #region Properties
    /// <summary>
    /// Gets the projects contained in the root.
    /// </summary>
    /// <value>The projects contained in the root.</value>
    public ProjectCollection Projects
    {
      get
      {
        if (_projects == null)
        {
          _projects = new ProjectCollection(TypedDeagleObject.Projects, this);
        }
        return _projects;
      }
    }

    /// <summary>
    /// Gets the add-in data string.
    /// </summary>
    /// <value>The add-in data string.</value>
    internal string AddinDataId
    {
      get { return _executionContext == null ? null : _executionContext.AddinDataId; }
    }

    /// <summary>
    /// Gets the CYTEZA master data.
    /// </summary>
    /// <value>The CYTEZA master data.</value>
    public CytezaMasterData CytezaMasterData
    {
      get
      {
        if (_cytezaMasterData == null)
        {
          _cytezaMasterData = new CytezaMasterData((DeagleObject as Cyteza.Ets.ObjectModel.Root).CytezaMasterData, this);
        }
        return _cytezaMasterData;
      }
    }

    /// <summary>
    /// The manufacturers of the catalog, as callers look products up by id (see UnifiedCatalog).
    /// </summary>
    public IEnumerable<UnifiedCatalog.UnifiedManufacturer> UnifiedManufacturers
    {
      get { return Manufacturers.Select(manufacturer => new UnifiedCatalog.UnifiedManufacturer(manufacturer)); }
    }

    /// <summary>
    /// The number of devices the program's licence allows in a project.
    /// </summary>
    public uint LicenseDeviceLimit
    {
      get { return (DeagleObject as Cyteza.Ets.ObjectModel.Root).LicenseDeviceLimit; }
    }

    /// <summary>
    /// Gets the manufacturers in the CYTEZA master data.
    /// </summary>
    /// <value>The manufacturers in the CYTEZA master data.</value>
    public ManufacturerCollection Manufacturers
    {
      get
      {
        if (_manufacturers == null)
        {
          _manufacturers = new ManufacturerCollection((DeagleObject as Cyteza.Ets.ObjectModel.Root).Manufacturers, this);
        }
        return _manufacturers;
      }
    }

    /// <summary>
    /// Gets the language currently selected by the user in ETS Gui for product texts (in case of multi-lingual
    /// project). If the currently selected language in ETS professional cannot be substituted 
    /// for a language of the project, a *) is appended and the project's main language is
    /// returned. The culture info used in languages node of the project.
    /// </summary>
    public CultureInfo ProductLanguage
    {
      get { return Cyteza.Ets.ObjectModel.Root.ProductLanguage; }
    }

    /// <summary>
    /// Gets the language currently selected by the user in ETS Gui for
    /// presentation texts like column headers or command button
    /// descriptions. The culture info currently used for this presentation is returned by this property.
    /// </summary>
    public CultureInfo PresentationLanguage
    {
      get { return CultureInfo.CurrentUICulture; }
    }

    /// <summary>
    /// Gets an object providing namespace prefix and IRI name mappings.
    /// </summary>
    public IXmlNamespaceResolver NamespaceResolver
    {
      get { return this.TypedDeagleObject.NamespaceResolver; }
    }

    /// <summary>
    /// Gets an object which gives access to the ETS engine functionality we call 'reconstruction'.
    /// Reconstruction is an ETS engine functionality that resyncs the ETS logical connection model and
    /// project structure based on the logical connections. The engine calculates a consistent combination
    /// of potential group addresses/communication ranges for each connection and automatically assigns
    /// the best matching group address or range to the connection. If no assignment can be achieved, the
    /// existing asignment will be kept. Or if no assignment existed, the connection will be stored without
    /// an assignment. There are two reasons why a manual or automatic reconstruction is necessary:
    /// The first case is the availability of legacy ETS 3 “logical connection” projects. These projects
    /// can be imported, but then no group address assignments will be available. This would make it
    /// impossible to edit the project in ETS 4, therefore the reconstruction functionality will find
    /// assignments to existing group addresses or new group addresses to which then the corresponding
    /// devices can be assigned. Overall this feature ensures that ETS 3 logical connection projects can be
    /// imported, that group addresses will be created automatically and that it will be possible to assign
    /// existing devices. Thus the imported ETS 3 SP4 projects can be upgraded to the new native ETS 4 project structure.
    /// The second case for a reconstruction is when the installation of a device changes. 
    /// ETS 4 will do an automatic reconstruction under the following conditions:
    /// <p />
    /// 1) Automatic Reconstruction happens after a device has been newly imported into a
    ///    project. Example: A device is added to a project or a product reference is renewed
    ///    in a new version of an ETS professional project.
    /// 2) Automatic Reconstruction happens after a group communication interface has been
    ///    moved from one device (source device) to another device (target device).
    ///    Automatic reconstruction is triggered if the following conditions are fulfilled:
    ///    The source device had already a valid individual address after having
    ///    a) left the source line or been removed
    ///    b) the target device is moved to the source line and the source line has a domain address
    ///    In consequence
    ///    a) the source device reorders the object since we are no longer a part of its system/topology
    ///    b) the target device must announce its new connection records to be a part of the system/topology
    /// 3) Automatic Reconstruction happens after a backbone or line has been moved,
    ///    new subnetwork nodes have been added since major changes in the network topology
    ///    happen. The information taken into account would be backbone and line communication media type, DPT and line speed.
    ///
    /// Automatic reconstruction will be done, but user options are subject to change before
    /// the first release. Automatic reconstruction is done in a similar fashion like the manual reconstruction:
    /// We try to preserve all group address assignments that were already in the project, only if
    /// there are uncertainties about the project structure, the allocation of the group address will be changed.
    /// <P />
    /// The reconstruction algorithm works as follows:
    /// - If there is a group address assignment on a connection, use it
    /// - If there is no group address assignment, search for a connection that has the same end points. If found, use the assignment from that connection
    /// - Repeat the previous step, but allow connection swaps in a line (“lyre effect”).
    /// - Repeat the step 2, but this time test the “virtual address representation” and consider group address ranges which are directed to the same line.
    /// - Repeat then step three, now also with “virtual address representation” and “virtual range assignment”
    /// - Repeat again step three, but now consider the flags each connection has - now we will try hard to match input and output connections
    /// - Repeat again step three, but this time without input/output flags (in case of preselection these assignments can change later)
    /// - Repeat again step three, but this time try to find matching connections instead of using assignments - this is also called “self healing”
    /// - After having found “self healing”: repeat step three, but with enabled “virtual address representation” and considering group address ranges which are directed to the same line.
    /// - Repeat again step nine, but now consider the flags each connection has - now we will try hard to match input and output connections
    /// - Repeat again step nine, but without input/output flags (in case of preselection these assignments can change later).
    /// 
    /// </summary>
    public IReconstructionSupport ReconstructionSupport
    {
      get
      {
        return new ReconstructionSupport();
      }
    }

    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="Root"/> class.
    /// </summary>
    /// <param name="deagleObject">The deagle root object.</param>
    /// <param name="executionContext">The execution context object.</param>
    internal Root(Cyteza.Ets.ObjectModel.Root deagleObject, ExecutionContext executionContext)
      : base(deagleObject)
    {
      _executionContext = executionContext;
      _cache = new ObjectCache();
    }

    #endregion

    #region Internal methods
    /// <summary>
    /// Gets the object cache.
    /// </summary>
    /// <value>The object cache.</value>
    internal ObjectCache Cache
    {
      get { return _cache; }
    }

    /// <summary>
    /// Checks if it's allowed to modify the deagle object which is contained in the given SDK object.
    /// Throws an exception if modifying isn't allowed
    /// </summary>
    /// <param name="domObject">The SDK object to check.</param>
    internal void ValidateWriteAccess(DomObject domObject)
    {
      _executionContext.ValidateWriteAccess(domObject.DeagleObject);
    }

    /// <summary>
    /// Check if we are allowed to write while the device is 'locked/locking'
    /// </summary>
    /// <param name="device">The SDK object to check.</param>
    /// <param name="objectToBeValidated">The SDK object to be validated.</param>
    internal void ValidateWriteAccessWhileDeviceIsLocked(Device device, DomObject objectToBeValidated)
    {
      _executionContext.ValidateWriteAccessWhileDeviceIsLocked(device.DeagleObject as Cyteza.Ets.ObjectModel.Project.Device, objectToBeValidated.DeagleObject);
    }

    /// <summary>
    /// Checks if the host context allows writing the specified flag to the specified comObjectInstanceRef.
    /// </summary>
    internal void ValidateDownloadFlagWriteAccess(ComObjectInstanceRef comObjectInstanceRef)
    {
      _executionContext.ValidateDownloadFlagWriteAccess(comObjectInstanceRef.TypedDeagleObject);
    }

    /// <summary>
    /// Gets if the given manufacturer is a manufacturer registered with the host context contract.
    /// </summary>
    internal bool IsValidContextManufacturer(Cyteza.Ets.ObjectModel.Product.Manufacturer manufacturer)
    {
      return _executionContext.IsValidManufacturer(manufacturer);
    }

    /// <summary>
    /// Gets if the specified project is a the context project.
    /// </summary>
    internal bool IsValidContextProject(Cyteza.Ets.ObjectModel.Project.Project project)
    {
      return _executionContext.IsValidProject(project);
    }

    /// <summary>
    /// Gets the typed deagle object.
    /// </summary>
    /// <value>The typed deagle object.</value>
    internal Cyteza.Ets.ObjectModel.Root TypedDeagleObject
    {
      get { return (Cyteza.Ets.ObjectModel.Root)DeagleObject; }
    }

    /// <summary>
    /// Validates if device management is available.
    /// Throws an exception if not
    /// </summary>
    /// <param name="device">The device for which a device management object is to be created.</param>
    internal void ValidateDeviceManagementAvailable(Device device)
    {
      _executionContext.ValidateDeviceManagementAvailable((Cyteza.Ets.ObjectModel.Project.Device)device.DeagleObject);
    }

    /// <summary>
    /// Validates if network information is available.
    /// Throws an exception if not.
    /// </summary>
    /// <param name="line">The line for which network management is to be created.</param>
    internal void ValidateNetworkManagementAvailable(Line line)
    {
      _executionContext.ValidateNetworkManagementAvailable((Cyteza.Ets.ObjectModel.Project.Line)line.DeagleObject);
    }

    /// <summary>
    /// Validates if GroupCommunication information is available.
    /// Throws an exception if not.
    /// </summary>
    internal void ValidateGroupCommunicationAvailable()
    {
      _executionContext.ValidateGroupCommunicationAvailable();
    }

    /// <summary>
    /// Validates if AsyncGroupCommunication information is available.
    /// Throws an exception if not.
    /// </summary>
    internal void ValidateAsyncGroupCommunicationAvailable()
    {
      _executionContext.ValidateAsyncGroupCommunicationAvailable();
    }

    /// <summary>
    /// Validates the device management write access.
    /// </summary>
    /// <param name="device">The device.</param>
    internal void ValidateDeviceManagementWriteAccess(Device device)
    {
      _executionContext.ValidateDeviceManagementWriteAccess((Cyteza.Ets.ObjectModel.Project.Device)device.DeagleObject);
    }

    #endregion

    #region Public interface
    /// <summary>
    /// Creates a new asynchronous group communication instance. This is for a gui plugin.
    /// </summary>
    /// <returns>An instance of the CytezaCommunicationAsync class.</returns>
    public CytezaCommunicationAsync CreateAsyncCytezaGroupCommunication()
    {
      if (_executionContext.HostContextContract != null)
      {
        Connection connection = (Connection)_executionContext.HostContextContract.QueryFalconConnection(0);
        if (connection != null)
        {
          return new CytezaCommunicationAsync(connection, this);
        }
      }

      return null;
    }

    /// <summary>
    /// Creates a new synchronous group communication instance. This is for a gui plugin.
    /// </summary>
    /// <returns>An instance of the CytezaCommunicationSync class.</returns>
    public CytezaCommunicationSync CreateSyncCytezaGroupCommunication()
    {
      if (_executionContext.HostContextContract != null)
      {
        Connection connection = (Connection)_executionContext.HostContextContract.QueryFalconConnection(0);
        if (connection != null)
        {
          return new CytezaCommunicationSync(connection, this);
        }
      }

      return null;
    }

    /// <summary>
    /// Creates a new device management instance. This is for a gui plugin.
    /// </summary>
    /// <param name="device">The device to be managed.</param>
    /// <param name="connectionless">True for connectionless mode, false for connection mode.</param>
    /// <returns>An instance of the DeviceManagement class.</returns>
    public DeviceManagement CreateDeviceManagement(Device device, bool connectionless)
    {
      this.ValidateDeviceManagementAvailable(device);

      if (device.IndividualAddress != null)
      {
        if (_executionContext.HostContextContract != null)
        {
          object connection = _executionContext.HostContextContract.QueryFalconConnection((ushort)device.IndividualAddress);
          if (connection != null)
          {
            return new DeviceManagement((Connection)connection, device, device.ParentInstallation.BcuKey, connectionless);
          }

          Logger.WarnFormat("No connection found for device '{0}'", device);
        }
      }
      else
      {
        Logger.WarnFormat("The device '{0}' has no individual address. Devcie management is not possible", device);
      }

      return null;
    }

    /// <summary>
    /// Creates a new device management instance. This is for a plugin who has no access to the project.
    /// </summary>
    /// <param name="individualAddress">The individual address of the device to be managed.</param>
    /// <param name="accessKey">The access key for device management.</param>
    /// <param name="connectionless">True for connectionless mode, false for connection mode.</param>
    /// <returns>An instance of the DeviceManagement class.</returns>
    public DeviceManagement CreateDeviceManagement(ushort individualAddress, uint accessKey, bool connectionless)
    {
      if (_executionContext.HostContextContract != null)
      {
        object connection = _executionContext.HostContextContract.QueryFalconConnection(individualAddress);
        if (connection != null)
        {
          return new DeviceManagement(this, (Connection)connection, individualAddress, accessKey, connectionless);
        }

        Logger.WarnFormat("No connection found for individual address {0}.{1}.{2}", individualAddress >> 12, (individualAddress >> 8) & 0xf, individualAddress & 0xff);
      }
      return null;
    }

    /// <summary>
    /// Creates a new network management instance. This is for a gui plugin.
    /// </summary>
    /// <param name="line">The line to be managed. If the line is not <c>null</c>, targeted mode is enabled.
    /// If <c>null</c>, it uses a step by one increment over the full address range of the backbone.</param>
    /// <returns>An instance of the NetworkManagement class.</returns>
    public NetworkManagement CreateNetworkManagement(Line line)
    {
      Cyteza.Ets.ObjectModel.Project.Line deagleLine = null;
      if (line != null)
      {
        ValidateNetworkManagementAvailable(line);
        deagleLine = (Cyteza.Ets.ObjectModel.Project.Line)line.DeagleObject;
      }

      if (_executionContext.HostContextContract != null)
      {
        object connection = _executionContext.HostContextContract.QueryFalconConnection(deagleLine);
        if (connection != null)
        {
          return new NetworkManagement((Connection)connection, line, this);
        }

        Logger.WarnFormat("No connection found for line '{0}'", line);
      }

      return null;
    }

    /// <summary>
    /// Starts downloading a project to a device. This is for a gui plugin.
    /// </summary>
    /// <param name="device">The device to download to.</param>
    /// <param name="downloadType">The download type indicating what exactly should be downloaded.</param>
    public bool StartDownload(Device device, LoadDeviceOptions downloadType)
    {
      if (device == null)
      {
        throw new ArgumentNullException("device");
      }

      LoadDeviceOptions allDownloadTypes = downloadType & ~LoadDeviceOptions.ProgramNetworkConfigurationBySerialNumber; // we don't want to see it as a download type here
      if (allDownloadTypes != LoadDeviceOptions.All &&
          allDownloadTypes != LoadDeviceOptions.Partial &&
          allDownloadTypes != LoadDeviceOptions.LoadApplicationProgram &&
          allDownloadTypes != LoadDeviceOptions.LoadNetworkConfiguration)
      {
        throw new ArgumentOutOfRangeException("downloadType");
      }

      if ((_executionContext.HostContextContract != null) && (IsConnectionAvailable(device)))
      {
        _executionContext.HostContextContract.StartDownload((Cyteza.Ets.ObjectModel.Project.Device)device.DeagleObject,
                                      HawkTypeConversion.ToHawk(downloadType),
                                      ((downloadType & (LoadDeviceOptions.ProgramNetworkConfigurationBySerialNumber)) != 0));
        return true;
      }

      return false;
    }

    /// <summary>
    /// Cancels any pending operations of all running plugins. This is for a gui plugin.
    /// </summary>
    public void CancelPendingOperations()
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.CancelPendingOperations();
      }
    }

    /// <summary>
    /// Resets a device (also for host id only devices). This is for a GUI AddIn. 
    /// </summary>
    /// <param name="device">The device to be reset.</param>
    public void ResetDevice(Device device)
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.ResetDevice((Cyteza.Ets.ObjectModel.Project.Device)device.DeagleObject);
      }
    }

    /// <summary>
    /// Reads device information from a device. This is for a gui plugin.
    /// </summary>
    /// <param name="device">The device to read from.</param>
    /// <param name="includeGroupCommunication">True if group communication should be included.</param>
    public bool ReadDeviceInfo(Device device, bool includeGroupCommunication)
    {
      if ((_executionContext.HostContextContract != null) && (IsConnectionAvailable(device)))
      {
        _executionContext.HostContextContract.ReadDeviceInfo((Cyteza.Ets.ObjectModel.Project.Device)device.DeagleObject, includeGroupCommunication);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Exports the project. This is for a gui plugin.
    /// </summary>
    /// <param name="filename">The file name of the file to be created.</param>
    /// <param name="includeCatalog">True if the catalog items are to be included.</param>
    public bool ExportProject(string filename, bool includeCatalog = true)
    {
      return this.ExportProject(new FileInfo(filename), includeCatalog);
    }

    /// <summary>
    /// Exports the project. This is for a gui plugin.
    /// </summary>
    /// <param name="file">The file to be created.</param>
    /// <param name="includeCatalog">True if the catalog items are to be included.</param>
    public bool ExportProject(FileInfo file, bool includeCatalog = true)
    {
      if (file == null)
      {
        throw new ArgumentNullException("file");
      }

      _executionContext.ValidateExportProjectAndBackupDb();
      if (_executionContext.HostContextContract != null)
      {
        DirectoryInfo directory = new DirectoryInfo(Path.GetDirectoryName(file.FullName));
        if (!directory.Exists)
        {
          directory.Create();
          directory.Refresh();
        }

        if (file.Exists)
        {
          file.Delete();
        }

        return _executionContext.HostContextContract.ExportProject((Cyteza.Ets.ObjectModel.Project.Project)this.Projects[0].DeagleObject, includeCatalog, file);
      }
      return false;
    }

    /// <summary>
    /// Backs up the database. This is for a gui plugin.
    /// </summary>
    /// <param name="filename">The file name of the file to be created.</param>
    public bool BackupDatabase(string filename)
    {
      return this.BackupDatabase(new FileInfo(filename));
    }

    /// <summary>
    /// Backs up the database. This is for a gui plugin.
    /// </summary>
    /// <param name="file">The file to be created.</param>
    public bool BackupDatabase(FileInfo file)
    {
      if (file == null)
      {
        throw new ArgumentNullException("file");
      }

      if (file.Extension.ToLowerInvariant() != ".bak")
      {
        throw new InvalidArgumentException(this.GetType(), "BackupFileExtensionNotBak", file.FullName);
      }

      _executionContext.ValidateExportProjectAndBackupDb();
      if (_executionContext.HostContextContract != null)
      {
        DirectoryInfo directory = new DirectoryInfo(Path.GetDirectoryName(file.FullName));
        if (!directory.Exists)
        {
          directory.Create();
          directory.Refresh();
        }

        if (file.Exists)
        {
          file.Delete();
        }

        return _executionContext.HostContextContract.BackupDatabase(file);
      }
      return false;
    }

    /// <summary>
    /// Backs up the database with an automatically generated filename. This is for a gui plugin.
    /// </summary>
    public bool BackupDatabase()
    {
      this._executionContext.ValidateExportProjectAndBackupDb();

      return this._executionContext.HostContextContract != null && this._executionContext.HostContextContract.BackupDatabase();
    }

    /// <summary>
    /// Calls navigate to device
    /// </summary>
    /// <param name="device">The device to navigate to.</param>
    public bool NavigateToDevice(Device device)
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.NavigateToDevice((Cyteza.Ets.ObjectModel.Project.Device)device.DeagleObject);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Calls navigate to comObjectInstanceRef
    /// </summary>
    /// <param name="comObjectInstanceRef">The object instance reference to navigate to.</param>
    public bool NavigateToComObjectInstanceRef(ComObjectInstanceRef comObjectInstanceRef)
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.NavigateToComObjectInstanceRef((Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference)comObjectInstanceRef.DeagleObject);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Calls navigate to group range
    /// </summary>
    /// <param name="groupRange">The group range to navigate to.</param>
    public bool NavigateToGroupRange(GroupRange groupRange)
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.NavigateToGroupRange((Cyteza.Ets.ObjectModel.Project.GroupRange)groupRange.DeagleObject);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Calls navigate to group address
    /// </summary>
    /// <param name="groupAddress">The group address to navigate to.</param>
    public bool NavigateToGroupAddress(GroupAddress groupAddress)
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.NavigateToGroupAddress((Cyteza.Ets.ObjectModel.Project.GroupAddress)groupAddress.DeagleObject);
        return true;
      }
      return false;
    }
    
    /// <summary>
    /// Navigates ETS to the specified building part.
    /// </summary>
    /// <param name="buildingPart">The building part.</param>
    public bool NavigateToBuildingPart(BuildingPart buildingPart)
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.NavigateToBuildingPart((Cyteza.Ets.ObjectModel.Project.BuildingPart)buildingPart.DeagleObject);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Navigates ETS to the specified trade.
    /// </summary>
    /// <param name="trade">The trade.</param>
    public bool NavigateToTrade(Trade trade)
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.NavigateToTrade((Cyteza.Ets.ObjectModel.Project.Trade)trade.DeagleObject);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Navigates ETS to the specified line.
    /// </summary>
    /// <param name="line">The line.</param>
    public bool NavigateToLine(Line line)
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.NavigateToLine((Cyteza.Ets.ObjectModel.Project.Line)line.DeagleObject);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Navigates ETS to the specified area.
    /// </summary>
    /// <param name="area">The area.</param>
    public bool NavigateToArea(Area area)
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.NavigateToArea((Cyteza.Ets.ObjectModel.Project.Area)area.DeagleObject);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Navigates to parameter dialog of the specified device.
    /// </summary>
    /// <param name="device">The device.</param>
    public bool NavigateToParameterDialog(Device device)
    {
      if (_executionContext.HostContextContract != null)
      {
        _executionContext.HostContextContract.NavigateToParameterDialog((Cyteza.Ets.ObjectModel.Project.Device)device.DeagleObject);
        return true;
      }
      return false;
    }
    
    /// <summary>
    /// Gets the value indicating whether a physical connection to a device is available.
    /// Still doesn't guarantee that a connection to a device actually exists.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <returns><c>true</c> if a physical connection to the device exists, otherwise, <c>false</c>.</returns>
    public bool IsConnectionAvailable(Device device)
    {
      return device != null && this._executionContext.HostContextContract != null && this._executionContext.HostContextContract.QueryFalconConnection((Cyteza.Ets.ObjectModel.Project.Device)device.DeagleObject) != null;
    }

    /// <summary>
    /// Starts unloading a device. This is for a gui plugin.
    /// </summary>
    /// <param name="device">The device to unload.</param>
    /// <param name="fullUnload">True if all parts of the device should be unloaded. False for application program code and data only.</param>
    public bool StartUnload(Device device, bool fullUnload)
    {
      if (_executionContext.HostContextContract != null && IsConnectionAvailable(device))
      {
        _executionContext.HostContextContract.StartUnload((Cyteza.Ets.ObjectModel.Project.Device)device.DeagleObject, fullUnload);
        return true;
      }

      return false;
    }
    #endregion

    #region private methods

    private static Logger Logger
    {
      get
      {
        if (s_logger == null)
        {
          s_logger = new Logger(typeof(Root).FullName);
        }
        return s_logger;
      }
    }

    #endregion

    #region Internal methods
    /// <summary>
    /// Validates the device management write access.
    /// </summary>
    /// <param name="individualAddress">The device's Individual Address.</param>
    internal void ValidateDeviceManagementWriteAccess(ushort individualAddress)
    {
      _executionContext.ValidateDeviceManagementWriteAccess(individualAddress);
    }

    /// <summary>
    /// Validates if device management is available.
    /// </summary>
    /// <param name="individualAddress">The device's Individual Address.</param>
    internal void ValidateDeviceManagementAvailable(ushort individualAddress)
    {
      this._executionContext.ValidateDeviceManagementAvailable(individualAddress);
    }

    #endregion
  }
}
