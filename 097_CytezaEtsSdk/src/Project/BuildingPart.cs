using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Enumerations;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.BuildingOperations;
using Cyteza.Ets.ObjectModel.Operations.DeviceOperations;
using Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a building part as a part of the building structure.
    /// </summary>
    public sealed class BuildingPart : ProjectRelatedObject
    {
        private BuildingPartCollection _buildingParts;
        private RefDeviceCollection _devices;
        private Line _currentLine;

        /// <summary>
        /// Constructor called by <see cref="BuildingPartCollection"/>.
        /// </summary>
        /// <param name="deagleObject">The deagle object.</param>
        /// <param name="parentCollection">The parent collection.</param>
        internal BuildingPart(Ets.ObjectModel.Project.BuildingPart deagleObject, DomCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
            TypedDeagleObject.PropertyChanged += this.TypedDeagleObjectPropertyChanged;
        }

        /// <summary>
        /// Handles the property changes.
        /// </summary>
        /// <param name="sender">The <see cref="BuildingPart"/></param>
        /// <param name="e">The property changed arguments.</param>
        private void TypedDeagleObjectPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DefaultLine":
                    this._currentLine = null;
                    break;
            }
        }

        #region Properties

        /// <summary>
        /// Gets the maximum name length that is allowed by business logic and storage.
        /// </summary>
        public static uint MaxNameLength
        {
            get
            {
                return Cyteza.Ets.ObjectModel.Project.BuildingPart.MaxNameLength;
            }
        }

        /// <summary>
        /// Gets the maximum number length that is allowed by business logic and storage.
        /// </summary>
        public static uint MaxNumberLength
        {
            get
            {
                return Cyteza.Ets.ObjectModel.Project.BuildingPart.MaxNumberLength;
            }
        }

        /// <summary>
        /// Gets the building part collection.
        /// </summary>
        public BuildingPartCollection BuildingParts
        {
            get
            {
                this.OnDemandCreateBuildingPartCollection();
                return this._buildingParts;
            }
        }

        /// <summary>
        /// Helper to create a BuildingPartCollection on demand.
        /// </summary>
        private void OnDemandCreateBuildingPartCollection()
        {
            if (this._buildingParts == null)
            {
                this._buildingParts = new BuildingPartCollection(this.TypedDeagleObject.BuildingParts, this);
            }
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment
        {
            get
            {
                return this.TypedDeagleObject.Comment;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("Comment", this, this.Comment, value))
                {
                    this.TypedDeagleObject.Comment = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets the completion status.
        /// </summary>
        public CompletionStatus CompletionStatus
        {
            get
            {
                return this.TypedDeagleObject.CompletionStatus;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("CompletionStatus", this, this.CompletionStatus, value))
                {
                    this.TypedDeagleObject.CompletionStatus = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description
        {
            get
            {
                return this.TypedDeagleObject.Description;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("Description", this, this.Description, value))
                {
                    this.TypedDeagleObject.Description = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// Gets associated device collection.
        /// </summary>
        public RefDeviceCollection Devices
        {
            get
            {
                DomCollection allDevices = null;

                if (this.ParentInstallation != null)
                {
                    allDevices = this.ParentInstallation.AllDevices;
                }

                if (this._devices == null)
                {
                    this._devices = new RefDeviceCollection(this.TypedDeagleObject.Devices, this, allDevices);
                }

                return this._devices;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.TypedDeagleObject.Name;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("Name", this, this.Name, value))
                {
                    this.TypedDeagleObject.Name = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        public string Number
        {
            get
            {
                return this.TypedDeagleObject.Number;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("Number", this, this.Number, value))
                {
                    this.TypedDeagleObject.Number = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the parent object.
        /// </summary>
        public DomObject Parent
        {
            get
            {
                return this.ParentInternal;
            }
        }

        /// <summary>
        /// Gets the parent dom collection.
        /// </summary>
        public DomCollection ParentCollection
        {
            get
            {
                return (DomCollection)this.ParentCollectionInternal;
            }
        }

        /// <summary>
        /// Gets the parent building part.
        /// </summary>
        public BuildingPart ParentBuildingPart
        {
            get
            {
                return this.Parent as BuildingPart;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public BuildingPartType Type
        {
            get
            {
                return this.TypedDeagleObject.Type;
            }
        }

        /// <summary>
        /// Gets or sets the current line.
        /// </summary>
        public Line CurrentLine
        {
            get
            {
                if (this.TypedDeagleObject.DefaultLine != null && this._currentLine == null)
                {
                    var line = this.TypedDeagleObject.DefaultLine;
                    var area = line.Parent;
                    var deagleArea = (Area)this.ParentInstallation.Areas[area];
                    this._currentLine = (Line)deagleArea.Lines[line];
                }

                return this._currentLine;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("DefaultLine", this, this.CurrentLine, value))
                {
                    this.TypedDeagleObject.DefaultLine = value == null ? null : value.DeagleObject as Cyteza.Ets.ObjectModel.Project.Line;
                    undoGuard.Commit();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Links the devices to the building part. The parameter values will be kept.
        /// </summary>
        /// <param name="devices">The devices.</param>
        public void Link(IEnumerable<Device> devices)
        {
            if (devices == null)
            {
                throw new ArgumentNullException("devices");
            }

            MoveDevicesOperation operation = new MoveDevicesOperation(this.ConvertSdkToDeagleList(devices), this.TypedDeagleObject);
            var validationResult = (DeviceOperationValidationResult)operation.Validate();
            if (validationResult.Succeeded)
            {
                operation.Execute();
            }
            else
            {
                throw new ValidationResultException(typeof(BuildingPart), "LinkDeviceValidationFailed", validationResult);
            }
        }

        /// <summary>
        /// Unlinks a device from the building part.
        /// If this device is not contained in any other building part it will be assigned to the building part 'unassigned devices'.
        /// </summary>
        /// <param name="device">The device.</param>
        public void Unlink(Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            this.Unlink(new List<Device>() { device });
        }

        /// <summary>
        /// Unlinks the devices from the building part.
        /// If a device is not contained in any other building part it will be assigned to the building part 'unassigned devices'.
        /// </summary>
        /// <param name="devices">The devices.</param>
        public void Unlink(IEnumerable<Device> devices)
        {
            if (devices == null)
            {
                throw new ArgumentNullException("devices");
            }

            var devicesNotInBuilding = devices.Where(device => device.Building != this).ToList();
            if (devicesNotInBuilding.Count > 0)
            {
                throw new ValidationResultException(
                    typeof(BuildingPart), 
                    "UnlinkDeviceFailedDeviceNotInBuildingPart", 
                    new DeviceOperationValidationResult(DeviceAddErrors.DeviceNotChildOfBuildingPart, this.ConvertSdkToDeagleList(devicesNotInBuilding)));
            }

            foreach (Device device in devices)
            {
                device.TypedDeagleObject.Building = null;
            }
        }

        /// <summary>
        /// Links the device to the building part. The parameter values will be kept.
        /// </summary>
        /// <param name="device">The device.</param>
        public void Link(Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            this.Link(new List<Device>() { device });
        }

        /// <summary>
        /// Moves a buildingPart to the target buildingPart. (drag and drop)
        /// </summary>
        /// <param name="sourceBuildingParts">the source buildingParts</param>
        public void Move(IEnumerable<BuildingPart> sourceBuildingParts)
        {
            MoveBuildingPartOperation operation = new MoveBuildingPartOperation(this.ConvertSdkToDeagleList(sourceBuildingParts), this.DeagleObject as ProjectRelatedDomObject);

            ValidationResult validationResult = operation.Validate();
            if (!validationResult.Succeeded)
            {
                throw new ValidationResultException(typeof(BuildingPart), "MoveBuildingPartValidationFailed", validationResult);
            }

            using (new ObjectCacheHandler(this))
            {
                operation.Execute();

                this.OnDemandCreateBuildingPartCollection();
            }
        }

        /// <summary>
        /// Moves a buildingPart to the target buildingPart. (drag and drop)
        /// </summary>
        /// <param name="sourceBuildingPart">the source buildingPart</param>
        public void Move(BuildingPart sourceBuildingPart)
        {
            if (sourceBuildingPart == null)
            {
                throw new ArgumentNullException("sourceBuildingPart");
            }

            this.Move(new List<BuildingPart>() { sourceBuildingPart });
        }

        /// <summary>
        /// Converts a list of SDK objects to a list of deagle objects.
        /// </summary>
        /// <param name="sdkObjectList">The SDK object list.</param>
        /// <returns>The deagle object list.</returns>
        private IList<Ets.ObjectModel.Project.BuildingPart> ConvertSdkToDeagleList(IEnumerable<BuildingPart> sdkObjectList)
        {
            IList<Ets.ObjectModel.Project.BuildingPart> deagleObjectList = new List<Ets.ObjectModel.Project.BuildingPart>();
            foreach (BuildingPart sdkObject in sdkObjectList)
            {
                deagleObjectList.Add(sdkObject.TypedDeagleObject);
            }

            return deagleObjectList;
        }

        /// <summary>
        /// Converts a list of SDK objects to a list of deagle objects.
        /// </summary>
        /// <param name="sdkObjectList">The SDK object list.</param>
        /// <returns>The deagle object list.</returns>
        private IList<Ets.ObjectModel.Project.Device> ConvertSdkToDeagleList(IEnumerable<Device> sdkObjectList)
        {
            IList<Ets.ObjectModel.Project.Device> deagleObjectList = new List<Ets.ObjectModel.Project.Device>();
            foreach (Device sdkObject in sdkObjectList)
            {
                deagleObjectList.Add(sdkObject.TypedDeagleObject);
            }

            return deagleObjectList;
        }


        /// <summary>
        /// Finds the DefaultLine for new devices.
        /// Because BuildingStructures can cover Devices from different lines, this method searchs the DefalutLine within 
        /// the BuildingParts and its parents.
        /// If the selected BuildingPart is the BuildingStructure itself (the whole project), the DefaultLine is taken
        /// from the selected Line in the tree.
        /// </summary>
        /// <param name="buildingPart">The BuildingPart</param>
        private Line DefaultLineOfBuildingStructure(BuildingPart buildingPart)
        {
            return this.FindDefaultLineInParents(buildingPart);
        }

        /// <summary>
        /// Searches the DefaultLine in the BuildingPart or its parent BuildingParts.
        /// </summary>
        /// <param name="buildingPart">The BuildingPart</param>
        /// <returns>Found Line object.</returns>
        private Line FindDefaultLineInParents(BuildingPart buildingPart)
        {
            if (buildingPart.CurrentLine != null)
            {
                return buildingPart.CurrentLine;
            }
            else if (buildingPart.ParentBuildingPart != null)
            {
                return this.FindDefaultLineInParents(buildingPart.ParentBuildingPart);
            }
            else
            {
                return buildingPart.ParentInstallation.CurrentLine;
            }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Gets the typed deagle object.
        /// </summary>
        internal Ets.ObjectModel.Project.BuildingPart TypedDeagleObject
        {
            get
            {
                return (Cyteza.Ets.ObjectModel.Project.BuildingPart)this.DeagleObject;
            }
        }

        #endregion
    }
}
