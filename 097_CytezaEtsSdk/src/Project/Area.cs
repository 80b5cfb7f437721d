using System;
using System.Collections.Generic;
using Deagle = Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    ///     Areas are containers for automation devices. The assignment of devices to an area is used to represent the
    ///     devices in a graph.
    /// </summary>
    public sealed class Area : ProjectRelatedObject
    {
        private LineCollection _lineCollection;
        private RefDeviceCollection _allDevicesInArea;

        internal Area(Deagle::Area deagleObject, AreaCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        /// <summary>
        ///     Gets or sets the address (1-15) of the area.
        /// </summary>
        public ushort Address
        {
            get
            {
                return TypedDeagleObject.Address;
            }

            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport undoSupport = new PropertyChangeUndoSupport("Address", this, Address, value))
                {
                    TypedDeagleObject.Address = value;
                    undoSupport.Commit();
                }
            }
        }

        /// <summary>
        ///     Gets or sets the user-defined comment. Part of the bulk data.
        /// </summary>
        public string Comment
        {
            get
            {
                return TypedDeagleObject.Comment;
            }

            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport undoSupport = new PropertyChangeUndoSupport("Comment", this, Comment, value))
                {
                    TypedDeagleObject.Comment = value;
                    undoSupport.Commit();
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the object or some of its child objects are not complete yet.
        /// </summary>
        public Common.Types.Enumerations.CompletionStatus CompletionStatus
        {
            get
            {
                return TypedDeagleObject.CompletionStatus;
            }

            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport undoSupport = new PropertyChangeUndoSupport("CompletionStatus", this, CompletionStatus, value))
                {
                    TypedDeagleObject.CompletionStatus = value;
                    undoSupport.Commit();
                }
            }
        }

        /// <summary>
        ///     Gets or sets a short description. Part of the bulk data.
        /// </summary>
        public string Description
        {
            get
            {
                return TypedDeagleObject.Description;
            }

            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport undoSupport = new PropertyChangeUndoSupport("Description", this, Description, value))
                {
                    TypedDeagleObject.Description = value;
                    undoSupport.Commit();
                }
            }
        }

        /// <summary>
        ///     The collection of lines contained in the area.
        /// </summary>
        public LineCollection Lines
        {
            get
            {
                OnDemandCreateLineCollection();
                return _lineCollection;
            }
        }

        private void OnDemandCreateLineCollection()
        {
            if (_lineCollection == null)
            {
                _lineCollection = new LineCollection(TypedDeagleObject.Lines, this);
            }
        }

        /// <summary>
        ///     Gets or sets the user-defined name of the area. Part of the bulk data.
        /// </summary>
        public string Name
        {
            get
            {
                return TypedDeagleObject.Name;
            }

            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport undoSupport = new PropertyChangeUndoSupport("Name", this, Name, value))
                {
                    TypedDeagleObject.Name = value;
                    undoSupport.Commit();
                }
            }
        }

        /// <summary>
        ///     For creation of a hirarchical data structure, each bus object can have a defined parent.
        /// </summary>
        public Installation Parent
        {
            get
            {
                return (Installation)ParentInternal;
            }
        }

        /// <summary>
        ///     Gets the maximum length of the area name.
        /// </summary>
        public static ushort MaxNameLength
        {
            get
            {
                return Deagle::Area.MaxNameLength;
            }
        }

        /// <summary>
        ///     Gets the collection of references to devices that are contained in the whole system. In other words: all physical
        ///     devices that are assigned to an area.
        /// </summary>
        public RefDeviceCollection AllDevicesInArea
        {
            get
            {
                if (_allDevicesInArea == null)
                {
                    _allDevicesInArea = new RefDeviceCollection(TypedDeagleObject.AllDevicesInArea, this, Parent.AllDevices);
                }

                return _allDevicesInArea;
            }
        }

        /// <summary>
        ///     Returns this area's parent collection
        /// </summary>
        public AreaCollection ParentCollection
        {
            get
            {
                return (AreaCollection)ParentCollectionInternal;
            }
        }

        /// <summary>
        ///     Move lines to and from area using given address allocation rules.
        /// </summary>
        /// <param name="sourceLines"> The lines to move.</param>
        /// <param name="addressAllocations"> The allocation mode for address assignement.</param>
        /// <param name="startAddressOrOffset"> For specific address assignment, used to offset assigned addresses.</param>
        /// <exception cref="ValidationResultException">Thrown when the lines can not be moved as requested.</exception>
        public void Move(IEnumerable<Line> sourceLines, Common.Types.Strategies.AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            if (sourceLines == null)
            {
                throw new ArgumentNullException("sourceLines");
            }

            ObjectModel.Operations.Strategies.IAddressStrategy addressStrategy = AddressStrategy.CreateStrategy(Lines, ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);

            ObjectModel.Operations.LineOperations.MoveLinesOperation moveLinesOperation = new ObjectModel.Operations.LineOperations.MoveLinesOperation(ConvertSdkToDeagleList(sourceLines), TypedDeagleObject, addressStrategy);

            var result = moveLinesOperation.Validate();
            if (!result.Succeeded)
            {
                throw new Common.Types.Exceptions.ValidationResultException(GetType(), "MoveLinesValidationFailed", result);
            }

            using (ObjectCacheHandler h = new ObjectCacheHandler(this))
            {
                moveLinesOperation.Execute();

                OnDemandCreateLineCollection();
            }
        }

        /// <summary>
        ///     Move/Assign Lines between areas.
        /// </summary>
        /// <param name="sourceLine">The lines to move.</param>
        /// <param name="addressAllocations"> The allocation mode for address assignement.</param>
        /// <param name="startAddressOrOffset"> For specific address assignment, used to offset assigned addresses.</param>
        public void Move(Line sourceLine, Common.Types.Strategies.AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            if (sourceLine == null)
            {
                throw new ArgumentNullException("sourceLine");
            }

            Move(new List<Line> { sourceLine }, addressAllocations, startAddressOrOffset);
        }

        private IList<Deagle::Line> ConvertSdkToDeagleList(IEnumerable<Line> sdkObjectList)
        {
            IList<Deagle::Line> deagleObjectList = new List<Deagle::Line>();
            foreach (Line sdkObject in sdkObjectList)
            {
                deagleObjectList.Add(sdkObject.TypedDeagleObject);
            }

            return deagleObjectList;
        }

        /// <summary>
        ///     This instance is only use within the SDK and should never be exposed to the public.
        /// </summary>
        internal Deagle::Area TypedDeagleObject
        {
            get
            {
                return (Deagle::Area)DeagleObject;
            }
        }
    }
}
