/*
 * Wraps object-model project objects in SDK classes: a parameter instance reference, the project
 * itself, its history and trace entries, and two read-only reference collections of connectors and
 * devices. Getters read through a typed cast of DeagleObject. Setters first pass a write-access
 * check on Root, then make the change inside a PropertyChangeUndoSupport record that is committed
 * only after the assignment returns. Child collections and the parameter cross reference are built
 * on first access and cached. Project forwards online-operation events from the underlying model
 * to SDK subscribers, and the reference collections look up existing SDK wrappers in other
 * collections rather than creating new ones.
 */
using System;
using System.Linq;

namespace Cyteza.Ets.Sdk.Project
{
  // ParameterInstanceRef
  public sealed class ParameterInstanceRef : ProjectRelatedObject
  {
    /// <summary>
    /// Cache for the ParameterRef lookup: null means not yet resolved, while a
    /// NullableCrossReference holding null means resolved to no match, so the lookup runs only once
    /// either way.
    /// </summary>
    private NullableCrossReference<Cyteza.Ets.Sdk.Product.ParameterRef> _parameterRef;

    internal ParameterInstanceRef(Cyteza.Ets.ObjectModel.Project.ParameterInstanceReference deagleObject, Cyteza.Ets.Sdk.Project.ParameterInstanceRefCollection parentCollection)
      : base(deagleObject, parentCollection.ParentInternal, parentCollection) { }

    public Cyteza.Ets.Sdk.Project.Device Parent { get { return (Device)ParentInternal; } }
    public object Value
    {
      get { return TypedDeagleObject.Value; }
      set
      {
        // Unlike the other setters in this document, this check also receives the owning device,
        // so whether the value may be written depends on the device's lock state as well as on
        // this object.
        this.Root.ValidateWriteAccessWhileDeviceIsLocked(Parent, this);
        // The record captures the property name, the old value read through the getter and the new
        // value. Commit is reached only if the assignment returns; if it throws, the using block
        // disposes the record without committing it.
        using (var undo = new PropertyChangeUndoSupport("Value", this, Value, value))
        {
          TypedDeagleObject.Value = value;
          undo.Commit();
        }
      }
    }
    public Cyteza.Ets.Sdk.Product.ParameterRef ParameterRef
    {
      get
      {
        if (_parameterRef == null)
        {
          // A device with no product always resolves to a cached null.
          if (Parent.Product != null)
          {
            // The application program that owns the underlying parameter reference decides which
            // of the device's two program slots is searched.
            Cyteza.Ets.ObjectModel.Product.ApplicationProgram applicationProgram = TypedDeagleObject.ParameterReference.Parent;
            // ReferenceEquals compares identity, so a program equal in content but held as a
            // different instance matches neither slot and resolves to null.
            if (ReferenceEquals(TypedDeagleObject.Parent.Hardware2Program.ApplicationProgram, applicationProgram))
            {
              // Indexing the collection by the underlying object returns the existing SDK wrapper
              // for it instead of building a new one.
              _parameterRef = new NullableCrossReference<Cyteza.Ets.Sdk.Product.ParameterRef>((Cyteza.Ets.Sdk.Product.ParameterRef)((DomCollectionBase)Parent.Hardware2Program.ApplicationProgram.ParameterRefs)[TypedDeagleObject.ParameterReference]);
            }
            else if (ReferenceEquals(TypedDeagleObject.Parent.Hardware2Program.ApplicationProgram2, applicationProgram))
            {
              _parameterRef = new NullableCrossReference<Cyteza.Ets.Sdk.Product.ParameterRef>((Cyteza.Ets.Sdk.Product.ParameterRef)((DomCollectionBase)Parent.Hardware2Program.ApplicationProgram2.ParameterRefs)[TypedDeagleObject.ParameterReference]);
            }
            else
            {
              _parameterRef = new NullableCrossReference<Cyteza.Ets.Sdk.Product.ParameterRef>(null);
            }
          }
          else
          {
            _parameterRef = new NullableCrossReference<Cyteza.Ets.Sdk.Product.ParameterRef>(null);
          }
        }
        // Nothing in this class clears the cache, so later changes to the device's product or
        // programs are not picked up by an instance that has already resolved.
        return _parameterRef.Reference;
      }
    }
    public string UniqueId { get { return Id.ToString(); } }
    public bool IsActive { get { return TypedDeagleObject.IsActive; } }
    public bool IsDefault { get { return TypedDeagleObject.IsDefault; } }
    internal Cyteza.Ets.ObjectModel.Project.ParameterInstanceReference TypedDeagleObject { get { return (Cyteza.Ets.ObjectModel.Project.ParameterInstanceReference)DeagleObject; } }
  }
  // Project
  public sealed class Project : ProjectRelatedObject
  {
    private AddinDataCollection _addinDataCollection;
    private ProjectHistoryCollection _projectHistoryCollection;
    private ProjectTraceCollection _projectTraceCollection;
    private ToDoItemCollection _toDoItemCollection;
    private UserFileCollection _userFileCollection;
    private InstallationCollection _installations;
    /// <summary>
    /// Created once in the constructor and tied to this project; the undo records written by the
    /// setters are used together with it.
    /// </summary>
    private readonly Cyteza.Ets.Sdk.UndoRedo.UndoManager _undoManager;

