/*
 * Wraps a trade object from the underlying project model for SDK callers, exposing its properties,
 * linked devices and nested trades. Each property setter checks write access on the root, then
 * assigns to the wrapped object inside an undo-support scope that is committed after the
 * assignment. Linking devices and moving trades build an operation from the object model, validate
 * it, and throw a ValidationResultException instead of executing when validation fails. Unlinking
 * checks membership itself and then clears each device's trade. The device and sub-trade
 * collections are created on first access and cached in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.ObjectModel.ConsistencyRules;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.DeviceOperations;
using Cyteza.Ets.ObjectModel.Operations.TradeOperations;
using Cyteza.Ets.ObjectModel.Project;
using DeagleProject = Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
    public sealed class Trade : ProjectRelatedObject
    {
        /// <summary>
        /// Built on the first read of Devices and reused afterwards; null until then.
        /// </summary>
        private RefDeviceCollection _devices;
        /// <summary>
        /// Filled by OnDemandCreateTradeCollection, which both the Trades getter and Move call, so
        /// both see the same instance.
        /// </summary>
        private TradeCollection _trades;
        internal Trade(DeagleProject.Trade deagleObject, TradeCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        /// <summary>
        /// Read from the model's trade type; the Name setter here does not check it.
        /// </summary>
        public static uint MaxNameLength
        {
            get { return DeagleProject.Trade.MaxNameLength; }
        }

        /// <summary>
        /// Taken from the consistency checker's limit rather than from the trade type.
        /// </summary>
        public static uint MaxNumberLength
        {
            get { return TradeConsistencyChecker.MaximumTradeNumberLength; }
        }

        public string Comment
        {
            get { return TypedDeagleObject.Comment; }
            set
            {
                // Runs before the undo support is constructed, so if it throws, no undo entry is
                // started and the value is untouched.
                Root.ValidateWriteAccess(this);
                // Reads the current value through the getter before assigning, so the undo entry
                // holds both old and new value; Commit is reached only if the assignment does not
                // throw.
                using (PropertyChangeUndoSupport propertyChangeUndoSupport = new PropertyChangeUndoSupport("Comment", this, Comment, value))
                {
                    TypedDeagleObject.Comment = value;
                    propertyChangeUndoSupport.Commit();
                }
            }
        }

        public Cyteza.Ets.Common.Types.Enumerations.CompletionStatus CompletionStatus
        {
            get { return TypedDeagleObject.CompletionStatus; }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport propertyChangeUndoSupport = new PropertyChangeUndoSupport("CompletionStatus", this, CompletionStatus, value))
                {
                    TypedDeagleObject.CompletionStatus = value;
                    propertyChangeUndoSupport.Commit();
                }
            }
        }

        public string Description
        {
            get { return TypedDeagleObject.Description; }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport propertyChangeUndoSupport = new PropertyChangeUndoSupport("Description", this, Description, value))
                {
                    TypedDeagleObject.Description = value;
                    propertyChangeUndoSupport.Commit();
                }
            }
        }

        public RefDeviceCollection Devices
        {
            get
            {
                // Built once, so the parent device collection chosen here stays fixed for the life
                // of this wrapper.
                if (_devices == null)
                {
                    // Stays null when the trade has no parent installation, and the collection is
                    // then built without one.
                    DeviceCollection parentDeviceCollection = null;
                    if (ParentInstallation != null)
                    {
                        parentDeviceCollection = ParentInstallation.AllDevices;
                    }
                    _devices = new RefDeviceCollection(TypedDeagleObject.Devices, this, parentDeviceCollection);
                }
                return _devices;
            }
        }

        public Installation Installation
        {
            get
            {
                // For nested trades this recurses up the parents. For example, a trade under a
                // trade under an installation recurses once and returns that installation. Any
                // other parent ends the climb with null.
                if (Parent is Installation)
                {
                    return (Installation)Parent;
                }
                if (Parent is Trade)
                {
                    return ((Trade)Parent).Installation;
                }
                return null;
            }
        }

        public string Name
        {
            get { return TypedDeagleObject.Name; }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport propertyChangeUndoSupport = new PropertyChangeUndoSupport("Name", this, Name, value))
                {
                    TypedDeagleObject.Name = value;
                    propertyChangeUndoSupport.Commit();
                }
            }
        }

        public string Number
        {
            get { return TypedDeagleObject.Number; }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport propertyChangeUndoSupport = new PropertyChangeUndoSupport("Number", this, Number, value))
                {
                    TypedDeagleObject.Number = value;
                    propertyChangeUndoSupport.Commit();
                }
            }
        }

        public DomObject Parent
        {
            get { return ParentInternal; }
        }

        public TradeCollection ParentCollection
        {
            get { return (TradeCollection)ParentCollectionInternal; }
        }

        public Trade ParentTrade
        {
            get { return Parent as Trade; }
        }

        public void Link(Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            // Wraps the single device in a one-element list so both overloads share one validation
            // and execution path.
            Link(new List<Device>{device});
        }

        public void Link(IEnumerable<Device> devices)
        {
            if (devices == null)
            {
                throw new ArgumentNullException("devices");
            }

            // No address strategy and no progress callback are passed to the move.
            MoveDevicesOperation moveDevicesOperation = new MoveDevicesOperation(
                ConvertSdkToDeagleList(devices),
                TypedDeagleObject,
                null /*addressStrategy*/,
                null /*progressCallback*/);
            // The cast assumes Validate returns a DeviceOperationValidationResult; any other
            // result type would raise InvalidCastException here.
            DeviceOperationValidationResult result = (DeviceOperationValidationResult)moveDevicesOperation.Validate();
            if (!result.Succeeded)
            {
                throw new Common.Types.Exceptions.ValidationResultException(GetType(), "LinkDeviceValidationFailed", result);
            }

            // Reached only after validation succeeded, so a failed check leaves every device
            // unchanged.
            moveDevicesOperation.Execute();
        }
        
        public void Unlink(Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            Unlink(new List<Device> { device });
        }

        public void Unlink(IEnumerable<Device> devices)
        {
            if (devices == null)
            {
                throw new ArgumentNullException("devices");
            }
            // Compares by reference with this wrapper. Every device is checked before any is
            // changed, so either all are unlinked or none are. The sequence is enumerated here and
            // again in the loop below, so it should yield the same devices both times.
            List<Device> devicesNotInTrade = devices.Where(device => device.Trade != this).ToList();
            if (devicesNotInTrade.Count > 0)
            {
                // The failure reuses the DifferentPathOfBuilding error code and lists only the
                // offending devices.
                throw new Common.Types.Exceptions.ValidationResultException(
                    GetType(),
                    "UnlinkDeviceFailedDeviceNotInTrade",
                    new DeviceOperationValidationResult(Ets.ObjectModel.Enumerations.DeviceAddErrors.DifferentPathOfBuilding, ConvertSdkToDeagleList(devicesNotInTrade)));
            }

            foreach (Device device in devices)
            {
                // Clears the link on the wrapped device directly, without an operation object or
                // an undo scope.
                device.TypedDeagleObject.Trade = null;
            }
        }

        public void Move(IEnumerable<Trade> sourceTrades)
        {
            if (sourceTrades == null)
            {
                throw new ArgumentNullException("sourceTrades");
            }

            MoveTradeOperation tradeOperation = new MoveTradeOperation(
                sourceTrades.Select(trade => trade.TypedDeagleObject),
                TypedDeagleObject,
                null /*progressCallback*/);
            TradeOperationValidationResult result = (TradeOperationValidationResult)tradeOperation.Validate();
            if (!result.Succeeded)
            {
                throw new Common.Types.Exceptions.ValidationResultException(GetType(), "MoveTradeValidationFailed", result);
            }

            // The handler's scope spans both the execution and the collection setup.
            using (new ObjectCacheHandler(this))
            {
                tradeOperation.Execute();
                // Makes sure _trades exists after the move, so that Trades returns the cached
                // collection.
                OnDemandCreateTradeCollection();
            }
        }
        
        public void Move(Trade sourceTrade)
        {
            if (sourceTrade == null)
            {
                throw new ArgumentNullException("sourceTrade");
            }
            Move(new List<Trade>{sourceTrade});
        }

        public TradeCollection Trades
        {
            get
            {
                OnDemandCreateTradeCollection();
                return _trades;
            }
        }

        private void OnDemandCreateTradeCollection()
        {
            if (_trades == null)
            {
                _trades = new TradeCollection(TypedDeagleObject.Trades, this);
            }
        }

        /// <summary>
        /// Keeps the input order and unwraps each device to its model object; a null element throws
        /// NullReferenceException.
        /// </summary>
        private IList<Ets.ObjectModel.Project.Device> ConvertSdkToDeagleList(IEnumerable<Device> sdkObjectList)
        {
            IList<Ets.ObjectModel.Project.Device> deagleList = new List<Ets.ObjectModel.Project.Device>();
            foreach (Device thisObject in sdkObjectList)
            {
                deagleList.Add(thisObject.TypedDeagleObject);
            }
            return deagleList;
        }

        internal DeagleProject.Trade TypedDeagleObject
        {
            // The cast holds because the constructor only accepts a model Trade as the wrapped
            // object.
            get { return (DeagleProject.Trade)DeagleObject; }
        }
    }
}
