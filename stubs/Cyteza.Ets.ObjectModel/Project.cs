/*
 * STAND-IN (object model): a project in memory. An installation owns its devices, areas (with
 * lines), buildings, trades and group ranges (with group addresses). Lines, building parts and
 * trades refer to devices; a device's line, building part and trade are kept in step with those
 * references. Values and collection changes are recorded for undo (see UndoRedo.cs).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.ObjectModel.MasterData;
using Cyteza.Ets.ObjectModel.Project.GroupRanges;

namespace Cyteza.Ets.ObjectModel.Project
{
    public partial class Project : ProjectRelatedDomObject
    {
        public delegate void OnlineOperationsEvents(object sender, OnlineOperationEventArgs e);

        public event OnlineOperationsEvents OnOnlineOperationsEvent;

        internal Project()
        {
            Installations = new InstallationCollection(this);
            AddinData = new AddinDataCollection(this);
            ProjectHistories = new ProjectHistoryCollection(this);
            ProjectTraces = new ProjectTraceCollection(this);
            ToDoItems = new ToDoItemCollection(this);
            UserFiles = new UserFileCollection(this);
            ImportDate = DateTime.Now;
        }

        public static uint MaxNameLength => 255;

        public string Name { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public CompletionStatus CompletionStatus { get => Get<CompletionStatus>(); set => Set(value); }
        public string ContractNumber { get => Get<string>(); set => Set(value); }
        public GroupAddressStyle GroupAddressStyle { get => Get<GroupAddressStyle>(); set => Set(value); }
        public bool Hide16BitGroupsFromLegacyPlugins { get => Get<bool>(); set => Set(value); }
        public DateTime ImportDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime LastModified { get => Get<DateTime>(); set => Set(value); }
        public DateTime ProjectStart { get => Get<DateTime>(); set => Set(value); }
        public DateTime ProjectEnd { get => Get<DateTime>(); set => Set(value); }
        public ushort ProjectId { get => Get<ushort>(); set => Set(value); }
        public string ProjectNumber { get => Get<string>(); set => Set(value); }
        public string ProjectPassword { get => Get<string>(); set => Set(value); }
        public ProjectTracingLevels ProjectTracingLevel { get => Get<ProjectTracingLevels>(); set => Set(value); }
        public ProjectEncoding CodePage { get => Get<ProjectEncoding>(); set => Set(value); }

        public InstallationCollection Installations { get; }
        public AddinDataCollection AddinData { get; }
        public ProjectHistoryCollection ProjectHistories { get; }
        public ProjectTraceCollection ProjectTraces { get; }
        public ToDoItemCollection ToDoItems { get; }
        public UserFileCollection UserFiles { get; }

        public Installation DefaultInstallation => Installations.FirstOrDefault();

        /// <summary>Reports an online operation (download, unload, ...) of a device of this project.</summary>
        public void RaiseOnlineOperationEvent(OnlineOperationEventArgs e)
        {
            OnOnlineOperationsEvent?.Invoke(e.Device, e);
        }
    }

    public class ProjectCollection : DomCollection<Project>
    {
        internal ProjectCollection(DomObject owner) : base(owner) { }
    }

    public class Installation : ProjectRelatedDomObject
    {
        internal Installation()
        {
            AllDevices = new DeviceCollection(this);
            Areas = new AreaCollection(this);
            Buildings = new BuildingPartCollection(this);
            Trades = new TradeCollection(this);
            GroupRanges = new GroupRangeCollection(this);
            UnassingedDevices = new UnassignedDevices(this);
            SplitInfos = new SplitInfoCollection(this);
            RoutingMulticastAddress = IPAddress.Parse("224.0.23.12");
        }

        public string Name { get => Get<string>(); set => Set(value); }
        public uint BcuKey { get => Get<uint>(); set => Set(value); }
        public CompletionStatus CompletionStatus { get => Get<CompletionStatus>(); set => Set(value); }
        public ushort InstallationId { get => Get<ushort>(); set => Set(value); }
        public IPAddress RoutingMulticastAddress { get => Get<IPAddress>(); set => Set(value); }
        public Line DefaultLine { get => Get<Line>(); set => Set(value); }
        /// <summary>The bus connection the program falls back on for this installation.</summary>
        public string FallbackConnection { get => Get<string>(); set => Set(value); }

        public DeviceCollection AllDevices { get; }
        public AreaCollection Areas { get; }
        public BuildingPartCollection Buildings { get; }
        public TradeCollection Trades { get; }
        public GroupRangeCollection GroupRanges { get; }

        /// <summary>The devices that lie on no line.</summary>
        public UnassignedDevices UnassingedDevices { get; }

        public SplitInfoCollection SplitInfos { get; }

        public Project Parent => (Project)ParentInternal;

        /// <summary>Adds a device to the installation; it lies on no line yet.</summary>
        internal void AddDevice(Device device)
        {
            AllDevices.Add(device);
            UnassingedDevices.Add(device);
        }

        /// <summary>Removes a device with its references from lines, building parts and trades.</summary>
        internal void RemoveDevice(Device device)
        {
            device.Line = null;
            device.Building = null;
            device.Trade = null;
            UnassingedDevices.RemoveItem(device);
            AllDevices.Remove(device);
        }
    }

    /// <summary>The devices of an installation that lie on no line.</summary>
    public class UnassignedDevices : RefCollection<Device>
    {
        internal UnassignedDevices(DomObject owner) : base(owner) { }
    }

    public class InstallationCollection : DomCollection<Installation>
    {
        internal InstallationCollection(DomObject owner) : base(owner) { }
    }

    public class Area : ProjectRelatedDomObject
    {
        internal Area()
        {
            Lines = new LineCollection(this);
            AllDevicesInArea = new RefCollection<Device>(this);
        }

        public static ushort MaxNameLength => 255;

        public ushort Address { get => Get<ushort>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public CompletionStatus CompletionStatus { get => Get<CompletionStatus>(); set => Set(value); }

        public LineCollection Lines { get; }
        public RefCollection<Device> AllDevicesInArea { get; }

        public Installation ParentInstallation => ParentInternal as Installation;
    }

    public class AreaCollection : DomCollection<Area>
    {
        internal AreaCollection(DomObject owner) : base(owner) { }

        /// <summary>Area addresses run from 0 to 15.</summary>
        public static ushort MaximumAreas => 16;

        public Installation Parent => (Installation)ParentInternal;
    }

    public class Line : ProjectRelatedDomObject
    {
        internal Line()
        {
            Devices = new RefCollection<Device>(this);
            AdditionalGroupAddresses = new AdditionalGroupAddressCollection { ParentInternal = this };
            MulticastTtl = 16;
        }

        public static uint MaxNameLength => 255;

        public ushort Address { get => Get<ushort>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public CompletionStatus CompletionStatus { get => Get<CompletionStatus>(); set => Set(value); }
        public ulong DomainAddress { get => Get<ulong>(); set => Set(value); }
        public bool DomainAddressIsChecked { get => Get<bool>(); set => Set(value); }
        public ushort MulticastTtl { get => Get<ushort>(); set => Set(value); }
        public IPAddress RoutingMulticastAddress { get => Get<IPAddress>(); set => Set(value); }
        public MediumType MediumType { get => Get<MediumType>(); set => Set(value); }

        public RefCollection<Device> Devices { get; }
        public AdditionalGroupAddressCollection AdditionalGroupAddresses { get; }

        public Area Parent => (Area)ParentInternal;

        /// <summary>The line's address as area.line.</summary>
        public string AddressString => Parent == null ? Address.ToString() : Parent.Address + "." + Address;

        public override string ToString() => "Line " + AddressString + (string.IsNullOrEmpty(Name) ? "" : " '" + Name + "'");
    }

    public class LineCollection : DomCollection<Line>
    {
        internal LineCollection(DomObject owner) : base(owner) { }

        /// <summary>Line addresses run from 0 to 15.</summary>
        public static ushort MaximumLines => 16;

        /// <summary>How many more lines the area can take.</summary>
        public ushort MaximumAllowedLines => (ushort)(MaximumLines - Count);

        public Area Parent => (Area)ParentInternal;
    }

    public class Device : ProjectRelatedDomObject
    {
        internal Device()
        {
            ParameterInstanceRefs = new ParameterInstanceReferenceCollection(this);
            ComObjectInstanceReferences = new CommunicationObjectInstanceReferenceCollection(this);
            ActiveCommunicationObjectInstanceRefs = new RefCollection<CommunicationObjectInstanceReference>(this);
            ActiveParameterInstanceRefs = new RefCollection<ParameterInstanceReference>(this);
            AdditionalAddresses = new AdditionalDeviceAddressCollection { ParentInternal = this };
            BinaryDatas = new DeviceBinaryDataCollection(this);
            PersistedId = Guid.NewGuid();
        }

        public string Name { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public string InstallationHints { get => Get<string>(); set => Set(value); }
        public CompletionStatus CompletionStatus { get => Get<CompletionStatus>(); set => Set(value); }

        /// <summary>The device's address on its line; null for an unaddressed device.</summary>
        public ushort? Address { get => Get<ushort?>(); set => Set(value); }

        public byte[] SerialNumber { get => Get<byte[]>(); set => Set(value); }
        public IPConfig IpConfig { get => Get<IPConfig>(); set => Set(value); }
        public bool ApplicationProgramLoaded { get => Get<bool>(); set => Set(value); }
        public bool CommunicationPartLoaded { get => Get<bool>(); set => Set(value); }
        public bool IndividualAddressLoaded { get => Get<bool>(); set => Set(value); }
        public bool MediumConfigLoaded { get => Get<bool>(); set => Set(value); }
        public bool ParametersLoaded { get => Get<bool>(); set => Set(value); }
        public bool LockedForEditing { get => Get<bool>(); set => Set(value); }
        /// <summary>The device supports secure communication; DeviceSecurityMode says whether it is used.</summary>
        public bool IsSecureEnabled { get => Get<bool>(); set => Set(value); }
        public bool DeviceSecurityMode { get => Get<bool>(); set => Set(value); }
        public DateTime LastDownload { get => Get<DateTime>(); set => Set(value); }
        public DateTime LastModified { get => Get<DateTime>(); set => Set(value); }
        public Guid PersistedId { get => Get<Guid>(); set => Set(value); }

        public Product.Product Product { get => Get<Product.Product>(); internal set => Set(value); }
        public Product.Hardware2Program Hardware2Program { get => Get<Product.Hardware2Program>(); internal set => Set(value); }

        public ParameterInstanceReferenceCollection ParameterInstanceRefs { get; }
        public CommunicationObjectInstanceReferenceCollection ComObjectInstanceReferences { get; }
        public RefCollection<CommunicationObjectInstanceReference> ActiveCommunicationObjectInstanceRefs { get; }
        public RefCollection<ParameterInstanceReference> ActiveParameterInstanceRefs { get; }
        public AdditionalDeviceAddressCollection AdditionalAddresses { get; }
        public DeviceBinaryDataCollection BinaryDatas { get; }

        public Installation ParentInstallation => ParentInternal as Installation;

        /// <summary>The line the device lies on; setting it moves the device between the lines' device lists.</summary>
        public Line Line
        {
            get => Get<Line>();
            set
            {
                Line old = Line;
                if (old == value)
                {
                    return;
                }
                if (old != null)
                {
                    old.Devices.RemoveItem(this);
                    old.Parent?.AllDevicesInArea.RemoveItem(this);
                }
                else
                {
                    ParentInstallation?.UnassingedDevices.RemoveItem(this);
                }
                Set(value);
                if (value != null)
                {
                    value.Devices.Add(this);
                    value.Parent?.AllDevicesInArea.Add(this);
                }
                else
                {
                    ParentInstallation?.UnassingedDevices.Add(this);
                }
            }
        }

        /// <summary>The building part the device is placed in.</summary>
        public BuildingPart Building
        {
            get => Get<BuildingPart>();
            set
            {
                Building?.Devices.RemoveItem(this);
                Set(value);
                value?.Devices.Add(this);
            }
        }

        /// <summary>The trade the device belongs to.</summary>
        public Trade Trade
        {
            get => Get<Trade>();
            set
            {
                Trade?.Devices.RemoveItem(this);
                Set(value);
                value?.Devices.Add(this);
            }
        }

        /// <summary>area/line/device as a 16-bit number, or null without a line or an address.</summary>
        public ushort? IndividualAddress
        {
            get
            {
                if (Line == null || Address == null || Line.Parent == null)
                {
                    return null;
                }
                return (ushort)((Line.Parent.Address << 12) | (Line.Address << 8) | Address.Value);
            }
        }

        public bool HasIndividualAddress => Product?.Parent?.HasIndividualAddress ?? true;

        public string IndividualAddressString => IndividualAddress == null
            ? (Line == null ? "-" : Line.AddressString + ".-")
            : string.Format("{0}.{1}.{2}", IndividualAddress >> 12, (IndividualAddress >> 8) & 0xF, IndividualAddress & 0xFF);

        public string DescriptiveText => IndividualAddressString + " " + (Name ?? Product?.Text);

        public bool Broken => Hardware2Program?.ApplicationProgram?.Broken ?? false;
        public bool IsBrokenForEditing => Hardware2Program?.IsBrokenForEditing ?? false;
        public bool IsCoupler => Product?.Parent?.IsCoupler ?? false;
        public bool IsPlRepeater => Product?.Parent?.IsPowerLineRepeater ?? false;
        public uint MaxAddresses => Hardware2Program?.ApplicationProgram?.AddressTable?.MaxEntries ?? 0;
        public uint MaxAssociations => Hardware2Program?.ApplicationProgram?.AssociationTable?.MaxEntries ?? 0;
        public bool HasActiveCommunicationObjects => ActiveCommunicationObjectInstanceRefs.Count > 0;
        public bool HasParameterDialog => ParameterInstanceRefs.Count > 0;
        public bool HasAnyActivityChangedSinceLastCall => false;
        public bool HasContextMenuItems => false;
        public bool HasEtsLegacyPlugins => false;
        public bool HasPropertyPages => false;
        public bool HasTransferParametersImplementation => false;

        public override string ToString() => "Device " + DescriptiveText;
    }

    public class DeviceCollection : DomCollection<Device>
    {
        internal DeviceCollection(DomObject owner) : base(owner) { }

        public Installation Parent => (Installation)ParentInternal;
    }

    public class BuildingPart : ProjectRelatedDomObject
    {
        internal BuildingPart()
        {
            BuildingParts = new BuildingPartCollection(this);
            Devices = new RefCollection<Device>(this);
        }

        public static uint MaxNameLength => 255;
        public static uint MaxNumberLength => 50;

        public string Name { get => Get<string>(); set => Set(value); }
        public string Number { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public CompletionStatus CompletionStatus { get => Get<CompletionStatus>(); set => Set(value); }
        public BuildingPartType Type { get => Get<BuildingPartType>(); set => Set(value); }
        public Line DefaultLine { get => Get<Line>(); set => Set(value); }

        public BuildingPartCollection BuildingParts { get; }
        public RefCollection<Device> Devices { get; }

        public BuildingPart ParentBuildingPart => ParentInternal as BuildingPart;

        public Installation ParentInstallation
        {
            get
            {
                DomObject current = ParentInternal;
                while (current is BuildingPart)
                {
                    current = current.ParentInternal;
                }
                return current as Installation;
            }
        }
    }

    public class BuildingPartCollection : RefCollection<BuildingPart>
    {
        internal BuildingPartCollection(DomObject owner) : base(owner, true) { }
    }

    public class Trade : ProjectRelatedDomObject
    {
        internal Trade()
        {
            Trades = new TradeCollection(this);
            Devices = new RefCollection<Device>(this);
        }

        public static uint MaxNameLength => 255;

        public string Name { get => Get<string>(); set => Set(value); }
        public string Number { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public CompletionStatus CompletionStatus { get => Get<CompletionStatus>(); set => Set(value); }

        public TradeCollection Trades { get; }
        public RefCollection<Device> Devices { get; }

        public Trade ParentTrade => ParentInternal as Trade;

        public Installation ParentInstallation
        {
            get
            {
                DomObject current = ParentInternal;
                while (current is Trade)
                {
                    current = current.ParentInternal;
                }
                return current as Installation;
            }
        }
    }

    public class TradeCollection : RefCollection<Trade>
    {
        internal TradeCollection(DomObject owner) : base(owner, true) { }
    }

    /// <summary>A group range; the kinds in GroupRanges.cs decide what it holds.</summary>
    public abstract class GroupRange : ProjectRelatedDomObject
    {
        public static ushort MaxMainGroups => 32;
        public static ushort MaxMiddleGroupsInMainGroup => 8;
        public static uint MaxNameLength => 255;

        public string Name { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public bool Unfiltered { get => Get<bool>(); set => Set(value); }
        public ushort RangeStart { get => Get<ushort>(); set => Set(value); }
        public ushort RangeEnd { get => Get<ushort>(); set => Set(value); }

        public GroupRange ParentGroupRange => ParentInternal as GroupRange;

        public Installation ParentInstallation
        {
            get
            {
                DomObject current = ParentInternal;
                while (current is GroupRange)
                {
                    current = current.ParentInternal;
                }
                return current as Installation;
            }
        }

        /// <summary>The group ranges directly inside this range (empty for ranges that hold addresses only).</summary>
        internal abstract GroupRangeCollection ChildRanges { get; }

        /// <summary>The group addresses directly inside this range (null for ranges that hold ranges only).</summary>
        internal abstract GroupAddressCollection ChildAddresses { get; }

        /// <summary>All group addresses in this range and its sub-ranges, ordered by address.</summary>
        public RefCollection<GroupAddress> AllGroupAddressesInRange
        {
            get
            {
                var all = new RefCollection<GroupAddress>(this);
                var addresses = new List<GroupAddress>();
                Collect(this, addresses);
                foreach (GroupAddress address in addresses.OrderBy(a => a.Address))
                {
                    all.InsertItem(address);
                }
                return all;
            }
        }

        private static void Collect(GroupRange range, List<GroupAddress> addresses)
        {
            if (range.ChildAddresses != null)
            {
                addresses.AddRange(range.ChildAddresses);
            }
            if (range.ChildRanges != null)
            {
                foreach (GroupRange child in range.ChildRanges)
                {
                    Collect(child, addresses);
                }
            }
        }
    }

    public class GroupRangeCollection : RefCollection<GroupRange>
    {
        internal GroupRangeCollection(DomObject owner) : base(owner, true) { }
    }

    public class GroupAddress : ProjectRelatedDomObject
    {
        internal GroupAddress()
        {
            Connectors = new RefCollection<Connector>(this);
            DatapointType = new RefCollection(this);
        }

        public static uint MaxNameLength => 255;

        /// <summary>The 16-bit group address.</summary>
        public ushort Address { get => Get<ushort>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public bool Central { get => Get<bool>(); set => Set(value); }
        public bool Global { get => Get<bool>(); set => Set(value); }
        public bool Unfiltered { get => Get<bool>(); set => Set(value); }

        /// <summary>The connectors (links of communication objects) to this group address.</summary>
        public RefCollection<Connector> Connectors { get; }

        /// <summary>The data point types and subtypes assigned to the group address.</summary>
        public RefCollection DatapointType { get; }

        public bool IsConnected => Connectors.Count > 0;

        /// <summary>The size of the linked communication objects, or null when none is linked.</summary>
        public ObjectSize? ObjectSize => Connectors.Select(c => (ObjectSize?)c.Parent.ObjectSize).FirstOrDefault();

        public GroupRange GroupRange => ParentInternal as GroupRange;

        public override string ToString() => "Group address " + new GroupAddressValueText(Address) + (string.IsNullOrEmpty(Name) ? "" : " '" + Name + "'");
    }

    public class GroupAddressCollection : RefCollection<GroupAddress>
    {
        internal GroupAddressCollection(DomObject owner) : base(owner, true) { }
    }

    /// <summary>Writes a 16-bit group address as main/middle/sub.</summary>
    internal struct GroupAddressValueText
    {
        private readonly ushort _address;

        internal GroupAddressValueText(ushort address)
        {
            _address = address;
        }

        public override string ToString() => string.Format("{0}/{1}/{2}", _address >> 11, (_address >> 8) & 0x7, _address & 0xFF);
    }

    /// <summary>The link of a communication object to a group address.</summary>
    public class Connector : ProjectRelatedDomObject
    {
        public GroupAddress GroupAddress { get => Get<GroupAddress>(); internal set => Set(value); }
        public bool Send { get => Get<bool>(); set => Set(value); }
        public bool Acknowledge { get => Get<bool>(); set => Set(value); }

        public CommunicationObjectInstanceReference Parent => (CommunicationObjectInstanceReference)ParentInternal;
    }

    public class ConnectorCollection : DomCollection<Connector>
    {
        internal ConnectorCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>A communication object of a device, made from a communication object reference of its program.</summary>
    public class CommunicationObjectInstanceReference : ProjectRelatedDomObject
    {
        internal CommunicationObjectInstanceReference(Product.CommunicationObjectReference reference)
        {
            CommunicationObjectReference = reference;
            Connectors = new ConnectorCollection(this);
            DatapointTypes = new RefCollection(this);
            Text = reference.Text;
            FunctionText = reference.FunctionText;
            Priority = reference.Priority;
            CommunicationFlag = reference.CommunicationFlag;
            ReadFlag = reference.ReadFlag;
            WriteFlag = reference.WriteFlag;
            TransmitFlag = reference.TransmitFlag;
            UpdateFlag = reference.UpdateFlag;
            ReadOnInitFlag = reference.ReadOnInitFlag;
        }

        public Product.CommunicationObjectReference CommunicationObjectReference { get; }

        public string Text { get => Get<string>(); set => Set(value); }
        public string FunctionText { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public Priority Priority { get => Get<Priority>(); set => Set(value); }
        public bool CommunicationFlag { get => Get<bool>(); set => Set(value); }
        public bool ReadFlag { get => Get<bool>(); set => Set(value); }
        public bool WriteFlag { get => Get<bool>(); set => Set(value); }
        public bool TransmitFlag { get => Get<bool>(); set => Set(value); }
        public bool UpdateFlag { get => Get<bool>(); set => Set(value); }
        public bool ReadOnInitFlag { get => Get<bool>(); set => Set(value); }

        public ConnectorCollection Connectors { get; }
        public RefCollection DatapointTypes { get; }

        public uint Number => CommunicationObjectReference.CommunicationObject?.Number ?? 0;
        public ObjectSize ObjectSize => CommunicationObjectReference.ObjectSize;
        public bool IsActive => Parent?.ActiveCommunicationObjectInstanceRefs.Contains(this) ?? true;

        /// <summary>The connector that sends: the one marked Send, else the first.</summary>
        public Connector SendingConnector => Connectors.FirstOrDefault(c => c.Send) ?? Connectors.FirstOrDefault();

        public Device Parent => ParentInternal as Device;
    }

    public class CommunicationObjectInstanceReferenceCollection : DomCollection<CommunicationObjectInstanceReference>
    {
        internal CommunicationObjectInstanceReferenceCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>A parameter of a device: its value for a parameter reference of its program.</summary>
    public class ParameterInstanceReference : ProjectRelatedDomObject
    {
        internal ParameterInstanceReference(Product.ParameterReference reference)
        {
            ParameterReference = reference;
        }

        public Product.ParameterReference ParameterReference { get; }

        /// <summary>The device's value; the reference's default until one is set.</summary>
        public object Value
        {
            get => Get<object>() ?? ParameterReference.Value;
            set => Set(value);
        }

        public bool IsDefault => Equals(Convert.ToString(Value), Convert.ToString(ParameterReference.Value));
        public bool IsActive => Parent?.ActiveParameterInstanceRefs.Contains(this) ?? true;

        public Device Parent => ParentInternal as Device;
    }

    public class ParameterInstanceReferenceCollection : DomCollection<ParameterInstanceReference>
    {
        internal ParameterInstanceReferenceCollection(DomObject owner) : base(owner) { }
    }

    /// <summary>The device's copy of a binary data block of its program.</summary>
    public class DeviceBinaryData : ProjectRelatedDomObject
    {
        public string Name { get => Get<string>(); set => Set(value); }
        public byte[] Data { get => Get<byte[]>(); set => Set(value); }

        public Product.ApplicationBinaryData ApplicationBinaryData =>
            (ParentInternal as Device)?.Hardware2Program?.ApplicationProgram?.ApplicationBinaryDatas.FirstOrDefault(b => b.Name == Name);
    }

    public class DeviceBinaryDataCollection : DomCollection<DeviceBinaryData>
    {
        internal DeviceBinaryDataCollection(DomObject owner) : base(owner) { }

        /// <summary>Adds a copy of the program's binary data block of that name (empty when the program has none).</summary>
        public DeviceBinaryData Add(string name)
        {
            var item = new DeviceBinaryData { Name = name };
            Add(item);
            item.Data = (byte[])item.ApplicationBinaryData?.Data?.Clone() ?? new byte[0];
            return item;
        }

        public void Delete(DeviceBinaryData item) => Remove(item);
    }

    /// <summary>Further group addresses that a coupler of a line lets pass.</summary>
    public class AdditionalGroupAddressCollection : DomObject, IEnumerable<ushort>
    {
        private SortedSet<ushort> Addresses => Get<SortedSet<ushort>>() ?? new SortedSet<ushort>();

        public int Count => Addresses.Count;

        public void Add(ushort address) => Add(new[] { address });

        public void Add(ushort startAddress, ushort endAddress) => Add(Range(startAddress, endAddress));

        public void Add(DomObject rangeOrAddress) => Add(new[] { rangeOrAddress });

        public void Add(IEnumerable<DomObject> rangesOrAddresses) => Add(rangesOrAddresses.SelectMany(AddressesOf));

        public void Add(IEnumerable<ushort> addresses)
        {
            var changed = new SortedSet<ushort>(Addresses);
            changed.UnionWith(addresses);
            Set(changed, nameof(Addresses));
        }

        public void Delete(ushort address) => Delete(new[] { address });

        public void Delete(ushort startAddress, ushort endAddress) => Delete(Range(startAddress, endAddress));

        public void Delete(DomObject rangeOrAddress) => Delete(new[] { rangeOrAddress });

        public void Delete(IEnumerable<DomObject> rangesOrAddresses) => Delete(rangesOrAddresses.SelectMany(AddressesOf));

        public void Delete(IEnumerable<ushort> addresses)
        {
            var changed = new SortedSet<ushort>(Addresses);
            changed.ExceptWith(addresses);
            Set(changed, nameof(Addresses));
        }

        public IEnumerator<ushort> GetEnumerator() => Addresses.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private static IEnumerable<ushort> Range(ushort start, ushort end) => Enumerable.Range(start, end - start + 1).Select(a => (ushort)a);

        private static IEnumerable<ushort> AddressesOf(DomObject rangeOrAddress)
        {
            if (rangeOrAddress is GroupAddress address)
            {
                return new[] { address.Address };
            }
            return ((GroupRange)rangeOrAddress).AllGroupAddressesInRange.Select(a => a.Address);
        }
    }

    /// <summary>Further individual addresses of a device (for example of its tunnelling interfaces).</summary>
    public class AdditionalDeviceAddressCollection : DomObject, IEnumerable<ushort>
    {
        private List<ushort> Addresses => Get<List<ushort>>() ?? new List<ushort>();

        public int Count => Addresses.Count;

        public ushort this[int index] => Addresses[index];

        public void Add(ushort address) => Add(new[] { address });

        public void Add(IEnumerable<ushort> addresses) => Set(Addresses.Concat(addresses).ToList(), nameof(Addresses));

        public IEnumerator<ushort> GetEnumerator() => Addresses.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ProjectHistory : ProjectRelatedDomObject
    {
        public DateTime Date { get => Get<DateTime>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }
        public string Detail { get => Get<string>(); set => Set(value); }
        public string User { get => Get<string>(); set => Set(value); }
    }

    public class ProjectHistoryCollection : DomCollection<ProjectHistory>
    {
        internal ProjectHistoryCollection(DomObject owner) : base(owner) { }

        public ProjectHistory Add(string text)
        {
            var item = new ProjectHistory { Date = DateTime.Now, Text = text, User = Environment.UserName };
            Add(item);
            return item;
        }

        public void Delete(ProjectHistory item) => Remove(item);
    }

    public class ProjectTrace : ProjectRelatedDomObject
    {
        public DateTime Date { get => Get<DateTime>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public string User { get => Get<string>(); set => Set(value); }
    }

    public class ProjectTraceCollection : DomCollection<ProjectTrace>
    {
        internal ProjectTraceCollection(DomObject owner) : base(owner) { }

        /// <summary>Adds an entry; its description holds the description and, on the next line, the details.</summary>
        public ProjectTrace Add(string description, string details)
        {
            var item = new ProjectTrace
            {
                Date = DateTime.Now,
                Description = string.IsNullOrEmpty(details) ? description : description + Environment.NewLine + details,
                User = Environment.UserName
            };
            Add(item);
            return item;
        }
    }

    public class SplitInfo : ProjectRelatedDomObject
    {
        public Guid Cookie { get => Get<Guid>(); set => Set(value); }
        public SplitObjectTypes SplitObjectType { get => Get<SplitObjectTypes>(); set => Set(value); }
        public DomObject SplitRootObject { get => Get<DomObject>(); set => Set(value); }
    }

    public class SplitInfoCollection : DomCollection<SplitInfo>
    {
        internal SplitInfoCollection(DomObject owner) : base(owner) { }
    }

    public class ToDoItem : ProjectRelatedDomObject
    {
        public string Description { get => Get<string>(); set => Set(value); }
        public string ObjectPath { get => Get<string>(); set => Set(value); }
        public ToDoItemStatus CurrentStatus { get => Get<ToDoItemStatus>(); set => Set(value); }
    }

    public class ToDoItemCollection : DomCollection<ToDoItem>
    {
        internal ToDoItemCollection(DomObject owner) : base(owner) { }

        public ToDoItem Add(string description, string objectPath, ToDoItemStatus status)
        {
            var item = new ToDoItem { Description = description, ObjectPath = objectPath, CurrentStatus = status };
            Add(item);
            return item;
        }

        public void Delete(ToDoItem item) => Remove(item);
    }

    /// <summary>Data that an add-in keeps in the project.</summary>
    public class AddinData : ProjectRelatedDomObject
    {
        public string AddinId { get => Get<string>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
        public byte[] Data { get => Get<byte[]>(); set => Set(value); }
    }

    public class AddinDataCollection : DomCollection<AddinData>
    {
        internal AddinDataCollection(DomObject owner) : base(owner) { }

        public AddinData Add(string addinId, string name, byte[] data)
        {
            var item = new AddinData { AddinId = addinId, Name = name, Data = data };
            Add(item);
            return item;
        }

        public void Delete(AddinData item) => Remove(item);
    }

    /// <summary>A file kept with the project.</summary>
    public class UserFile : ProjectRelatedDomObject
    {
        public string Filename { get => Get<string>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public byte[] Data { get => Get<byte[]>(); set => Set(value); }

        public ulong DataLength => (ulong)(Data?.LongLength ?? 0);
    }

    public class UserFileCollection : DomCollection<UserFile>
    {
        internal UserFileCollection(DomObject owner) : base(owner) { }

        /// <summary>Adds the file's content under its name.</summary>
        public UserFile Add(string filename, string comment)
        {
            var item = new UserFile { Filename = System.IO.Path.GetFileName(filename), Comment = comment, Data = System.IO.File.ReadAllBytes(filename) };
            Add(item);
            return item;
        }

        public void Delete(UserFile item) => Remove(item);
    }

    public abstract class OnlineOperationEventArgs : EventArgs
    {
        public Device Device { get; set; }
        public string BusConnectionInfo { get; set; }
        public OnlineOperationType OperationType { get; set; }
        public OnlineOperationLoadUnloadType LoadUnloadType { get; set; }
    }

    public class OnlineOperationStateChangedEventArgs : OnlineOperationEventArgs
    {
        public OnlineOperationState State { get; set; }
        /// <summary>Why the operation failed (State Failed).</summary>
        public string ErrorMessage { get; set; }
    }

    public class OnlineOperationProgressChangedEventArgs : OnlineOperationEventArgs
    {
        public uint ProgressInPercent { get; set; }
    }

    public class OnlineOperationProgModeEventArgs : OnlineOperationEventArgs
    {
    }
}