    /// <summary>
    /// The delegate to handle online operation events.
    /// </summary>
    public delegate void OnlineOperationsEvents(object sender, Cyteza.Ets.Sdk.Project.OnlineOperationEventArgs e);
    /// <summary>
    /// Subscribers receive the SDK Device as sender, not this project.
    /// </summary>
    public event Cyteza.Ets.Sdk.Project.Project.OnlineOperationsEvents OnOnlineOperationsEvent;

    /// <summary>
    /// Converts an object-model event into the matching SDK argument type and raises
    /// OnOnlineOperationsEvent with it.
    /// </summary>
    void DeagleObject_OnOnlineOperationsEvent(object sender, Cyteza.Ets.ObjectModel.Project.OnlineOperationEventArgs e)
    {
      // Copying the delegate to a local means a subscriber removed between the null check and the
      // call cannot cause a null invocation.
      var handler = OnOnlineOperationsEvent;
      // With no subscribers the conversion work is skipped entirely.
      if (handler == null)
      {
        return;
      }
      OnlineOperationEventArgs args = null;
      // Only the state, progress and programming-mode argument types are recognised; any other
      // type leaves args null, and the event is not raised.
      if (e is Cyteza.Ets.ObjectModel.Project.OnlineOperationStateChangedEventArgs)
      {
        var stateArgs = new OnlineOperationStateChangedEventArgs();
        stateArgs.State = ((Cyteza.Ets.ObjectModel.Project.OnlineOperationStateChangedEventArgs)e).State;
        stateArgs.ErrorMessage = ((Cyteza.Ets.ObjectModel.Project.OnlineOperationStateChangedEventArgs)e).ErrorMessage;
        args = stateArgs;
      }
      else if (e is Cyteza.Ets.ObjectModel.Project.OnlineOperationProgressChangedEventArgs)
      {
        var progressArgs = new OnlineOperationProgressChangedEventArgs();
        progressArgs.ProgressInPercent = ((Cyteza.Ets.ObjectModel.Project.OnlineOperationProgressChangedEventArgs)e).ProgressInPercent;
        args = progressArgs;
      }
      else if (e is Cyteza.Ets.ObjectModel.Project.OnlineOperationProgModeEventArgs)
      {
        // Programming-mode arguments carry only the common fields filled in below.
        args = new OnlineOperationProgModeEventArgs();
      }
      if (args != null)
      {
        // These common fields are copied for every recognised kind, and the device is turned into
        // its SDK wrapper through Root before it is handed to subscribers.
        args.Device = SdkObjectConverter.GetSdkDevice(this.Root, e.Device);
        args.BusConnectionInfo = e.BusConnectionInfo;
        args.OperationType = e.OperationType;
        args.LoadUnloadType = e.LoadUnloadType;
        handler(args.Device, args);
      }
    }

