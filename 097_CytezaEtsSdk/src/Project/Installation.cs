using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using Cyteza.Ets.Common;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.GroupRangeOperations;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
    public sealed class Installation : ProjectRelatedObject
    {
        private AreaCollection _areaCollection;
        private BuildingPartCollection _buildings;
        private GroupRangeCollection _groupRanges;
        private TradeCollection _trades;
        private RefUnassignedDeviceCollection _unassignedDeviceCollection;
        private DeviceCollection _allDevices;
        private Line _currentLine;
        private SplitInfoCollection _splitInfos;

        /// <summary>
        /// Creates a new instance of the <see cref="Installation" /> class.
        /// </summary>
        /// <param name="deagleObject">The deagle object.</param>
        /// <param name="parentCollection">The parent collection.</param>
        internal Installation(Cyteza.Ets.ObjectModel.Project.Installation deagleObject, InstallationCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
            deagleObject.PropertyChanged += DeagleObjectPropertyChanged;
        }

        private void DeagleObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DefaultLine":
                    _currentLine = null;
                    break;
            }
        }

        public InstallationCollection ParentCollection
        {
            get { return (InstallationCollection)ParentCollectionInternal; }
        }

        /// <summary>
        /// Gets the all devices.
        /// </summary>
        /// <value>
        /// The all devices.
        /// </value>
        public DeviceCollection AllDevices
        {
            get
            {
                if (_allDevices == null)
                {
                    _allDevices = new DeviceCollection(TypedDeagleObject.AllDevices, this);
                }
                return _allDevices;
            }
        }

        /// <summary>
        /// Gets or sets the name of the installation.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        /// <summary>
        /// The bus connection the program falls back on for this installation.
        /// </summary>
        public string FallbackConnection
        {
            get { return TypedDeagleObject.FallbackConnection; }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var propertyChangeSupport = new PropertyChangeUndoSupport("FallbackConnection", this, FallbackConnection, value))
                {
                    TypedDeagleObject.FallbackConnection = value;
                    propertyChangeSupport.Commit();
                }
            }
        }

        public string Name
        {
            get { return TypedDeagleObject.Name; }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var propertyChangeSupport = new PropertyChangeUndoSupport("Name", this, Name, value))
                {
                    TypedDeagleObject.Name = value;
                    propertyChangeSupport.Commit();
                }
            }
        }

        /// <summary>
        /// Returns the project which contains this object
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        public Project Parent
        {
            get { return (Project)ParentInternal; }
        }

        /// <summary>
        /// Gets the areas of this installation.
        /// </summary>
        /// <value>
        /// The areas.
        /// </value>
        public AreaCollection Areas
        {
            get
            {
                if (_areaCollection == null)
                {
                    _areaCollection = new AreaCollection(TypedDeagleObject.Areas, this);
                }
                return _areaCollection;
            }
        }

        /// <summary>
        /// Gets the BCU key.
        /// </summary>
        /// <value>
        /// The BCU key.
        /// </value>
        public UInt32 BcuKey
        {
            get { return TypedDeagleObject.BcuKey; }
        }

        /// <summary>
        /// Gets the buildings.
        /// </summary>
        /// <value>
        /// The buildings.
        /// </value>
        public BuildingPartCollection Buildings
        {
            get
            {
                if (_buildings == null)
                {
                    _buildings = new BuildingPartCollection(TypedDeagleObject.Buildings, this);
                }
                return _buildings;
            }
        }

        /// <summary>
        /// Gets or sets the completion status of this installation.
        /// </summary>
        /// <value>
        /// The completion status.
        /// </value>
        public CompletionStatus CompletionStatus
        {
            get { return TypedDeagleObject.CompletionStatus; }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var propertyChangeSupport = new PropertyChangeUndoSupport("CompletionStatus", this, CompletionStatus, value))
                {
                    TypedDeagleObject.CompletionStatus = value;
                    propertyChangeSupport.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the group ranges which are part of this installation.
        /// </summary>
        /// <value>
        /// The group ranges.
        /// </value>
        public GroupRangeCollection GroupRanges
        {
            get
            {
                OnDemandCreateGroupRangeCollection();

                return _groupRanges;
            }
        }

        private void OnDemandCreateGroupRangeCollection()
        {
            if (_groupRanges == null)
            {
                _groupRanges = new GroupRangeCollection(TypedDeagleObject.GroupRanges, this);
            }
        }

        /// <summary>
        /// Gets the installation id.
        /// </summary>
        /// <value>
        /// The installation id.
        /// </value>
        public UInt16 InstallationId
        {
            get { return TypedDeagleObject.InstallationId; }
        }

        /// <summary>
        /// Gets or sets the routing multicast address.
        /// </summary>
        /// <value>
        /// The routing multicast address.
        /// </value>
        public IPAddress RoutingMulticastAddress
        {
            get { return TypedDeagleObject.RoutingMulticastAddress; }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var propertyChangeSupport = new PropertyChangeUndoSupport("RoutingMulticastAddress", this, RoutingMulticastAddress, value))
                {
                    TypedDeagleObject.RoutingMulticastAddress = value;
                    propertyChangeSupport.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the trades which are part of this installation.
        /// </summary>
        /// <value>
        /// The trades.
        /// </value>
        public TradeCollection Trades
        {
            get
            {
                if (_trades == null)
                {
                    _trades = new TradeCollection(TypedDeagleObject.Trades, this);
                }
                return _trades;
            }
        }

        /// <summary>
        /// Gets the unassigned devices.
        /// </summary>
        /// <value>
        /// The unassigned devices.
        /// </value>
        public RefUnassignedDeviceCollection UnassignedDevices
        {
            get
            {
                if (_unassignedDeviceCollection == null)
                {
                    _unassignedDeviceCollection = new RefUnassignedDeviceCollection(TypedDeagleObject.UnassingedDevices, this, AllDevices);
                }
                return _unassignedDeviceCollection;
            }
        }

        /// <summary>
        /// Gets or sets the current line.
        /// </summary>
        /// <value>
        /// The current line.
        /// </value>
        public Line CurrentLine
        {
            get
            {
                if (_currentLine == null && TypedDeagleObject.DefaultLine != null)
                {
                    var deagleArea = TypedDeagleObject.DefaultLine.Parent;
                    var area = (Area)Areas[deagleArea];
                    _currentLine = (Line)area.Lines[TypedDeagleObject.DefaultLine];
                }

                return _currentLine;
            }
            set
            {
                if (value == null)
                {
                    throw new MissingRequiredValueException(this.GetType(), "SetCurrentLineNull");
                }

                Root.ValidateWriteAccess(this);
                using (var propertyChangeSupport = new PropertyChangeUndoSupport("DefaultLine", this, CurrentLine, value))
                {
                    TypedDeagleObject.DefaultLine = value.DeagleObject as Cyteza.Ets.ObjectModel.Project.Line;
                    propertyChangeSupport.Commit();
                }
            }
        }

        /// <summary>
        /// Moves the specified group ranges.
        /// </summary>
        /// <param name="sourceGroupRanges">The source group ranges.</param>
        /// <param name="addressAllocations">The address allocations.</param>
        /// <param name="startAddressOrOffset">The start address or offset.</param>
        /// <exception cref="System.ArgumentNullException">sourceGroupRanges</exception>
        /// <exception cref="System.ArgumentException">sourceGroupRanges</exception>
        /// <exception cref="ValidationResultException">MoveGroupAddressValidationFailed</exception>
        public void Move(IEnumerable<GroupRange> sourceGroupRanges, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            if (sourceGroupRanges == null)
            {
                throw new ArgumentNullException("sourceGroupRanges");
            }

            if (sourceGroupRanges.Count() == 0)
            {
                throw new ArgumentException("sourceGroupRanges");
            }

            var strategy = AddressStrategy.CreateStrategy(GroupRanges,
                ParentProject.GroupAddressStyle, addressAllocations,
                startAddressOrOffset, sourceGroupRanges);

            var operation = new MoveGroupRangeOperation(GroupRanges.DeagleCollection, sourceGroupRanges.Select(groupRange => groupRange.TypedDeagleObject),
                strategy, null);
            var validationResult = (GroupRangeOperationValidationResult)operation.Validate();
            if (!validationResult.Succeeded)
            {
                throw new ValidationResultException(this.GetType(), "MoveGroupAddressValidationFailed", validationResult);
            }

            using (new ObjectCacheHandler(this))
            {
                operation.Execute();
                OnDemandCreateGroupRangeCollection();
            }
        }
        /// <summary>
        /// Gets the split infos.
        /// </summary>
        /// <value>
        /// The split infos.
        /// </value>
        public SplitInfoCollection SplitInfos
        {
            get
            {
                if (_splitInfos == null)
                {
                    _splitInfos = new SplitInfoCollection(TypedDeagleObject.SplitInfos, this);
                }
                return _splitInfos;

            }
        }

        #region Overloads
        public void Move(GroupRange sourceGroupRange, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            if (sourceGroupRange == null)
            {
                throw new ArgumentNullException("sourceGroupRange");
            }

            Move(
                new List<GroupRange>
                {
                    sourceGroupRange
                },
                addressAllocations, startAddressOrOffset);
        }
        #endregion

        internal Cyteza.Ets.ObjectModel.Project.Installation TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Project.Installation)DeagleObject; }
        }
    }
}