    public Cyteza.Ets.Sdk.UndoRedo.UndoManager UndoManager { get { return _undoManager; } }

    internal Project(Cyteza.Ets.ObjectModel.Project.Project deagleObject, Cyteza.Ets.Sdk.Root parent)
      : base(deagleObject, parent, null)
    {
      _undoManager = new Cyteza.Ets.Sdk.UndoRedo.UndoManager(this);
      // From here on, events raised by the underlying project reach
      // DeagleObject_OnOnlineOperationsEvent for as long as the subscription stays in place.
      deagleObject.OnOnlineOperationsEvent += new Cyteza.Ets.ObjectModel.Project.Project.OnlineOperationsEvents(DeagleObject_OnOnlineOperationsEvent);
    }

    public Cyteza.Ets.Sdk.Project.AddinDataCollection AddinData
    {
      get
      {
        // Built on first access and then cached, so repeated reads return the same collection
        // instance; the other collection properties follow the same pattern.
        if (_addinDataCollection == null)
        {
          _addinDataCollection = new AddinDataCollection(TypedDeagleObject.AddinData, this);
        }
        return _addinDataCollection;
      }
    }
    /// <summary>
    /// Gets or sets the comment for the project.
    /// </summary>
    public string Comment
    {
      get { return TypedDeagleObject.Comment; }
      set
      {
        // Every Project setter repeats this order: the access check runs first, then the change is
        // made inside an undo record that is committed on success.
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("Comment", this, Comment, value))
        {
          TypedDeagleObject.Comment = value;
          undo.Commit();
        }
      }
    }
    /// <summary>
    /// Gets or sets the completion state of the project.
    /// </summary>
    public Cyteza.Ets.Common.Types.Enumerations.CompletionStatus CompletionStatus
    {
      get { return TypedDeagleObject.CompletionStatus; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("CompletionStatus", this, CompletionStatus, value))
        {
          TypedDeagleObject.CompletionStatus = value;
          undo.Commit();
        }
      }
    }
    /// <summary>
    /// Gets or sets the contract number.
    /// </summary>
    public string ContractNumber
    {
      get { return TypedDeagleObject.ContractNumber; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("ContractNumber", this, ContractNumber, value))
        {
          TypedDeagleObject.ContractNumber = value;
          undo.Commit();
        }
      }
    }
    /// <summary>
    /// Gets the group address style.
    /// </summary>
    public Cyteza.Ets.Common.Types.Enumerations.GroupAddressStyle GroupAddressStyle { get { return TypedDeagleObject.GroupAddressStyle; } }
    public bool Hide16BitGroupsFromLegacyPlugins
    {
      get { return TypedDeagleObject.Hide16BitGroupsFromLegacyPlugins; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("Hide16BitGroupsFromLegacyPlugins", this, Hide16BitGroupsFromLegacyPlugins, value))
        {
          TypedDeagleObject.Hide16BitGroupsFromLegacyPlugins = value;
          undo.Commit();
        }
      }
    }
    /// <summary>
    /// The date of import.
    /// </summary>
    public System.DateTime ImportDate { get { return TypedDeagleObject.ImportDate; } }
    /// <summary>
    /// DefaultInstallation indexes into this property, so reading the default installation first
    /// also builds this collection.
    /// </summary>
    public Cyteza.Ets.Sdk.Project.InstallationCollection Installations
    {
      get
      {
        if (_installations == null)
        {
          _installations = new InstallationCollection(TypedDeagleObject.Installations, this);
        }
        return _installations;
      }
    }
    /// <summary>
    /// The time/date of the last modification of the project.
    /// </summary>
    public System.DateTime LastModified { get { return TypedDeagleObject.LastModified; } }
    /// <summary>
    /// Returns the max length of a project name.
    /// </summary>
    public static uint MaxNameLength { get { return Cyteza.Ets.ObjectModel.Project.Project.MaxNameLength; } }
    /// <summary>
    /// The cast fails with InvalidCastException if the project was placed in a collection that is
    /// not a ProjectCollection.
    /// </summary>
    public Cyteza.Ets.Sdk.Project.ProjectCollection ParentCollection { get { return (ProjectCollection)ParentCollectionInternal; } }
    /// <summary>
    /// The name of the project.
    /// </summary>
    public string Name
    {
      get { return TypedDeagleObject.Name; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("Name", this, Name, value))
        {
          TypedDeagleObject.Name = value;
          undo.Commit();
        }
      }
    }
    /// <summary>
    /// Gets or sets the end of the project.
    /// </summary>
    public System.DateTime ProjectEnd
    {
      get { return TypedDeagleObject.ProjectEnd; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("ProjectEnd", this, ProjectEnd, value))
        {
          TypedDeagleObject.ProjectEnd = value;
          undo.Commit();
        }
      }
    }
    public Cyteza.Ets.Sdk.Project.ProjectHistoryCollection ProjectHistories
    {
      get
      {
        if (_projectHistoryCollection == null)
        {
          _projectHistoryCollection = new ProjectHistoryCollection(TypedDeagleObject.ProjectHistories, this);
        }
        return _projectHistoryCollection;
      }
    }
    /// <summary>
    /// Gets or sets a project id.
    /// </summary>
    public ushort ProjectId
    {
      get { return TypedDeagleObject.ProjectId; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        // The old and new ushort values are passed to the undo record as object arguments.
        using (var undo = new PropertyChangeUndoSupport("ProjectId", this, ProjectId, value))
        {
          TypedDeagleObject.ProjectId = value;
          undo.Commit();
        }
      }
    }
    /// <summary>
    /// Gets or sets the project number.
    /// </summary>
    public string ProjectNumber
    {
      get { return TypedDeagleObject.ProjectNumber; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("ProjectNumber", this, ProjectNumber, value))
        {
          TypedDeagleObject.ProjectNumber = value;
          undo.Commit();
        }
      }
    }
    /// <summary>
    /// Gets the password for the project.
    /// </summary>
    public string ProjectPassword { get { return TypedDeagleObject.ProjectPassword; } }
    /// <summary>
    /// Gets or sets the start of the project.
    /// </summary>
    public System.DateTime ProjectStart
    {
      get { return TypedDeagleObject.ProjectStart; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("ProjectStart", this, ProjectStart, value))
        {
          TypedDeagleObject.ProjectStart = value;
          undo.Commit();
        }
      }
    }
    public Cyteza.Ets.Sdk.Project.ProjectTraceCollection ProjectTraces
    {
      get
      {
        if (_projectTraceCollection == null)
        {
          _projectTraceCollection = new ProjectTraceCollection(TypedDeagleObject.ProjectTraces, this);
        }
        return _projectTraceCollection;
      }
    }
    /// <summary>
    /// Gets the project tracing level.
    /// </summary>
    public Cyteza.Ets.Common.Types.Enumerations.ProjectTracingLevels ProjectTracingLevel { get { return TypedDeagleObject.ProjectTracingLevel; } }
    public Cyteza.Ets.Sdk.Project.ToDoItemCollection ToDoItems
    {
      get
      {
        if (_toDoItemCollection == null)
        {
          _toDoItemCollection = new ToDoItemCollection(TypedDeagleObject.ToDoItems, this);
        }
        return _toDoItemCollection;
      }
    }
    public Cyteza.Ets.Sdk.Project.UserFileCollection UserFiles
    {
      get
      {
        if (_userFileCollection == null)
        {
          _userFileCollection = new UserFileCollection(TypedDeagleObject.UserFiles, this);
        }
        return _userFileCollection;
      }
    }
    public Cyteza.Ets.Common.Types.Enumerations.ProjectEncoding CodePage { get { return TypedDeagleObject.CodePage; } }
    public Cyteza.Ets.Sdk.Root Parent { get { return (Root)ParentInternal; } }
    internal Cyteza.Ets.ObjectModel.Project.Project TypedDeagleObject { get { return (Cyteza.Ets.ObjectModel.Project.Project)DeagleObject; } }

    /// <summary>
    /// Looks up the SDK wrapper in Installations that matches the underlying project's default
    /// installation, using the same object-keyed indexer as the parameter lookup above.
    /// </summary>
    public Cyteza.Ets.Sdk.Project.Installation DefaultInstallation { get { return (Installation)((DomCollectionBase)Installations)[TypedDeagleObject.DefaultInstallation]; } }
  }
  // ProjectHistory
  public sealed class ProjectHistory : ProjectRelatedObject
  {
    /// <summary>
    /// Accepts any DomCollection, but ParentCollection casts it to ProjectHistoryCollection, so
    /// building an entry with another collection type makes that property throw
    /// InvalidCastException.
    /// </summary>
    internal ProjectHistory(Cyteza.Ets.ObjectModel.Project.ProjectHistory deagleObject, Cyteza.Ets.Sdk.DomCollection parentCollection)
      : base(deagleObject, parentCollection.ParentInternal, parentCollection) { }

    public System.DateTime Date
    {
      get { return TypedDeagleObject.Date; }
      set
      {
        // Each history setter follows the same check-then-undo order as the Project setters.
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("Date", this, Date, value))
        {
          TypedDeagleObject.Date = value;
          undo.Commit();
        }
      }
    }
    public string Detail
    {
      get { return TypedDeagleObject.Detail; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("Detail", this, Detail, value))
        {
          TypedDeagleObject.Detail = value;
          undo.Commit();
        }
      }
    }
    public Cyteza.Ets.Sdk.Project.Project Parent { get { return (Project)ParentInternal; } }
    public Cyteza.Ets.Sdk.Project.ProjectHistoryCollection ParentCollection { get { return (ProjectHistoryCollection)ParentCollectionInternal; } }
    public string Text
    {
      get { return TypedDeagleObject.Text; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("Text", this, Text, value))
        {
          TypedDeagleObject.Text = value;
          undo.Commit();
        }
      }
    }
    public string User
    {
      get { return TypedDeagleObject.User; }
      set
      {
        this.Root.ValidateWriteAccess(this);
        using (var undo = new PropertyChangeUndoSupport("User", this, User, value))
        {
          TypedDeagleObject.User = value;
          undo.Commit();
        }
      }
    }
    internal Cyteza.Ets.ObjectModel.Project.ProjectHistory TypedDeagleObject { get { return (Cyteza.Ets.ObjectModel.Project.ProjectHistory)DeagleObject; } }
  }
  // ProjectTrace
  public sealed class ProjectTrace : ProjectRelatedObject
  {
    /// <summary>
    /// Both fields are filled once from the underlying description in the constructor; later
    /// changes to that description are not reflected here.
    /// </summary>
    private string _description;
    private string _detail;

    internal ProjectTrace(Cyteza.Ets.ObjectModel.Project.ProjectTrace deagleObject, Cyteza.Ets.Sdk.Project.ProjectTraceCollection parentCollection)
      : base(deagleObject, parentCollection.ParentInternal, parentCollection)
    {
      // The split runs once, before any getter can be read.
      SetDescriptionAndDetail();
    }

    public System.DateTime Date { get { return TypedDeagleObject.Date; } }
    public string Description { get { return _description; } }
    public string Detail { get { return _detail; } }
    public Cyteza.Ets.Sdk.Project.Project Parent { get { return (Project)ParentInternal; } }
    public Cyteza.Ets.Sdk.Project.ProjectTraceCollection ParentCollection { get { return (ProjectTraceCollection)ParentCollectionInternal; } }
    public string User { get { return TypedDeagleObject.User; } }
    /// <summary>
    /// Splits the stored description at its first Environment.NewLine: the text before it becomes
    /// Description and the rest becomes Detail. For example, "Renamed\r\nold: A" gives Description
    /// "Renamed" and Detail "old: A", with the +2 skipping the two characters of "\r\n". Text with
    /// no newline becomes the whole Description, and Detail stays null.
    /// </summary>
    void SetDescriptionAndDetail()
    {
      int newLineIndex = TypedDeagleObject.Description.IndexOf(System.Environment.NewLine);
      if (newLineIndex != -1)
      {
        _description = TypedDeagleObject.Description.Substring(0, newLineIndex);
        _detail = TypedDeagleObject.Description.Substring(newLineIndex + 2);
        return;
      }
      _description = TypedDeagleObject.Description;
    }
    internal Cyteza.Ets.ObjectModel.Project.ProjectTrace TypedDeagleObject { get { return (Cyteza.Ets.ObjectModel.Project.ProjectTrace)DeagleObject; } }
  }
  // RefConnectorCollection
  public sealed class RefConnectorCollection : RefCollection, System.Collections.Generic.IEnumerable<Cyteza.Ets.Sdk.Project.Connector>
  {
    /// <summary>
    /// Device wrappers used to reach connectors: a connector appears here only if its device is in
    /// this collection.
    /// </summary>
    private readonly DeviceCollection _allDeviceCollection;

    internal RefConnectorCollection(Cyteza.Ets.ObjectModel.ReadOnlyDomCollection deagleRefCollection, Cyteza.Ets.Sdk.DomObject parent, Cyteza.Ets.Sdk.Project.DeviceCollection allDevices)
      : base(deagleRefCollection, parent)
    {
      _allDeviceCollection = allDevices;
      // Fills the list at construction; later changes come in through
      // SynchronizePrimaryCollectionWithInnerCollection.
      LoadInnerList();
    }

    public Cyteza.Ets.Sdk.Project.Connector this[int index] { get { return (Connector)base[index]; } }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    /// <summary>
    /// Enumerates the cached wrappers in InnerList order, keeping only those that are Connector
    /// instances.
    /// </summary>
    public System.Collections.Generic.IEnumerator<Cyteza.Ets.Sdk.Project.Connector> GetEnumerator() { return InnerList.Values.OfType<Connector>().GetEnumerator(); }

    /// <summary>
    /// Brings InnerList into line with the underlying collection, using the object Id as the key.
    /// New wrappers and removed wrappers are handed back so the caller can act on both.
    /// </summary>
    protected internal override void SynchronizePrimaryCollectionWithInnerCollection(out System.Collections.Generic.List<Cyteza.Ets.Sdk.DomObject> newItems, out System.Collections.Generic.List<Cyteza.Ets.Sdk.DomObject> oldItems)
    {
      newItems = new System.Collections.Generic.List<Cyteza.Ets.Sdk.DomObject>();
      oldItems = new System.Collections.Generic.List<Cyteza.Ets.Sdk.DomObject>();
      // Additions run before removals, and both edit InnerList in place.
      AddNewItems(ref newItems);
      RemoveOldItems(ref oldItems);
    }
    void AddNewItems(ref System.Collections.Generic.List<Cyteza.Ets.Sdk.DomObject> newItems)
    {
      foreach (Cyteza.Ets.ObjectModel.DomObject deagleObject in DeagleCollection)
      {
        // Ids already present are skipped. A connector whose device is unknown comes back null, is
        // not reported and stays out of the list, so it is tried again on the next sync.
        if (!InnerList.ContainsKey(deagleObject.Id))
        {
          Connector connector = AddNewConnector((Cyteza.Ets.ObjectModel.Project.Connector)deagleObject);
          if (connector != null)
          {
            newItems.Add(connector);
          }
        }
      }
    }
    void RemoveOldItems(ref System.Collections.Generic.List<Cyteza.Ets.Sdk.DomObject> oldItems)
    {
      // Enumerating a ToList snapshot allows entries to be removed from InnerList inside the loop.
      foreach (var entry in InnerList.ToList())
      {
        if (!DeagleCollection.Has(entry.Key))
        {
          oldItems.Add(entry.Value);
          InnerList.Remove(entry.Key);
        }
      }
    }
    void LoadInnerList()
    {
      foreach (Cyteza.Ets.ObjectModel.Project.Connector deagleConnector in DeagleCollection)
      {
        AddNewConnector(deagleConnector);
      }
    }
    /// <summary>
    /// Walks up from the connector to its com object instance and then to its device, and takes the
    /// existing SDK wrappers at each level from the owning collections. It returns null and adds
    /// nothing when the device is not in _allDeviceCollection.
    /// </summary>
    Cyteza.Ets.Sdk.Project.Connector AddNewConnector(Cyteza.Ets.ObjectModel.Project.Connector deagleConnector)
    {
      Connector connector = null;
      Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference deagleComObject = deagleConnector.Parent;
      Cyteza.Ets.ObjectModel.Project.Device deagleDevice = deagleComObject.Parent;
      if (_allDeviceCollection.ContainsDeagleObject(deagleDevice))
      {
        Device device = (Device)((DomCollectionBase)_allDeviceCollection)[deagleDevice];
        ComObjectInstanceRef comObject = (ComObjectInstanceRef)((DomCollectionBase)device.ComObjectInstanceRefs)[deagleComObject];
        connector = (Connector)((DomCollectionBase)comObject.Connectors)[deagleConnector];
        // The key is the underlying object's Id, the same key that AddNewItems and RemoveOldItems
        // check.
        InnerList.Add(connector.DeagleObject.Id, connector);
      }
      return connector;
    }
  }
  // RefDeviceCollection
  public sealed class RefDeviceCollection : RefCollection, System.Collections.Generic.IEnumerable<Cyteza.Ets.Sdk.Project.Device>
  {
    /// <summary>
    /// Unlike RefConnectorCollection, this constructor fills nothing itself; it hands the primary
    /// collection to the base.
    /// </summary>
    internal RefDeviceCollection(Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.Project.Device> deagleCollection, Cyteza.Ets.Sdk.DomObject parent, Cyteza.Ets.Sdk.DomCollection primaryCollection)
      : base((Cyteza.Ets.ObjectModel.ReadOnlyDomCollection)deagleCollection, parent, primaryCollection) { }

    public Cyteza.Ets.Sdk.Project.Device this[int index] { get { return (Device)base[index]; } }

    /// <summary>
    /// Searches the devices in enumeration order and returns the first one with a matching address.
    /// It throws ArgumentOutOfRangeException when none matches. Because this[int] also exists, a
    /// call with a plain int argument picks the positional indexer, so the address must be passed
    /// as a ushort.
    /// </summary>
    public Cyteza.Ets.Sdk.Project.Device this[ushort individualAddress] {
      get {
        var device = this.Where(d => d.IndividualAddress == individualAddress).FirstOrDefault();
        if (device == null)
        {
          throw new ArgumentOutOfRangeException("individualAddress", individualAddress, string.Format("No device with individual address '{0}' exists", individualAddress));
        }
        return device;
      }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    /// <summary>
    /// Enumerates the cached wrappers in InnerList order and keeps only Device instances; the
    /// address indexer above searches this sequence.
    /// </summary>
    public System.Collections.Generic.IEnumerator<Cyteza.Ets.Sdk.Project.Device> GetEnumerator() { return InnerList.Values.OfType<Device>().GetEnumerator(); }
  }
}
